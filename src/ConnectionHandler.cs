using System;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using ACP.Commands;
using ACP.DataModel;
using Ansys.Core.Commands;
using Ansys.Core.DataModel.DataObjects;

namespace ACP
{
    /// <summary>
    /// Handler for TCP connections to ACP.
    /// </summary>
    public class ConnectionHandler
    {
        /// <summary>
        /// Required delegates.
        /// </summary>
        public delegate void ErrorHandler(string id, Exception ex, ConnectionHandler connection);
        public delegate void ParameterMessageReceivedHandler(string id, string message, ConnectionHandler connection);
        public delegate void StatusMessageReceivedHandler(string id, string message, ConnectionHandler connection);

        /// <summary>
        /// The container the connection is tied to.
        /// </summary>
        public DataObjectContainer containerObject;

        /// <summary>
        /// The context of the connection.
        /// </summary>
        public IFullContext context;

        /// <summary>
        /// The socket establishing the TCP connection.
        /// </summary>
        private Socket socket;

        /// <summary>
        /// Background thread to handle messages.
        /// </summary>
        private Thread backgroundThread;
        
        /// <summary>
        /// Event handlers.
        /// </summary>
        private StatusMessageReceivedHandler statusHandlers;
        private ParameterMessageReceivedHandler parameterHandlers;
        private ErrorHandler errorHandlers;
        
        /// <summary>
        /// Needed for background thread handling.
        /// </summary>
        private Mutex mutex;
        
        /// <summary>
        /// Exception thrown in message.
        /// </summary>
        public Exception exception;
        
        /// <summary>
        /// Constructor.
        /// Starts background thread to handle messages.
        /// </summary>
        /// <param name="socket">Socket for TCP connection.</param>
        /// <param name="containerObject">Container that this handler is tied to.</param>
        /// <param name="context">Context of the connection.</param>
        public ConnectionHandler(Socket socket, 
            DataObjectContainer containerObject,
            IFullContext context)
        {
            // All fields are set before the thread starts, because run uses the socket
            // immediately.
            this.socket = socket;
            this.containerObject = containerObject;
            this.context = context;
            this.mutex = new Mutex();
            this.backgroundThread = new Thread(run);
            this.backgroundThread.Start();
        }

        /// <summary>
        /// Closes the socket and the connection.
        /// </summary>
        public void close()
        {
            // The reader holds the mutex while it blocks in Read and releases it only while
            // dispatching a message. Closing the socket first ends a blocked Read, so close then
            // waits until the reader is handling a message or has left its loop.
            socket.Close();
            mutex.WaitOne();
            mutex.ReleaseMutex();
        }

        /// <summary>
        /// Run method of the background thread.
        /// Continuously reads the network connection for incoming messages.
        /// </summary>
        private void run()
        {
            // Get network connection.
            NetworkStream netstream = new NetworkStream(socket);
            
            // Continuously read connection. The mutex is held except while a message is dispatched.
            mutex.WaitOne();
            bool held = true;
            // The loop ends when the socket disconnects or on the first exception.
            while (socket.Connected)
            {
                try
                {
                    // Read received data and filter out terminating null characters.
                    byte[] buffer = new byte[IPC.bufferSize];
                    // One Read is taken as one whole message of at most IPC.bufferSize bytes, and the
                    // unused zero bytes are trimmed below. A Read of nothing means the peer closed.
                    if (netstream.Read(buffer, 0, IPC.bufferSize) <= 0)
                        throw new System.IO.EndOfStreamException("Connection closed.");
                    mutex.ReleaseMutex();
                    held = false;
                    string message = Encoding.ASCII.GetString(buffer);
                    message = message.TrimEnd(new char[] { (char)0 });

                    // Determine id of message.
                    // Format of message is <ID>,<Status Message/Value>
                    // ID      = string based number.
                    // Message = <Message>
                    // Value   = <size of value>, <Base64 encoded string of value>
                    string id = "0";
                    // Without a comma the id stays "0". For example, "7,status done" gives id "7"
                    // and message "status done".
                    int index = message.IndexOf(',');
                    if (index != -1)
                    {
                        id = message.Substring(0, index);
                        message = message.Substring(index + 1);
                    }

                    // Determine message type.

                    // Handle error messages.
                    if (message.StartsWith("error"))
                    {
                        if (errorHandlers != null)
                        {
                            // Remove "error" and trim.
                            message = message.Substring("error".Length).Trim();

                            // Invoke error handlers.
                            var e = new ApplicationException(message);
                            errorHandlers(id, e, this);
                        }
                    }
                    
                    // Handle status messages.
                    else if (message.StartsWith("status"))
                    {
                        if (statusHandlers != null)
                        {
                            // Remove "status" and trim.
                            message = message.Substring("status".Length).Trim();

                            // Invoke status message handlers.
                            statusHandlers(id, message, this);
                        }
                    }
                    
                    // Handle parameter messages.
                    else if (message.StartsWith("parameter"))
                    {
                        if (parameterHandlers != null)
                        {
                            // Remove "parameter" and trim.
                            message = message.Substring("parameter".Length).Trim();

                            // Determine also value index from message.
                            index = message.IndexOf(',');
                            // Parameter messages carry text, a comma and a value length, and the
                            // value bytes follow on the stream. Without a comma the message is
                            // dropped.
                            if (index != -1)
                            {
                                // Set message up to before the value, which makes up an 
                                // index that we can parse.
                                string head = message.Substring(0, index);

                                // Move message truncated to after the value index.
                                message = message.Substring(index + 1);
                                
                                // Parse value length.
                                int left = ParameterUtilities.ValueParse<int>(message);
                                // A negative length is rejected. The exception is caught below and
                                // reported with id "-1".
                                if (left < 0)
                                    throw new FormatException("Invalid parameter value length.");
                                
                                // Read value, ensure length is accounted for.
                                // The buffer grows with the data actually received.
                                byte[] value;
                                using (var received = new System.IO.MemoryStream())
                                {
                                    byte[] chunk = new byte[IPC.bufferSize];
                                    // Reads exactly the announced length, in pieces no bigger than
                                    // one buffer, so nothing past the value is consumed.
                                    while (left > 0)
                                    {
                                        int read = netstream.Read(chunk, 0, Math.Min(chunk.Length, left));
                                        // A connection closed in mid-value is reported through the
                                        // catch below.
                                        if (read <= 0)
                                            throw new System.IO.EndOfStreamException("Connection closed while reading parameter value.");
                                        received.Write(chunk, 0, read);
                                        left -= read;
                                    }
                                    value = received.ToArray();
                                }

                                // Finish message.
                                message = Encoding.ASCII.GetString(value);
                                message = message.TrimEnd(new char[] { (char)0 });
                                // The head and the value are joined with no separator between
                                // them.
                                message = head + message;

                                // Invoke delegates.
                                parameterHandlers(id, message, this);
                            }
                        }
                    }
                    // Reacquired before the Connected check and the next blocking Read.
                    mutex.WaitOne();
                    held = true;
                }

                // Catch all exceptions that may occur upon reading the IPC connection.
                    // exceptions includes closing connection
                catch (Exception e)
                {
                    // Reported with id "-1", which every waiting MessageReceiver accepts.
                    if (errorHandlers != null)
                    {
                        errorHandlers("-1", e, this);
                    }
                    break;
                }
            }
            if (held)
                mutex.ReleaseMutex();
        }

