/*
 * Defines the JSON-RPC 2.0 message types that are read and written through Jayrock's JSON
 * conversion. A request writes itself as a JSON object and can also be parsed back from one, so
 * the same type serves incoming messages too. A response holds either the result or the error,
 * which is turned into a JsonRpcException. ProcessException carries a process exit code. The two
 * event-argument classes carry a notification's method, arguments and id, or an exception.
 */
using System;
using System.Collections;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using System.Net.Sockets;
using Jayrock.Json;
using Jayrock.Json.Conversion;
using Jayrock.JsonRpc;
using NetMQ.Sockets;
using Ansys.Core.Commands;
using Ansys.Core.DataModel;
using Ansys.Core.DataModel.ProjectSystem;
using Ansys.Core.Locale;
using Ansys.Core.DataModel.DataObjects;
using Ansys.Core.Units;

namespace ACP
{
    public class JsonRpcRequest : IJsonExportable, IJsonImportable
    {
        public static readonly string JsonRpcVersion = "2.0";

        public string Method { get; set; }
        public object[] Args { get; set; }
        public int? UniqueId { get; set; }

        /// <summary>
        /// Writes the object as {"jsonrpc":"2.0","method":...,"params":[...]}, adding "id" only
        /// when one is set.
        /// </summary>
        public void Export(ExportContext context, JsonWriter writer)
        {
            JsonObject json = new JsonObject();

            json[ "jsonrpc" ] = JsonRpcVersion;
            json[ "method" ] = Method;
            json[ "params" ] = Args;

            // Without an id the message goes out as a notification, which per JSON-RPC 2.0 gets no
            // reply.
            if (UniqueId != null)
            {
                json[ "id" ] = UniqueId;
            }

            context.Export(json, writer);
        }

        public void Import(ImportContext context, JsonReader reader)
        {
            JsonObject json = (JsonObject)context.Import(reader);

            object method = json[ "method" ];
            // The method member is converted to a string, so a missing member gives null.
            Method = (string)Convert.ChangeType(method, typeof(string));

            // "params" must be an array when present; an object (named params) fails the cast, and
            // a missing member gives no arguments.
            JsonArray paramsArray = (JsonArray)json[ "params" ];
            Args = paramsArray == null ? new object[0] : paramsArray.ToArray();

            object id = json[ "id" ];

            if (id != null)
            {
                // Numeric ids are converted to int, so a decoded 7 becomes 7. An absent or null id
                // leaves UniqueId null.
                UniqueId = (int)Convert.ChangeType(id, typeof(int));
            }
        }
    }

    public class JsonRpcResponse : IJsonImportable
    {
        private object _result;
        private JsonRpcException _exception;

        /// <summary>
        /// Reading Result rethrows the stored error, so callers that want to avoid the throw check
        /// Exception first.
        /// </summary>
        public object Result
        {
            get
            {
                if (_exception != null)
                {
                    throw _exception;
                }

                return _result;
            }
        }

        public JsonRpcException Exception
        {
            get { return _exception; }
        }

        public void Import(ImportContext context, JsonReader reader)
        {
            JsonObject json = (JsonObject)context.Import(reader);
            object error = json[ "error" ];

            if (error != null)
            {
                // The dict variable is null when "error" is not an object, for example a plain
                // string.
                IDictionary dict = error as IDictionary;
                string message = null;

                if (!JsonNull.LogicallyEquals(dict))
                {
                    // For an error object the message comes from its "message" member. If that
                    // member is missing or null, the exception gets a null message.
                    object messageObj = dict[ "message" ];

                    if (!JsonNull.LogicallyEquals(messageObj))
                    {
                        message = messageObj.ToString();
                    }
                }
                else
                {
                    // For a non-object error, its own text becomes the message.
                    message = error.ToString();
                }

                _exception = new JsonRpcException(message);
            }
            else
            {
                // A present "result" of null is accepted. Only an absent member, with no error
                // either, makes the response invalid.
                if (!json.Contains("result"))
                {
                    throw new ArgumentException("Response object is not valid because it does not contain the " +
                        "expected 'result' member.", "response");
                }

                _result = json[ "result" ];
            }
        }
    }

    public class ProcessException : Exception
    {
        /// <summary>
        /// Exit code of the failed process, set by every constructor.
        /// </summary>
        public int ExitCode { get; private set; }

        public ProcessException(int exitCode)
            : base()
        {
            ExitCode = exitCode;
        }

        public ProcessException(int exitCode, string message)
            : base(message)
        {
            ExitCode = exitCode;
        }

        public ProcessException(int exitCode, string message, Exception inner)
            : base(message, inner)
        {
            ExitCode = exitCode;
        }
    }

    public class NotificationEventArgs : EventArgs
    {
        public string Method { get; set; }
        public object[] Args { get; set; }
        /// <summary>
        /// Null when the notification carried no id.
        /// </summary>
        public int? Id { get; set; }
    }

    public class ExceptionEventArgs : EventArgs
    {
        public Exception Exception { get; set; }
    }
}
