/*
 * Describes a team through several parts: system attributes built once and cached, a team type
 * held in the base B, activation-code validation, an icon chosen by type, and conversion of a
 * stored hex colour string into three RGB bytes. AttIdx positions must match the order in which
 * SystemAtts adds entries. That includes the custom activity status pairs, which a loop generates
 * from AttCustomActivityStatus_Min.
 */
using System.Collections.Generic;
using Telbevex.Base.Objects;

namespace Telbevex.Base.Objects
{
    public class Team : Obj
    {
        /// <summary>
        /// The loop in SystemAtts runs NumberOfScopeStates (9) times and uses ids 1321 through 1338
        /// of this range.
        /// </summary>
        public const int AttCustomActivityStatus_Min = 1321;
        public const int AttCustomActivityStatus_Max = 1340;
        public const int NumberOfScopeStates = 9;
        public const int ActivationCodeLength = 8;

        /// <summary>
        /// These are positions in the SystemAtts list. The seven fixed entries take 0 to 6 and the
        /// generated pairs start at 7, so CustomActivityStatus7b is 20.
        /// </summary>
        public enum AttIdx
        {
            ActivationCode = 0,
            NotUsedAnymore = 1,
            EmailFooterAE = 2,
            Abbreviation = 3,
            TeamEmailSubscriptions = 4,
            IsSchedulingEnabled = 5,
            DashboardColor = 6,
            CustomActivityStatus1a = 7, CustomActivityStatus1b,
            CustomActivityStatus2a, CustomActivityStatus2b,
            CustomActivityStatus3a, CustomActivityStatus3b,
            CustomActivityStatus4a, CustomActivityStatus4b,
            CustomActivityStatus5a, CustomActivityStatus5b,
            CustomActivityStatus6a, CustomActivityStatus6b,
            CustomActivityStatus7a, CustomActivityStatus7b,
        }

        public override ObjTypes A { get { return ObjTypes.Team; } }
        
        public override List<DataAtt> SystemAtts 
        { 
            get 
            {
                if (_SystemAtts == null)
                {
                    _SystemAtts = new List<DataAtt>();
                    _SystemAtts.Add(new DataAtt { id = 1221, B = (int)A, C = DataAtt.DataTypes.String, D = "Activation Code", E = DataAtt.Category.System });
                    _SystemAtts.Add(new DataAtt { id = 1222, B = (int)A, C = DataAtt.DataTypes.Numeric, D = "Not Used Anymore", E = DataAtt.Category.System });
                    _SystemAtts.Add(new DataAtt { id = 1223, B = (int)A, C = DataAtt.DataTypes.String, D = "Email Footer (AE)", E = DataAtt.Category.System });
                    _SystemAtts.Add(new DataAtt { id = 1224, B = (int)A, C = DataAtt.DataTypes.String, D = "Abbreviation", E = DataAtt.Category.System });
                    _SystemAtts.Add(new DataAtt { id = 1225, B = (int)A, C = DataAtt.DataTypes.String, D = "TeamEmailSubscriptions", E = DataAtt.Category.System });
                    _SystemAtts.Add(new DataAtt { id = 1226, B = (int)A, C = DataAtt.DataTypes.Boolean, D = "Scheduling Enabled", E = DataAtt.Category.System });
                    _SystemAtts.Add(new DataAtt { id = 1227, B = (int)A, C = DataAtt.DataTypes.String, D = "Dashboard Color", E = DataAtt.Category.System });

                    // i = 0 adds ids 1321 and 1322 at positions 7 and 8, and i = 8 adds 1337 and
                    // 1338 at 23 and 24, giving 25 entries in total.
                    for (int i = 0; i < Team.NumberOfScopeStates; i++)
                    {
                        _SystemAtts.Add(new DataAtt { id = Team.AttCustomActivityStatus_Min + (i * 2), B = (int)A, C = DataAtt.DataTypes.String, D = $"Custom Activity Status {i}a", E = DataAtt.Category.System });
                        _SystemAtts.Add(new DataAtt { id = 1322 + (i * 2), B = (int)A, C = DataAtt.DataTypes.String, D = $"Custom Activity Status {i}b", E = DataAtt.Category.System });
                    }
                }
                return _SystemAtts; 
            } 
        }

        public virtual new TeamTypes B { get { return (TeamTypes)base.B; } set { base.B = (int)value; } }

        /// <summary>
        /// A valid code has exactly eight characters that int.TryParse accepts, and null returns
        /// false. For example, "12345678" passes and "1234567" fails on length; eight digits always
        /// fit in an int.
        /// </summary>
        public static bool IsActivationCodeValid(string test)
        {
            if (test == null || test.Length != ActivationCodeLength)
                return false;

            int retv;
            if (!int.TryParse(test, out retv))
                return false;

            return true;
        }

        /// <summary>
        /// None and any undefined value fall through to the internal team icon, so ExternalTeam is
        /// the only type with a different name.
        /// </summary>
        public static string GetIconName(TeamTypes teamType)
        {
            switch (teamType)
            {

                case TeamTypes.None:
                    break;
                case TeamTypes.InternalTeam:
                    return "ic_team_internal_blue.png";
                case TeamTypes.ExternalTeam:
                    return "ic_team_external_team_blue.png";
                default:
                    break;
            }
            return "ic_team_internal_blue.png";
        }

        /// <summary>
        /// Convert the team color RGB string into a value byte array for passing to avalonia color
        /// </summary>
        /// <returns></returns>
        public byte[] GetTeamColorRGB()
        {
            // AttIdx.DashboardColor is position 6, the entry with id 1227.
            var att = this.SystemAtts[(int)AttIdx.DashboardColor];

            // not a valid attribute and/or value.
            if (att == null || att.DataRec == null || att.DataRec.v == null || att.DataRec.vString().Length <= 0)
                return null;

            // For example, "#FF112233" loses the "#" to become "FF112233"; its eight characters
            // drop the first two to give "112233", and the three pairs parse to 17, 34 and 51. A
            // six-digit value such as "112233" skips both trims.
            string sHtmlColor = att.DataRec.vString();
            if (sHtmlColor.StartsWith("#"))
                sHtmlColor = sHtmlColor.Substring(1);
            // With eight hex digits, the first two are discarded so the remaining six are read as
            // red, green and blue.
            if (sHtmlColor.Length == 8)
                sHtmlColor = sHtmlColor.Substring(2);

            byte[] iRGB = new byte[3];
            // Each two-character slice is parsed as hexadecimal; a non-hex character makes
            // byte.Parse throw instead of returning null.
            iRGB[0] = byte.Parse(sHtmlColor.Substring(0, 2), System.Globalization.NumberStyles.HexNumber);
            iRGB[1] = byte.Parse(sHtmlColor.Substring(2, 2), System.Globalization.NumberStyles.HexNumber);
            iRGB[2] = byte.Parse(sHtmlColor.Substring(4, 2), System.Globalization.NumberStyles.HexNumber);

            return iRGB;
        }

        /// <summary>
        /// These values travel through the base integer B, so 0, 1 and 2 are what the B getter
        /// casts back.
        /// </summary>
        public enum TeamTypes
        {
            None = 0,
            InternalTeam = 1,
            ExternalTeam = 2
        }

    }
}
