/*
 * Sends one string to a named pipe and returns true only when the listener replies with
 * BaseLinkListener.SuccessfulTransmission. A failed connection returns false.
 */
using System;
using System.IO.Pipes;
using System.Security.Principal;

namespace Telbevex.Base.NamedPipesComms
{
    public class BaseLinkSender
    {
        public static bool Send(string PipeName, string Message)
        {
            var l_Host = new NamedPipeClientStream(".", PipeName, PipeDirection.InOut, PipeOptions.CurrentUserOnly);

            try
            {
                // Waits at most 50 ms for a server. A timeout or any other connect error returns
                // false.
                l_Host.Connect(50);
            }
            catch (Exception)
            {
                return false;
            }

            if (!l_Host.IsConnected)
                return false;

            BasicPayloadString x = new BasicPayloadString(l_Host);
            // Writing and then reading mirrors the listener, which reads and then writes.
            x.WriteString(Message);

            string sResponse = x.ReadString();

            l_Host.Close();
            l_Host = null;

            if (sResponse == BaseLinkListener.SuccessfulTransmission)
                return true;
            else
                return false;
        }
    }
}
