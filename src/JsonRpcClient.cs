using Jayrock.Json;
using Jayrock.Json.Conversion;
using NetMQ;
using NetMQ.Sockets;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.IO;
using System.Net;
using System.Reflection;
using System.Threading.Tasks;

namespace ACP
{
    /// <summary>
    /// Json-Rpc client
    /// </summary>
    ///
    public class JsonRpcClient : IDisposable
    {

        private NetMQPoller _poller;                                                        // Poller for events
        private NetMQSocket _socket;                                                        // Main socket
        /// <summary>
        /// Keyed by the GUID sent in the first frame of a call; Guid.Empty always holds the source
        /// for the next incoming notification.
        /// </summary>
        private readonly Dictionary<Guid, TaskCompletionSource<byte[]>> _pendingReplies;    // Pending replies are ID corresponded with their TaskCompletionSource
        private Process _process;                                                           // Process of the child
        private int _idCounter;                                                             // Counter of ID
        private bool _disposed;                                                             // Disposed flag

        #region Events

        /// <summary>
        /// Set this to true to raise events, set this to false to disable raising events
        /// </summary>
        public bool EnableRaisingEvents { get; set; }

        public delegate void NotificationEventHandler(object sender, NotificationEventArgs e);
        public event NotificationEventHandler NotificationReceived;

        public delegate void ExceptionEventHandler(object sender, ExceptionEventArgs e);
        public event ExceptionEventHandler ExceptionOccured;

        #endregion Events

        /// <summary>
        /// Not thread-safe; the value only fills the request's own id field, while reply matching
        /// uses a GUID.
        /// </summary>
        private int GetUniqueId()
        {
            _idCounter++;
            return _idCounter;
        }

        public JsonRpcClient()
        {
            // Create PendingReplies and Insert empty guid to handle notifications
            _pendingReplies = new Dictionary<Guid, TaskCompletionSource<byte[]>>();
            // Must exist before Connect, which both waits on this entry as the handshake and
            // chains HandleNotification to it.
            _pendingReplies[Guid.Empty] = new TaskCompletionSource<byte[]>();

            // Initialize events
            EnableRaisingEvents = true;
        }

        /// <summary>
        /// The timeout is in seconds, not milliseconds, so the default of 100 waits 100 seconds for
        /// the first message.
        /// </summary>
        public void Connect(IPEndPoint endPoint, Process process, int timeout = 100)
        {

            var tcpAddress = $"tcp://{ endPoint.Address }:{ endPoint.Port }";

            _process = process;

            // Initialize pair socket
            _socket = new PairSocket();
            _socket.Connect(tcpAddress);

            // Add receive ready event
            _socket.ReceiveReady += OnReceive;

            // Initialize poller
            _poller = new NetMQPoller { _socket };

            // Register notification
            _pendingReplies[Guid.Empty].Task.ContinueWith(HandleNotification, _poller);

            // The first message from the child completes the Guid.Empty entry; that message counts
            // as the handshake. Taken before the poller starts, which replaces the entry on receipt.
            var handshake = _pendingReplies[Guid.Empty].Task;

            // Start poller event handler; once Dispose stops it, it is disposed as its loop ends.
            var pollerTask = Task.Factory.StartNew(_poller.Run, TaskCreationOptions.LongRunning);
            pollerTask.ContinueWith(t => _poller.Dispose());

            if (!handshake.Wait(TimeSpan.FromSeconds(timeout)))
            {
                // The poller and socket are left running when this throws.
                throw new ProcessException(-1, $"Spawning process { _process.StartInfo.FileName } exceeded timeout");
            }

            // Register exited event
            _process.Exited += OnProcessExited;
        }

        /// <summary>
        /// Runs on a process thread, so the work is queued onto the poller to touch the
        /// pending-reply map from the same thread as OnReceive and the senders.
        /// </summary>
        private void OnProcessExited(object sender, EventArgs e)
        {
            var setException = new Task(() =>
            {
                foreach (var pending in _pendingReplies)
                {
                    // SetException throws if a source is already completed, which stops the loop
                    // for the remaining entries.
                    pending.Value.SetException(new ProcessException(_process.ExitCode, "ACP process exited with code " + _process.ExitCode));
                }
            });

            setException.Start(_poller);
        }

