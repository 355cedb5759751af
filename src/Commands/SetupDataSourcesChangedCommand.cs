/*
 * Extends the base data-sources-changed handling: after the base class processes a container set,
 * this class selects those containers when the entity type is SimulationGeneratedMesh. A private
 * helper asks a server container, through the current command context, to acquire a coupling
 * connection for a client container, and waits for that call.
 */
using Ansys.Addins.Infrastructure.StaticHelpers;
using Ansys.Core.Commands;
using Ansys.Core.DataModel;
using Ansys.Core.DataModel.ProjectSystem;
using Ansys.EngineeringData;
using Ansys.ProjectSchematic;
using System.Collections.Generic;
using System.Linq;
namespace ACP.Commands
{
    [Command("SetupDataSourcesChangedCommand")]
    public class SetupDataSourcesChangedCommand : DataSourcesChangedCommand
    {
        [Parameter]
        public override DataContainerReference Container { get; set; }

        [Parameter]
        public override SourceContainerDictionary SourceContainers { get; set; }

        protected override void HandleContainers(IProtectedContext context, string entityType, string dataType, List<DataContainerReference> containers, DataContainerReference masterContainer)
        {
            base.HandleContainers(context, entityType, dataType, containers, masterContainer);
            // The predicate ignores its container argument and compares only entityType, so for
            // SimulationGeneratedMesh every container is selected and for any other type none is.
            var couplingList = containers.Where(container => entityType == "SimulationGeneratedMesh");
            foreach (var container in couplingList)
            {
            }
        }

        private static void AddCouplingContainer(DataContainerReference container, DataContainerReference serverContainer)
        {
            // Passes serverContainer as Container and the client container as
            // CouplingClientContainer.
            CurrentContext.AsCommandContext.InvokeMethodAndWait(serverContainer, "AcquireCouplingConnection", new ArgumentDictionary
            {
                {
                    "Container",
                    serverContainer
                },
                {
                    "CouplingClientContainer",
                    container
                }
            });
        }
    }
}
