/*
 * Runs the StartACP and ExitACP commands on a setup cell through TestHost and checks what they
 * leave behind: the IPC connection kept per cell, the runACP.py written beside the ACP database,
 * and whether lines added with AppendToRunScript reach that database on exit. Other tests put
 * "notify status" lines into the run script and poll with TestHost.Eventually until the cell's
 * setup data shows the result: outputs generated, unit system, error state, or the host's save and
 * the cell's refresh. The last test ends the process with an exit code and checks the cell's error
 * state and the journaled ExitACP. Each test builds its own TestHost in a using block, so nothing
 * outlives the test.
 */
using System.IO;
using System.Linq;
using Ansys.Addins.Infrastructure.StaticHelpers;
using Ansys.Core.FileManagement.Queries;
using Xunit;

namespace ACP.Tests
{
    public class AcpProcessTests
    {
        [Fact]
        public void StartConnectsOnceAndExitSavesTheDatabase()
        {
            using (var test = new TestHost())
            {
                var cell = test.Setup();
                // The appended parameter line is checked for in the .acp file after the saving
                // exit further down.
                test.Invoke("StartACP", ("Container", cell), ("ACPMode", "pre"), ("AppendToRunScript", "parameter p1 Thickness 1.5 mm input double\n"));
                // The client is kept so the test can show that the second start reuses it and that
                // it is unusable after exit.
                var client = IPC.Connections[cell];
                var setup = test.SetupData(cell);
                Assert.True(setup.StartACPExecuted);
                // Looks up the registered file "ACP-Pre.acp" in the folder of the setup's ACP file
                // reference and takes its Location; the run script is expected in that same
                // folder.
                var acpFile = (string)GetRegisteredFileQuery.InvokeAndWait(test.Host.Context, Path.Combine(Path.GetDirectoryName((string)setup.ACPFileReference.GetProperty<string>(test.Host.Context, "Location")), "ACP-Pre.acp")).GetProperty<string>(test.Host.Context, "Location");
                Assert.True(File.Exists(Path.Combine(Path.GetDirectoryName(acpFile), "runACP.py")));

                // A second StartACP in the same mode must hand back the very same client object,
                // not open a new connection.
                test.Invoke("StartACP", ("Container", cell), ("ACPMode", "pre"));
                Assert.Same(client, IPC.Connections[cell]);

                test.Invoke("ExitACP", ("Container", cell), ("Save", true));
                Assert.False(IPC.Connections.ContainsKey(cell));
                Assert.Contains("parameter p1 Thickness 1.5 mm input double", File.ReadAllLines(acpFile));
                // The call runs on a task so its failure comes out of Wait as an
                // AggregateException; if it neither fails nor ends within 10 seconds, Wait returns
                // false, Assert.Throws sees no exception and the test fails rather than hanging.
                var call = System.Threading.Tasks.Task.Run(() => client.Invoke<object>("save", new object[0]));
                Assert.IsType<System.ObjectDisposedException>(Assert.Throws<System.AggregateException>(() => call.Wait(10000)).InnerException);
            }
        }

        [Fact]
        public void ExitWithoutSaveLeavesTheDatabaseAsItWas()
        {
            using (var test = new TestHost())
            {
                var cell = test.Setup();
                // Runs in batch mode and appends a line that must not reach the database, since
                // the exit below passes Save false.
                test.Invoke("StartACP", ("Container", cell), ("ACPMode", "pre"), ("BatchMode", true), ("AppendToRunScript", "solid_model S1\n"));
                var acpFile = test.SetupData(cell).ACPFileReference.GetProperty<string>(test.Host.Context, "Location");
                test.Invoke("ExitACP", ("Container", cell), ("Save", false));
                Assert.False(IPC.Connections.ContainsKey(cell));
                Assert.DoesNotContain("solid_model S1", File.ReadAllLines(acpFile));
            }
        }

