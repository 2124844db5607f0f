/*
 * Holds the state shared by every node of one pivot tree: the tree definition `pt`, the project
 * id, the grouped activity states and a `Filter` object. Each node fetch writes its query settings
 * into `Filter` before building its temp table. The constructor sets only the user id and grouped
 * states; everything else is assigned afterwards.
 */
using Telbevex.Base.DataResults;
using static Telbevex.Base.Extensions;
using Telbevex.Base.External;
using static Telbevex.Base.Helpers;
using Telbevex.Base.Objects;
using Telbevex.Base.Objects.PivotTree;
using Newtonsoft.Json;
using System.Collections.Generic;
using System.Linq.Expressions;

namespace Telbevex.Base.ViewModels.Pivot {
    public class PivotCore_VM : GenericCore_VM {

        // Casing for serialisation.
        public int authd_user_id { get; private set; }
        /// <summary>
        /// There is one instance per core, and each node fetch overwrites it, so it holds the
        /// settings of whichever node fetched most recently.
        /// </summary>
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
