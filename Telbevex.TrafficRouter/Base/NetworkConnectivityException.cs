using System;

namespace Telbevex.TrafficRouter.Base
{
    /// <summary>
    /// Signals a network connectivity failure; carries only a message.
    /// </summary>
    public class NetworkConnectivityException : Exception
    {
        public NetworkConnectivityException(string message) : base(message)
        {

        }
    }
}