        /// <summary>
        /// Runs on the poller thread, which is the only thread that reads or changes the
        /// pending-reply map apart from tasks queued onto the poller.
        /// </summary>
        private void OnReceive(object sender, NetMQSocketEventArgs e)
        {
            // Receive multipart messages, first frame is identity which is always empty, second frame is true id if exist

            var message = _socket.ReceiveMultipartMessage(4);
            // Reversed so the body is always index 0 whatever the frame count; with frames [id,
            // empty, body], index 2 is the id.
            var reverse = message.Reverse().ToArray();

            var body = reverse[0].ToByteArray(false);

            var id = Guid.Empty;
            // Two frames or fewer means there is no id, so the message is treated as a
            // notification.
            if (reverse.Length > 2)
            {
                // Valid id is always in second frame
                id = new Guid(reverse[2].ToByteArray(false));
            }

            TaskCompletionSource<byte[]> tcs;
            _pendingReplies.TryGetValue(id, out tcs);

            // Replies with an unknown id, such as a call that already completed, are dropped
            // silently.
            if (tcs == null)
            {
                return;
            }

            if (id == Guid.Empty)
            {
                // Notification, register another one
                var notification = new TaskCompletionSource<byte[]>();
                // The new source replaces the old one before the old one completes, so a
                // notification arriving during the handler still finds a waiter.
                notification.Task.ContinueWith(HandleNotification, _poller);
                _pendingReplies[Guid.Empty] = notification;
            }
            else
            {
                _pendingReplies.Remove(id);
            }

            // Completed last, after the map is updated, because continuations may run inline.
            tcs.SetResult(body);
        }

        #region Functions for writing different data

        /// <summary>
        /// Write a request to stream
        /// </summary>
        /// <param name="writer"></param>
        /// <param name="method"></param>
        public void WriteRequest(TextWriter writer, string method, object[] args)
        {
            WriteRequest(writer, new JsonRpcRequest { Method = method, Args = args, UniqueId = GetUniqueId() });
        }

        public void WriteRequest(TextWriter writer, JsonRpcRequest request)
        {
            request.Export(new ExportContext(), new JsonTextWriter(writer));
        }

        /// <summary>
        /// Parse a response from stream
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public JsonRpcResponse ParseResponse(TextReader reader)
        {
            var response = new JsonRpcResponse();
            response.Import(new ImportContext(), new JsonTextReader(reader));
            return response;
        }

        /// <summary>
        /// Parse a request from stream
        /// </summary>
        /// <param name="reader"></param>
        /// <returns></returns>
        public JsonRpcRequest ParseRequest(TextReader reader)
        {
            var request = new JsonRpcRequest();
            request.Import(new ImportContext(), new JsonTextReader(reader));
            return request;
        }

        #endregion

        #region Functions for marshalling and unmarshalling

        /// <summary>
        /// Unmarshal JsonArray into generic IEnumerable
        /// For Json only supports array with no type annotation and IList<T>/IList
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="enumerable"></param>
        /// <returns></returns>
        public IEnumerable<T> Unmarshal<T>(IEnumerable enumerable)
        {
            // Lazy: elements are converted only when enumerated, and each one goes through the
            // object overload.
            return enumerable.Cast<object>().Select(item => Unmarshal<T>(item));
        }

        /// <summary>
        /// Unmarshal array into generic array
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="array"></param>
        /// <returns></returns>
        public T[] Unmarshal<T>(object[] array)
        {
            // Each item goes through the object overload, so nested arrays and enums convert too.
            return Array.ConvertAll(array, item => Unmarshal<T>(item));
        }

