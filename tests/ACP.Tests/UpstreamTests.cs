/*
 * Tests what a setup cell takes from its upstream cells. FedSetup, also used by the other test
 * classes, creates materials, plate and mesh cells from the repository's example data, named after
 * the setup, and links all three into a new setup cell. The mesh carries the DS_SOLV_NMM unit
 * system that later assertions expect. The tests cover refresh copying inputs, 2D geometry
 * disabling the cell, an upstream setup forcing shared mode, refresh rewriting a running process's
 * script, and unlinking a source.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ansys.Core.DataModel.ProjectSystem;
using Ansys.ProjectSchematic;
using Xunit;

namespace ACP.Tests
{
    public class UpstreamTests
    {
        private static string Data(string file) => Path.Combine(TestHost.Root, "example", "data", file);

        /// <summary>A setup cell fed with engineering data, a geometry and a mesh, as the example journal feeds it.</summary>
        internal static DataContainerReference FedSetup(TestHost test, string name = "Setup1")
        {
            // One empty property dictionary serves both the materials and the plate cell.
            var none = new Dictionary<string, object>();
            var materials = test.Host.CreateUpstream(name + "Materials", "EngineeringData", Data("material.xml"), none);
            var plate = test.Host.CreateUpstream(name + "Plate", "Geometry", Data("geometry.step"), none);
            var mesh = test.Host.CreateUpstream(name + "Mesh", "SimulationGeneratedMesh", Data("mesh.h5"), new Dictionary<string, object> { ["UnitSystem"] = "DS_SOLV_NMM" });
            var setup = test.Setup(name);
            // Passing true links each source into the setup; the last test passes false to unlink.
            foreach (var source in new[] { materials, plate, mesh }) test.Host.Connect(source, setup, null, true);
            return setup;
        }

        [Fact]
        public void RefreshCopiesTheInputsAndWritesTheMaterialApdl()
        {
            using (var test = new TestHost())
            {
                var cell = FedSetup(test);
                test.Invoke("RefreshSetup", ("Container", cell));
                var setup = test.SetupData(cell);
                // The setup's folder is taken from the model data transfer's location, and the
                // copied geometry is expected in the same folder.
                var folder = Path.GetDirectoryName(setup.ModelDataTransfer.GetProperty<string>(test.Host.Context, "Location"));
                Assert.Equal("DS_SOLV_NMM", setup.ModelDataUnitSystem);
                Assert.Equal(Path.Combine(folder, "geometry.step"), Assert.Single(setup.GeometryDataTransfers).GetProperty<string>(test.Host.Context, "Location"));
                var apdl = File.ReadAllText(Path.Combine(folder, "material.apdl"));
                // The generated material.apdl is expected to carry a GUID comment line and a
                // numbered material name line.
                Assert.Contains("! GUID b1f3ad6e-6f7c-4c1a-9d0a-4b3c1d2e5f60", apdl);
                Assert.Contains("! Material 1 = Epoxy Carbon UD", apdl);
            }
        }

        [Fact]
        public void TwoDimensionalGeometryDisablesTheCell()
        {
            using (var test = new TestHost())
            {
                var plate = test.Host.CreateUpstream("Plate", "Geometry", Data("geometry.step"), new Dictionary<string, object> { ["GeometryImportAnalysisType"] = "Twod" });
                var cell = test.Setup();
                // A plate whose GeometryImportAnalysisType is Twod makes the link fail, yet the
                // setup still records GeometryIs2D.
                var error = Assert.Throws<Ansys.Core.Commands.UserReadableFailureException>(() => test.Host.Connect(plate, cell, null, true));
                Assert.Contains("\"Analysis Type\" set to 2D", error.Message);
                Assert.True(test.SetupData(cell).GeometryIs2D);

                // A linked geometry that the user turns 2D is found through the keys of its data connections.
                var fed = FedSetup(test, "Fed");
                // Modifying an already linked plate to e2DPlanar raises an error naming the Fed
                // cell that will be disabled.
                error = Assert.Throws<Ansys.Core.Commands.UserReadableFailureException>(() => test.Host.RunLine("modify FedPlate GeometryImportAnalysisType=e2DPlanar"));
                Assert.Contains("The Fed cell will be disabled", error.Message);
                Assert.True(test.SetupData(fed).GeometryIs2D);
            }
        }

        [Fact]
        public void UpstreamSetupSwitchesToSharedModeAndIsImported()
        {
            using (var test = new TestHost())
            {
                var first = FedSetup(test, "First");
                test.Invoke("UpdateSetupCommand", ("Container", first));
                var second = test.Setup("Second");
                // The second setup gets the first's ACPSetupData and the first's mesh cell as
                // inputs.
                test.Host.Connect(first, second, "ACPSetupData", true);
                test.Host.Connect(test.Host.Cells["FirstMesh"], second, null, true);

                test.Invoke("RefreshSetup", ("Container", second));
                var setup = test.SetupData(second);
                // Refresh switches the consuming setup to Shared mode and points its ACP-Pre
                // reference at an imported copy of the file.
                Assert.Equal(DataModel.ACPMode.Shared, setup.ACPMode);
                Assert.EndsWith("ACP-Pre-Imported.acp", setup.ACPPreFileReference.GetProperty<string>(test.Host.Context, "Location"));
            }
        }

        [Fact]
        public void RefreshOfARunningProcessRewritesItsRunScript()
        {
            using (var test = new TestHost())
            {
                var cell = test.Setup();
                // The process is started with no mesh linked, so its run script has no
                // import_model entry yet.
                test.Invoke("StartACP", ("Container", cell), ("ACPMode", "pre"));
                var runScript = Path.Combine(Path.GetDirectoryName(test.SetupData(cell).ACPFileReference.GetProperty<string>(test.Host.Context, "Location")), "runACP.py");
                Assert.DoesNotContain("import_model", File.ReadAllText(runScript));

                var mesh = test.Host.CreateUpstream("Mesh", "SimulationGeneratedMesh", Data("mesh.h5"), new Dictionary<string, object> { ["UnitSystem"] = "DS_SOLV_NMM" });
                test.Host.Connect(mesh, cell, null, true);
                // Linking a mesh and refreshing rewrites runACP.py with an import_model path while
                // the process stays connected.
                test.Invoke("RefreshSetup", ("Container", cell));
                Assert.Contains("'import_model':{'path':u'", File.ReadAllText(runScript));
                Assert.True(IPC.Connections.ContainsKey(cell));
            }
        }

        [Fact]
        public void UnlinkingASourceReleasesItsConnection()
        {
            using (var test = new TestHost())
            {
                var cell = FedSetup(test);
                // Binds the cell's upstream connections object to query which source cells are
                // recorded per data type.
                var connections = test.Host.Project.Bind<DataModel.UpstreamConnectionsObject>(test.Host.Project.GetDataReferencesByType(cell, "ACPUpstreamConnectionsObject").Single());
                var mesh = test.Host.Cells["Setup1Mesh"];
                Assert.True(connections.FindConnection("SimulationGeneratedMesh", mesh));
                // Passing false unlinks the mesh, which removes only its connection and leaves the
                // materials connection in place.
                test.Host.Connect(mesh, cell, null, false);
                Assert.False(connections.FindConnection("SimulationGeneratedMesh", mesh));
                Assert.True(connections.FindConnection("EngineeringData", test.Host.Cells["Setup1Materials"]));
            }
        }
    }
}
