/*
 * Drives setup cells through duplicate, delete, clean, reset, run-script and link-refusal checks
 * on a TestHost. Most tests start from UpdatedSetup, which feeds a setup, starts the ACP process
 * with an appended script declaring a parameter and a solid model, saves on exit and updates. The
 * assertions then read file locations off the setup's data references. They check IPC.Connections
 * to see whether a process is still attached to a cell.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ansys.Core.Commands;
using Xunit;

namespace ACP.Tests
{
    public class LifecycleTests
    {
        /// <summary>
        /// The null-conditional call makes this yield null for a missing reference instead of
        /// throwing.
        /// </summary>
        private static string Location(TestHost test, Ansys.Core.DataModel.DataReference file) => file?.GetProperty<string>(test.Host.Context, "Location");

        /// <summary>A fed setup, updated with a solid model and a parameter.</summary>
        private static Ansys.Core.DataModel.ProjectSystem.DataContainerReference UpdatedSetup(TestHost test)
        {
            var cell = UpstreamTests.FedSetup(test);
            // The appended lines declare parameter t1 and solid model S1, then notify the host of
            // t1 so a host parameter is created.
            test.Invoke("StartACP", ("Container", cell), ("ACPMode", "pre"), ("AppendToRunScript",
                "parameter t1 Thickness 1.5 mm input double\nsolid_model S1\nnotify parameter updated t1 Thickness 1.5 mm input double null\n"));
            // Waiting for a parameter to appear ensures the process has handled the notification
            // before it is told to exit.
            TestHost.Eventually(() => test.Host.Parameters().Any());
            // Saving on exit writes S1 and t1 into the ACP file that the following update works
            // from.
            test.Invoke("ExitACP", ("Container", cell), ("Save", true));
            test.Invoke("UpdateSetupCommand", ("Container", cell));
            return cell;
        }

        [Fact]
        public void DuplicateCopiesTheFilesIntoTheNewCellsFolderAndHasConnectionsOfItsOwn()
        {
            using (var test = new TestHost())
            {
                var cell = UpdatedSetup(test);
                // The assertions below expect the copy's files under dp0/Copy/ACP in the project
                // directory, not in the original cell's folder.
                var copyCell = test.Host.Duplicate(cell, "Copy");
                var copy = test.SetupData(copyCell);
                var folder = Path.Combine(test.Host.Project.ProjectDirectory, "dp0", "Copy", "ACP");
                Assert.Equal(Path.Combine(folder, "material.xml"), Location(test, copy.EngineeringDataTransfer));
                Assert.True(File.Exists(Path.Combine(folder, "material.apdl")));
                Assert.Equal(Path.Combine(folder, "ACP-Pre.acp"), Location(test, copy.ACPFileReference));
                Assert.Equal(Path.Combine(folder, "S1.cdb"), Location(test, Assert.Single(copy.CDBTransfers)));
                // The unit system carried by the original's mesh input is expected on the copy
                // too.
                Assert.Equal("DS_SOLV_NMM", copy.ModelDataUnitSystem);
                // Deleting the copy and then refreshing the original must leave the original's
                // geometry transfers in place, so the copy's links were its own.
                test.Host.Delete(copyCell);
                test.Invoke("RefreshSetup", ("Container", cell));
                Assert.NotEmpty(test.SetupData(cell).GeometryDataTransfers);
            }
        }

        [Fact]
        public void DeleteClosesTheProcessAndRemovesTheParameters()
        {
            using (var test = new TestHost())
            {
                var cell = UpdatedSetup(test);
                // Restarts the process so that Delete has a live connection to close.
                test.Invoke("StartACP", ("Container", cell), ("ACPMode", "pre"));
                test.Host.Delete(cell);
                Assert.False(IPC.Connections.ContainsKey(cell));
                Assert.Empty(test.Host.Parameters());
            }
        }

        [Fact]
        public void CleanBacksUpTheOutputsAndResetClearsTheCell()
        {
            using (var test = new TestHost())
            {
                var cell = UpdatedSetup(test);
                var setup = test.SetupData(cell);
                // The definitions path is read before cleaning because CleanSetup clears the
                // reference. The backup is then looked up by that file name under the project's
                // backup folder.
                var definitions = Location(test, setup.ModelEnhancementData);
                test.Invoke("CleanSetup", ("Container", cell));
                Assert.Null(setup.ModelEnhancementData);
                Assert.Empty(setup.CDBTransfers);
                Assert.True(File.Exists(Path.Combine(test.Host.Project.ProjectDirectory, "backup", Path.GetFileName(definitions))));

                // Reset clears more than clean: the ACP file reference and the StartACPExecuted
                // flag are expected to go too.
                test.Invoke("ResetSetupCommand", ("Container", cell));
                Assert.Null(setup.ACPFileReference);
                Assert.False(setup.StartACPExecuted);
            }
        }

        [Fact]
        public void RunScriptStartsTheProcessAndMarksAFailingScript()
        {
            using (var test = new TestHost())
            {
                var cell = UpstreamTests.FedSetup(test);
                // RunScript on a cell with no running process leaves no connection behind, and the
                // script's line ends up in the saved ACP file.
                test.Invoke("RunScript", ("Container", cell), ("ScriptPath", TestHost.WriteScript("solid_model S2\n")));
                Assert.False(IPC.Connections.ContainsKey(cell));
                Assert.Contains("solid_model S2", File.ReadAllLines(Location(test, test.SetupData(cell).ACPFileReference)));
                Assert.Equal(DataModel.ErrorState.NoError, test.SetupData(cell).ErrorDetected);

                // A script line starting with "fail" makes the run mark the cell's error state as
                // Error.
                test.Invoke("RunScript", ("Container", cell), ("ScriptPath", TestHost.WriteScript("fail no plies\n")));
                Assert.Equal(DataModel.ErrorState.Error, test.SetupData(cell).ErrorDetected);

                // A setup linked to another cell's ACPSetupData counts as consuming it. RunScript
                // on it is refused with a message naming both cells.
                var shared = test.Setup("Shared");
                test.Host.Connect(cell, shared, "ACPSetupData", true);
                var error = Assert.Throws<UserReadableFailureException>(() => test.Invoke("RunScript", ("Container", shared), ("ScriptPath", TestHost.WriteScript("\n"))));
                Assert.Equal("Shared is consuming setup data from Setup1. Further editing of Shared is not allowed.", error.Message);
            }
        }

        [Fact]
        public void LinksThatTheCellsRefuseAreNotMade()
        {
            using (var test = new TestHost())
            {
                var data = Path.Combine(TestHost.Root, "example", "data");
                var setup = test.Setup();
                // A Geometry source created from ExternalModelCellTemplate is refused by the setup
                // with InvalidOperationException. A plain Geometry from the same file is then
                // linked without error.
                var external = test.Host.CreateUpstream("External", "Geometry", Path.Combine(data, "geometry.step"), new Dictionary<string, object> { ["Template"] = "ExternalModelCellTemplate" });
                Assert.Throws<System.InvalidOperationException>(() => test.Host.Connect(external, setup, null, true));
                var plate = test.Host.CreateUpstream("Plate", "Geometry", Path.Combine(data, "geometry.step"), new Dictionary<string, object>());
                test.Host.Connect(plate, setup, null, true);

                var results = test.Host.CreateCell("Results1", "ACPResultsCellTemplate", "Results", "ACP-Post");
                // A results cell refuses a MechanicalSolution whose AnalysisType is Explicit.
                var explicitSolution = test.Host.CreateUpstream("Explicit", "MechanicalSolution", Path.Combine(data, "solution.rst"), new Dictionary<string, object> { ["AnalysisType"] = "Explicit" });
                Assert.Throws<System.InvalidOperationException>(() => test.Host.Connect(explicitSolution, results, null, true));
            }
        }
    }
}