        /// <summary>
        /// Unmarshal object into generic type, it will return default value if object is null
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="o"></param>
        /// <returns></returns>
        public T Unmarshal<T>(object o)
        {
            if (o != null)
            {
                // Array, IEnumerable and Tuple targets expect the value to be a JsonArray;
                // anything else throws InvalidCastException.
                if (typeof(T).IsArray)
                {
                    var jsonArray = (JsonArray)o;
                    // Looked up by parameter type to pick the object[] overload out of the three
                    // Unmarshal methods.
                    var unmarshal = GetType().GetMethod("Unmarshal", new Type[] { typeof(object[]) });
                    var genericSpecialized = unmarshal.MakeGenericMethod(typeof(T).GetElementType());
                    return (T)genericSpecialized.Invoke(this, new[] { jsonArray.ToArray() });
                }

                if (typeof(T).IsGenericType && typeof(T).GetGenericTypeDefinition() == typeof(IEnumerable<>))
                {
                    var jsonArray = (JsonArray)o;
                    var unmarshal = GetType().GetMethod("Unmarshal", new Type[] { typeof(IEnumerable) });
                    var genericSpecialized = unmarshal.MakeGenericMethod(typeof(T).GetGenericArguments()[0]);
                    return (T)genericSpecialized.Invoke(this, new object[] { jsonArray });
                }

                if (typeof(T).IsEnum)
                {
                    // Goes through int, so enum values outside the int range overflow.
                    return (T)Enum.ToObject(typeof(T), (int)Convert.ChangeType(o, typeof(int)));
                }

                if (typeof(T).IsGenericType && typeof(T).GetGenericTypeDefinition() == typeof(Tuple<,>))
                {
                    var jsonArray = (JsonArray)o;
                    var mi = GetType().GetMethod("Unmarshal", new Type[] { typeof(object) });
                    // Zip stops at the shorter sequence, so a JSON array shorter than the tuple
                    // yields too few constructor arguments and CreateInstance fails.
                    var unmarshaled = typeof(T).GetGenericArguments().Zip(jsonArray, (type, obj) =>
                    {
                        var miConstructed = mi.MakeGenericMethod(type);
                        return miConstructed.Invoke(this, new object[] { obj });
                    });
                    return (T)Activator.CreateInstance(typeof(T), unmarshaled.ToArray());
                }

                if (typeof(T).IsGenericType && typeof(T).GetGenericTypeDefinition() == typeof(Tuple<,,>))
                {
                    var jsonArray = (JsonArray)o;
                    var mi = GetType().GetMethod("Unmarshal", new Type[] { typeof(object) });
                    var unmarshaled = typeof(T).GetGenericArguments().Zip(jsonArray, (type, obj) =>
                    {
                        var miConstructed = mi.MakeGenericMethod(type);
                        return miConstructed.Invoke(this, new object[] { obj });
                    });
                    return (T)Activator.CreateInstance(typeof(T), unmarshaled.ToArray());
                }
            }

            // Null reaches this line too: ChangeType(null) gives null for reference types and
            // throws for value types, despite the summary's default-value claim.
            return (T)Convert.ChangeType(o, typeof(T));
        }

        /// <summary>
        /// Marshal object into format that conforms to JsonRpc standard
        /// </summary>
        /// <param name="o"></param>
        /// <returns></returns>
        public static object Marshal(object o)
        {
            if (o != null)
            {
                if (o.GetType().IsEnum)
                {
                    // Unboxing as int only works for int-based enums; other underlying types throw
                    // InvalidCastException.
                    return (int)o;
                }
            }

            return o;
        }

        #endregion

        #region Functions for invocation from client

        /// <summary>
        /// Invoke a method
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="method"></param>
        /// <param name="args"></param>
        /// <returns></returns>
        public virtual T Invoke<T>(string method, object[] args)
        {
            // A disposed client's poller no longer sends, so the call would never be answered.
            if (_disposed)
                throw new ObjectDisposedException(GetType().Name);
            // Build the request
            JsonRpcRequest request = new JsonRpcRequest { Method = method, Args = args.Select(Marshal).ToArray(), UniqueId = GetUniqueId() };
            // Serialized on the calling thread; only the send itself moves to the poller thread.
            StringWriter writer = new StringWriter();
            WriteRequest(writer, request);

            // Generate id
            Guid id = Guid.NewGuid();

            // Registered inside the queued task and not here, so the map is only ever touched on
            // the poller thread.
            var tcs = new TaskCompletionSource<byte[]>();

            // Append to pending reply
            var sending = new Task<Guid>(() =>
            {
                // Insert pending reply
                _pendingReplies[id] = tcs;

                // Initialize multipart message
                var message = new NetMQMessage(4);
                // Frame order is id, empty frame, body; OnReceive expects the same layout in
                // replies.
                message.Append(id.ToByteArray());
                message.AppendEmptyFrame();
                message.Append(System.Text.Encoding.UTF8.GetBytes(writer.ToString()));

                _socket.SendMultipartMessage(message);

                return id;
            });

            // Sockets are not thread-safe, so sending is queued onto the poller thread.
            sending.Start(_poller);

            try
            {
                // Blocks the caller, with no timeout, until a reply arrives, the process exits or the
                // client is disposed; calling this from the poller thread deadlocks.
                var reader = new StringReader(System.Text.Encoding.UTF8.GetString(tcs.Task.Result));
                return Unmarshal<T>(ParseResponse(reader).Result);
            }
            catch (AggregateException ex)
            {
                // Rethrowing the inner exception loses its original stack trace.
                throw ex.InnerException;
            }
        }

