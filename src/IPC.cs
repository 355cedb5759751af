/*
 * Keeps one JSON-RPC client per ACP container in a shared static dictionary, and every read or
 * change of that dictionary happens under a lock on the dictionary itself. Connect creates and
 * registers the client, and Invoke and Notify send messages through it. Close and Disconnect
 * remove and dispose it. A container must be connected before Invoke is called for it, and
 * NextPort supplies a free local port to connect on.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Net;
using Ansys.Core.Commands;
using Ansys.Core.DataModel.ProjectSystem;
using NetMQ;
using NetMQ.Sockets;

namespace ACP
{
    public class IPC
    {
        /// <summary>
        /// Keyed by container. A second Connect for the same container replaces the entry.
        /// </summary>
        public static Dictionary<DataContainerReference, JsonRpcClient> Connections = new Dictionary<DataContainerReference, JsonRpcClient>();

        public static void Connect(int port, DataContainerReference container, IFullContext context, Process proc, int timeout)
        {
            lock (Connections)
            {
                // The client is stored and the event handlers are registered before the connection
                // is attempted.
                Connections[container] = new JsonRpcClient();
                ACP.Commands.ACPEventHandlers.Register(container, context.RootContext);
                Connections[container].Connect(new IPEndPoint(IPAddress.Loopback, port), proc, timeout);
            }
        }

        /// <summary>
        /// Binds a pair socket to a random free port on the loopback address and returns that
        /// number. The socket is disposed when the using block ends.
        /// </summary>
        public static int NextPort(int port)
        {
            using (PairSocket socket = new PairSocket())
            {
                return socket.BindRandomPort("tcp://127.0.0.1");
            }
        }

        public static void Close(DataContainerReference dcr, bool save = false)
        {
            if (save)
            {
                // The save request completes before the close notification is sent.
                Invoke<object>(dcr, "save");
            }
            Disconnect(dcr, true);
        }

        public static bool Disconnect(DataContainerReference dcr, bool notify)
        {
            lock (Connections)
            {
                JsonRpcClient client;
                if (Connections.TryGetValue(dcr, out client))
                {
                    // The entry is removed first, so later Invoke or Notify calls no longer find
                    // this client.
                    Connections.Remove(dcr);
                    // Event raising is turned off before the close notification and disposal.
                    client.EnableRaisingEvents = false;
                    if (notify)
                    {
                        client.Notify("close");
                    }
                    client.Dispose();

                    return true;
                }
            }

            // False means no connection was registered for this container.
            return false;
        }

        public static T Invoke<T>(DataContainerReference dcr, string method, params object[] args)
        {
            try
            {
                lock (Connections)
                {
                    // The lock is held for the whole round trip, so calls through any connection
                    // run one at a time. A container with no connection raises a
                    // KeyNotFoundException, which the handler rethrows unchanged.
                    return Connections[dcr].Invoke<T>(method, args);
                }
            }
            catch (Exception e)
            {
                if (e is Jayrock.JsonRpc.JsonRpcException || e is ProcessException)
                {
                    // JSON-RPC errors and process failures reach the user as a readable message
                    // without a call stack.
                    throw new UserReadableFailureException(e.Message).SetIncludeCallStack(false);
                }
                throw;
            }
        }

        public static void Notify(DataContainerReference dcr, string method, params object[] args)
        {
            lock (Connections)
            {
                JsonRpcClient client;
                // Unlike Invoke, a container with no connection is silently skipped.
                if (Connections.TryGetValue(dcr, out client))
                {
                    client.Notify(method, args);
                }
            }
        }
    }
}
