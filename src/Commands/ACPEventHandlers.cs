/*
 * Links an ACP client's IPC connection for one container to the project data model. Register
 * subscribes two handlers on the connection found in IPC.Connections for that container: one sends
 * each notification by method name to a status or parameter handler, and the other reacts to
 * exceptions on the connection. The status handler triggers a save or refresh, records error and
 * output state, or maps a new unit system onto the setup. The parameter handler creates, updates
 * or deletes parameters. Both look up the container object with Addin.ContainerKey and skip all
 * work when none is found.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

using ACP.DataModel;
using Ansys.Addins.Infrastructure.StaticHelpers;
using Ansys.Addins.Infrastructure.WorkbenchServices.DataModelMapping;
using Ansys.Core.Commands;
using Ansys.Core.DataModel;
using Ansys.Core.DataModel.DataObjects;
using Ansys.Core.DataModel.ProjectSystem;
using Ansys.Core.Information;
using Ansys.Core.Locale;
using Ansys.Core.Persistence;
using Ansys.Core.UI;
using Ansys.ParameterManager;
using Ansys.UI.Standard.Commands;
using Ansys.UI.Views;

using Jayrock.Json;

using NetMQ.Core.Utils;

namespace ACP.Commands
{
    /// <summary>
    /// Handlers for events received from ACP client
    /// </summary>
    public class ACPEventHandlers
    {
        /// <summary>
        /// Set up the connection
        /// </summary>
        /// <param name="container">Setup or result container where this is received</param>
        /// <param name="context">Execution context</param>
        public static void Register(DataContainerReference container, IFullContext context)
        {
            // Handlers are appended with +=, so calling Register twice for the same connection
            // would run every handler twice per event.
            IPC.Connections[container].NotificationReceived += (object sender, NotificationEventArgs e) =>
            {
                switch (e.Method)
                {
                    // "hello" is accepted and ignored here, which keeps it out of the default
                    // branch that traces an error.
                    case "hello":
                        break;
                    case "status":
                        // The first argument names the sub-message, and the rest are passed on.
                        // For example, the args ["unit_system_changed", "mpa"] become the message
                        // "unit_system_changed" with the args ["mpa"].
                        HandleStatusNotification(Convert.ChangeType(e.Args[0], typeof(string)) as string, e.Args.Skip(1).ToArray(), container, context);
                        break;
                    case "parameter":
                        HandleParameterNotification(Convert.ChangeType(e.Args[0], typeof(string)) as string, e.Args.Skip(1).ToArray(), container, context);
                        break;
                    default:
                        Trace.TraceError("ACP.Addin: Unknown notification received");
                        break;
                }
            };
            IPC.Connections[container].ExceptionOccured += (object sender, ExceptionEventArgs ex) =>
            {
                // Any exception that is not a ProcessException skips the disconnect and only marks
                // the container as Error.
                ProcessException processException = ex.Exception as ProcessException;
                if (processException != null)
                {
                    // Only disconnect if indeed ACP has died
                    IPC.Disconnect(container, false);
                    // The exit code picks the outcome. A code of 0 counts as a normal exit:
                    // ExitACP is passed with Save set, and the pre file is cleaned up. A code of
                    // -1 is reported as a failed batch run, and any other code as an unexpected
                    // termination; both set the error state.
                    switch (processException.ExitCode)
                    {
                        case 0:
                            context.PretendToInvoke(new Commands.ExitACP() { Container = container, Save = true, });
                            // This only acts for setup containers in shared mode that still hold a
                            // pre file reference.
                            ACPCommandHelpers.CleanupPreFileIfRequired(context, container);
                            break;
                        case -1:
                            Ansys.Addins.Infrastructure.StaticHelpers.ErrorHelper.PublishErrorMessage(Message.Format("ACP batch run terminated with errors"));
                            ACPCommandHelpers.SetErrorDetectedState(container, context, ErrorState.Error);
                            break;
                        default:
                            Ansys.Addins.Infrastructure.StaticHelpers.ErrorHelper.PublishErrorMessage(Message.Format("ACP terminated unexpectedly"));
                            ACPCommandHelpers.SetErrorDetectedState(container, context, ErrorState.Error);
                            break;
                    }
                }
                else
                {
                    ACPCommandHelpers.SetErrorDetectedState(container, context, ErrorState.Error);
                }
            };
        }

        /// <summary>
        /// Handles status notifications from ACP.
        /// </summary>
        /// <param name="message">The notification command</param>
        /// <param name="args">Possible arguments in notification</param>
        /// <param name="container">Setup or result container where this is received</param>
        /// <param name="context">The execution context</param>
        private static void HandleStatusNotification(string message, object[] args, DataContainerReference container, IFullContext context)
        {
            // Addin.ContainerKey is the key that Addin.OnContainerLoad re-keys loaded containers
            // with. The "as" cast yields null when the object is not a DataObjectContainer, and
            // each branch below then does nothing.
            DataObjectContainer containerObject = context.Project.GetContainerObject(container, Addin.ContainerKey) as DataObjectContainer;
            switch (message)
            {
                case "saving":
                    // We have to request the UI thread to save
                    if (containerObject != null)
                    {
                        // In an interactive session the save is queued on the UI as the standard
                        // save operation. Without a UI, SaveCommand is started directly while the
                        // container is write-locked.
                        if (Ansys.UI.UIManager.IsRunningInteractively)
                        {
                            Ansys.UI.UIManager.Instance.InvokeOperationAsync("Save", new View.OperationDelegate(() => { Ansys.UI.UIManager.Instance.InvokeOperation(typeof(Ansys.UI.Standard.SaveProjectOperation)); }), true);
                        }
                        else
                        {
                            using (containerObject.LockForWrites(context))
                            {
                                Ansys.Core.Persistence.Commands.SaveCommand.InvokeAsync(context, null, true);
                            }
                        }
                    }
                    break;
                case "refreshing":
                    if (containerObject != null)
                    {
                        using (containerObject.LockForWrites(context))
                        {
                            // The refresh command is chosen by container type, and any other type
                            // gets no refresh.
                            if (context.Project.GetContainerType(container) == "ACP.Addin:SetupContainer")
                            {
                                RefreshSetupInvoker.InvokeAsync(context, container);
                            }
                            else if (context.Project.GetContainerType(container) == "ACP.Addin:ResultsContainer")
                            {
                                RefreshResultsInvoker.InvokeAsync(context, container);
                            }
                        }
                    }
                    break;
                case "uptodate":
                    if (containerObject != null)
                    {
                        // The error state is cleared first. SetOutputGenerationState then sets
                        // OutputsGenerated and sets Addin.UpdateCompleteEvent when it exists,
                        // which releases anything waiting for the update to finish.
                        ACPCommandHelpers.SetErrorDetectedState(container, context, ErrorState.NoError);
                        ACPCommandHelpers.SetOutputGenerationState(containerObject, context, true);
                    }
                    break;
                case "modified":
                    if (containerObject != null)
                    {
                        // Unlike "uptodate", this only clears the error and signals a modification
                        // under the write lock. It does not mark outputs as generated.
                        ACPCommandHelpers.SetErrorDetectedState(container, context, ErrorState.NoError);
                        using (containerObject.LockForWrites(context))
                        {
                            containerObject.SignalModified();
                        }
                    }
                    break;
                case "unit_system_changed":
                    // The new unit system name is read from the first remaining argument before
                    // any container check, so this line needs at least one argument.
                    string newUnitSystem = (string)args[0];

                    if (containerObject != null)
                    {
                        // Only setup containers store the model unit system, so results containers
                        // ignore this message.
                        if (context.Project.GetContainerType(container) == "ACP.Addin:ResultsContainer")
                            return;

                        // Maps ACP unit system names to Workbench solver unit system identifiers;
                        // "si" and "mks" both map to the same identifier.
                        Dictionary<string, string> unitMappings = new Dictionary<string, string>()
                            {
                               { "si", "DS_SOLV_MKS" },
                               { "mks", "DS_SOLV_MKS" },
                               { "umks", "DS_SOLV_UMKS" },
                               { "cgs", "DS_SOLV_CGS" },
                               { "mpa", "DS_SOLV_NMM" },
                               { "bft", "DS_SOLV_BFT" },
                               { "bin", "DS_SOLV_BIN" }
                            };

                        SetupDataObject setup = ACP.DataModel.Utilities.GetSetupDataObjectFromContainerRef(context, container);
                        using (containerObject.LockForWrites(context))
                        {
                            // The name is lowercased before lookup, so "MPA" finds the "mpa"
                            // entry, DS_SOLV_NMM. A name absent from the table makes the indexer
                            // throw KeyNotFoundException.
                            setup.SetProperty("ModelDataUnitSystem", unitMappings[newUnitSystem.ToLowerInvariant()]);
                        }
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// Handles parameter notifications received from ACP. They are written to storage via model.
        /// </summary>
        /// <param name="message">The notification parameter</param>
        /// <param name="parts">The split parameters of the command</param>
        /// <param name="container">Setup or result container where this is received</param>
        /// <param name="context">The current context</param>
        private static void HandleParameterNotification(string message, object[] parts, DataContainerReference container, IFullContext context)
        {
            DataObjectContainer containerObject = context.Project.GetContainerObject(container, Addin.ContainerKey) as DataObjectContainer;
            // As in the status handler, nothing is done when no container is registered.
            if (containerObject == null)
                return;
            DataContainerReference containerRef = containerObject.ContainerReference;
            switch (message)
            {
                case "updated":
                    try
                    {
                        // The expected layout of parts is id, name, value, unit, kind, type and
                        // group, and fewer than three parts are ignored. For example, ["t1",
                        // "thickness", "0.5", "mm", "input", "double", null] yields a 0.5 mm input
                        // Quantity in group "t1".
                        ACPCommandHelpers.CreateOrUpdateACPParameter(parts, context, containerRef);
                    }
                    catch (Exception ex)
                    {
                        // Failures are shown to the user and mark the container as Error instead
                        // of escaping the notification handler.
                        Ansys.Addins.Infrastructure.StaticHelpers.ErrorHelper.PublishErrorMessage(ex.Message);
                        ACPCommandHelpers.SetErrorDetectedState(container, context, DataModel.ErrorState.Error);
                    }
                    break;
                case "deleted":
                    try
                    {
                        // Deletion needs only the parameter id, taken from the first part.
                        DeleteACPParameterInvoker.InvokeAndWait(context, containerRef, (string)parts[0]);
                    }
                    catch (Exception ex)
                    {
                        Ansys.Addins.Infrastructure.StaticHelpers.ErrorHelper.PublishErrorMessage(ex.Message);
                        ACPCommandHelpers.SetErrorDetectedState(container, context, DataModel.ErrorState.Error);
                    }
                    break;
                default:
                    break;

            }
        }
    }
}
