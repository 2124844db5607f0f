using System;
using System.Collections.Generic;

namespace Telbevex.Base.Notifications
{
    /// <summary>
    /// Device registration request payload.
    /// </summary>
    public class DeviceRegistrationRequest
    {
        /// <summary>
        /// Platform type (iOS or Android).
        /// </summary>
        public DevicePlatform Platform { get; set; }

        /// <summary>
        /// APNs or FCM device token.
        /// </summary>
        public string DeviceToken { get; set; } = "";

        /// <summary>
        /// Unique identifier for the device.
        /// </summary>
        public string DeviceId { get; set; } = "";

        /// <summary>
        /// User-friendly device name (optional).
        /// </summary>
        public string DeviceName { get; set; } = "";
    }

    /// <summary>
    /// Response containing notification system status information.
    /// </summary>
    public class NotificationStatusResponse
    {
        /// <summary>
        /// Whether the notification system is enabled.
        /// </summary>
        public bool IsEnabled { get; set; }

        /// <summary>
        /// Whether Azure Notification Hub is properly configured.
        /// </summary>
        public bool IsConfigured { get; set; }

        /// <summary>
        /// Configuration status message.
        /// </summary>
        public string ConfigurationMessage { get; set; }
    }

    /// <summary>
    /// Response after device registration.
    /// </summary>
    public class DeviceRegistrationResponse
    {
        /// <summary>
        /// Whether registration was successful.
        /// </summary>
        public bool Success { get; set; }

        /// <summary>
        /// ID of the created or updated device registration.
        /// </summary>
        public int RegistrationId { get; set; }

        /// <summary>
        /// Azure Notification Hub registration ID.
        /// </summary>
        public string NotificationHubRegistrationId { get; set; }

        /// <summary>
        /// Error message if registration failed.
        /// </summary>
        public string ErrorMessage { get; set; }
    }

    /// <summary>
    /// Represents a pending access request for notification purposes.
    /// Used to send notifications to admins about requests awaiting response.
    /// Enhanced to include core properties from TELBEVEX_V_Access_Pending view.
    /// </summary>
    public class PendingAccessRequest
    {
        // Core relationship properties
        /// <summary>
        /// Relationship/Access Request ID.
        /// </summary>
        public int RelId { get; set; }

        /// <summary>
        /// User who is requesting access.
        /// </summary>
        public int RequestingUserId { get; set; }

        /// <summary>
        /// Parent object ID (Asset, Team, or Project ID).
        /// </summary>
        public int ParentId { get; set; }

        // Status and role information
        /// <summary>
        /// Current status of the access request (see AccessRequestStatus constants).
        /// </summary>
        public int CurrentStatus { get; set; }

        /// <summary>
        /// Current role for the access request (see AccessRequestRole constants).
        /// </summary>
        public int CurrentRole { get; set; }

        // User information
        /// <summary>
        /// Display name of the user requesting access.
        /// </summary>
        public string RequestingUserName { get; set; } = "";

        /// <summary>
        /// Email address of the user requesting access.
        /// </summary>
        public string RequestingUserEmail { get; set; } = "";

        // Parent object information
        /// <summary>
        /// Display name of the parent object (Asset, Team, or Project).
        /// </summary>
        public string ParentName { get; set; } = "";

        /// <summary>
        /// Type of the parent object (Asset, Team, or Project).
        /// </summary>
        public string ParentType { get; set; } = "";

        // Hierarchical context
        /// <summary>
        /// Name of the client associated with this request.
        /// </summary>
        public string ClientName { get; set; } = "";

        /// <summary>
        /// Name of the asset associated with this request.
        /// </summary>
        public string AssetName { get; set; } = "";

        /// <summary>
        /// Name of the project associated with this request.
        /// </summary>
        public string ProjectName { get; set; } = "";

        /// <summary>
        /// Name of the team associated with this request.
        /// </summary>
        public string TeamName { get; set; } = "";

        /// <summary>
        /// Optional message from the requesting user.
        /// </summary>
        public string Message { get; set; }
    }

