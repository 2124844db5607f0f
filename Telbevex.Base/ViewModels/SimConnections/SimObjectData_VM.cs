/*
 * Groups an object's summary attributes into display sections. An attribute with id 0 opens a new
 * section titled with its description and value. Any other attribute joins the current section, or
 * a default "Data" section if none has been opened yet. `SimObj` and `Relationships` are read
 * through the wrapper and are null when it is null.
 */
using Telbevex.Base.DataResults;
using static Telbevex.Base.Extensions;
using Telbevex.Base.External;
using Telbevex.Base.CompositeObjects;
using static Telbevex.Base.Helpers;
using Telbevex.Base.Objects;
using Telbevex.Base.Objects.Sim;
using Telbevex.Base.ViewModels.Data;
using Newtonsoft.Json;
using System.Collections.Generic;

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
            // A null wrapper, object or `SummaryAtts` makes the foreach throw, so all three must
            // be set. Attributes [5, 0 "Size", 7] give a "Data" section holding 5, then a "Size:
            // value" section holding 7.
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
