using System.IO;
using System.Linq;
using Ansys.ProjectSchematic;
using Ansys.ProjectSchematic.Queries;
using Xunit;

namespace ACP.Tests
{
    public class UpdateTests
    {
        [Fact]
        public void UpdateWritesTheOutputsAndCreatesTheParameters()
        {
            using (var test = new TestHost())
            {
                var cell = UpstreamTests.FedSetup(test);
                test.Invoke("RefreshSetup", ("Container", cell));
                test.Invoke("StartACP", ("Container", cell), ("ACPMode", "pre"), ("AppendToRunScript", "parameter p1 Thickness 1.5 mm output double Plies\n"));
                test.Invoke("ExitACP", ("Container", cell), ("Save", true));

                test.Invoke("UpdateSetupCommand", ("Container", cell));
                var setup = test.SetupData(cell);
                Assert.True(setup.OutputsGenerated);
                Assert.False(IPC.Connections.ContainsKey(cell));
                Assert.True(File.Exists(setup.ModelEnhancementData.GetProperty<string>(test.Host.Context, "Location")));
                Assert.Single(test.Host.Project.GetDataReferencesByType(cell, "ParameterAdapter"));
                var component = GetMasterComponentForContainerQuery.InvokeAndWait(test.Host.Context, cell);
                Assert.Equal(State.UpToDate, GetComponentStateQuery.InvokeAndWait(test.Host.Context, component).State);
            }
        }

        [Fact]
        public void UpdateWithoutOutputsMarksTheErrorOfTheRunningProcess()
        {
            using (var test = new TestHost())
            {
                var cell = UpstreamTests.FedSetup(test);
                test.Invoke("RefreshSetup", ("Container", cell));
                test.Invoke("StartACP", ("Container", cell), ("ACPMode", "pre"), ("AppendToRunScript", "no_outputs\n"));
                test.Invoke("UpdateSetupCommand", ("Container", cell));
                var setup = test.SetupData(cell);
                Assert.Equal(DataModel.ErrorState.Error, setup.ErrorDetected);
                Assert.False(setup.OutputsGenerated);
                Assert.True(IPC.Connections.ContainsKey(cell));
            }
        }

        [Fact]
        public void ResultsCellReadsTheSetupThroughTheSolutionAndUpdates()
        {
            using (var test = new TestHost())
            {
                var setupCell = UpstreamTests.FedSetup(test);
                test.Invoke("UpdateSetupCommand", ("Container", setupCell));
                var solution = test.Host.CreateUpstream("Solution", "MAPDLSolution", Path.Combine(TestHost.Root, "example", "data", "solution.rst"), new System.Collections.Generic.Dictionary<string, object>());
                test.Host.Connect(setupCell, solution, "EnhancedModelData", true);
                var cell = test.Host.CreateCell("Results1", "ACPResultsCellTemplate", "Results", "ACP-Post");
                foreach (var source in new[] { "Setup1Materials", "Setup1Mesh", "Solution" }) test.Host.Connect(test.Host.Cells[source], cell, null, true);

                test.Invoke("RefreshResults", ("Container", cell));
                test.Invoke("UpdateResultsCommand", ("Container", cell));
                var results = DataModel.Utilities.GetResultsDataObjectFromContainerRef(test.Host.Context, cell);
                Assert.EndsWith("ACP-Pre.acp", results.ACPPreFileReference.GetProperty<string>(test.Host.Context, "Location"));
                Assert.EndsWith("solution.rst", Assert.Single(results.ResultsDataTransfers).GetProperty<string>(test.Host.Context, "Location"));
                Assert.True(results.OutputsGenerated);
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
                var error = Assert.Throws<Ansys.Core.Commands.UserReadableFailureException>(() => test.Invoke("UpdateSetupCommand", ("Container", cell)));
                Assert.Contains("Solid models not generated for downstream systems", error.Message);

                test.Invoke("StartACP", ("Container", cell), ("ACPMode", "pre"), ("AppendToRunScript", "solid_model S1\n"));
                test.Invoke("ExitACP", ("Container", cell), ("Save", true));
                var output = new Ansys.Core.Commands.Output<Ansys.Core.DataModel.DataReference>();
                test.Invoke("GenerateData", ("Container", cell), ("OutputFile", output));
                Assert.EndsWith("ACPCompositeDefinitions.h5", output.Get().GetProperty<string>(test.Host.Context, "Location"));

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
                Assert.Throws<System.InvalidOperationException>(() => test.Invoke("GetUnitsSystem", ("Setup", cell), ("UnitsSystem", units)));

                var mesh = test.Host.CreateUpstream("Mesh", "SimulationGeneratedMesh", Path.Combine(TestHost.Root, "example", "data", "mesh.h5"), new System.Collections.Generic.Dictionary<string, object> { ["UnitSystem"] = "DS_SOLV_MKS" });
                test.Host.Connect(mesh, cell, null, true);
                test.Invoke("GetUnitsSystem", ("Setup", cell), ("UnitsSystem", units));
                Assert.Equal("DS_SOLV_MKS", units.Get());

                test.SetupData(cell).ModelDataUnitSystem = "DS_SOLV_NMM";
                test.Invoke("GetUnitsSystem", ("Setup", cell), ("UnitsSystem", units));
                Assert.Equal("DS_SOLV_NMM", units.Get());
            }
        }
    }
}
