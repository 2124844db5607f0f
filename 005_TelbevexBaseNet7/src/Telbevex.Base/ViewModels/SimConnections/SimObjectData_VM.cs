using Telbevex.Base.Collections;
using Telbevex.Base.DataResults;
using Telbevex.Base.Extensions;
using Telbevex.Base.External;
using Telbevex.Base.CompositeObjects;
using Telbevex.Base.Globals;
using Telbevex.Base.Helpers;
using Telbevex.Base.Indices;
using Telbevex.Base.Interfaces;
using Telbevex.Base.ItemActions;
using Telbevex.Base.ModelBase;
using Telbevex.Base.Objects;
using Telbevex.Base.Objects.Set;
using Telbevex.Base.Objects.Sim;
using Telbevex.Base.Objects.Values;
using Telbevex.Base.Objects.Xdd.UserActions;
using Telbevex.Base.Providers;
using Telbevex.Base.Queries;
using Telbevex.Base.Structs;
using Telbevex.Base.ViewModels.Data;
using Newtonsoft.Json;
using System.Collections.Generic;
using Telbevex.Base.Util;

namespace Telbevex.Base.ViewModels.SimConnections {
    public class SimObjectData_VM {

        // Casing for serialisation.
        public List<DataAttSection_VM> Sections { get; set; }

        // Other refs.
        public XObj SimObj {
            get {
                return SimObjWrapper?.Obj;
            }
        }
        public SimObjectWrapper SimObjWrapper { get; set; }
        public Relationships Relationships {
            get {
                if (this.SimObjWrapper == null) {
                    return null;
                } else {
                    return this.SimObjWrapper.Relationships;
                }
            }
        }

        // Constructors.
        public SimObjectData_VM() { }
        public SimObjectData_VM(SimObjectWrapper simObjWrapper) {
            this.SimObjWrapper = simObjWrapper;
            DataAttSection_VM secVM = null;
            this.Sections = new List<DataAttSection_VM>();
            foreach (var da in this.SimObj?.SummaryAtts) {
                if (da.id == 0) {
                    secVM = new DataAttSection_VM(da.D + ": " + da.DataRec.vString(), 0);
                    this.Sections.Add(secVM);
                } else {
                    if (secVM == null) {
                        secVM = new DataAttSection_VM("Data", 0);
                        this.Sections.Add(secVM);
                    }
                    secVM.Atts.Add(new DataAttRow_VM(da));
                }
            }
        }
    }
}