        /// <summary>
        /// Sends a message to ACP and returns the reply.
        /// </summary>
        /// <param name="id">Id of the message to send.</param>
        /// <param name="message">Message to send.</param>
        public string send(string id, string message)
        {
            Console.WriteLine("Sending Message with id {0}: {1} ...", id, message);
            // Create message receiver for this message ID.
            MessageReceiver mr = new MessageReceiver(this, id);  
            
            // Send message.
            exception = null;            
            NetworkStream netstream = new NetworkStream(socket);
            // The id and the message are joined by a comma, matching the parse in run.
            byte[] buffer = Encoding.ASCII.GetBytes(string.Join(",", id, message));
            netstream.Write(buffer, 0, buffer.Length);
            netstream.Flush();
            
            try
            {
                // Retrieve the message.
                String mesg = mr.message;
            }
            catch
            {
                // Any failure while waiting for the reply marks the container as errored, and the
                // exception is rethrown.
                MessageHandlers.SetErrorDetectedState(this, ErrorState.eError);
                throw;
            }
            
            // This read does not block again, because the event is manual-reset and stays set.
            return mr.message;
        }

        /// <summary>
        /// Sends a message to ACP and returns the reply with extra data (Base64 encoded).
        /// </summary>
        /// <param name="id">Message id.</param>
        /// <param name="message">Message.</param>
        /// <param name="extraData">Data to Base64 encode.</param>
        public string send(string id, string message, string extraData)
        {
            // Encode extra data.
            byte[] data = Encoding.UTF8.GetBytes(extraData);
            // Base64 keeps the UTF-8 payload within ASCII, the encoding the message is sent in.
            string value = Convert.ToBase64String(data);

            // Length of message = id + separator + base64 string.
            // length must be padded to max command length (min required) + terminating 0.
            message = string.Join(",", message, value.Length.ToString());
            // Pads the header so that id + comma + header fills IPC.bufferSize characters. The
            // value then starts right after the first buffer the other side reads. For id "3", the
            // header is padded to bufferSize - 2. PadRight never shortens, so a longer header
            // stays as it is.
            message = message.PadRight(IPC.bufferSize - id.Length - 1, ' ');
            message += value;

            // Send message.
            return send(id, message);
        }

        /// <summary>
        /// Thread safe (at least by the IPC class) conversion to boolean.
        /// </summary>
        public static implicit operator bool(ConnectionHandler ch)
        {
            // True while the underlying socket reports itself connected.
            return ch.socket.Connected;
        }

