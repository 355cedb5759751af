/*
 * Checks what loading the add-in registers: the setup cell template's first output type set and
 * its transfer components, no system templates, and no "ACP-Pre" system; then checks the data
 * entities a new setup cell gets. The assembly attribute runs the tests one at a time, so static
 * state such as IPC.Connections or MessageBox.Shown is never used by two tests at once.
 */
using System.Linq;
using Ansys.Core.Commands;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ACP.Tests
{
    public class AddinTests
    {
        [Fact]
        public void LoadRegistersTheCellTemplatesAndRefusesTheUnlicensedSystems()
        {
            using (var test = new TestHost())
            {
                var repository = test.Host.LoadContext.TemplateRepository;
                var setup = repository.Get("ACPSetupCellTemplate");
                Assert.Equal(new[] { "EnhancedModelData", "SimulationEngineeringData", "SimulationModelGeneratedMesh" }, setup.OutputTypes.OutputTypes.First());
                Assert.Contains("EnhancedModelData", setup.TransferComponents);

                Assert.Empty(repository.SystemTemplates);
                Assert.Null(Addin.TemplateHandler.GetSystem("ACP-Pre"));
            }
        }

        [Fact]
        public void SetupCellIsCreatedWithItsTransferEntities()
        {
            using (var test = new TestHost())
            {
                var cell = test.Setup();
                Assert.Equal(Constants.SetupContainerType, cell.Type);
                // Assert.Equal compares the sequences item by item, so this fixes both the set of
                // entities and the order the project lists them in.
                Assert.Equal(new[] { "ACPUpstreamConnectionsObject", "ACPDownstreamConnectionsObject", "SolidSectionData", "EnhancedModelData", "CompositeEngineeringData", "ACPSetupData", "SetupDataObject" },
                    test.Host.Project.GetAllDataReferences(cell).Select(r => r.Type));
            }
        }
    }
}
