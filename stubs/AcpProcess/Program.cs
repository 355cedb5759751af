// Stand-in for the external ACP process that the add-in starts and drives over JSON-RPC on a NetMQ
// PAIR socket. It is launched by ACP.sh as
//   ACP.sh [--batch=2 ]--mode=<pre|shared|post> --port=<N> --workbench "<dir>/runACP.py"
// binds tcp://127.0.0.1:<N>, says "hello", reads runACP.py and answers the add-in's requests:
//   save            writes the database to the .acp path that runACP.py names
//   refresh [bool]  reads runACP.py again (its inputs and parameters)
//   wbupdate        writes the outputs and replies [true, [[id, name, value, unit, usage, type, group], ...]]
//   runscript path  runs the statements of a script file; a failing script answers an error
// and the notifications "close" (exit without saving) and "focus".
//
// The database (.acp file) and the scripts hold statements of this stand-in's own small language,
// one a line; lines starting with '#' and the Python lines of runACP.py are not statements:
//   parameter <id> <name> <value> <unit> <usage> <type> [<group>]
//                           declares a parameter or changes it (unit "-" for none); the group is
//                           sent as null when absent: the add-in finds the parameter under its
//                           group, else under its id, and names it after its id
//   solid_model <name>      defines a solid model: wbupdate writes <name>.cdb and <name>.h5 in the ACP folder
//   no_outputs              wbupdate replies [false, []] and writes nothing
//   notify <method> <args>  sends a notification, e.g. "notify status saving",
//                           "notify status unit_system_changed mpa", "notify parameter deleted p1";
//                           the word null is sent as null
//   fail <message>          the running script fails with this message
//   exit <code>             the process exits with this code
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using NetMQ;
using NetMQ.Sockets;
using Newtonsoft.Json.Linq;
using PureHDF;

namespace AcpProcess
{
    public static class Program
    {
        private static PairSocket socket;
        private static string mode = "pre";
        private static string runScript;
        private static string database;
        private static string model;
        private static readonly List<string[]> parameters = new List<string[]>();
        private static readonly List<string> solidModels = new List<string>();
        private static bool noOutputs;

        public static int Main(string[] args)
        {
            var port = 0;
            foreach (var arg in args)
            {
                if (arg.StartsWith("--mode=")) mode = arg.Substring(7);
                else if (arg.StartsWith("--port=")) port = int.Parse(arg.Substring(7), CultureInfo.InvariantCulture);
                else if (!arg.StartsWith("--")) runScript = arg;
            }
            using (socket = new PairSocket())
            {
                Bind(port);
                Notify("hello");
                try { ReadRunScript(true); }
                catch (ScriptFailure e) { Console.Error.WriteLine(e.Message); }
                catch (ExitRequest e) { return Exit(e.Code); }
                while (true)
                {
                    var message = socket.ReceiveMultipartMessage();
                    var id = message[0].ToByteArray();
                    var request = JObject.Parse(message[message.FrameCount - 1].ConvertToString());
                    var method = (string)request["method"];
                    var arguments = (request["params"] as JArray)?.ToArray() ?? new JToken[0];
                    if (id.All(b => b == 0))
                    {
                        if (method == "close") return 0;
                        continue;
                    }
                    var reply = new JObject { ["jsonrpc"] = "2.0", ["id"] = request["id"] };
                    try { reply["result"] = Answer(method, arguments); }
                    catch (ScriptFailure e) { reply["error"] = new JObject { ["code"] = 1, ["message"] = e.Message }; }
                    catch (ExitRequest e) { return Exit(e.Code); }
                    var answer = new NetMQMessage();
                    answer.Append(id);
                    answer.AppendEmptyFrame();
                    answer.Append(reply.ToString(Newtonsoft.Json.Formatting.None));
                    socket.SendMultipartMessage(answer);
                }
            }
        }

        /// <summary>Binds the port; the add-in has just let go of it, and the system may not have freed it yet.</summary>
        private static void Bind(int port)
        {
            for (var attempt = 0; ; attempt++)
            {
                try { socket.Bind("tcp://127.0.0.1:" + port); return; }
                catch (NetMQ.NetMQException) when (attempt < 50) { System.Threading.Thread.Sleep(100); }
            }
        }

        /// <summary>Exits with the code, once the messages already sent (the handshake among them) have had time to go out.</summary>
        private static int Exit(int code)
        {
            System.Threading.Thread.Sleep(500);
            return code;
        }

        private static JToken Answer(string method, JToken[] arguments)
        {
            switch (method)
            {
                case "save":
                    Save();
                    return JValue.CreateNull();
                case "refresh":
                    ReadRunScript(false);
                    return true;
                case "wbupdate":
                    return Update();
                case "runscript":
                    Run(File.ReadAllLines((string)arguments[0]));
                    return true;
                default:
                    throw new ScriptFailure("Unknown method " + method);
            }
        }

        /// <summary>Reads runACP.py: the database and the model input of its db.open line, then its statements.</summary>
        private static void ReadRunScript(bool first)
        {
            var text = File.ReadAllText(runScript);
            var open = Regex.Match(text, @"db\.open\( path=u'((?:[^'\\]|\\.)*)', replace_workbench_inputs=\{(.*)\}\)");
            database = Unescape(open.Groups[1].Value);
            var replaced = open.Groups[2].Value;
            var import = Regex.Match(replaced, @"'import_model':\{'path':u'((?:[^'\\]|\\.)*)'");
            model = import.Success ? Unescape(import.Groups[1].Value) : null;
            if (first)
            {
                parameters.Clear();
                solidModels.Clear();
                if (File.Exists(database)) Run(File.ReadAllLines(database));
            }
            var values = Regex.Match(replaced, @"'parameters':\{(.*?)\}");
            foreach (Match value in Regex.Matches(values.Groups[1].Value, @"'([^']*)':'((?:[^'\\]|\\.)*)'"))
            {
                var parameter = parameters.FirstOrDefault(p => p[0] == value.Groups[1].Value || p[6] == value.Groups[1].Value);
                if (parameter != null) parameter[2] = Unescape(value.Groups[2].Value).Trim();
            }
            if (first) Run(text.Substring(open.Index + open.Length).Split('\n'));
        }

