#region ACP.Commands.CleanCommand
using System;

using ACP.DataModel;
using Ansys.Addins.Infrastructure.CommandUtilities;
using Ansys.Addins.Infrastructure.StaticHelpers;
using Ansys.Addins.Infrastructure.Xml.ExecutionSystem;
using Ansys.Core.Commands;
using Ansys.Core.DataModel.DataObjects;
using Ansys.Core.DataModel.ProjectSystem;
using Ansys.Core.FileManagement;
using Ansys.Core.Persistence.DataModelMapping.Transaction;
using Ansys.Core.Utilities;
using Ansys.Utilities;

namespace ACP.Commands
{
    /// <summary>
    /// CleanCommand.
    /// </summary>
    public abstract class CleanCommand : CommandHelper
    {
        /// <summary>
        /// Gets or sets the container.
        /// </summary>
        /// <value>The container.</value>
        public abstract DataContainerReference Container { get; set; }

        /// <summary>
        /// Gets the data object.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <returns>PODObject that is the data holding object for either the ACP setup or results container.</returns>
        public abstract DataObject GetDataObject(IFullContext context);

        /// <summary>
        /// Gets the type of the container.
        /// </summary>
        /// <value>The type of the container.</value>
        public abstract string ContainerType { get; }

        /// <summary>
        /// Executes the command; does nothing.
        /// </summary>
        /// <param name="context">The context.</param>
        public override void ExecuteCommand(IFullContext context)
        {
        }

        /// <summary>
        /// Validates the arguments.
        /// </summary>
        /// <param name="context">The context.</param>
        /// <exception cref="System.ArgumentException"></exception>
        public override void ValidateArguments(IFullContext context)
        {
            // Subclasses set ContainerType, so the check rejects a Container of the wrong kind
            // before the command does anything.
            if (context.Project.GetContainerType(Container) != ContainerType)
            {
                throw new ArgumentException(Ansys.Core.Locale.Message.Format("The Container parameter must be of type {0}.  It is of type {1}",ContainerType, context.Project.GetContainerType(Container)));
            }
        }
    }
}
#endregion ACP.Commands.CleanCommand
