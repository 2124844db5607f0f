/*
 * Holds a user's identity and notification preferences as seven system attributes with fixed ids,
 * read through typed getters that index the cached list by SysAttIdx. Each preference value is
 * stored as a number with bit 128 set as a marker, so a stored 0 or a missing value means no
 * preference and reads back as All. The setters call EnsureDataRec before writing, and the enabled
 * checks go through the getters so they apply the same default.
 */
using System.Collections.Generic;
using System;
using Telbevex.Base.Notifications;

namespace Telbevex.Base.Objects
{
    public class User : Obj
    {
        public enum AuthContexts
        {
            AzureCloud = 1,
            ActiveDirectory = 2,
            Sql = 3,
            NoAuth = 4
        }

        /// <summary>
        /// SystemAtts uses these ids in SysAttIdx order, so each constant's offset from 1241 equals
        /// its list index.
        /// </summary>
        public const int ATT_idKey = 1241;
        public const int ATT_IdentityProvider = 1242;
        public const int ATT_FamilyName = 1243;
        public const int ATT_GivenName = 1244;
        public const int ATT_Email = 1245;
        public const int ATT_NotificationTypePrefs = 1246;
        public const int ATT_NotificationSubTypePrefs = 1247;

        public enum SysAttIdx
        {
            idKey,
            IdentityProvider,
            FamilyName,
            GivenName,
            Email,
            NotificationTypePrefs,
            NotificationSubTypePrefs
        }

        public override ObjTypes A { get { return ObjTypes.User; } }

        #region Properties
        /// <summary>
        /// The base integer is cast both ways. Members start at 1, so a base value of 0 reads back
        /// as an AuthContexts value with no name.
        /// </summary>
        public virtual new AuthContexts B { get { return (AuthContexts)base.B; } set { base.B = (int)value; } }

        /// <summary>
        /// Computed from the Email attribute and skipped by Newtonsoft.Json, so JSON carries only
        /// the attribute itself.
        /// </summary>
        [Newtonsoft.Json.JsonIgnore]
        public string Email { get { return GetEmail(); } }
        #endregion

        #region Methods
        /// <summary>
        /// Each getter returns null when its attribute has no DataRec; otherwise it returns
        /// whatever vString gives.
        /// </summary>
        public string GetEmail() { return SystemAtts[(int)SysAttIdx.Email].DataRec?.vString(); }
        public string GetFamilyName() { return SystemAtts[(int)SysAttIdx.FamilyName].DataRec?.vString(); }
        public string GetGivenName() { return SystemAtts[(int)SysAttIdx.GivenName].DataRec?.vString(); }

        /// <summary>
        /// Reads the stored number, truncates it to int and clears bit 128. For example, 133 gives
        /// 5, 128 gives 0, and null or 0 gives All.
        /// </summary>
        public NotificationType GetNotificationTypePrefs()
        {
            var value = SystemAtts[(int)SysAttIdx.NotificationTypePrefs].DataRec?.vDouble();

            if (value == null || (int)value.Value == 0)
                return NotificationType.All;
            // clear the sentinel 
            return (NotificationType)((int)value.Value &~ 128);
        }

        /// <summary>
        /// Stores flags with bit 128 set. For example, flags 5 stores 133, and flags 0 stores 128,
        /// which the getter reads back as 0 instead of the All default. Any bit 128 already in
        /// flags is lost on reading.
        /// </summary>
        public void SetNotificationTypePrefs(NotificationType flags)
        {
            // The write below dereferences DataRec directly, so it depends on this call leaving
            // one in place.
            this.EnsureDataRec((int)SysAttIdx.NotificationTypePrefs);

            // Set sentinel sign since 0 is a "Not specified" value
            SystemAtts[(int)SysAttIdx.NotificationTypePrefs].DataRec.v = (int)flags | 128;
        }

