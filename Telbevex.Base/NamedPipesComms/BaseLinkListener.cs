/*
 * Receives string messages one connection at a time over a named pipe, stores each in
 * LatestMessage, raises MessageReceived and replies with SuccessfulTransmission. Listen opens a
 * new server stream for each connection and keeps looping only while each exchange succeeds, and
 * Close shuts the current stream.
 */
using System;
using System.IO.Pipes;
using System.Threading.Tasks;
using System.Security.Principal;

namespace Telbevex.Base.NamedPipesComms
{
    public class BaseLinkListener
    {
        public const string uri = @"net.pipe://localhost/lorvotec";
        /// <summary>
        /// Senders compare the reply against this exact text.
        /// </summary>
        public const string SuccessfulTransmission = "Success!";

        private NamedPipeServerStream m_Host;

        public event EventHandler MessageReceived;

        public string LatestMessage { get; private set; }

        public void Close()
        {
            try
            {
                if(m_Host != null) m_Host.Close();
            }
            catch (Exception)
            {
            }
            finally
            {
                m_Host = null;
            }
        }

        public async Task Listen()
        {
            bool bContinue = false;

            do
            {
            bContinue = false;
            m_Host = new NamedPipeServerStream(uri, PipeDirection.InOut, 1, PipeTransmissionMode.Byte, PipeOptions.Asynchronous);

            try
            {
                await m_Host.WaitForConnectionAsync();

                try
                {
                    BasicPayloadString x = new BasicPayloadString(m_Host);
                    // This is set before the event fires because the event carries no data, so
                    // handlers must read the message from here.
                    LatestMessage = x.ReadString();

                    MessageReceived?.Invoke(this, null);

                    x.WriteString(SuccessfulTransmission);
                    // After an IOException this stays false, so the loop ends.
                    bContinue = true;
                }
                catch (System.IO.IOException e)
                {
                    Console.WriteLine("ERROR: {0}", e.Message);
                }
                finally
                {
                    m_Host.Close();
                }
            }
            catch (Exception)
            {
                // Other failures also end the loop, because bContinue is still false.
                m_Host = null;
            }

            }
            while (bContinue);
        }
    }
}
