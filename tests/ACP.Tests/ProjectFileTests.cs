/*
 * Round-trips projects through save and open. The first test saves a fed, updated setup with a
 * parameter and a solid-model consumer in one TestHost, then reopens it in a fresh one and checks
 * state, parameters, links and a further update. The theory opens the example older project,
 * optionally with its error entries rewritten, and checks the fields that opening fills in.
 */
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
            // Declared outside the first using block so the second host can open the saved
            // project.
            string file;
            using (var test = new TestHost())
            {
                var cell = UpstreamTests.FedSetup(test);
                test.Invoke("StartACP", ("Container", cell), ("ACPMode", "pre"), ("AppendToRunScript",
                    "parameter t1 Thickness 1.5 mm input double\nsolid_model S1\nnotify parameter updated t1 Thickness 1.5 mm input double null\n"));
                TestHost.Eventually(() => test.Host.Parameters().Any());
                // A downstream cell consuming SolidSectionData makes the update produce S1.cdb for
                // it.
                test.Host.CreateDownstream("Solid", cell, "SolidSectionData", "InputFile");
                test.Invoke("UpdateSetupCommand", ("Container", cell));
                Assert.Equal("retrieved S1.cdb", test.Host.RunLine("retrieve Solid"));
                var folder = Path.Combine(Path.GetTempPath(), "acp-saved-" + System.Guid.NewGuid().ToString("N"));
                file = test.Host.SaveProject(folder);
                // After saving, no process connection remains for the cell.
                Assert.False(IPC.Connections.ContainsKey(cell));
            }
            using (var test = new TestHost())
            {
                test.Host.OpenProject(file);
                var cell = test.Host.Cells["Setup1"];
                var setup = test.SetupData(cell);
                Assert.Equal(new[] { "P1 t1 = 1.5 [mm] (Input)" }, test.Host.Parameters());
                Assert.Equal("UpToDate", test.Host.RunLine("state Setup1"));
                // The downstream link is restored on open as a connections count of one.
                Assert.Equal(1, test.Host.Project.GetDataReferencesByType(cell, "ACPDownstreamConnectionsObject").Single().GetProperty<int>(test.Host.Context, "ConnectionsCount"));
                // The reopened project is saved again to a new folder, then refreshed and updated
                // until outputs are generated.
                test.Host.SaveProject(Path.Combine(Path.GetTempPath(), "acp-saved-" + System.Guid.NewGuid().ToString("N")));
                test.Invoke("RefreshSetup", ("Container", cell));
                test.Invoke("UpdateSetupCommand", ("Container", cell));
                Assert.True(setup.OutputsGenerated);
            }
        }

        /// <summary>The older project as it is, with an ErrorDetectedLog entry after its error flag, and with
        /// its error flag as the last entry.</summary>
        [Theory]
        [InlineData(null)]
        [InlineData("&quot;ErrorDetected&quot;: True, &quot;ErrorDetectedLog&quot;: &quot;&quot;, &quot;OutputsGenerated&quot;: False}")]
        [InlineData("&quot;OutputsGenerated&quot;: False, &quot;ErrorDetected&quot;: True}")]
        public void OlderProjectIsMigratedAndCompletedOnOpen(string errorEntries)
        {
            using (var test = new TestHost())
            {
                var file = Path.Combine(TestHost.Root, "example", "old-project", "project.xml");
                // With null the example file is opened unchanged. Otherwise its "ErrorDetected:
                // True, OutputsGenerated: False}" entry, quotes escaped as in the XML, is replaced
                // by the case's text and written to a new temp folder.
                if (errorEntries != null)
                {
                    var altered = Path.Combine(Path.GetTempPath(), "acp-old-" + System.Guid.NewGuid().ToString("N"), "project.xml");
                    Directory.CreateDirectory(Path.GetDirectoryName(altered));
                    File.WriteAllText(altered, File.ReadAllText(file).Replace("&quot;ErrorDetected&quot;: True, &quot;OutputsGenerated&quot;: False}", errorEntries));
                    file = altered;
                }
                test.Host.OpenProject(file);
                var cell = test.Host.Cells["Setup1"];
                var setup = test.SetupData(cell);
                // Every variant must open with the Error state, renumbering off, a startup timeout
                // of 60, and one EnhancedModelData reference. The ACPSetupData transfer file must
                // be the very reference held as the setup's ACP file.
                Assert.Equal(DataModel.ErrorState.Error, setup.ErrorDetected);
                Assert.False(setup.AllowRenumbering);
                Assert.Equal(60, setup.StartupTimeout);
                Assert.Single(test.Host.Project.GetDataReferencesByType(cell, "EnhancedModelData"));
                Assert.Same(setup.ACPFileReference, test.Host.Project.GetDataReferencesByType(cell, "ACPSetupData").Single().GetProperty<Ansys.Core.DataModel.DataReference>(test.Host.Context, "TransferFile"));
            }
        }
    }
}
