/*
 * Creates a project data container whose type and contents a subclass decides. Execute builds the
 * container, registers it with the project, seeds an upstream-connections object under the
 * container's write lock, routes its entity changes to ACPParameterUtilities and publishes the
 * reference. It calls CreateDataObject last, once the container is in place.
 */
using System.ComponentModel;
using System.Reflection;
using Ansys.Core.CodeGeneration;
using Ansys.Core.Commands;
using Ansys.Core.Commands.Journaling;
using Ansys.Core.DataModel;
using Ansys.Core.DataModel.CommandIntegration;
using Ansys.Core.DataModel.DataObjects;
using Ansys.Core.DataModel.DataRequirementModel;
using Ansys.Core.DataModel.ProjectSystem;
using Ansys.Core.DataModelSchematic;
using Ansys.Core.DataSpecs;
using Ansys.Core.Journaling;
using Ansys.Core.ProgressMonitoring;
using Ansys.Core.ProjectSchematic;
using Ansys.Core.UserInterface.ApplicationSystem;
using Ansys.Addins.ACP;
using Ansys.ParameterManager.Commands;
using Ansys.Utilities.Localization;
using ACP.DataModel;


namespace ACP.Commands
{
    public abstract class CreateContainerCommand : ICommand
    {
        public abstract string Name { get; set; }
        public abstract Output<DataContainerReference> CreatedContainer { get; set; }

        /// <summary>
        /// Runs last in Execute, after the container is registered and its reference is published.
        /// </summary>
        protected abstract DataObject CreateDataObject(IFullContext context, DataObjectContainer containerObject);
        public abstract string ContainerType { get; }

        public void Execute(IFullContext context)
        {
            DataObjectContainer container = new DataObjectContainer(this.ContainerType);
            // Loads entity types from the assembly holding DataTransferProvider so that objects of
            // those types can be kept in this container.
            container.AddEntityTypesFromAssembly(Assembly.GetAssembly(typeof(Ansys.Addins.Infrastructure.DataTransfer.DataTransferProvider)));
            DataContainerReference containerRef = context.Project.AddContainer(container, Name, Addin.ContainerKey);
            using (context.ContainerWriteLock(container.ContainerReference))
            {
                new UpstreamConnectionsObject("ACPUpstreamConnectionsObject", container);
            }
            container.EntityModified += new EntityModifiedHandler(ACPParameterUtilities.EntityInContainerModified);
            // The output may be null, so the reference is set only when one was supplied.
            if (CreatedContainer != null)
            {
                CreatedContainer.Set(containerRef);
            }

            this.CreateDataObject(context, container);
        }
    }
}
