using Telbevex.Base.Utils;
using System.Collections.Generic;

namespace Telbevex.Base.Objects.PivotTree
{
    /// <summary>
    ///   Sometimes a grouping will need to be refined before any data is returned e.g. SIM_Attribute, SIM_ActivityAttribute, AE_DateRange
    ///   
    /// </summary>
    [TELBEVEX_ObjectDefinition("Pivot Tree level scope", ObjTypes.PivotTreeLevelScope, ObjInfoIcon.Graph)]
    public class PivotTreeLevelScope: Obj
    {
        /// <summary>
        ///  Ensures that types are consistent when saving Objects to the database
        /// </summary>
        public override ObjTypes A
        {
            get { return ObjTypes.PivotTreeLevelScope; }
        }

        /// <summary>
        ///   Generic way of pointing to a scope layer record, e.g. an AttributeID
        /// </summary>
        public int ScopeLayerId
        {
            // Shares storage with base C, so writing either one changes the other.
            get { return this.C; }
            set { this.C = value; }
        }
        

        /// <summary>
        /// Neither list is initialised here, so both may be null until a caller assigns them.
        /// </summary>
        public List<int> Params { get; set; }

        public List<int> ParamsThatAreDates { get; set; }

        public static string GetIconName()
        {
            return "ic_filter_blue.png";
        }
    }
}
