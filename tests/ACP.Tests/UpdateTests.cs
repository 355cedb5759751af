/*
 * Exercises setup and results updates. It covers outputs written and the process closed on
 * success, and error marking on failed interactive and batch updates. It also covers results cells
 * fed through a solution, duplicating a results cell, downstream consumers retrieving files, and
 * where the unit system comes from. UpdatedResults builds the shared chain: an updated fed setup
 * feeds a solution through EnhancedModelData. A results cell is then fed by the setup's materials
 * and mesh cells plus that solution.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ansys.Core.DataModel.ProjectSystem;
using Xunit;

namespace ACP.Tests
{
    public class UpdateTests
    {
        [Fact]
        public void UpdatesWriteTheOutputsAndKeepOneParameterPerAcpParameter()
        {
            using (var test = new TestHost())
            {
                var cell = UpstreamTests.FedSetup(test);
                test.Invoke("RefreshSetup", ("Container", cell));
                // The appended line declares p1 as an output parameter, and saving on exit stores
                // it in the ACP file.
                test.Invoke("StartACP", ("Container", cell), ("ACPMode", "pre"), ("AppendToRunScript", "parameter p1 Thickness 1.5 mm output double\n"));
                test.Invoke("ExitACP", ("Container", cell), ("Save", true));

                test.Invoke("UpdateSetupCommand", ("Container", cell));
                var setup = test.SetupData(cell);
                // A successful update sets OutputsGenerated, closes the process, and writes the
                // model enhancement file to disk.
                Assert.True(setup.OutputsGenerated);
                Assert.False(IPC.Connections.ContainsKey(cell));
                Assert.True(File.Exists(setup.ModelEnhancementData.GetProperty<string>(test.Host.Context, "Location")));
                // Two more updates must not add duplicates: exactly one P1 remains for the single
                // ACP parameter.
                test.Invoke("UpdateSetupCommand", ("Container", cell));
                test.Invoke("UpdateSetupCommand", ("Container", cell));
                Assert.Equal(new[] { "P1 p1 = 1.5 [mm] (Output)" }, test.Host.Parameters());
            }
        }

        [Fact]
        public void UpdateWithoutOutputsFailsAndMarksTheError()
        {
            using (var test = new TestHost())
            {
                var cell = UpstreamTests.FedSetup(test);
                test.Invoke("RefreshSetup", ("Container", cell));
                // The "no_outputs" line makes the running process finish its update without
                // producing output files.
                test.Invoke("StartACP", ("Container", cell), ("ACPMode", "pre"), ("AppendToRunScript", "no_outputs\n"));
                // While the process is running, the failure arrives as
                // UserReadableFailureException. The cell is marked Error and the process
                // connection is kept.
                var error = Assert.Throws<Ansys.Core.Commands.UserReadableFailureException>(() => test.Invoke("UpdateSetupCommand", ("Container", cell)));
                Assert.Contains("no outputs were generated", error.Message);
                var setup = test.SetupData(cell);
                Assert.Equal(DataModel.ErrorState.Error, setup.ErrorDetected);
                Assert.False(setup.OutputsGenerated);
                Assert.True(IPC.Connections.ContainsKey(cell));

                // With the process exited and the ACP file holding only no_outputs, the update
                // runs without a live process. The same message then arrives as the inner
                // exception of an ApplicationException, and no connection is left afterwards.
                test.Invoke("ExitACP", ("Container", cell), ("Save", false));
                File.WriteAllText(setup.ACPFileReference.GetProperty<string>(test.Host.Context, "Location"), "no_outputs\n");
                var batch = Assert.Throws<System.ApplicationException>(() => test.Invoke("UpdateSetupCommand", ("Container", cell)));
                Assert.Contains("no outputs were generated", batch.InnerException.Message);
                Assert.False(IPC.Connections.ContainsKey(cell));
            }
        }

        /// <summary>An updated setup that feeds a solution of the given type, and a results cell fed by the
        /// solution and the setup's materials and mesh, refreshed and updated.</summary>
        private static DataContainerReference UpdatedResults(TestHost test, string solutionType)
        {
            var setupCell = UpstreamTests.FedSetup(test);
            test.Invoke("UpdateSetupCommand", ("Container", setupCell));
            var solution = test.Host.CreateUpstream("Solution", solutionType, Path.Combine(TestHost.Root, "example", "data", "solution.rst"), new Dictionary<string, object>());
            // Linking through EnhancedModelData is what lets the results cell reach the setup's
            // ACP-Pre file through the solution.
            test.Host.Connect(setupCell, solution, "EnhancedModelData", true);
            var cell = test.Host.CreateCell("Results1", "ACPResultsCellTemplate", "Results", "ACP-Post");
            // FedSetup's default name Setup1 plus its suffixes gives the names Setup1Materials and
            // Setup1Mesh.
            foreach (var source in new[] { "Setup1Materials", "Setup1Mesh", "Solution" }) test.Host.Connect(test.Host.Cells[source], cell, null, true);
            test.Invoke("RefreshResults", ("Container", cell));
            test.Invoke("UpdateResultsCommand", ("Container", cell));
            return cell;
        }

        [Theory]
        [InlineData("MAPDLSolution")]
        [InlineData("MechanicalSolution")]
        public void ResultsCellReadsTheSetupThroughTheSolutionAndUpdates(string solutionType)
        {
            using (var test = new TestHost())
            {
                // Both solution types are expected to lead the results cell to the ACP-Pre file,
                // the geometry and the solution file.
                var results = DataModel.Utilities.GetResultsDataObjectFromContainerRef(test.Host.Context, UpdatedResults(test, solutionType));
                Assert.EndsWith("ACP-Pre.acp", results.ACPPreFileReference.GetProperty<string>(test.Host.Context, "Location"));
                Assert.EndsWith("geometry.step", Assert.Single(results.GeometryDataTransfers).GetProperty<string>(test.Host.Context, "Location"));
                Assert.EndsWith("solution.rst", Assert.Single(results.ResultsDataTransfers).GetProperty<string>(test.Host.Context, "Location"));
                Assert.True(results.OutputsGenerated);
            }
        }

        [Fact]
        public void DuplicateOfAResultsCellCopiesItsFilesAndCanBeDeleted()
        {
            using (var test = new TestHost())
            {
                var copy = test.Host.Duplicate(UpdatedResults(test, "MAPDLSolution"), "Results2");
                var results = DataModel.Utilities.GetResultsDataObjectFromContainerRef(test.Host.Context, copy);
                // The copy's ACP-Post file is expected under dp0/Results2/ACP, the folder named
                // after the new cell.
                Assert.Equal(Path.Combine(test.Host.Project.ProjectDirectory, "dp0", "Results2", "ACP", "ACP-Post.acp"), results.ACPFileReference.GetProperty<string>(test.Host.Context, "Location"));
                Assert.Equal("Unfulfilled", test.Host.RunLine("state Results2"));
                test.Host.Delete(copy);
                // After Delete the container reference reports that it is no longer alive.
                Assert.False(copy.IsAlive);
            }
        }

        [Fact]
        public void DownstreamConsumersReceiveTheSetupsOutputs()
        {
            using (var test = new TestHost())
            {
                var cell = UpstreamTests.FedSetup(test);
                var solid = test.Host.CreateDownstream("Solid", cell, "SolidSectionData", "InputFile");
                var shell = test.Host.CreateDownstream("Shell", cell, "EnhancedModelData", "EnhancedModelData");
                Assert.Contains("AllowRenumbering", test.Host.VisibleProperties(cell));
                // With a solid-section consumer linked but no solid model defined, the update
                // fails with a message about the missing solid models.
                var error = Assert.Throws<Ansys.Core.Commands.UserReadableFailureException>(() => test.Invoke("UpdateSetupCommand", ("Container", cell)));
                Assert.Contains("Solid models not generated for downstream systems", error.Message);

                test.Invoke("StartACP", ("Container", cell), ("ACPMode", "pre"), ("AppendToRunScript", "solid_model S1\n"));
                test.Invoke("ExitACP", ("Container", cell), ("Save", true));
                // The Output wrapper receives the data reference that GenerateData produces, read
                // back with Get.
                var output = new Ansys.Core.Commands.Output<Ansys.Core.DataModel.DataReference>();
                test.Invoke("GenerateData", ("Container", cell), ("OutputFile", output));
                Assert.EndsWith("ACPCompositeDefinitions.h5", output.Get().GetProperty<string>(test.Host.Context, "Location"));

                // Retrieving from the consumers returns the solid model file and the composite
                // definitions file respectively.
                Assert.Equal("retrieved S1.cdb", test.Host.RunLine("retrieve Solid"));
                Assert.Equal("retrieved ACPCompositeDefinitions.h5", test.Host.RunLine("retrieve Shell"));
                Assert.Equal("released", test.Host.RunLine("release Solid"));
            }
        }

        [Fact]
        public void UnitsSystemComesFromTheSetupElseFromTheModelCell()
        {
            using (var test = new TestHost())
            {
                var cell = test.Setup();
                var units = new Ansys.Core.Commands.Output<string>();
                // A setup with no unit system of its own and no mesh linked makes GetUnitsSystem
                // throw.
                Assert.Throws<System.InvalidOperationException>(() => test.Invoke("GetUnitsSystem", ("Setup", cell), ("UnitsSystem", units)));

                var mesh = test.Host.CreateUpstream("Mesh", "SimulationGeneratedMesh", Path.Combine(TestHost.Root, "example", "data", "mesh.h5"), new System.Collections.Generic.Dictionary<string, object> { ["UnitSystem"] = "DS_SOLV_MKS" });
                test.Host.Connect(mesh, cell, null, true);
                // Once a mesh is linked, its UnitSystem property, here DS_SOLV_MKS, is returned.
                test.Invoke("GetUnitsSystem", ("Setup", cell), ("UnitsSystem", units));
                Assert.Equal("DS_SOLV_MKS", units.Get());

                // A unit system set on the setup itself takes precedence over the mesh's.
                test.SetupData(cell).ModelDataUnitSystem = "DS_SOLV_NMM";
                test.Invoke("GetUnitsSystem", ("Setup", cell), ("UnitsSystem", units));
                Assert.Equal("DS_SOLV_NMM", units.Get());
            }
        }
    }
}
