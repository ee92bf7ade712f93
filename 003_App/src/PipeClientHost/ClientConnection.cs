/*
 * Sends single-line commands over a named pipe to a given server and pipe name, connecting on
 * first use. When Config.RespondToIPC is on, it waits for the server's echo and reports whether it
 * matches.
 */
using CyneBex.Common;
using CyneBex.Common.Helpers;
using System;
using System.IO;
using System.IO.Pipes;

namespace PipeClientHost
{
    class ClientConnection : IDisposable
    {
        string pipeServerName;
        string pipeServerPipeName;
        NamedPipeClientStream clientPipe;

        private bool disposed;

        public ClientConnection(string name, string pipe)
        {
            pipeServerName = name;
            pipeServerPipeName = pipe;
            this.clientPipe = new NamedPipeClientStream(name, pipe, PipeDirection.InOut);
        }

        public bool SendCommand(string command)
        {
            if (!clientPipe.IsConnected)
            {
                // The timeout is in milliseconds; later calls reuse the open connection.
                clientPipe.Connect(10000);
            }

            var w = new StreamWriter(clientPipe);

            w.WriteLine(command);

            try
            {
                w.Flush();
            }
            catch (Exception ex)
            {
                Logger.Error(ex.Message);
                throw ex;
            }

            // Wait for a response if response is requested
            if (Config.RespondToIPC())
            {
                // ReadToEnd returns only once the server closes its end. For "stop", success needs
                // exactly Config.SubjectString + "stop", with no trailing line break, which
                // PipeServer.Respond writes.
                return (new StreamReader(clientPipe).ReadToEnd() == Config.SubjectString + command);
            }
            else
            {
                return true;
            }
        }

        public void Dispose()
        {
            // The flag makes repeated Dispose calls do nothing.
            if (!disposed && clientPipe != null) { 
                clientPipe.Dispose();
                disposed = true;
            }
        }
    }
}
