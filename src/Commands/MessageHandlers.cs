/*
 * Reacts to messages arriving from ACP over a ConnectionHandler. register subscribes three static
 * handlers to a connection's status, parameter and failure events, and the connection's reader
 * thread then calls them for each decoded message. The status and parameter handlers act only on
 * id "0", which is also the id the reader assigns when a message carries no comma-separated id.
 * Replies with other ids are left to MessageReceiver instances listening on the same events.
 * Status keywords drive saving, refreshing and closing, and set two flags on the container's setup
 * or results data object through SetErrorDetectedState and SetOutputGenerationState. Parameter
 * messages become create-or-update or delete commands.
 */
using System;
using System.Collections.Generic;
using Ansys.Core.Commands;
using Ansys.Core.Persistence.Commands;
using Ansys.Core.DataModel.DataObjects;
using Ansys.Core.DataModel.PersistenceDatabase;
using Ansys.Core.DataModel.ProjectSystem;
using Ansys.Addins.Infrastructure.StaticHelpers;
using ACP.DataModel;

namespace ACP.Commands
{
    /// <summary>
    /// Class that handles all incoming IPC messages
    /// </summary>
    public class MessageHandlers
    {
        /// <summary>
        /// Registers handlers with messages on the given connections
        /// </summary>
        public static void register(ConnectionHandler connection)
        {
            // Handlers are attached only when the connection is tied to a container, because the
            // handlers below read through containerObject.
            if (connection.containerObject != null)
            {
                connection.statusMessageReceived += new ConnectionHandler.StatusMessageReceivedHandler(statusMessage);
                connection.parameterMessageReceived += new ConnectionHandler.ParameterMessageReceivedHandler(parameterMessage);
                connection.failed += new ConnectionHandler.ErrorHandler(errorMessage);
            }

                
        }


        /// <summary>
        /// Called on the connection's reader thread with the text after the "status" keyword,
        /// already trimmed; keywords not listed in the switch are ignored.
        /// </summary>
        private static void statusMessage(string id, string message, ConnectionHandler connection)
        {
            if (id == "0")
            {
                switch(message)
                {  
                    case "saving":
                        Console.WriteLine("Received Saving Message from ACP");
                        if (connection.containerObject != null)
                        {
                            // In an interactive session the save is queued as an asynchronous UI
                            // operation that runs the standard save-project operation; without a
                            // UI, a save command is started while the container is locked for
                            // writes.
                            if (Ansys.UI.UIManager.IsRunningInteractively)
                            {
                                Ansys.UI.UIManager.Instance.InvokeOperationAsync("Save", 
                                    new Ansys.UI.Views.View.OperationDelegate(() =>
                                    {
                                        Ansys.UI.UIManager.Instance.InvokeOperation(typeof(Ansys.UI.Standard.SaveProjectOperation));
                                    })
                                    , true);
                                     
                            }
                            else
                            {   
                                using ((IDisposable)connection.containerObject.LockForWrites((IProtectedContext)connection.context)) 
                                {
                                    SaveCommand.InvokeAsync((IProtectedContext)connection.context, (string)null, true);
                                }
                            }
                            
                        }
                        break;
                    case "refreshing":
                        Console.WriteLine("Received Refreshing Message from ACP");
                        if (connection.containerObject != null)
                        {
                            using ((IDisposable)connection.containerObject.LockForWrites((IProtectedContext)connection.context)) 
                            {
                                var containerRef = connection.containerObject.ContainerReference;
                                // The container's registered type picks the refresh command; a
                                // container of any other type is not refreshed.
                                if (connection.context.Project.GetContainerType(containerRef) == "ACP.Addin:SetupContainer")
                                    RefreshSetupCommand.InvokeAsync((IProtectedContext)connection.context, containerRef);
                                else if (connection.context.Project.GetContainerType(containerRef) == "ACP.Addin:ResultsContainer")
                                    RefreshResultsCommand.InvokeAsync((IProtectedContext)connection.context, containerRef);
                            }
                        }
                        break;
                    case "uptodate":
                        {
                            Console.WriteLine("Received Update Message from ACP");
                            if (connection.containerObject != null)
                            {
                                // An up-to-date report clears the error flag and marks outputs as
                                // generated, which also sets Addin.UpdateCompleteEvent when that
                                // event exists.
                                SetErrorDetectedState(connection, ErrorState.eNoError);
                                SetOutputGenerationState(connection, true);
                            }
                        }
                        break;
                    case "modified":
                        Console.WriteLine("Received Modified Message from ACP");
                        if (connection.containerObject != null)
                        {
                            // A modification clears any earlier error and then flags the container
                            // as modified under its write lock.
                            SetErrorDetectedState(connection, ErrorState.eNoError);
                            using ((IDisposable)connection.containerObject.LockForWrites((IProtectedContext)connection.context))
                                connection.containerObject.SignalModified();
                        }
                        break;
                    case "closing":
                        {
                            Console.WriteLine("Received Closing Message from ACP");
                            // The exit command is recorded through PretendToInvoke with Save set
                            // to false, and then the socket is closed. close waits on the reader's
                            // mutex, which the reader has released while it dispatches this
                            // message.
                            var container = connection.containerObject.ContainerReference;
                            ((IProtectedContext)connection.context).PretendToInvoke((ICommand)new ExitACP() { Container = container, Save = false });
                            connection.close();
                            break;
                        }
                    case "error":
                        Console.WriteLine("Recieved Error Message from ACP");
                        if (connection.containerObject != null)
                            SetErrorDetectedState(connection, ErrorState.eError);
                        break;
                }
            }
        }
        /// <summary>
        /// message is the parameter head joined with the decoded value text from the reader, split
        /// on commas with the first part as the keyword.
        /// </summary>
        private static void parameterMessage(string id, string message, ConnectionHandler connection)
        {
            if (id == "0")
            {
                // For example, "updated,p1=5,p2=abc" splits into the keyword "updated" and the
                // parts "p1=5" and "p2=abc", which give the entries p1→5 and p2→abc.
                string[] split = message.Split(',');
                if (split.Length > 0)
                {
                    var container = connection.containerObject.ContainerReference;
                    switch (split[0].Trim())
                    {
                        case "updated":
                            Console.WriteLine("Received Parameter Updated Message from ACP");
                            // Needs the keyword plus at least one further part. Parts without
                            // exactly one '=' are skipped, and a repeated name makes
                            // Dictionary.Add throw.
                            if (split.Length > 1)
                            {
                                var input = new Dictionary<string, string>();
                                for(int i = 1; i < split.Length; i++)
                                {
                                    string[] keyValue = split[i].Split('=');
                                    if (keyValue.Length == 2)
                                    {
                                        input.Add(keyValue[0], keyValue[1]);
                                    }
                                }
                                // InvokeAndWait keeps the reader thread here until the command
                                // finishes, so no further message is read meanwhile.
                                CreateOrUpdateACPParameterCommand.InvokeAndWait((IProtectedContext)connection.context, container, input);
                            }
                            break;
                        case "deleted":
                            Console.WriteLine("Received Parameter Deleted Message from ACP");
                            // Only the form "deleted,<name>" is acted on; a message with no name
                            // or with extra parts does nothing.
                            if (split.Length == 2)
                            {
                                DeleteACPParameterCommand.InvokeAndWait((IProtectedContext)connection.context, container, split[1]);
                            }
                            break;
                    }
                }
            }
        }