        /// <summary>
        /// Send a notification without waiting for response
        /// </summary>
        /// <param name="method"></param>
        /// <param name="args"></param>
        public virtual void Notify(string method, params object[] args)
        {

            // No UniqueId is set and Guid.Empty is sent as the id frame, so any reply falls into
            // the notification slot.
            JsonRpcRequest request = new JsonRpcRequest { Method = method, Args = args.Select(Marshal).ToArray() };
            StringWriter writer = new StringWriter();
            WriteRequest(writer, request);

            // Generate id, in notification it will always be empty
            var id = Guid.Empty;

            var sending = new Task(() =>
            {
                // Initialize multipart message
                var message = new NetMQMessage(4);
                message.Append(id.ToByteArray());
                message.AppendEmptyFrame();
                message.Append(System.Text.Encoding.UTF8.GetBytes(writer.ToString()));

                _socket.SendMultipartMessage(message);
            });

            sending.Start(_poller);
        }

        #endregion

        #region Functions for handling notification

        /// <summary>
        /// Called once per incoming notification on the poller thread; a handler that throws is
        /// reported through ExceptionOccured.
        /// </summary>
        private void HandleNotification(Task<byte[]> task)
        {

            if (task.IsFaulted)
            {
                ExceptionEventHandler handler = ExceptionOccured;
                if (handler != null && EnableRaisingEvents)
                {
                    // With no subscriber, or with events disabled, the fault is dropped without
                    // being observed.
                    task.Exception.Handle(ex => {
                        handler(this, new ExceptionEventArgs { Exception = ex });
                        return true;
                    });
                }
            }
            else
            {
                NotificationEventHandler handler = NotificationReceived;
                if (handler != null && EnableRaisingEvents)
                {
                    try
                    {
                        var reader = new StringReader(System.Text.Encoding.UTF8.GetString(task.Result));
                        var notification = ParseRequest(reader);
                        handler(this, new NotificationEventArgs
                        {
                            Method = notification.Method,
                            Args = notification.Args,
                            Id = notification.UniqueId
                        });
                    }
                    catch (Exception ex)
                    {
                        // A notification that fails to parse, or a handler that fails, is reported like a
                        // failed call, not lost in the poller's task.
                        ExceptionOccured?.Invoke(this, new ExceptionEventArgs { Exception = ex });
                    }
                }
            }
        }

        #endregion

        #region IDisposable Support

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        protected virtual void Dispose(bool disposing)
        {
            if (_disposed)
            {
                return;
            }

            if (disposing)
            {
                // Dispose process if the pair socket is not disposed yet
                // In some extreme situation where Shutdown is not called in child process
                _process?.Dispose();

                // The socket is removed and disposed on the poller thread, queued before StopAsync
                // so it runs before the poller stops; calls still waiting for a reply fail.
                var dispose = new Task(() =>
                {
                    _poller.Remove(_socket);
                    _socket.Dispose();
                    foreach (var pending in _pendingReplies.Where(p => p.Key != Guid.Empty))
                        pending.Value.TrySetException(new ObjectDisposedException(GetType().Name));
                });

                // A client that never connected has no poller.
                if (_poller != null)
                {
                    dispose.Start(_poller);
                    _poller.StopAsync();
                }

                NotificationReceived = null;
                ExceptionOccured = null;

                _disposed = true;
            }
        }

        ~JsonRpcClient()
        {
            // Finalizer path does nothing, since managed members may already be finalized.
            Dispose(false);
        }

        #endregion
    }
}
