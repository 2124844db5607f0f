/*
 * Describes a project: its system attribute list, state and flag enums, two connection-info
 * objects, two runtime-only object slots that JSON skips, and activation-code validation. AttIdx
 * maps names to list positions, and the builder in SystemAtts must keep the same order. The custom
 * activity status attributes are generated in a loop as eight a/b pairs, with ids starting at
 * AttCustomActivityStatus_Min.
 */
using System.Collections.Generic;

namespace Telbevex.Base.Objects
{
    public class Project : Obj
    {
        /// <summary>
        /// These bound the id range for custom activity status attributes. The loop in SystemAtts
        /// uses 1301 through 1316 of the 1301–1320 range.
        /// </summary>
        public const int AttCustomActivityStatus_Min = 1301;
        public const int AttCustomActivityStatus_Max = 1320;
        public const int ActivationCodeLength = 10;

        #region Flags and Enumerations

        /// <summary>
        /// EmailFooterAE is 8 because position 7 holds the unnamed Boolean attribute with id 1208.
        /// The custom status members continue implicitly from 9, so CustomActivityStatus8b is 24.
        /// </summary>
        public enum AttIdx
        {
            ActivationCode = 0,
            ExpiryDateTicks = 1,
            ApiAddressMobile = 2,
            ApiAddressDesktopAE = 3,
            ApiAddressDesktopEX = 4,
            DataSourceUrlPrefix = 5,
            LastSynchedWithSIMWhenLastModified = 6,
            EmailFooterAE = 8,
            CustomActivityStatus1a = 9, CustomActivityStatus1b,
            CustomActivityStatus2a, CustomActivityStatus2b,
            CustomActivityStatus3a, CustomActivityStatus3b,
            CustomActivityStatus4a, CustomActivityStatus4b,
            CustomActivityStatus5a, CustomActivityStatus5b,
            CustomActivityStatus6a, CustomActivityStatus6b,
            CustomActivityStatus7a, CustomActivityStatus7b,
            CustomActivityStatus8a, CustomActivityStatus8b,
        }

        public enum ProjectStates
        {
            Active = 0,
            UnderMaintenance,
            BehindOnPaymentsWarning,
            Inactive_LockedByLorvoTec,
            Inactive_CanBeReactivated,
            Inactive_ClosedAndHidden,
            ReadOnly,
            Demo
        }

        /// <summary>
        /// The values are powers of two so they combine with bitwise OR; for example, AllowADO |
        /// IsOnPremises is 132, and each flag is tested with a mask.
        /// </summary>
        [System.Flags]
        public enum SpecialProjectFlags
        {
            None = 0,

            UsesAlternateAPIs = 1, // Different API Addresses will be used
            IsSystemMaintenanceEnabled = 2,
            AllowADO = 4,
            IsWbsSchedulingEnabled = 8,
            IsExportToDADEnabled = 16,
            UpdateDetectedAndNowRequiresMaintenance = 32,
            IsOpsAndMaintenanceProject = 64,
            IsOnPremises = 128,
        }


        #endregion

        #region Properties

        public override ObjTypes A { get { return ObjTypes.Project; } }

        /// <summary>
        /// This hides the base B but keeps the same int value; unlike the other object classes, it
        /// does not convert to an enum.
        /// </summary>
        public virtual new int B
        {
            get { return base.B; }
            set { base.B = value; }
        }

        #region Deserialised and not Serialised Properties

        /// <summary>
        /// Newtonsoft.Json skips these properties, so after a project is deserialised they stay
        /// null until code sets them.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public object dbAE { get; set; }

        [Newtonsoft.Json.JsonIgnore]
        public object dbDAD { get; set; }

        #endregion

        /// <summary>
        /// Unlike the two properties above, these have no JsonIgnore, so Newtonsoft.Json includes
        /// them as nested objects by default.
        /// </summary>
        public DbConnInfo dbInfoLorvoTec { get; set; }
        public DbConnInfo dbInfoDAD { get; set; }


        #endregion

        public static string GetIconName() { return "ic_project_blue.png"; }

        #region iOS Specific serialised items

        public override string GetIconFont1()
        {
            return "BriefcaseOutline";
        }

        #endregion

        public override List<DataAtt> SystemAtts
        {
            get
            {
                if (_SystemAtts == null)
                {
                    _SystemAtts = new List<DataAtt>();
                    _SystemAtts.Add(new DataAtt { id = 1201, B = (int)A, C = DataAtt.DataTypes.String, D = "Activation Code", E = DataAtt.Category.System });
                    _SystemAtts.Add(new DataAtt { id = 1202, B = (int)A, C = DataAtt.DataTypes.String, D = "ExpiryDateTicks", E = DataAtt.Category.System });
                    _SystemAtts.Add(new DataAtt { id = 1203, B = (int)A, C = DataAtt.DataTypes.String, D = "ApiAddressMobile", E = DataAtt.Category.System });
                    _SystemAtts.Add(new DataAtt { id = 1204, B = (int)A, C = DataAtt.DataTypes.String, D = "ApiAddressDesktopAE", E = DataAtt.Category.System });
                    _SystemAtts.Add(new DataAtt { id = 1205, B = (int)A, C = DataAtt.DataTypes.String, D = "ApiAddressDesktopEX", E = DataAtt.Category.System });
                    _SystemAtts.Add(new DataAtt { id = 1206, B = (int)A, C = DataAtt.DataTypes.String, D = "DataSourceUrlPrefix", E = DataAtt.Category.System });
                    _SystemAtts.Add(new DataAtt { id = 1207, B = (int)A, C = DataAtt.DataTypes.Numeric, D = "LastSynchedWithSIMWhenLastModified", E = DataAtt.Category.System });
                    _SystemAtts.Add(new DataAtt { id = 1208, B = (int)A, C = DataAtt.DataTypes.Boolean, D = "", E = DataAtt.Category.System });
                    _SystemAtts.Add(new DataAtt { id = 1209, B = (int)A, C = DataAtt.DataTypes.String, D = "Email Footer (AE)", E = DataAtt.Category.System });

                    // Each pass adds one a/b pair. i = 0 gives ids 1301 and 1302, labelled "0a"
                    // and "0b"; i = 7 gives 1315 and 1316, filling list positions 9 to 24. Labels
                    // count from 0 while AttIdx names count from 1, so index 9
                    // (CustomActivityStatus1a) holds the entry labelled "Custom Activity Status
                    // 0a".
                    for (int i = 0; i < 8; i++)
                    {
                        _SystemAtts.Add(new DataAtt { id = Project.AttCustomActivityStatus_Min + (i * 2), B = (int)A, C = DataAtt.DataTypes.String, D = $"Custom Activity Status {i}a", E = DataAtt.Category.System });
                        _SystemAtts.Add(new DataAtt { id = 1302 + (i * 2), B = (int)A, C = DataAtt.DataTypes.String, D = $"Custom Activity Status {i}b", E = DataAtt.Category.System });
                    }
                }
                return _SystemAtts;
            }
        }

        /// <summary>
        /// A valid code has exactly ActivationCodeLength (10) characters that long.TryParse
        /// accepts, and null returns false. For example, "0123456789" passes, "012345678" fails on
        /// length, and "01234abcde" fails to parse.
        /// </summary>
        public static bool IsActivationCodeValid(string test)
        {
            if (test == null || test.Length != ActivationCodeLength)
                return false;

            long retv;
            if (!long.TryParse(test, out retv))
                return false;

            return true;
        }

        /// <summary>
        /// Returns true for every project without checking any state or flag.
        /// </summary>
        public bool IsDADSIMEnabled()
        {
            return true;
        }
    }
}
