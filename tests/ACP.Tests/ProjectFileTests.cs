using System.IO;
using System.Linq;
using Xunit;

namespace ACP.Tests
{
    public class ProjectFileTests
    {
        [Fact]
        public void SavedProjectOpensWithItsCellsLinksFilesAndParameters()
        {
            string file;
            using (var test = new TestHost())
            {
                var cell = UpstreamTests.FedSetup(test);
                test.Invoke("StartACP", ("Container", cell), ("ACPMode", "pre"), ("AppendToRunScript",
                    "parameter t1 Thickness 1.5 mm input double\nnotify parameter updated t1 Thickness 1.5 mm input double null\n"));
                TestHost.Eventually(() => test.Host.Parameters().Any());
                test.Invoke("UpdateSetupCommand", ("Container", cell));
                var folder = Path.Combine(Path.GetTempPath(), "acp-saved-" + System.Guid.NewGuid().ToString("N"));
                file = test.Host.SaveProject(folder);
                Assert.False(IPC.Connections.ContainsKey(cell));
            }
            using (var test = new TestHost())
            {
                test.Host.OpenProject(file);
                var cell = test.Host.Cells["Setup1"];
                var setup = test.SetupData(cell);
                Assert.Equal(new[] { "P1 t1 = 1.5 [mm] (Input)" }, test.Host.Parameters());
                Assert.Equal("UpToDate", test.Host.RunLine("state Setup1"));
                test.Invoke("RefreshSetup", ("Container", cell));
                test.Invoke("UpdateSetupCommand", ("Container", cell));
                Assert.True(setup.OutputsGenerated);
            }
        }

        [Fact]
        public void OlderProjectIsMigratedAndCompletedOnOpen()
        {
            using (var test = new TestHost())
            {
                test.Host.OpenProject(Path.Combine(TestHost.Root, "example", "old-project", "project.xml"));
                var cell = test.Host.Cells["Setup1"];
                var setup = test.SetupData(cell);
                Assert.Equal(DataModel.ErrorState.Error, setup.ErrorDetected);
                Assert.False(setup.AllowRenumbering);
                Assert.Equal(60, setup.StartupTimeout);
                Assert.Single(test.Host.Project.GetDataReferencesByType(cell, "EnhancedModelData"));
                Assert.Same(setup.ACPFileReference, test.Host.Project.GetDataReferencesByType(cell, "ACPSetupData").Single().GetProperty<Ansys.Core.DataModel.DataReference>(test.Host.Context, "TransferFile"));
            }
        }
    }
}
