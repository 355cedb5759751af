using System;
using System.Collections.Generic;
using Ansys.Core.Commands;
using Ansys.Core.DataModel;
using Ansys.Core.DataModel.ProjectSystem;
using Ansys.Core.FileManagement;
using Ansys.Core.Locale;
using Ansys.Addins.Infrastructure.StaticHelpers;
using Ansys.ProjectSchematic;
using Ansys.ProjectSchematic.Queries;
using Ansys.ProjectSchematic.View;
using Ansys.UI;
using Ansys.UI.Attributes;
using Ansys.UI.Interfaces;
using Ansys.UI.Toolkit;
using ProjectSchematic=Ansys.ProjectSchematic.ProjectSchematic;
using ACP.Commands;
using ACP.DataModel;
using ACP.Queries;

namespace ACP.Gui
{
    /// <summary>
    /// Class providing a context menu for right-clicking on an ACP setup container which allows for
    /// the running of custom scripts.  These custom scripts have the ability to set the parameters and run
    /// the ACP Run, hence the ability to automate and optimize the composite model.
    /// </summary>
    [GuiOperation("Run ACP Script...", ImageName = "acp_pre")]
    [Visibility(AttributeOptions.Unsaved | AttributeOptions.PreClient | AttributeOptions.MultipleSelect)]
    [ContextMenuEntry(Priority = 1.6f, IsDefault = false)]
    public class RunScript : IGuiOperation, IGuiOperationContainer
    {
        /// <summary>
        /// This method handles the invocation of the gui item (i.e. the context menu item, or the toolbar icon).
        /// This commands activates a file browser to select the user selected ACP Python script and then the
        /// ACP Python script is invoked.  ACP is also started if it is not already.
        /// </summary>
        /// <param name="context">The context explaining the environment of the this command invocation.</param>
        public void Invoke(GuiOperationContext context)
        {
            using (var statusBar = new StatusBarMessageHelper(context, this, Message.Format("Running ACP Script....")))
            {
                int index = 10;
                // Note that using this method instead of adding the Setting attribute to the property and obtaining the lastDirectory
                // from the SettingsUtility.GetSettings() method is required, since the dialog window (within this method) has an
                // intelligent mechanism to ensure that no empty directory is returned.
                string directory = RecentlyUsedFilesManager.GetLastDirectory("ACP:Scripts");

                // Unlike the edit commands, there is no null check before the type test.
                DataContainerReference containerRef = context.View.GetSingleUISelection<DataContainerReference>();
                // Our GUI calls are enabled for pre or post clients, but the container references need to be
                // checked first to not get the default wrong.
                if (context.Project.GetContainerType(containerRef) != "ACP.Addin:SetupContainer" &&
                    context.Project.GetContainerType(containerRef) != "ACP.Addin:ResultsContainer")
                {
                    return;
                }

                string filename;
                // Cancelling returns before anything is recorded or refreshed.
                DialogResult dr = FileDialog.ShowOpenDialog(null, directory, "ACP Python Script (*.py)|*.py", index, out filename);
                if (dr != DialogResult.OK)
                {
                    return;
                }
                // This is stored under the same "ACP:Scripts" key that GetLastDirectory reads
                // above.
                RecentlyUsedFilesManager.AddFile(filename, "ACP:Scripts");
                
                // See if starting upstream containers needs to happen first (i.e. all containers in this system)                
                List<DataContainerReference> allContainers = Utilities.GetAllContainersInSystem(context.CommandContext, Utilities.GetSystemForContainer(context.CommandContext, containerRef));
                // If the user just added the component, nothing is ready to run at this point, so inform the user.
                if (Utilities.AreAllContainersUnfulfilled(context.CommandContext, allContainers))
                {
                    MessageBox.Show(UIManager.Instance.MainWindow.Window, Message.Format("Upstream data is required in order to perform this operation."), "ANSYS Workbench", MessageBoxType.OK);
                    return;
                }
                // No prompt is shown here, unlike the edit commands. A needed refresh always runs,
                // so the step is not left to a dialog during a scripted run.
                bool refreshUpstreamIfNecessary = Utilities.IsAnyContainerRefreshRequired(context.CommandContext, allContainers);

                // Refresh the containers and invoke edit if the container wasn't "Up to Date"
                if (refreshUpstreamIfNecessary)
                {
                    // The user is not prompted when history can be saved in a script.
                    // Launch the refresh command for this container instead, it will load the contents of this results container.
                    RefreshSetupInvoker.InvokeAndWait(context.CommandContext, containerRef);
                }

                // Always invoke the script. DataModel.GetObject('Results') may fail in the python scripts 
                //(Possibly unexpected behavior) if the container being run does not have a corresponding acp-results file.
                RunScriptInvoker.InvokeAndWait(context.CommandContext, containerRef, filename);
            }
        }

