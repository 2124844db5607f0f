using Telbevex.Base.Utils;
using System;
using System.Collections.Generic;

namespace Telbevex.Base.Objects.Dashboards
{
    /// <summary>
    ///   Represents a single dashboard element 
    /// </summary>
    [TELBEVEX_ObjectDefinition("DB_Tile", ObjTypes.ActivityRuleset, ObjInfoIcon.Dashboard)]
    public class DashboardTile : Obj
    {
        /// <summary>
        ///  Ensures that types are consistent when saving Objects to the database
        /// </summary>
        public override ObjTypes A
        {
            // Always ActivityRuleset, the same type named in the class attribute above.
            get { return ObjTypes.ActivityRuleset; }
        }

        public enum Category
        {
            Basic
        }

        /// <summary>
        ///  The Category defines the type of chart to show 
        /// </summary>
        public virtual DashboardTile.Category B
        {
            // The stored integer is cast without checking, so a value with no Category member
            // comes back as that bare number.
            get { return (DashboardTile.Category)base.B; }
            set { base.B = (int)value; }
        }

        /// <summary>
        ///  Categories are values in paired bit positions
        /// </summary>
        [Flags]
        public enum ChartOptions
        {
            ShowLegend = 0x0001,
        }

        /// <summary>
        /// The values are 1, 2 and 4 with no zero member. A stored 0 therefore maps to no named
        /// chart type, and GetIconName falls back to the default icon.
        /// </summary>
        public enum ChartTypes
        {
            Pie = 1,
            HortizontalBar = 2,
            Inboxes = 4,
        }

        public virtual DashboardTile.ChartTypes C
        {
            get { return (DashboardTile.ChartTypes)base.C; }
            set { base.C = (int)value; }
        }



        /// <summary>
        /// Each index is the position of the matching entry in SystemAtts. Reordering either one
        /// breaks the GroupBy, ParentWhere and VisibleActivityStates getters.
        /// </summary>
        public enum SysAttIdx
        {
            GroupBy = 0,
            ParentWhere = 1,
            VisibleActivityStates = 2,
        }

        /// <summary>
        ///   System attributes to cater for this template's requirements
        /// </summary>
        public override List<DataAtt> SystemAtts
        {
            get
            {
                // Built once per instance and reused, so the getters below all index into the same
                // list.
                if (_SystemAtts == null)
                {
                    _SystemAtts = new List<DataAtt>
                    {
                        new DataAtt {id = 1341, B = (int)this.A, C = DataAtt.DataTypes.String, D = "GroupBy", E = DataAtt.Category.System},
                        new DataAtt {id = 1342, B = (int)this.A, C = DataAtt.DataTypes.String, D = "ParentWhere", E = DataAtt.Category.System},
                        new DataAtt {id = 1343, B = (int)this.A, C = DataAtt.DataTypes.String, D = "VisibleActivityStates", E = DataAtt.Category.System}
                    };
                }
                return _SystemAtts;
            }
        }

        public static string GetIconName(DashboardTile.ChartTypes c)
        {
            switch (c)
            {
                case ChartTypes.Pie: return "ic_pie_blue.png";
                case ChartTypes.HortizontalBar: return "ic_chart_blue.png";
                case ChartTypes.Inboxes: return "ic_inbox_blue.png";
                default: return "ic_dashboard_blue.png";
            }
        }


        /// <summary>
        ///  dashboard tiles are filtered by PivotTree groups & ParentWhere Hierarchy filters etc
        /// </summary>

        public string GroupBy
        {
            // Returns null when no data record is attached instead of throwing.
            get { return this.SystemAtts[(int)SysAttIdx.GroupBy].DataRec?.vString(); }
        }
        public string ParentWhere
        {
            get { return this.SystemAtts[(int)SysAttIdx.ParentWhere].DataRec?.vString(); }
        }
        public string VisibleActivityStates
        {
            get { return this.SystemAtts[(int)SysAttIdx.VisibleActivityStates].DataRec?.vString(); }
        }
    }
}