        /// <summary>
        /// Uses the same decoding as GetNotificationTypePrefs, applied to the sub-type value: null
        /// or 0 gives All, and otherwise bit 128 is cleared.
        /// </summary>
        public NotificationSubType GetNotificationSubTypePrefs()
        {
            var value = SystemAtts[(int)SysAttIdx.NotificationSubTypePrefs].DataRec?.vDouble();

            if (value == null || (int)value.Value == 0)
                return NotificationSubType.All;

            // clear the sentinel 
            return (NotificationSubType)((int)value.Value & ~128);
        }

        /// <summary>
        /// Uses the same marker scheme as SetNotificationTypePrefs; for example, sub-type flags 3
        /// are stored as 131.
        /// </summary>
        public void SetNotificationSubTypePrefs(NotificationSubType flags)
        {
            this.EnsureDataRec((int)SysAttIdx.NotificationSubTypePrefs);

            // Set sentinel sign since 0 is a "Not specified" value
            SystemAtts[(int)SysAttIdx.NotificationSubTypePrefs].DataRec.v = (int)flags | 128;
        }

        /// <summary>
        /// True only when every bit of type is set in the preferences, so a type that combines
        /// several flags needs all of them. With no stored preference, the result depends on the
        /// All value.
        /// </summary>
        public bool IsNotificationTypeEnabled(NotificationType type)
        {
            var flags = this.GetNotificationTypePrefs();
            return (flags & type) == type;
        }

        /// <summary>
        /// Uses the same all-bits test as IsNotificationTypeEnabled, applied to the sub-type
        /// preferences.
        /// </summary>
        public bool IsNotificationSubTypeEnabled(NotificationSubType subType)
        {
            var flags = this.GetNotificationSubTypePrefs();
            return (flags & subType) == subType;
        }
        #endregion

        /// <summary>
        /// The entry order must match SysAttIdx, and the ids come from the ATT_ constants, running
        /// from 1241 to 1247.
        /// </summary>
        public override List<DataAtt> SystemAtts
        {
            get
            {
                if (_SystemAtts == null)
                {
                    _SystemAtts = new List<DataAtt>();
                    _SystemAtts.Add(new DataAtt { id = User.ATT_idKey, B = (int)A, C = DataAtt.DataTypes.String  , D = "idKey"                    , E = DataAtt.Category.System });
                    _SystemAtts.Add(new DataAtt { id = User.ATT_IdentityProvider, B = (int)A, C = DataAtt.DataTypes.String  , D = "IdentityProvider"    , E = DataAtt.Category.System });
                    _SystemAtts.Add(new DataAtt { id = User.ATT_FamilyName, B = (int)A, C = DataAtt.DataTypes.String  , D = "FamilyName"       , E = DataAtt.Category.System });
                    _SystemAtts.Add(new DataAtt { id = User.ATT_GivenName, B = (int)A, C = DataAtt.DataTypes.String  , D = "GivenName"        , E = DataAtt.Category.System });
                    _SystemAtts.Add(new DataAtt { id = User.ATT_Email, B = (int)A, C = DataAtt.DataTypes.String  , D = "Email"              , E = DataAtt.Category.System });
                    _SystemAtts.Add(new DataAtt { id = User.ATT_NotificationTypePrefs, B = (int)A, C = DataAtt.DataTypes.Numeric , D = "NotificationTypePrefs" , E = DataAtt.Category.System });
                    _SystemAtts.Add(new DataAtt { id = User.ATT_NotificationSubTypePrefs, B = (int)A, C = DataAtt.DataTypes.Numeric , D = "NotificationSubTypePrefs" , E = DataAtt.Category.System });
                }
                return _SystemAtts;
            }
        }

        public static string GetIconName()
        {
            return "ic_single_user_blue.png";
        }

        /// <summary>
        /// Appends the email in parentheses when GetEmail returns non-null; otherwise D is returned
        /// alone.
        /// </summary>
        public override string ToString()
        {
            var email = this.GetEmail();
            if (email != null)
                return $"{D} ({email})";

            return D;
        }
    }
}