    /// <summary>
    /// Response model for responding to access requests.
    /// </summary>
    public class RespondToAccessRequestResponse
    {
        /// <summary>
        /// Whether the response was processed successfully.
        /// </summary>
        public bool Success { get; set; }

        /// <summary>
        /// Error message if the response failed.
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// New status of the access request.
        /// </summary>
        public int NewStatus { get; set; }

        /// <summary>
        /// New role of the access request.
        /// </summary>
        public int NewRole { get; set; }
    }

    /// <summary>
    /// Push notification payload structure for services.
    /// </summary>
    public class PushNotificationPayload
    {
        /// <summary>
        /// Type of notification (maps to AE_NotificationType_C).
        /// </summary>
        public NotificationType NotificationType { get; set; }

        /// <summary>
        /// Subtype to further differentiate events
        /// </summary>
        public NotificationSubType NotificationSubType { get; set; }

        /// <summary>
        /// Notification title.
        /// </summary>
        public string Title { get; set; }

        /// <summary>
        /// Notification message body.
        /// </summary>
        public string Body { get; set; }

        /// <summary>
        /// Additional data for deep linking and context.
        /// </summary>
        public Dictionary<string, string> CustomData { get; set; } = new Dictionary<string, string>();

        /// <summary>
        /// Project the notification was triggered in 
        /// </summary>
        public int ProjectId { get; set; } = 0;

        /// <summary>
        /// Activity the notification was triggered in reference to
        /// </summary>
        public int Activity_id { get; set; } = 0;

        /// <summary>
        /// Count of activities for summaries
        /// </summary>
        public int ActivityCount { get; set; } = 0;

        /// <summary>
        /// Driven events id is the Activity gets the follow-on status from its creating event
        /// </summary>
        public List<int> UserDrivenEvent_ids { get; set; }

        /// <summary>
        /// Team id the notification pertains to, whilst not always set, it often validates that the reciever is a member of that team and should recieve the notification.
        /// </summary>
        public int? TeamId { get; set; }

        /// <summary>
        /// Relationship id for access request (if applicable).
        /// </summary>
        public int? RelId { get; set; }

        /// <summary>
        /// Timestamp when notification was created.
        /// </summary>
        public DateTime CreatedUtc { get; set; } = DateTime.UtcNow;

        /// <summary>
        /// Constructs a deep link to the relevant content
        /// </summary>
        public string GetDeepLink()
        {
            if (RelId != null)
            {
                // A RelId of zero or below counts as missing and falls through to the activity and
                // dashboard checks. Callers may therefore leave it at 0 rather than null.
                if (RelId.Value > 0) {
                    return $"ae://accessrequest/{RelId.Value}";
                }
            }

            // Activity_id defaults to 0, which means no activity. Only a positive value produces
            // an activity link.
            if (Activity_id > 0)
            {
                return $"ae://activity/{ProjectId}/{Activity_id}";
            }

            return $"ae://dashboard/{ProjectId}";
        }
    }

    /// <summary>
    /// Result of sending push notifications.
    /// </summary>
    public class PushNotificationResult
    {
        /// <summary>
        /// Whether the notification was sent successfully.
        /// </summary>
        public bool Success { get; set; }

        /// <summary>
        /// Number of devices the notification was sent to.
        /// </summary>
        public int DeviceCount { get; set; }

        /// <summary>
        /// Error message if sending failed.
        /// </summary>
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Tracking ID for monitoring notification delivery.
        /// </summary>
        public string TrackingId { get; set; }

        /// <summary>
        /// Optional diagnostic information for troubleshooting.
        /// </summary>
        public string DiagnosticInfo { get; set; }

        /// <summary>
        /// Number of device tokens that were rejected by Azure Notification Hub as invalid
        /// (HTTP 400 Bad Request - e.g., contains non-ASCII characters, malformed token).
        /// </summary>
        public int InvalidHandleCount { get; set; }
    }

    /// <summary>
    /// User notification preference for a specific notification type.
    /// </summary>
    public class UserNotificationPreference
    {
        /// <summary>
        /// Preference ID.
        /// </summary>
        public int Id { get; set; }

