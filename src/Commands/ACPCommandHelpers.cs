using System;

using ACP.DataModel;
using Ansys.Addins.Infrastructure.CommandUtilities;
using Ansys.Addins.Infrastructure.StaticHelpers;
using Ansys.Addins.Infrastructure.WorkbenchServices.DataAccess;
using Ansys.Addins.Infrastructure.WorkbenchServices.ModalExecution;
using Ansys.Addins.Infrastructure.WorkbenchUtilities;
using Ansys.Addins.Infrastructure.Xml;
using Ansys.Core.Commands;
using Ansys.Core.DataModel;
using Ansys.Core.DataModel.DataObjects;
using Ansys.Core.DataModel.ProjectSystem;
using Ansys.Core.DataModel.ProjectSystem.DataClass;
using Ansys.Core.Exceptions;
using Ansys.Core.FileManagement;
using Ansys.Core.Information;
using Ansys.Core.Locale;
using Ansys.Core.Persistence;
using Ansys.Core.Security;
using Ansys.Core.Utilities;
using Ansys.UI.Workbench.Shared.Infrastructure;
using Ansys.Utilities;

using NetMQ.Core.Utils;
using Ansys.Core.Units;

namespace ACP.Commands
{
    /// <summary>
    /// ACPCommandHelpers
    /// </summary>
    internal class ACPCommandHelpers
    {

        /// <summary>
        /// Cleanup the pre file after a run is completed.
        /// </summary>
        /// <param name="context">The current context</param>
        /// <param name="containerReference">The current container</param>
        internal static void CleanupPreFileIfRequired(IFullContext context, DataContainerReference containerReference)
        {
            // The pre file is only tracked on setup containers in shared mode.
            if (containerReference.Type == "ACP.Addin:SetupContainer")
            {
                DataReference setup = (Utilities.GetSetupDataObjectFromContainerRef(context, containerReference)).GetDataReference();
                ACPMode mode = DataModelHelper.GetProperty<ACPMode>(context, setup, "ACPMode");
                if (mode == ACPMode.Shared)
                {
                    DataReference reference = DataModelHelper.GetProperty<DataReference>(context, setup, "ACPPreFileReference");
                    if (reference != null)
                    {
                        // Unregister the pre file after each run in shared mode
                        Utilities.UnregisterAndBackupFile(context, reference, containerReference, null);
                        // The reference is cleared after the backup so that a later call finds
                        // null and does nothing.
                        DataModelHelper.SetProperty<DataReference>(context, setup, "ACPPreFileReference", null);
                    }
                }
            }
        }


        /// <summary>
        /// Sets the state whether outputs have been generated.
        /// </summary>
        /// <param name="container">The data object container.</param>
        /// <param name="context">The query context</param>
        /// <param name="generated">if set to <c>true</c> output has been generated for this ACP container.</param>
        internal static void SetOutputGenerationState(DataObjectContainer container, IFullContext context, bool generated)
        {
            DataObject dataObject = null;
            // The container type decides where the state lives; any other type leaves the data object null
            // and skips the property write.
            if (context.Project.GetContainerType(container.ContainerReference) == "ACP.Addin:SetupContainer")
            {
                // Is a setup container
                dataObject = Utilities.GetSetupDataObjectFromContainerRef(context, container.ContainerReference);
            }

            if (context.Project.GetContainerType(container.ContainerReference) == "ACP.Addin:ResultsContainer")
            {
                // Is a results container
                dataObject = Utilities.GetResultsDataObjectFromContainerRef(context, container.ContainerReference);
            }

            if (dataObject != null)
            {
                using (context.ContainerWriteLock(dataObject.Container.ContainerReference))
                {
                    dataObject.SetProperty("OutputsGenerated", generated);
                }
            }

            // The event is signalled whether or not a data object was found, so a waiter is
            // released even for an unknown container type.
            if (Addin.UpdateCompleteEvent != null)
            {
                Addin.UpdateCompleteEvent.Set();
            }
 
        }

        /// <summary>
        /// Records the error state on the setup or results data object; any other container type is
        /// ignored.
        /// </summary>
        internal static void SetErrorDetectedState(DataContainerReference containerReference, IFullContext context, DataModel.ErrorState state)
        {
            DataObject dataObject = null;
            if (context.Project.GetContainerType(containerReference) == "ACP.Addin:SetupContainer")
            {
                // Is a setup container
                dataObject = Utilities.GetSetupDataObjectFromContainerRef(context, containerReference);
            }

            if (context.Project.GetContainerType(containerReference) == "ACP.Addin:ResultsContainer")
            {
                // Is a results container
                dataObject = Utilities.GetResultsDataObjectFromContainerRef(context, containerReference);
            }

            if (dataObject != null)
            {
                using (context.ContainerWriteLock(dataObject.Container.ContainerReference))
                {
                    dataObject.SetProperty("ErrorDetected", state);
                }
            }
        }

        /// <summary>
        /// Creates the or update ACP parameter.
        /// </summary>
        /// <param name="parts">The parameters.</param>
        /// <param name="context">The context.</param>
        /// <param name="containerRef">The container reference.</param>
        internal static void CreateOrUpdateACPParameter(object[] parts, IFullContext context, DataContainerReference containerRef)
        {
            // Messages with two or fewer parts are silently ignored, but any longer message is
            // read up to parts[6], so three to six parts throw IndexOutOfRangeException.
            if(parts.Length > 2)
            {
                string id = (string)parts[0];
                string name = (string)parts[1];
                object value;
                // parts[5] holds the value's type name, and for "double" parts[3] holds the unit;
                // for example, parts 2, 3 and 5 of "12.5", "mm", "double" give Quantity(12.5,
                // "mm").
                string typeName = (string)parts[5];
                switch (typeName)
                {
                    case "double":
                        value = new Quantity(((double)Convert.ChangeType(parts[2], typeof(double))),((string)parts[3]));
                        break;
                    case "int":
                        value = Convert.ChangeType(parts[2], typeof(int));
                        break;
                    case "bool":
                        value = Convert.ChangeType(parts[2], typeof(bool));
                        break;
                    case "string":
                        value = Convert.ChangeType(parts[2], typeof(string));
                        break;
                    default:
                        // An unknown type name throws, and the notification handler turns that
                        // into a published error with the error state set.
                        throw new ArgumentException(Message.Format("Unknown parameter type: {0}", typeName));
                }
                // Both "output" and "expression_output" in parts[4] mark the parameter as an
                // output.
                bool isOutput = ((string)parts[4] == "output" || (string)parts[4] == "expression_output");
                // When parts[6] is null, the parameter id is used as the group name.
                string groupName = (string)parts[6] ?? id;
                CreateOrUpdateACPParameterCommand.InvokeAndWait(context, containerRef, groupName, id, isOutput, name, typeName, value);
            }
        }
    }
}
