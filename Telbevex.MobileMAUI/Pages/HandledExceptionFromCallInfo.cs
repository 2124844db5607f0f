using Telbevex.Base;

namespace Telbevex.MobileMAUI.Pages;

/// <summary>
/// An exception already reported to the user through a route's call info (the page shows its error), so callers stop quietly.
/// </summary>
public class HandledExceptionFromCallInfo : Exception
{
    public TrafficRouterCallInfo CallInfo { get; private set; }

    /// <summary>
    /// callinfo may be null; CallInfo then stays null.
    /// </summary>
    public HandledExceptionFromCallInfo(TrafficRouterCallInfo callinfo) : base(callinfo?.ToString())
    {
        CallInfo = callinfo;
    }
}
