/*
 * Drives the add-in through the host's own entry points with Host.RunLine: GUI operations named by
 * cell, which answer "disabled", "hidden" or "done", and project events. The tests check when
 * EditSetup may run and whether it starts a process, that RunScript runs the file the dialog
 * answers with, that SessionExiting and DesignPointChanged close the process, that a design point
 * change moves the transferred mesh into that design point's folder, and that SystemFullyCreated
 * gives the system the name "ACP-Pre".
 */
using System.IO;
using System.Linq;
using Ansys.Core.Commands;
using Xunit;

namespace ACP.Tests
{
    public class HostEventTests
    {
        [Fact]
        public void EditAsksForUpstreamDataThenStartsTheProcess()
        {
            using (var test = new TestHost())
            {
                var cell = test.Setup();
                // With nothing connected upstream, the EditSetup operation reports itself
                // disabled.
                Assert.Equal("disabled", test.Host.RunLine("gui Setup1 EditSetup"));
                var mesh = test.Host.CreateUpstream("Mesh", "SimulationGeneratedMesh", Path.Combine(TestHost.Root, "example", "data", "mesh.h5"), new System.Collections.Generic.Dictionary<string, object>());
                // A lone mesh cell makes EditSetup runnable, but the test then expects only the
                // upstream-data message and no process.
                test.Host.Connect(mesh, cell, null, true);
                Assert.Equal("done", test.Host.RunLine("gui Setup1 EditSetup"));
                Assert.Equal("Upstream data is required in order to perform this operation.", MessageBox.Shown.Last());
                Assert.False(IPC.Connections.ContainsKey(cell));

                var fed = UpstreamTests.FedSetup(test, "Fed");
                Assert.Equal("done", test.Host.RunLine("gui Fed EditSetup"));
                Assert.True(IPC.Connections.ContainsKey(fed));
                Assert.NotNull(test.SetupData(fed).ModelDataTransfer);
                Assert.Equal("hidden", test.Host.RunLine("gui Fed EditResults"));
                Assert.DoesNotContain("AllowRenumbering", test.Host.VisibleProperties(fed));
            }
        }

        [Fact]
        public void RunScriptOperationRunsTheFileTheUserPicks()
        {
            using (var test = new TestHost())
            {
                var cell = UpstreamTests.FedSetup(test);
                test.Invoke("RefreshSetup", ("Container", cell));
                FileDialog.Answer = TestHost.WriteScript("solid_model Picked\n");
                try { Assert.Equal("done", test.Host.RunLine("gui Setup1 RunScript")); }
                finally { FileDialog.Answer = null; }
                Assert.Contains("solid_model Picked", File.ReadAllLines(test.SetupData(cell).ACPFileReference.GetProperty<string>(test.Host.Context, "Location")));
            }
        }

        [Fact]
        public void ProjectEventsCloseTheProcessesAndRemapTheFiles()
        {
            using (var test = new TestHost())
            {
                var cell = UpstreamTests.FedSetup(test);
                test.Invoke("RefreshSetup", ("Container", cell));
                test.Invoke("StartACP", ("Container", cell), ("ACPMode", "pre"));
                test.Host.RunLine("event SessionExiting");
                Assert.False(IPC.Connections.ContainsKey(cell));

                test.Invoke("StartACP", ("Container", cell), ("ACPMode", "pre"));
                test.Host.RunLine("event DesignPointChanged dp1");
                Assert.False(IPC.Connections.ContainsKey(cell));
                var mesh = test.SetupData(cell).ModelDataTransfer.GetProperty<string>(test.Host.Context, "Location");
                // The mesh is expected at project directory, then "dp1", then the cell name
                // "Setup1", then "ACP", then "mesh.h5".
                Assert.Equal(Path.Combine(test.Host.Project.ProjectDirectory, "dp1", "Setup1", "ACP", "mesh.h5"), mesh);

                test.Host.RunLine("event SystemFullyCreated Setup1");
                // Finds the system through the cell's master component; its VOLATILE:SystemName
                // attribute must be "ACP-Pre".
                var system = Ansys.ProjectSchematic.Queries.GetSystemForComponentQuery.InvokeAndWait(test.Host.Context,
                    Ansys.ProjectSchematic.Queries.GetMasterComponentForContainerQuery.InvokeAndWait(test.Host.Context, cell));
                Assert.Equal("ACP-Pre", ((SystemEntity)test.Host.Project.Bind<SystemEntity>(system)).Attributes["VOLATILE:SystemName"]);
            }
        }
    }
}
