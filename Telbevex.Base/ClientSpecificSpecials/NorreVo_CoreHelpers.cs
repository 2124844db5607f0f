/*
 * Maps a project id to the ids that project uses: team, work folder, work view, five rulesets, and
 * the attribute ids for inspection, defect and legacy condition data. The constructor fills these
 * from a switch on the project id, so all values are fixed once built except those with public
 * setters. NorreVo_Helpers.InitFromObj reads ATT_InspectionDate from an instance to decide which
 * pivot nodes show a date.
 */
using Telbevex.Base.Objects;
using Telbevex.Base.Objects.PivotTree;
using Telbevex.Base.ViewModels.Pivot;

namespace Telbevex.Base.ClientSpecificSpecials {
    public class NorreVo_Def {
        public int Proj_id { get; private set; }
        public int Team_id { get; private set; }
        public int WorkFolder_id { get; private set; }
    
        public int WorkView_id { get; private set; }

        /// <summary>
        /// Rulesets and most attribute ids have public setters, so a caller can override the
        /// constructor's values afterwards; the ids above and ATT_InspectionDate and
        /// ATT_InspectionType can only be set in the constructor.
        /// </summary>
        public int Ruleset1_BridgeSummary { get; set; }
        public int Ruleset2_ElementScores { get; set; }
        public int Ruleset3_Defects  { get; set; }
        public int Ruleset4_LegacyOverall { get; set; }
        public int Ruleset5_LegacyDetail { get; set; }

        /// <summary>
        /// Compared against a pivot scope's single parameter in NorreVo_Helpers.InitFromObj; it is
        /// 0 for a project with no case in the constructor.
        /// </summary>
        public int ATT_InspectionDate { get; private set; }       
        public int ATT_InspectionType { get; private set; }

        public int ATT_Notes       { get; set; }
        public int ATT_BCIAverage  { get; set; }
        public int ATT_BCICritical  { get; set; }
        public int ATT_Severity  { get; set; }
        public int ATT_Extent  { get; set; }
        public int ATT_Component { get; set; }
        public int ATT_Element { get; set; }
        public int ATT_DefectCode  { get; set; }
        public int ATT_Part  { get; set; }
        public int ATT_Number  { get; set; }
        public int ATT_NamesPersonsInvolved  { get; set; }

        public int ATT_Legacy_Condition1 { get; set; }
        public int ATT_Legacy_Condition2 { get; set; }
        public int ATT_Legacy_Condition3 { get; set; }
        public int ATT_Legacy_Condition4 { get; set; }
        public int ATT_Legacy_Condition5 { get; set; }
        public int ATT_Legacy_Condition6 { get; set; }
        public int ATT_Legacy_Condition7 { get; set; }
        public int ATT_Legacy_OverallPriority { get; set; }
        public int ATT_Legacy_PhotographsLinked { get; set; }

        public int ATT_LegacyDetail_Component { get; set; }
        public int ATT_LegacyDetail_ComponentNumber { get; set; }
        public int ATT_LegacyDetail_Defect { get; set; }
        public int ATT_LegacyDetail_Element { get; set; }
        public int ATT_LegacyDetail_Extent { get; set; }
        public int ATT_LegacyDetail_Severity { get; set; }



        /// <summary>
        /// Only project ids with a case below get non-zero team, folder, ruleset and attribute ids;
        /// every other id, including others that NorreVo_Helpers.IsNorrevoProj accepts such as
        /// 13159, keeps them at 0.
        /// </summary>
        public NorreVo_Def(int proj_id) {
            Proj_id = proj_id;
            // Set before the switch, so every instance gets the same work view id whatever the
            // project.
            WorkView_id = 10893;


            switch (proj_id) {


                // 12982 equals NorreVo_Helpers.Client_NorreVo_Project_Northern.
                case 12982:
                    Team_id = 13000;
                    WorkFolder_id = 155743;

                    Ruleset1_BridgeSummary = 33396;
                    Ruleset2_ElementScores = 47780;
                    Ruleset3_Defects = 47785;
                    Ruleset4_LegacyOverall = 106274;
                    Ruleset5_LegacyDetail = 106287;

                    ATT_Notes = 33392;
                    ATT_BCIAverage = 33393;
                    ATT_BCICritical = 33394;
                    ATT_Severity = 14489;
                    ATT_Extent = 14490;
                    ATT_Component = 33273;
                    ATT_Element = 118310;
                    ATT_InspectionDate = 33391;
                    ATT_InspectionType = 106265;
                    ATT_DefectCode = 33274;
                    ATT_Part = 91948;
                    ATT_Number = 91949;
                    
                    ATT_NamesPersonsInvolved = 15687;
                    ATT_Legacy_Condition1 = 106266;
                    ATT_Legacy_Condition2 = 106267;
                    ATT_Legacy_Condition3 = 106268;
                    ATT_Legacy_Condition4 = 106269;
                    ATT_Legacy_Condition5 = 106270;
                    ATT_Legacy_Condition6 = 106271;
                    ATT_Legacy_Condition7 = 106272;
                    ATT_Legacy_OverallPriority = 106273;
                    ATT_Legacy_PhotographsLinked = 14504;
                    ATT_LegacyDetail_Component = 106282;
                    ATT_LegacyDetail_ComponentNumber = 106283;
                    ATT_LegacyDetail_Defect = 106284;
                    ATT_LegacyDetail_Element = 106281;
                    ATT_LegacyDetail_Extent = 106285;
                    ATT_LegacyDetail_Severity = 106286;


                    break;


                // 13158 equals NorreVo_Helpers.Client_NorreVo_Project_DBFO1; this case assigns the
                // same set of ids as the case above, in a different order, and each property is
                // set once so the order has no effect.
                case 13158:
                    Team_id = 13126;
                    WorkFolder_id = 155750;

                    Ruleset1_BridgeSummary = 100127;
                    Ruleset2_ElementScores = 100124;
                    Ruleset3_Defects = 100120;
                    Ruleset4_LegacyOverall = 100135;
                    Ruleset5_LegacyDetail = 100131;

                    ATT_BCIAverage = 100098;
                    ATT_BCICritical = 100099;
                    ATT_Component = 100096;
                    ATT_DefectCode = 100097;
                    ATT_Element = 100093;
                    ATT_Extent = 100094;
                    ATT_InspectionDate = 100102;
                    ATT_InspectionType = 100103;
                    ATT_NamesPersonsInvolved = 100100;
                    ATT_Notes = 100101;
                    ATT_Number = 100092;
                    ATT_Part = 100091;
                    ATT_Severity = 100095;
                    ATT_Legacy_Condition1 = 100110;
                    ATT_Legacy_Condition2 = 100111;    
                    ATT_Legacy_Condition3 = 100112;
                    ATT_Legacy_Condition4 = 100113;
                    ATT_Legacy_Condition5 = 100114;
                    ATT_Legacy_Condition6 = 100115;
                    ATT_Legacy_Condition7 = 100116;
                    ATT_Legacy_OverallPriority = 100117;
                    ATT_Legacy_PhotographsLinked = 100118;
                    ATT_LegacyDetail_Component = 100104;
                    ATT_LegacyDetail_ComponentNumber = 100105;
                    ATT_LegacyDetail_Defect = 100106;
                    ATT_LegacyDetail_Element = 100107;
                    ATT_LegacyDetail_Extent = 100108;
                    ATT_LegacyDetail_Severity = 100109;


                    break;


              
                // Leaves every id except Proj_id and WorkView_id at its default of 0.
                default:
                    break;
            }


     
        }
    }
}