        [Fact]
        public void StatusNotificationsChangeTheCell()
        {
            using (var test = new TestHost())
            {
                var cell = test.Setup();
                // The expected unit system in the wait below, "DS_SOLV_NMM", is what the "mpa"
                // notification must turn into on the cell.
                test.Invoke("StartACP", ("Container", cell), ("ACPMode", "pre"), ("AppendToRunScript", "notify status uptodate\nnotify status unit_system_changed mpa\n"));
                var setup = test.SetupData(cell);
                TestHost.Eventually(() => setup.OutputsGenerated && setup.ModelDataUnitSystem == "DS_SOLV_NMM");

                // The error is set by hand so that the "modified" notification sent next can be
                // seen clearing it to NoError.
                setup.ErrorDetected = DataModel.ErrorState.Error;
                // Sends a further script over the live connection with "runscript", using a file
                // written by TestHost.WriteScript.
                IPC.Invoke<object>(cell, "runscript", TestHost.WriteScript("notify status modified\n"));
                TestHost.Eventually(() => setup.ErrorDetected == DataModel.ErrorState.NoError);
            }
        }

        [Fact]
        public void SavingAndRefreshingNotificationsRunTheHostsSaveAndTheCellsRefresh()
        {
            using (var test = new TestHost())
            {
                var cell = UpstreamTests.FedSetup(test);
                test.Invoke("StartACP", ("Container", cell), ("ACPMode", "pre"), ("AppendToRunScript",
                    "parameter p1 Thickness 1.5 mm input double\nnotify status saving\nnotify status refreshing\n"));
                var setup = test.SetupData(cell);
                var acpFile = setup.ACPFileReference.GetProperty<string>(test.Host.Context, "Location");
                var projectFile = Path.Combine(test.Host.Project.ProjectDirectory, "project.xml");
                // The parameter in the .acp file shows the save reached ACP, a non-null
                // ModelDataTransfer shows the refresh ran, and project.xml appearing shows the
                // host's save ran.
                TestHost.Eventually(() => File.ReadAllText(acpFile).Contains("parameter p1") && setup.ModelDataTransfer != null && File.Exists(projectFile));
                // A second wait, because project.xml can exist before it names the setup cell.
                TestHost.Eventually(() => File.ReadAllText(projectFile).Contains("name=\"Setup1\""));
            }
        }

        [Fact]
        public void UnknownUnitSystemIsReportedAsTheCellsError()
        {
            using (var test = new TestHost())
            {
                var cell = test.Setup();
                // An unknown unit name must set the cell's error state and leave
                // ModelDataUnitSystem null.
                test.Invoke("StartACP", ("Container", cell), ("ACPMode", "pre"), ("AppendToRunScript", "notify status unit_system_changed parsec\n"));
                TestHost.Eventually(() => test.SetupData(cell).ErrorDetected == DataModel.ErrorState.Error);
                Assert.Null(test.SetupData(cell).ModelDataUnitSystem);
            }
        }

        [Fact]
        public void ProcessExitIsSeenByItsCode()
        {
            using (var test = new TestHost())
            {
                var failing = test.Setup("Failing");
                // A non-zero exit code must mark the cell as failed, drop its connection and
                // report the unexpected-termination message.
                test.Invoke("StartACP", ("Container", failing), ("ACPMode", "pre"), ("AppendToRunScript", "exit 3\n"));
                TestHost.Eventually(() => test.SetupData(failing).ErrorDetected == DataModel.ErrorState.Error && !IPC.Connections.ContainsKey(failing));
                Assert.Contains("Error: ACP terminated unexpectedly", ErrorHelper.Messages);

                var closing = test.Setup("Closing");
                // Exit code 0 must drop the connection without an error and journal an ExitACP
                // with Save true for this cell.
                test.Invoke("StartACP", ("Container", closing), ("ACPMode", "pre"), ("AppendToRunScript", "exit 0\n"));
                TestHost.Eventually(() => !IPC.Connections.ContainsKey(closing));
                Assert.Equal(DataModel.ErrorState.NoError, test.SetupData(closing).ErrorDetected);
                Assert.Contains(test.Host.Context.Journal, c => c is Commands.ExitACP exit && exit.Container == closing && exit.Save);
            }
        }
    }
}