        /// <summary>
        /// User ID in Telbevex system.
        /// </summary>
        public int UserId_Telbevex { get; set; }

        /// <summary>
        /// Project ID (0 for default/system-level preference).
        /// Allows per-project preference overrides in the future.
        /// </summary>
        public int ProjectId { get; set; }

        /// <summary>
        /// Type of notification (Telbevex_AE_NotificationType_C enum).
        /// </summary>
        public NotificationType NotificationType { get; set; }

        /// <summary>
        /// Whether the notification is enabled.
        /// </summary>
        public bool IsEnabled { get; set; } = true;

        /// <summary>
        /// Last modified timestamp.
        /// </summary>
        public DateTime ModifiedUtc { get; set; }
    }

    /// <summary>
    /// Request payload for updating notification preferences.
    /// </summary>
    public class NotificationPreferenceUpdateRequest
    {
        /// <summary>
        /// Notification type to update (as integer).
        /// </summary>
        public NotificationType NotificationType { get; set; }

        /// <summary>
        /// Whether the notification should be enabled.
        /// </summary>
        public bool IsEnabled { get; set; }
    }

    /// <summary>
    /// Response containing all notification preferences for a user.
    /// </summary>
    public class NotificationPreferencesResponse
    {
        /// <summary>
        /// List of all notification types with their enabled/disabled state.
        /// </summary>
        public List<NotificationPreferenceItem> Preferences { get; set; } = new List<NotificationPreferenceItem>();
    }

    /// <summary>
    /// Individual notification preference item with display metadata.
    /// </summary>
    public class NotificationPreferenceItem
    {
        /// <summary>
        /// Notification type enum value.
        /// </summary>
        public NotificationType NotificationType { get; set; }

        /// <summary>
        /// Human-readable display name for the notification type.
        /// </summary>
        public string DisplayName { get; set; }

        /// <summary>
        /// Description of what this notification type covers.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// Icon identifier for UI display (Material Community icon name).
        /// </summary>
        public string IconKind { get; set; }

        /// <summary>
        /// Whether this notification type is currently enabled for the user.
        /// </summary>
        public bool IsEnabled { get; set; }

        /// <summary>
        /// Get all notification type metadata with defaults.
        /// </summary>
        public static List<NotificationPreferenceItem> GetAllDefinitions()
        {
            // Every call builds a new list and new items, so a caller can change IsEnabled on the
            // results without affecting what later callers receive. Every definition starts
            // enabled, so a type without a stored preference reads as on. Only the four types
            // listed here are returned. A NotificationType value not added below gets no
            // preference entry, display name or icon.
            return new List<NotificationPreferenceItem>
            {
                new NotificationPreferenceItem
                {
                    // Entries are returned in this order. IconKind values are Material Community
                    // icon names, matching the IconKind property.
                    NotificationType = NotificationType.ActivityEvent,
                    DisplayName = "Activity Events",
                    Description = "Receive notifications for activity events such as assignments, status changes, comments, and approvals.",
                    IconKind = "BellRing",
                    IsEnabled = true
                },
                new NotificationPreferenceItem
                {
                    NotificationType = NotificationType.AssignedToExecutionTeam,
                    DisplayName = "Execution Team Assignments",
                    Description = "Receive notifications when activities have been allocated by the project to your team to execute (Team Leaders and Administrators only).",
                    IconKind = "AccountGroup",
                    IsEnabled = true
                },
                new NotificationPreferenceItem
                {
                    NotificationType = NotificationType.AccessRequestReceived,
                    DisplayName = "Access Requests Received",
                    Description = "Receive notifications when someone requests access to your teams or projects.",
                    IconKind = "AccountKey",
                    IsEnabled = true  // Default on, user can disable
                },
                new NotificationPreferenceItem
                {
                    NotificationType = NotificationType.AccessRequestResponded,
                    DisplayName = "Access Request Responses",
                    Description = "Receive notifications when your access request has been approved or denied.",
                    IconKind = "AccountCheck",
                    IsEnabled = true  // Default on, user can disable
                }
            };
        }
    }
}
