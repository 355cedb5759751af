/*
 * Wraps a Host built in a unique temp folder with the add-in loaded, for the tests' use. The
 * helpers create setup cells, invoke commands with named arguments, write script files and poll
 * for results that arrive asynchronously from the ACP process. Dispose disconnects each cell's IPC
 * connection so that no process outlives the test.
 */
using System;
using System.IO;
using System.Threading;
using Ansys.Core.Addins;
using Ansys.Core.DataModel.ProjectSystem;
using Xunit;

namespace ACP.Tests
{
    /// <summary>The stand-in host with the add-in loaded, as the example starts it, and the ACP process
    /// stand-in in ACP182_DIR.</summary>
    public sealed class TestHost : IDisposable
    {
        /// <summary>
        /// Computed once per test run by walking up from the build output folder to the folder
        /// holding ACP.sln. Example data and the process folder are resolved from here.
        /// </summary>
        public static readonly string Root = FindRoot();

        public TestHost()
        {
            // Set before the host is built so the ACP process is launched from the repository's
            // stubs/AcpProcess folder.
            Environment.SetEnvironmentVariable("ACP182_DIR", Path.Combine(Root, "stubs", "AcpProcess"));
            Host = new Host(Path.Combine(Path.GetTempPath(), "acp-test-" + Guid.NewGuid().ToString("N")));
            Host.Load(new Addin());
        }

        public Host Host { get; }

        public DataContainerReference Setup(string name = "Setup1") => Host.CreateCell(name, "ACPSetupCellTemplate", "Setup", "ACP-Pre");

        public DataModel.SetupDataObject SetupData(DataContainerReference cell) => DataModel.Utilities.GetSetupDataObjectFromContainerRef(Host.Context, cell);

        public void Invoke(string command, params (string, object)[] arguments)
        {
            var args = new Ansys.Core.Commands.ArgumentDictionary();
            // Each tuple becomes a dictionary entry; a repeated key keeps its last value.
            foreach (var (key, value) in arguments) args[key] = value;
            Host.Commands.Invoke(Host.Context, command, args);
        }

        /// <summary>Waits for something the ACP process's notifications bring about.</summary>
        public static void Eventually(Func<bool> condition)
        {
            // Polls up to 200 times at 50 ms, about ten seconds. It then asserts the condition
            // once more so that one that never holds fails the test.
            for (var i = 0; i < 200 && !condition(); i++) Thread.Sleep(50);
            Assert.True(condition());
        }

        public static string WriteScript(string text)
        {
            // GetTempFileName creates an empty file, which the text then overwrites; the file is
            // not removed afterwards.
            var path = Path.GetTempFileName();
            File.WriteAllText(path, text);
            return path;
        }

        public void Dispose()
        {
            foreach (var cell in Host.Cells.Values) IPC.Disconnect(cell, true);
        }

        private static string FindRoot()
        {
            var directory = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(directory, "ACP.sln"))) directory = Path.GetDirectoryName(directory);
            return directory;
        }
    }
}
