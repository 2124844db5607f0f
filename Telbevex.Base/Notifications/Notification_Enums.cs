/*
 * Declares a device platform enum and two flag enums whose single-bit members combine with bitwise
 * OR; Configured sits alone at 128.
 */
using System;

namespace Telbevex.Base.Notifications
{
    public enum DevicePlatform
    {
        Android = 1,
        iOS = 2,
    }

    [Flags]
    public enum NotificationType
    {
        None = 0,

        ActivityEvent = 1,
        AssignedToExecutionTeam = 2,
        AccessRequestReceived = 4,
        AccessRequestResponded = 8,

        /// <summary>
        /// 15 is 1|2|4|8, so All covers every flag above it but not Configured.
        /// </summary>
        All = 15,
        Configured = 128,
    }

    [Flags]
    public enum NotificationSubType
    {
        None = 0,

        ActivityAssigned = 1,
        ActivityStatusChanged = 2,
        CommentAdded = 4,
        ApprovalRequired = 8,

        All = 15,
        Configured = 128,
    }
}
