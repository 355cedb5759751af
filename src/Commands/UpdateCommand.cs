using Ansys.Core.DataModel.DataObjects;
using ACP.DataModel;
using System;
using System.Collections.Generic;

namespace ACP.Commands
{
    /// <summary>
    /// Abstract class for handling the ACP "Update" functionality. A concrete implementation of this class is used in place of the platform command for
    /// Update functionality.
    /// </summary>
    public abstract class UpdateCommand : Ansys.Core.Commands.ICommand
    {
        /// <summary>
        /// Gets or sets the diagram container.
        /// </summary>
        /// <value>
        ///        The diagram container.
        /// </value>
        public abstract Ansys.Core.DataModel.ProjectSystem.DataContainerReference Container { get; set; }

        /// <summary>
        /// Implementations call UpdateACP with their mode and data object.
        /// </summary>
        public abstract void Execute(Ansys.Core.Commands.IFullContext context);

        /// <summary>
        /// Updates the ACP component.
        /// </summary>
        /// <param name="mode">The mode ("pre" or "post").</param>
        /// <param name="dataObject">The data object associated with this component.</param>
        /// <param name="context">The full context.</param>
        /// <exception cref="System.ApplicationException">At least one exception occurred during the update that made it impossible for ACP to complete the process.</exception>
        protected void UpdateACP(string mode, DataObject dataObject, Ansys.Core.Commands.IFullContext context)
        {
            // Set only when this call starts the process itself, so that only this call closes it
            // and cleans up afterwards.
            bool processId = false;
            if (!IPC.Connections.ContainsKey(Container))
            {
                processId = true;
                StartACP.InvokeAndWait(context, Container, processId, mode, "");
            }
            try
            {

                // Item1 tells whether outputs were generated; Item2 holds one object array per
                // parameter to create or update.
                var updateResult = IPC.Invoke<Tuple<bool, IEnumerable<object[]>>>(Container, "wbupdate");

                if (updateResult.Item1)
                {
                    foreach (var tuple in updateResult.Item2)
                    {
                        ACPCommandHelpers.CreateOrUpdateACPParameter(tuple, context, Container);
                    }
                    // Parameters are published first, and only afterwards is OutputsGenerated set
                    // to true.
                    using (context.ContainerWriteLock(dataObject.Container.ContainerReference))
                    {
                        dataObject.SetProperty("OutputsGenerated", true);
                    }
                }
                else
                {
                    // OutputsGenerated is set to false under the lock before the throw, and the
                    // catch below then marks ErrorDetected.
                    using (context.ContainerWriteLock(dataObject.Container.ContainerReference))
                    {
                        dataObject.SetProperty("OutputsGenerated", false);
                        throw new Ansys.Core.Commands.UserReadableFailureException(Ansys.Core.Locale.Message.Format("The update of the {0} component completed but no outputs were generated.\nPlease check that ACP is fully defined and try again.", Container.Name))
                            .SetIncludeCallStack(false);
                    }
                    
                }

            }
            catch (Exception e)
            {
                using (context.ContainerWriteLock(dataObject.Container.ContainerReference))
                {
                    dataObject.SetProperty("ErrorDetected", ErrorState.Error);
                }

                // A failure is wrapped, with the original as its inner exception, when this call
                // started the process; with a reused process it is rethrown as it is.
                if (processId)
                {
                    throw new ApplicationException(Ansys.Core.Locale.Message.Format("At least one exception occurred during the update that made it impossible for ACP to complete the process. Please check the ACP log file for details."), e);
                }
                throw;
            }
            finally
            {
                // Runs after success and failure alike, so a process this call started is always
                // closed and is never left registered in IPC.Connections.
                if (processId)
                {
                    IPC.Close(Container, false);
                    // Clean up any .pre files
                    ACPCommandHelpers.CleanupPreFileIfRequired(context, Container);
                }
            }
        }
    }
}
