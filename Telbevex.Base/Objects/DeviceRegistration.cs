/*
 * Records a device registered for push notifications. The inherited fields are reused through
 * typed wrappers: B holds the platform, C the notification preference flags, D the device id and E
 * an active flag. Five system attributes hold the token, hub registration id, creation and update
 * times and a device name. Each property setter first ensures a DataRec exists, so writes never
 * meet a null record. Create builds an active device with all notifications on and fills every
 * attribute.
 */
using System;
using System.Collections.Generic;

namespace Telbevex.Base.Objects
{
	public class DeviceRegistration : Obj
	{
		public enum PlatformType
		{
			Unknown = 0,
			Android = 1,
			iOS = 2
		}

		/// <summary>
		/// All is 109, the OR of the five named bits 1, 4, 8, 32 and 64.
		/// </summary>
		[Flags]
		public enum NotificationPreferenceFlags
		{
			None = 0,
			ActivityEvent = 1 << 0,
			ActivityDueSoon = 1 << 2,
			ActivityOverdue = 1 << 3,
			TeamAnnouncement = 1 << 5,
			AccessRequest = 1 << 6,
			All = ActivityEvent | ActivityDueSoon | ActivityOverdue | TeamAnnouncement | AccessRequest
		}

		public enum SysAttIdx
		{
			DeviceToken = 0,
			NotificationHubRegistrationId,
			CreatedUtc,
			UpdatedUtc,
			DeviceName
		}

		public override ObjTypes A => ObjTypes.DeviceRegistration;
		/// <summary>
		/// These are declared with new, so code holding an Obj reference still sees the raw int in
		/// B and C.
		/// </summary>
		public new PlatformType B { get => (PlatformType)base.B; set => base.B = (int)value; }
		public new NotificationPreferenceFlags C { get => (NotificationPreferenceFlags)base.C; set => base.C = (int)value; }
		public string DeviceId { get => base.D; set => base.D = value; }
		/// <summary>
		/// Only the stored value 1 reads as active; any other integer reads as inactive.
		/// </summary>
		public bool IsActive { get => base.E == 1; set => base.E = value ? 1 : 0; }

		public override List<DataAtt> SystemAtts
		{
			get
			{
				if (_SystemAtts == null)
				{
					_SystemAtts = new List<DataAtt>
					{
						new DataAtt { id = 1601, B = 0x0279, C = DataAtt.DataTypes.String, D = "Device Token", E = DataAtt.Category.System },
						new DataAtt { id = 1602, B = 0x0279, C = DataAtt.DataTypes.String, D = "Notification Hub Registration Id", E = DataAtt.Category.System },
						new DataAtt { id = 1603, B = 0x0279, C = DataAtt.DataTypes.Date, D = "Created Utc", E = DataAtt.Category.System },
						new DataAtt { id = 1604, B = 0x0279, C = DataAtt.DataTypes.Date, D = "Updated Utc", E = DataAtt.Category.System },
						new DataAtt { id = 1605, B = 0x0279, C = DataAtt.DataTypes.String, D = "Device Name", E = DataAtt.Category.System }
					};
				}

				return _SystemAtts;
			}
		}

		/// <summary>
		/// The getter returns null when no DataRec exists, but an empty string when a record exists
		/// with a null value, since vString maps null to "".
		/// </summary>
		public string DeviceToken
		{
			get => SystemAtts[0].DataRec?.vString();
			set { EnsureDataRec(0); SystemAtts[0].DataRec.v = value; }
		}

		public string NotificationHubRegistrationId
		{
			get => SystemAtts[1].DataRec?.vString();
			set { EnsureDataRec(1); SystemAtts[1].DataRec.v = value; }
		}

		public DateTime? CreatedUtc
		{
			get => SystemAtts[2].DataRec?.vDate();
			// The DateTime is stored as an object in v; reading it back goes through
			// DataRec.vDate.
			set { EnsureDataRec(2); SystemAtts[2].DataRec.v = value; }
		}

		public DateTime? UpdatedUtc
		{
			get => SystemAtts[3].DataRec?.vDate();
			set { EnsureDataRec(3); SystemAtts[3].DataRec.v = value; }
		}

		public string DeviceName
		{
			get => SystemAtts[4].DataRec?.vString();
			set { EnsureDataRec(4); SystemAtts[4].DataRec.v = value; }
		}

		#region Notification Helpers
		/// <summary>
		/// Returns true when the specified notification preference flag is enabled.
		/// </summary>
		public bool IsNotificationEnabled(NotificationPreferenceFlags flag)
			=> (C & flag) == flag;

		/// <summary>
		/// Enables a notification preference flag. No-op if already enabled.
		/// </summary>
		public void EnableNotification(NotificationPreferenceFlags flag)
			=> C |= flag;

		/// <summary>
		/// Disables a notification preference flag. No-op if already disabled.
		/// </summary>
		public void DisableNotification(NotificationPreferenceFlags flag)
			=> C = C & ~flag;

		/// <summary>
		/// Replaces all current notification preferences with the supplied flags.
		/// </summary>
		public void SetNotificationPreferences(NotificationPreferenceFlags flags)
			=> C = flags;
		#endregion

		/// <summary>
		/// The initializer sets the typed wrappers before AddEmptyDataRecs gives all five
		/// attributes an empty record, including the hub registration id that no setter here fills.
		/// CreatedUtc and UpdatedUtc read the clock separately, so they can differ slightly. With a
		/// null deviceName, the DeviceName getter afterwards returns an empty string.
		/// </summary>
		public static DeviceRegistration Create(string deviceId, string deviceToken, PlatformType platform, string deviceName = null)
		{
			var device = new DeviceRegistration
			{
				DeviceId = deviceId,
				B = platform,
				C = NotificationPreferenceFlags.All,
				IsActive = true
			};

			device.AddEmptyDataRecs();
			device.DeviceToken = deviceToken;
			device.CreatedUtc = DateTime.UtcNow;
			device.UpdatedUtc = DateTime.UtcNow;
			device.DeviceName = deviceName;

			return device;
		}
	}
}
