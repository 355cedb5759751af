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
                Assert.Equal("UpdateSetupCommand", setup.Roles["Update"]);
                Assert.Equal(new[] { "EnhancedModelData", "SimulationEngineeringData", "SimulationModelGeneratedMesh" }, setup.OutputTypes.OutputTypes.First());
                Assert.Contains("EnhancedModelData", setup.TransferComponents);
                Assert.NotNull(repository.Get("ACPResultsCellTemplate"));

                Assert.Empty(repository.SystemTemplates);
                Assert.Null(Addin.TemplateHandler.GetSystem("ACP-Pre"));
            }
        }

        [Fact]
        public void SetupCellIsCreatedFromItsTemplateWithTheSpecDefaults()
        {
            using (var test = new TestHost())
            {
                var cell = test.Setup();
                Assert.Equal(Constants.SetupContainerType, cell.Type);
                var setup = test.SetupData(cell);
                Assert.Equal(90, setup.StartupTimeout);
                Assert.Equal(DataModel.ErrorState.NoError, setup.ErrorDetected);
            }
        }
    }
}
