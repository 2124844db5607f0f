using Telbevex.Base.Collections;
using Telbevex.Base.DataResults;
using Telbevex.Base.Extensions;
using Telbevex.Base.External;
using Telbevex.Base.Globals;
using Telbevex.Base.Helpers;
using Telbevex.Base.Indices;
using Telbevex.Base.Interfaces;
using Telbevex.Base.ItemActions;
using Telbevex.Base.ModelBase;
using Telbevex.Base.Objects;
using Telbevex.Base.Objects.PivotTree;
using Telbevex.Base.Objects.Set;
using Telbevex.Base.Objects.Values;
using Telbevex.Base.Objects.Xdd.UserActions;
using Telbevex.Base.Queries;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Telbevex.Base.ViewModels.Pivot {
    public class PivotCore_VM : GenericCore_VM {

        // Casing for serialisation.
        public int authd_user_id { get; private set; }
        public PivotTreeFilter Filter { get; set; }
        public int proj_id { get; set; }
        public PivotTree pt { get; set; }
        public List<ActivityStateForAppScope> GroupedActivityStates { get; set; }
        public string PrePopulatedTempTableRef { get; set; }

        // Constructors.
        public PivotCore_VM(int authd_user_id, List<ActivityStateForAppScope> GroupedActivityStates) {
            this.authd_user_id = authd_user_id;
            this.GroupedActivityStates = GroupedActivityStates;
        }
    }
}