        /// <summary>
        /// Finds the data object from the container type, setup or results, and writes
        /// OutputsGenerated under a write lock on that object's container. For any other type
        /// nothing is written.
        /// </summary>
        public static void SetOutputGenerationState(ConnectionHandler connection, bool generated)
        {
            var ctx = connection.context;
            var container = connection.containerObject;
            DataObject dataObject = null;
            if (ctx.Project.GetContainerType(container.ContainerReference) == "ACP.Addin:SetupContainer")
                dataObject = Utilities.GetSetupDataObjectFromContainerRef(ctx.Project, container.ContainerReference);
            if (ctx.Project.GetContainerType(container.ContainerReference) == "ACP.Addin:ResultsContainer")
                dataObject = Utilities.GetResultsDataObjectFromContainerRef(ctx.Project, container.ContainerReference);
            if (dataObject != null)
            {
                using (ctx.ContainerWriteLock(dataObject.Container.ContainerReference))
                    dataObject.SetProperty("OutputsGenerated", generated);
            }
            // The event is set even when no data object was found, so a waiter on
            // UpdateCompleteEvent is released in every case.
            if (Addin.UpdateCompleteEvent != null)
                Addin.UpdateCompleteEvent.Set();
        }

        /// <summary>
        /// Uses the same container-type lookup as SetOutputGenerationState to write the
        /// ErrorDetected property. ConnectionHandler.send also calls it when waiting for a reply
        /// fails.
        /// </summary>
        public static void SetErrorDetectedState(ConnectionHandler connection, ErrorState state)
        {
            var ctx = connection.context;
            var container = connection.containerObject;
            DataObject dataObject = null;
            if (ctx.Project.GetContainerType(container.ContainerReference) == "ACP.Addin:SetupContainer")
                dataObject = Utilities.GetSetupDataObjectFromContainerRef(ctx.Project, container.ContainerReference);
            if (ctx.Project.GetContainerType(container.ContainerReference) == "ACP.Addin:ResultsContainer")
                dataObject = Utilities.GetResultsDataObjectFromContainerRef(ctx.Project, container.ContainerReference);
            if (dataObject != null)
            {
                using (ctx.ContainerWriteLock(dataObject.Container.ContainerReference))
                    dataObject.SetProperty("ErrorDetected", state);
            }
        }

        /// <summary>
        /// Receives both ACP "error" messages, where the exception text is what followed the
        /// keyword, and exceptions caught by the reader loop, which are reported with id "-1".
        /// </summary>
        private static void errorMessage(string id, Exception ex, ConnectionHandler connection)
        {
            // A "forcibly closed" socket error only publishes a lost-connection notice and leaves
            // the error flag as it was.
            if (ex.Message.Contains("forcibly closed"))
            {
                ErrorHelper.PublishErrorMessage(Ansys.Core.Locale.Message.Format("The connection to ACP was lost."));
                return;
            }
            // Errors for other ids are replies to numbered requests; here they change nothing, and
            // the MessageReceiver for that id takes the exception.
            if (id == "0" || id == "-1")
            {
                SetErrorDetectedState(connection, ErrorState.eError);
                // The ACP text is wrapped under the prefix "An Error has occured in ACP: ", and
                // the call stack is not shown to the user.
                throw new UserReadableFailureException("An Error has occured in ACP: ", ex).SetIncludeCallStack(false);
            }
        }
    }
}
