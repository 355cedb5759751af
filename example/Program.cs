// The host's part of the example: starts the stand-in host with a fresh project folder, loads the
// add-in as the host does, and runs the journal named on the command line.
using System;
using System.IO;

var journal = args.Length > 0 ? args[0] : throw new ArgumentException("usage: dotnet run --project example -- <journal>");
var projectDirectory = args.Length > 1 ? args[1] : Path.Combine(Path.GetTempPath(), "acp-project-" + Guid.NewGuid().ToString("N"));
var host = new Ansys.Core.Addins.Host(projectDirectory);
Console.WriteLine("project: " + projectDirectory);
host.Load(new ACP.Addin());
host.RunJournal(journal, Console.Out);
foreach (var container in host.Cells.Values) ACP.IPC.Disconnect(container, true);