        private static string Unescape(string text) => Regex.Replace(text, @"\\(.)", "$1");

        /// <summary>Runs statements of the stand-in's language.</summary>
        private static void Run(IEnumerable<string> lines)
        {
            foreach (var raw in lines)
            {
                var line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                var words = line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries);
                switch (words[0])
                {
                    case "parameter":
                        if (words.Length < 7 || words.Length > 8) throw new ScriptFailure("A parameter needs id, name, value, unit, usage, type and may have a group: " + line);
                        parameters.RemoveAll(p => p[0] == words[1]);
                        parameters.Add(words.Skip(1).Concat(new string[8 - words.Length]).ToArray());
                        break;
                    case "solid_model":
                        if (!solidModels.Contains(words[1])) solidModels.Add(words[1]);
                        break;
                    case "no_outputs":
                        noOutputs = true;
                        break;
                    case "notify":
                        Notify(words[1], words.Skip(2).Select(Value).ToArray());
                        break;
                    case "fail":
                        throw new ScriptFailure(line.Substring(4).Trim());
                    case "exit":
                        throw new ExitRequest(int.Parse(words[1], CultureInfo.InvariantCulture));
                    default:
                        if (!line.StartsWith("import ") && !line.StartsWith("db") && !line.StartsWith("compolyx"))
                            throw new ScriptFailure("Unknown statement: " + line);
                        break;
                }
            }
        }

        private static JToken Value(string word) =>
            word == "null" ? JValue.CreateNull() : double.TryParse(word, NumberStyles.Float, CultureInfo.InvariantCulture, out var number) ? new JValue(number) : new JValue(word);

        private static void Notify(string method, params JToken[] arguments)
        {
            var body = new JObject { ["jsonrpc"] = "2.0", ["method"] = method, ["params"] = new JArray(arguments) };
            var message = new NetMQMessage();
            message.Append(new byte[16]);
            message.AppendEmptyFrame();
            message.Append(body.ToString(Newtonsoft.Json.Formatting.None));
            socket.SendMultipartMessage(message);
        }

        /// <summary>Writes the database: the file's header lines, then the statements that rebuild it.</summary>
        private static void Save()
        {
            var header = File.Exists(database) ? File.ReadAllLines(database).TakeWhile(l => !l.StartsWith("parameter") && !l.StartsWith("solid_model")) : new string[0];
            var lines = header.Concat(parameters.Select(p => "parameter " + string.Join(" ", p.Where(w => w != null)))).Concat(solidModels.Select(s => "solid_model " + s));
            File.WriteAllLines(database, lines);
        }

        /// <summary>Writes the outputs of pre and shared mode from the inputs, and lists the parameters.</summary>
        private static JToken Update()
        {
            if (noOutputs) return new JArray(false, new JArray());
            if (mode != "post")
            {
                var mesh = model != null && File.Exists(model) ? model : null;
                var nodes = mesh == null ? new long[0] : ReadNodeLabels(mesh);
                var acpDirectory = Path.GetDirectoryName(database);
                if (mesh != null) WriteOutput(Path.Combine(Path.GetDirectoryName(mesh), "ACPCompositeDefinitions.h5"), nodes);
                WriteOutput(Path.Combine(acpDirectory, Path.GetFileNameWithoutExtension(database) + "_update_results.h5"), nodes);
                foreach (var solid in solidModels)
                {
                    File.WriteAllLines(Path.Combine(acpDirectory, solid + ".cdb"),
                        new[] { "/COM, solid model " + solid + " of " + database }.Concat(nodes.Select(n => "N," + n)));
                    WriteOutput(Path.Combine(acpDirectory, solid + ".h5"), nodes);
                }
            }
            var rows = new JArray(parameters.Select(p => new JArray(p[0], p[1], Value(p[2]), p[3] == "-" ? "" : p[3], p[4], p[5], p[6])));
            return new JArray(true, rows);
        }

        private static long[] ReadNodeLabels(string mesh)
        {
            using (var file = H5File.OpenRead(mesh))
                return file.Group("composite_cae").Group("Meshes").Group("M1").Dataset("Node_Labels").Read<int[]>().Select(n => (long)n).ToArray();
        }

        /// <summary>An HDF5 file with the node labels the outputs were made for and the parameter values.</summary>
        private static void WriteOutput(string path, long[] nodes)
        {
            var group = new H5Group
            {
                ["Node_Labels"] = nodes,
                Attributes = new Dictionary<string, object> { ["database"] = database, ["mode"] = mode }
            };
            foreach (var p in parameters) group.Attributes[p[1]] = p[2];
            new H5File { ["composite_definitions"] = group }.Write(path);
        }

        private sealed class ScriptFailure : Exception
        {
            public ScriptFailure(string message) : base(message) { }
        }

        private sealed class ExitRequest : Exception
        {
            public ExitRequest(int code) { Code = code; }
            public int Code { get; }
        }
    }
}