        /// <summary>
        /// Event handler that relays message to registered handlers.
        /// </summary>
        public event StatusMessageReceivedHandler statusMessageReceived
        {
            add
            {
                // Lock-free add: the combined delegate is swapped in only if no other thread
                // changed the field in between, otherwise it retries.
                StatusMessageReceivedHandler newHandler, currentHandler;
                do
                {
                    currentHandler = statusHandlers;
                    newHandler = (StatusMessageReceivedHandler)Delegate.Combine(currentHandler, value);
                } while (currentHandler != System.Threading.Interlocked.CompareExchange(ref statusHandlers, newHandler, currentHandler));
            }
            remove
            {
                // Lock-free removal, retried the same way as the add.
                StatusMessageReceivedHandler newHandler, currentHandler;
                do
                {
                    currentHandler = statusHandlers;
                    newHandler = (StatusMessageReceivedHandler)Delegate.Remove(currentHandler, value);
                } while (currentHandler != System.Threading.Interlocked.CompareExchange(ref statusHandlers, newHandler, currentHandler));
            }
        }

        /// <summary>
        /// Event handler that relays message to registered handlers.
        /// </summary>
        public event ParameterMessageReceivedHandler parameterMessageReceived
        {
            add
            {
                // Same lock-free combine as statusMessageReceived.
                ParameterMessageReceivedHandler newHandler, currentHandler;
                do
                {
                    currentHandler = parameterHandlers;
                    newHandler = (ParameterMessageReceivedHandler)Delegate.Combine(currentHandler, value);
                } while (currentHandler != System.Threading.Interlocked.CompareExchange(ref parameterHandlers, newHandler, currentHandler));
            }
            remove
            {
                // Same lock-free removal as statusMessageReceived.
                ParameterMessageReceivedHandler newHandler, currentHandler;
                do
                {
                    currentHandler = parameterHandlers;
                    newHandler = (ParameterMessageReceivedHandler)Delegate.Remove(currentHandler, value);
                } while (currentHandler != System.Threading.Interlocked.CompareExchange(ref parameterHandlers, newHandler, currentHandler));
            }
        }

        /// <summary>
        /// Event handler that relays error message to registered handlers.
        /// </summary>
        public event ErrorHandler failed
        {
            add
            {
                // Same lock-free combine as statusMessageReceived.
                ErrorHandler newHandler, currentHandler;
                do
                {
                    currentHandler = errorHandlers;
                    newHandler = (ErrorHandler)Delegate.Combine(currentHandler, value);
                } while (currentHandler != System.Threading.Interlocked.CompareExchange(ref errorHandlers, newHandler, currentHandler));
            }
            remove
            {
                // Same lock-free removal as statusMessageReceived.
                ErrorHandler newHandler, currentHandler;
                do
                {
                    currentHandler = errorHandlers;
                    newHandler = (ErrorHandler)Delegate.Remove(currentHandler, value);
                } while (currentHandler != System.Threading.Interlocked.CompareExchange(ref errorHandlers, newHandler, currentHandler));
            }
        }
    }

    /// <summary>
    /// Message receiver for a given ID.
    /// </summary>
    public class MessageReceiver
    {
        string id;
        Exception exception;
        string message_;
        System.Threading.ManualResetEvent event_;
        
        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="connection">Connection to monitor.</param>
        /// <param name="id">ID to monitor for.</param>
        public MessageReceiver(ConnectionHandler connection, string id)
        {
            this.id = id;
            // Manual-reset, so once signalled, every later read of message returns at once.
            this.event_ = new System.Threading.ManualResetEvent(false);
               
            // Bind events and delegates.
            connection.statusMessageReceived += new ConnectionHandler.StatusMessageReceivedHandler(messageReceived);
            connection.parameterMessageReceived += new ConnectionHandler.ParameterMessageReceivedHandler(messageReceived);
            connection.failed += new ConnectionHandler.ErrorHandler(failed);
        }
        
        /// <summary>
        /// Property for function to retrieve received message.
        /// </summary>
        public string message
        {
            get
            {
                // Blocks with no timeout until a reply or an error for this id, or an error with
                // id "-1", arrives. An error takes precedence over any stored message.
                event_.WaitOne();
                if (exception != null)
                {
                    throw exception;
                }
                return message_;
            }
            set
            {
                message_ = value;
            }
        }
        
        /// <summary>
        /// Test event mechanism for a given received message.
        /// </summary>
        private void messageReceived(string id, string message, ConnectionHandler connection)
        {
            // Status and parameter replies are matched by id; the first matching one sets the
            // event.
            if (id == this.id || id == "-1")
            {
                this.message = message;
                this.event_.Set();
                unbind(connection);
            }
        }
        
        /// <summary>
        /// Catches error messages for monitored message ID.
        /// </summary>
        private void failed(string id, Exception ex, ConnectionHandler connection)
        {
            // An error for this id or from the reader loop ends the wait with that exception.
            if (id == this.id || id == "-1")
            {
                this.exception = ex;
                this.event_.Set();
                unbind(connection);
            }
        }

        /// <summary>
        /// Unbinds the events once the reply or the error has arrived.
        /// </summary>
        private void unbind(ConnectionHandler connection)
        {
            connection.statusMessageReceived -= messageReceived;
            connection.parameterMessageReceived -= messageReceived;
            connection.failed -= failed;
        }
    }
}
