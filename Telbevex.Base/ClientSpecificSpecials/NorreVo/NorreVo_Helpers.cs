/*
 * Holds fixed ids for the client and its projects, plus two helpers built on them. IsNorrevoProj
 * tests a project id against those constants, and InitFromObj uses a NorreVo_Def's inspection-date
 * attribute id to turn a pivot node's raw tick value into a short date label.
 */
using Telbevex.Base.Objects;
using Telbevex.Base.Objects.PivotTree;
using Telbevex.Base.ViewModels.Pivot;
using System;


namespace Telbevex.Base.ClientSpecificSpecials.NorreVo {
    public static class NorreVo_Helpers {
        #region Constants
        public const int Client_NorreVo = 12974; 
        public const int Client_NorreVo_Project_DBFO1 = 13158;
        public const int Client_NorreVo_Project_DBFO2 = 13159;
        public const int Client_NorreVo_Project_Eastern = 13134;
        public const int Client_NorreVo_Project_Northern = 12982;
        public const int Client_NorreVo_Project_PPPUnit = 13135;
        public const int Client_NorreVo_Project_Southern = 13136;
        public const int Client_NorreVo_Project_Western = 13137;
        #endregion

        #region Core
        public static bool IsNorrevoProj(int proj_id) {
            // Eastern to Western spans 13134 to 13137, so it also covers PPPUnit and Southern, and
            // DBFO1 to DBFO2 spans 13158 to 13159; for example 13135 returns true, while the
            // client id 12974 itself returns false.
            if (proj_id == Client_NorreVo_Project_Northern || (proj_id >= Client_NorreVo_Project_Eastern && proj_id <= Client_NorreVo_Project_Western) || (proj_id >= Client_NorreVo_Project_DBFO1 && proj_id <= Client_NorreVo_Project_DBFO2)) {
                return true;
            } else {
                return false;
            }
        }
        #endregion

        #region 2021 note
        public static void InitFromObj(NorreVo_Def norrevo, PivotNode_VM node, PivotCore_VM core, Obj o) {
            // Levels is indexed with node.Level - 1, so node levels count from 1 and Level must
            // lie between 1 and the number of levels.
            PivotTreeLevel l = core.pt.Levels[node.Level - 1];
            if (l != null) {
                if (l.B == PivotTreeLevel.Category.AE_AttributeValue) {
                    if (l.Scopes != null) {
                        if (l.Scopes.Count == 1) {
                            PivotTreeLevelScope scope = l.Scopes[0];
                            if (scope != null) {
                                if (scope.Params != null) {
                                    if (scope.Params.Count == 1) {
                                        // Only a level scoped to exactly one parameter equal to
                                        // the inspection-date attribute id is rewritten; any other
                                        // level leaves the node untouched.
                                        if (scope.Params[0] == norrevo.ATT_InspectionDate) {
                                            long v;
                                            // A failed parse leaves v at 0, so an empty or
                                            // non-numeric raw value, like zero or a negative one,
                                            // keeps the description unchanged; a positive value is
                                            // read as DateTime ticks and shown in the current
                                            // culture's short date format.
                                            long.TryParse(node.RawAttribValue, out v);
                                            if (v > 0) {
                                                DateTime d = new DateTime(v);
                                                node.Description = d.ToShortDateString();
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
