/*
 * Serves a named pipe with up to ten instances, each handling one client. Start creates an
 * instance and waits for a client. Once a client connects, Start launches another Start so a fresh
 * instance is waiting while this one reads lines, passes each to the callback and may echo it
 * back. listPipes tracks live instances so Stop can close them. listenerPending records that an
 * instance could not be created, so the next connection to finish starts a new listener.
 */
using CyneBex.Common;
using CyneBex.Common.Helpers;
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Pipes;
using System.Threading.Tasks;

namespace PipeServerHost
{
    class PipeServer
    {
        /// <summary>
        /// Every access is under lock (listPipes), and the same lock also guards listenerPending.
        /// </summary>
        List<NamedPipeServerStream> listPipes;
        bool listenerPending;
        string pipeServerPipeName;
        Action<string> onCommandReceived;

        public PipeServer(string pipe, Action<string> onCommandReceived = null)
        {
            listPipes = new List<NamedPipeServerStream>();

            pipeServerPipeName = pipe;
            this.onCommandReceived = onCommandReceived;
        }

        protected NamedPipeServerStream CreateServerInstance()
        {
            // The last argument caps instances at 10; constructing an eleventh throws IOException.
            NamedPipeServerStream server = new NamedPipeServerStream(pipeServerPipeName, PipeDirection.InOut, 10);
            lock (listPipes) listPipes.Add(server);
            Logger.Debug("ID: " + pipeServerPipeName + " - NamedPipeServerStream " + server.GetHashCode().ToString() + " added");
            return server;
        }

        private NamedPipeServerStream TryCreateServerInstance()
        {
            // Creation and setting the flag share one lock with the check in Start's finally
            // block, so a finishing connection sees every failed attempt.
            lock (listPipes)
            {
                try
                {
                    return CreateServerInstance();
                }
                catch (IOException e)
                {
                    // No free instance; the next connection that ends starts a new listener.
                    Logger.Debug("ID: " + pipeServerPipeName + " - NamedPipeServerStream not created: " + e.Message);
                    listenerPending = true;
                    return null;
                }
            }
        }

        protected void RemoveServerInstance(NamedPipeServerStream instance)
        {
            instance.Close();
            lock (listPipes) { if (listPipes.Contains(instance)) listPipes.Remove(instance); }
            Logger.Debug("ID: " + pipeServerPipeName + " - NamedPipeServerStream " + instance.GetHashCode().ToString() + " removed");
        }

        public void Start()
        {
            using (NamedPipeServerStream serverInstance = TryCreateServerInstance())
            {
                // Returning here leaves listenerPending set for the next connection to finish.
                if (serverInstance == null) return;
                serverInstance.WaitForConnection();
                Logger.Debug("ID: " + pipeServerPipeName + " - Client connected to NamedPipeServerStream " + serverInstance.GetHashCode().ToString());

                // Create a new instance and waiting for other client
                Task.Factory.StartNew(Start);
                
                try
                {
                    bool cont = true;
                    StreamReader reader = new StreamReader(serverInstance);

                    while (cont)
                    {
                        string data = reader.ReadLine();
                        onCommandReceived?.Invoke(data);
                        // Respond disposes its writer, which closes the pipe. The client's
                        // ReadToEnd then completes, IsConnected turns false, and the loop ends
                        // after one command.
                        if (Config.RespondToIPC()) Respond(data, serverInstance);
                        if (!serverInstance.IsConnected)
                        {
                            cont = false;
                            break;
                        }
                    }
                }
                catch (IOException e)
                {
                    Logger.Debug("Error on broken pipe: " + e.Message);
                }
                finally
                {
                    RemoveServerInstance(serverInstance);
                    bool restart;
                    // The flag is read and cleared under one lock, so each pending gap gets
                    // exactly one restart.
                    lock (listPipes) { restart = listenerPending; listenerPending = false; }
                    if (restart) Task.Factory.StartNew(Start);
                }
            }
        }

        /// <summary>
        /// The reply has no line break; its end is marked by closing the stream.
        /// </summary>
        protected virtual void Respond(string response, NamedPipeServerStream pipe)
        {
            using (StreamWriter writer = new StreamWriter(pipe))
            {
                writer.AutoFlush = true;
                writer.Write(Config.SubjectString + response);
            }
        }

        // Close all
        public void Stop()
        {
            lock (listPipes)
            {
                // Cleared first so connections that end during shutdown do not restart listeners.
                listenerPending = false;
                // Iterates backwards because RemoveServerInstance deletes from this list; the lock
                // is re-entrant.
                for(int i = listPipes.Count - 1; i >= 0; i--)
                {
                    NamedPipeServerStream instance = listPipes[i];
                    RemoveServerInstance(instance);
                }
            }
        }
    }
}
