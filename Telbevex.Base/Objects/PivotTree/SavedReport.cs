using Telbevex.Base.Utils;
using Telbevex.Base.ViewModels.Pivot;
using System;
using System.Collections.Generic;

namespace Telbevex.Base.Objects.PivotTree
{
    /// <summary>
    ///  This will list a set of options for displaying Activities in the Pivot Tree for display.
    ///  A tree grouping can be recursive with n levels, each containing an option
    ///  
    ///  A Pivot Tree is effectively a saved Search that returns a root level, which has n levels of grouping options,
    ///  e.g. Coordinates v? Activity status
    /// </summary>
    [TELBEVEX_ObjectDefinition("Pivot Tree", ObjTypes.PivotTreeSavedReport, ObjInfoIcon.Document)]
    public class SavedReport: Obj
    {
        /// <summary>
        ///  Ensures that types are consistent when saving Objects to the database
        /// </summary>
        public override ObjTypes A
        {
            // Always PivotTreeSavedReport, the same type named in the class attribute above.
            get { return ObjTypes.PivotTreeSavedReport; }
        }

        /// <summary>
        /// Undefined is 0, so a report whose stored B was never set reads as Undefined and
        /// GetIconFont1 returns "Output".
        /// </summary>
        public enum OutputDestination
        {
            Undefined,
            Spreadsheet,
            Dashboard,
            Timeline
        }

        public virtual OutputDestination B
        {
            get { return (OutputDestination)base.B; }
            set { base.B = (int)value; }
        }


        /// <summary>
        /// None is 0. ActivityStateTimeline has no icon case, so on a dashboard it gives a null
        /// icon, the same as None.
        /// </summary>
        public enum SpecialConditions
        {
            None,
            TeamBreakdown,
            StatusOverview,
            ProgressBreakdown,
            Schedule,
            Alerts,  
            ActivityStateTimeline
        }
        public virtual SpecialConditions C
        {
            get { return (SpecialConditions)base.C; }
            set { base.C = (int)value; }
        }



        /// <summary>
        ///  This information will be saved against each findset item, so it will have an instance per Activity
        /// </summary>
        public enum SysAttIdx
        {
            /// <summary>
            /// Each value is the position of the attribute with the same name in SystemAtts. The
            /// ids run in the same order, so id = 1541 + index. For example, PageScale is index 14
            /// and id 1555. PageScale gets 14 implicitly because it follows PageMarginsMM = 13.
            /// </summary>
            Param1 = 0,
            Param2 = 1,
            Param3 = 2,
            LongDescription = 3,
            SSAttribs = 4,
            SSWidths = 5,
            Title1 = 6,
            Title2 = 7,
            Title3 = 8,
            Title4 = 9,
            IntegerOptions = 10,
            PageWidthMM = 11,
            PageHeightMM = 12,
            PageMarginsMM=13,
            PageScale
        }

        /// <summary>
        ///   System attributes to cater for Graph levels that deal with views, relview depth etc
        /// </summary>
        public override List<DataAtt> SystemAtts
        {
            get
            {
                // Created on first access and cached for the life of the instance.
                if (_SystemAtts == null)
                {
                    // The order must match SysAttIdx. The first ten entries hold strings.
                    // IntegerOptions and the page width, height, margin and scale entries are
                    // numeric.
                    _SystemAtts = new List<DataAtt>
                    {
                        new DataAtt {id = 1541, B = (int)this.A, C = DataAtt.DataTypes.String, D = "Param1", E = DataAtt.Category.System},
                        new DataAtt {id = 1542, B = (int)this.A, C = DataAtt.DataTypes.String, D = "Param2", E = DataAtt.Category.System},
                        new DataAtt {id = 1543, B = (int)this.A, C = DataAtt.DataTypes.String, D = "Param3", E = DataAtt.Category.System},
                        new DataAtt {id = 1544, B = (int)this.A, C = DataAtt.DataTypes.String, D = "LongDescription", E = DataAtt.Category.System},
                        new DataAtt {id = 1545, B = (int)this.A, C = DataAtt.DataTypes.String, D = "SSAttribs", E = DataAtt.Category.System},
                        new DataAtt { id = 1546, B = (int)A, C = DataAtt.DataTypes.String, D = "SSWidths", E = DataAtt.Category.System },
                        new DataAtt { id = 1547, B = (int)A, C = DataAtt.DataTypes.String, D = "Title1", E = DataAtt.Category.System },
                        new DataAtt { id = 1548, B = (int)A, C = DataAtt.DataTypes.String, D = "Title2", E = DataAtt.Category.System },
                        new DataAtt { id = 1549, B = (int)A, C = DataAtt.DataTypes.String, D = "Title3", E = DataAtt.Category.System },
                        new DataAtt { id = 1550, B = (int)A, C = DataAtt.DataTypes.String, D = "Title4", E = DataAtt.Category.System },
                        new DataAtt { id = 1551, B = (int)A, C = DataAtt.DataTypes.Numeric, D = "IntegerOptions",E = DataAtt.Category.System },
                        new DataAtt { id = 1552, B = (int)A, C = DataAtt.DataTypes.Numeric, D = "PageWidthMM",E = DataAtt.Category.System },
                        new DataAtt { id = 1553, B = (int)A, C = DataAtt.DataTypes.Numeric, D = "PageHeightMM",E = DataAtt.Category.System },
                        new DataAtt { id = 1554, B = (int)A, C = DataAtt.DataTypes.Numeric, D = "PageMarginsMM", E = DataAtt.Category.System },
                        new DataAtt { id = 1555, B = (int)A, C = DataAtt.DataTypes.Numeric, D = "PageScale", E = DataAtt.Category.System },
                    };
                }
                return _SystemAtts;
            }
        }

        /// <summary>
        ///  Temporarily used to store values / scopes that will be output
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public PivotNode_VM OutputScopedNode { get; set; }

        public bool KeepTempTableWhenWeInit { get; set; }

        public static string GetIconName()
        {
            return "ic_arrow_right_blue.png";
        }

        public override string GetIconFont1()
        {
            // Dashboard reports take their icon from C. A Dashboard report whose C has no case
            // here returns null. Undefined and any value outside the enum fall through to
            // "Output".
            switch (B)
            {
                case SavedReport.OutputDestination.Dashboard:
                    switch (C) { 

                        case SpecialConditions.TeamBreakdown:
                            return "AccountMultiple";
                        case SpecialConditions.StatusOverview:
                            return "ChartPie";
                        case SpecialConditions.ProgressBreakdown:
                            return "ChartBox";
                        case SpecialConditions.Schedule: 
                            return "CalendarRange";                     
                        case SpecialConditions.Alerts: 
                            return "AlertDecagram";
                    }

                    return null; // Dash
                case SavedReport.OutputDestination.Spreadsheet:
                    return "FileDocument";
                case SavedReport.OutputDestination.Timeline:
                    return "ChartAreaspline";
            }

            return "Output";
        }

        public override string GetIconFont2()
        {
            return null;
        }
    }
}
