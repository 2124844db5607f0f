/*
 * A persistent object that holds a pivot tree scope: its filter category in B, its origin in C,
 * and thirteen string or numeric system attributes for the where clause, grouping, level, display
 * text, states, parameters and related node strings. The attribute list is built lazily and
 * indexed through SysAttIdx. GetSavedScopeVisibleActivityStatesAsList turns the comma-separated
 * states attribute into integers for PivotTreeFilter.PopulateFromSavedScope.
 */
using Telbevex.Base.Utils;
using System;
using System.Collections.Generic;

namespace Telbevex.Base.Objects.PivotTree
{
    /// <summary>
    ///  This is a temporary record that contains the where clause / context for an Activity scope, such that the user can input other record types later
    ///  and possibly save the scope for future use.
    /// </summary>
    [TELBEVEX_ObjectDefinition("Pivot Tree scope", ObjTypes.PivotTreeSavedScope, ObjInfoIcon.Search)]
    public class SavedScope : Obj
    {
        /// <summary>
        ///  Ensures that types are consistent when saving Objects to the database
        /// </summary>
        public override ObjTypes A
        {
            get { return ObjTypes.PivotTreeSavedScope; }
        }

        /// <summary>
        /// Numbering starts at 1, so a base.C of 0 casts to an unnamed value.
        /// </summary>
        public enum ScopeSource
        {
            PivotTree = 1,
            SearchQuery = 2,
            ManualSelection = 3,
            UserDrivenEvents = 4,
            WorkHistory = 5
        }

        /// <summary>
        /// Reuses the filter's categories, so the stored integer must follow the order of
        /// PivotTreeFilter.Categories.
        /// </summary>
        public virtual PivotTreeFilter.Categories B {
            get { return (PivotTreeFilter.Categories)base.B; }
            set { base.B = (int)value; }
        }
        public virtual ScopeSource C {
            get { return (ScopeSource)base.C; }
            set { base.C = (int)value; }
        }


        /// <summary>
        ///  This information will be saved against each findset item, so it will have an instance per Activity
        /// </summary>
        public enum SysAttIdx
        {
            /// <summary>
            /// Each value is a position in the SystemAtts list, so this enum and the list order
            /// must stay in step. The stored D names differ from ScopeText1 and ScopeText2.
            /// </summary>
            ParentWhere = 0,
            GroupBy = 1,
            PivotTreeLevel = 2,
            ScopeText1 = 3,
            ScopeText2 = 4,
            VisibleActivityStates = 5,
            Param1 = 6,
            Param2 = 7,
            Param3 = 8,
            ParentNodesString = 9,
            SiblingNodesString = 10,
            PivotTreeId = 11,
            LongDescription = 12
        }

        /// <summary>
        ///   System attributes to cater for Graph levels that deal with views, relview depth etc
        /// </summary>
        public override List<DataAtt> SystemAtts
        {
            get
            {
                // Built on first access and reused afterwards on this instance.
                if (_SystemAtts == null)
                {
                    // Only PivotTreeLevel and PivotTreeId are numeric; the rest hold strings.
                    _SystemAtts = new List<DataAtt>
                    {
                        new DataAtt {id = 1461, B = (int)this.A, C = DataAtt.DataTypes.String, D = "ParentWhere", E = DataAtt.Category.System},
                        new DataAtt {id = 1462, B = (int)this.A, C = DataAtt.DataTypes.String, D = "GroupBy", E = DataAtt.Category.System},
                        new DataAtt {id = 1463, B = (int)this.A, C = DataAtt.DataTypes.Numeric, D = "PivotTreeLevel", E = DataAtt.Category.System},
                        new DataAtt {id = 1464, B = (int)this.A, C = DataAtt.DataTypes.String, D = "DisplayName_PivotTree", E = DataAtt.Category.System},
                        new DataAtt {id = 1465, B = (int)this.A, C = DataAtt.DataTypes.String, D = "DisplayName_PivotTreeNodes", E = DataAtt.Category.System},
                        new DataAtt {id = 1466, B = (int)this.A, C = DataAtt.DataTypes.String, D = "VisibleActivityStates", E = DataAtt.Category.System},
                        new DataAtt {id = 1467, B = (int)this.A, C = DataAtt.DataTypes.String, D = "Param1", E = DataAtt.Category.System},
                        new DataAtt {id = 1468, B = (int)this.A, C = DataAtt.DataTypes.String, D = "Param2", E = DataAtt.Category.System},
                        new DataAtt {id = 1469, B = (int)this.A, C = DataAtt.DataTypes.String, D = "Param3", E = DataAtt.Category.System},
                        new DataAtt {id = 1470, B = (int)this.A, C = DataAtt.DataTypes.String, D = "ParentNodesString", E = DataAtt.Category.System},
                        new DataAtt {id = 1471, B = (int)this.A, C = DataAtt.DataTypes.String, D = "SiblingNodesString", E = DataAtt.Category.System},
                        new DataAtt {id = 1472, B = (int)this.A, C = DataAtt.DataTypes.Numeric, D = "PivotTreeId", E = DataAtt.Category.System},
                        new DataAtt {id = 1473, B = (int)this.A, C = DataAtt.DataTypes.String, D = "LongDescription", E = DataAtt.Category.System},
                };
                }
                return _SystemAtts;
            }
        }

        public static string GetIconName()
        {
            return "ic_search_blue.png";
        }

        public override string GetIconFont1()
        {
            return "EyeOutline";
        }

        public List<int> GetSavedScopeVisibleActivityStatesAsList()
        {
            // A new list is made on each call, so changes by a caller do not affect the stored
            // text.
            var visibleActStates = new List<int>();
            // When no value is stored, the result is an empty list rather than null.
            if (this.SystemAtts[(int)SysAttIdx.VisibleActivityStates].DataRec == null)
                return visibleActStates;

            int i = 0;
            // For example, "2, 5,,x,7" yields [2, 5, 7]: the empty entry and "x" are skipped, and
            // Int32.TryParse's default style allows the space in " 5".
            foreach (var item in this.SystemAtts[(int)SysAttIdx.VisibleActivityStates].DataRec.vString().Split(','))
            {
                if (item != null)
                {
                    if (item.Length > 0)
                    {
                        // Entries that fail to parse, including values beyond the int range, are
                        // dropped instead of throwing.
                        if (Int32.TryParse(item, out i))
                        {
                            visibleActStates.Add(i);
                        }
                    }
                }
            }
            // The order and any duplicates from the stored text are kept.
            return visibleActStates;
        }
    }
}