        /// <summary>
        /// Causes the context menu item and/or toolbar icon to be added or removed from the screen.  ACP context
        /// menu items and toolbar icons are only shown on ACP top-level containers.
        /// </summary>
        /// <param name="context">The context information that provides the environment under which this command query occurs.</param>
        public void GuiItemCallBack(GuiInformationContext context)
        {
            context.Visible = false;
            context.Enabled = false;

            DataContainerReference containerRef = context.View.GetSingleUISelection<DataContainerReference>();

            // For a setup container, every condition must hold: the setup is not unfulfilled, the
            // Model is UpToDate, and no ACP setup data is consumed from an upstream system.
            if (containerRef != null && context.QueryContext.Project.GetContainerType(containerRef) == "ACP.Addin:SetupContainer")
            {
                context.Visible = true;
                Output<ComponentState> state = new Output<ComponentState>();
                SetupStatusQuery setupStatusQuery = new SetupStatusQuery { Container = containerRef, DefaultState = new ComponentState(State.NotUpToDate), State = state };
                setupStatusQuery.Execute(context.QueryContext);
                ComponentState retrievedState = state.GetOnceSet();

                if ((retrievedState.State != State.Unfulfilled) && EditSetup.IsModelComplete(context))
                {
                    DataContainerReference downstreamSystem;
                    context.Enabled = !Utilities.IsConsumingACPSetupDataFromUpstreamSystem(context.QueryContext, containerRef, out downstreamSystem);
                }
            }

            // For a results container, the icon switches to the post image. Enabling follows the
            // status and Model rule, with no upstream check.
            if (containerRef != null && context.QueryContext.Project.GetContainerType(containerRef) == "ACP.Addin:ResultsContainer")
            {
                context.Visible = true;
                context.Image = "acp_post";

                Output<ComponentState> state = new Output<ComponentState>();
                ResultsStatusQuery resultsStatusQuery = new ResultsStatusQuery { Container = containerRef, DefaultState = new ComponentState(State.NotUpToDate), State = state };
                resultsStatusQuery.Execute(context.QueryContext);

                ComponentState retrievedState = state.GetOnceSet();

                if (retrievedState.State != State.Unfulfilled && EditSetup.IsModelComplete(context))
                {
                    context.Enabled = true;
                }
            }
        }
    }
    
    /// <summary>
    /// Helper class for setting the status bar message, and for reverting the message on garbage collection.
    /// </summary>
    internal class StatusBarMessageHelper : IDisposable
    {
        readonly IGuiOperation _guiOperation;
        readonly ProjectSchematicView _psView;
        bool _disposed;
        /// <summary>
        /// The status entry is keyed by the operation's ToString(), so clearing removes only this
        /// operation's message.
        /// </summary>
        public StatusBarMessageHelper(GuiOperationContext context, IGuiOperation guiOperation, string statusBarMessage)
        {
            _disposed = false;
            _guiOperation = guiOperation;
            // When the view is not a ProjectSchematicView, every status call in this class does
            // nothing.
            _psView = context.View as ProjectSchematicView;
            if (_psView != null)
                _psView.Workspace.SetStatus(_guiOperation.ToString(), statusBarMessage, _psView.Images["busy"]);
        }
        /// <summary>
        /// The finalizer passes false, so it never touches the status bar. Only an explicit Dispose
        /// clears the message.
        /// </summary>
        ~StatusBarMessageHelper()
        {
            Dispose(false);
        }
        #region IDisposable Members
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        private void Dispose(bool disposing)
        {
            // A repeated Dispose clears the status only once.
            if (!_disposed)
            {
                if (disposing && _psView != null)
                {
                    _psView.Workspace.ClearStatus(_guiOperation.ToString());
                }
            }
            _disposed = true;
        }

        #endregion
        public void UpdateStatusMessage(string statusBarMessage)
        {
            if (_psView != null)
            {
                _psView.Workspace.SetStatus(_guiOperation.ToString(), statusBarMessage, _psView.Images["busy"]);
            }
        }
    }
}
