using System.Collections.Generic;
using Ansys.Core.Commands;
using Ansys.Core.DataModel;
using Ansys.Core.DataModel.ProjectSystem;
using Ansys.Core.Locale;
using Ansys.Addins.Infrastructure.StaticHelpers;
using Ansys.ProjectSchematic;
using Ansys.ProjectSchematic.Commands;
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
    /// Class providing context menu for left-clicking on a ACP setup container.  Also
    /// provides a flyout button on that container.
    /// </summary>
    [GuiOperation("Edit...", ImageName = "acp_pre", AllowNestedOperations = true)]
    [Visibility(AttributeOptions.Unsaved | AttributeOptions.PreClient | AttributeOptions.MultipleSelect)]
    [ContextMenuEntry(Priority = 1.5f, IsDefault = true)]
    public class EditSetup : IGuiOperation, IGuiOperationContainer
    {
        /// <summary>
        /// This method handles the invocation of the gui item (i.e. the context menu item, or the toolbar icon).
        /// For this particular setup container, this call only starts ACP.
        /// </summary>
        /// <param name="context">The context explaining the environment of the this command invocation.</param>
        public void Invoke(GuiOperationContext context)
        {
            // The using block clears the status bar on every exit path, including the early
            // returns and exceptions.
            using (var statusBar = new StatusBarMessageHelper(context, this, Message.Format("Starting ACP....")))
            {
                DataContainerReference containerRef = context.View.GetSingleUISelection<DataContainerReference>();

                // Our GUI calls are enabled for post, but the container references need to be checked first to not get the default wrong.
                if (containerRef == null || context.Project.GetContainerType(containerRef) != "ACP.Addin:SetupContainer")
                {
                    return;
                }

                // See if starting upstream containers needs to happen first (i.e. all containers in this system)                
                List<DataContainerReference> allContainers = Utilities.GetAllContainersInSystem(context.CommandContext, Utilities.GetSystemForContainer(context.CommandContext, containerRef));
                // If the user just added the component, nothing is ready to run at this point, so inform the user.
                if (Utilities.AreAllContainersUnfulfilled(context.CommandContext, allContainers))
                {
                    // Returning here skips both the refresh and the launch.
                    MessageBox.Show(UIManager.Instance.MainWindow.Window, Message.Format("Upstream data is required in order to perform this operation."), "ANSYS Workbench", MessageBoxType.OK);
                    return;
                }
                // The refresh runs when some container needs it, unless a prompt is shown and the
                // user declines. When no prompt is required it runs silently. Declining still
                // launches ACP below, with whatever data is present.
                bool refreshUpstreamIfNecessary = false;
                if (Utilities.IsAnyContainerRefreshRequired(context.CommandContext, allContainers))
                {
                    refreshUpstreamIfNecessary = true;

                    if (UIHelpers.ShouldPromptUserToRefreshContainers(context, null, allContainers))
                    {
                        if (!UIHelpers.PromptToRefreshUpstreamData())
                        {
                            refreshUpstreamIfNecessary = false;
                        }
                    }
                }

                // Refresh the containers and invoke edit if the container wasn't "Up to Date"
                if (refreshUpstreamIfNecessary)
                {
                    // If this setup container is unfulfilled, every component in the system is
                    // refreshed, and all but the setup container are also updated. Otherwise only
                    // this container is refreshed.
                    if (Utilities.IsContainerUnfulfilled(context.CommandContext, containerRef))
                    {
                        statusBar.UpdateStatusMessage(Message.Format("Starting ACP....Updating Upstream Containers"));
                        foreach (DataContainerReference dcr in allContainers)
                        {
                            // Ensure that all the components are up-to-date
                            RefreshComponentCommand.InvokeAndWait(context.CommandContext, GetMasterComponentForContainerQuery.InvokeAndWait(context.CommandContext, dcr));
                            if (context.Project.GetContainerType(dcr) != "ACP.Addin:SetupContainer")
                            {
                                UpdateComponentCommand.InvokeAndWait(context.CommandContext, GetMasterComponentForContainerQuery.InvokeAndWait(context.CommandContext, dcr), true, false);
                            }
                        }
                        // This puts back the base message after the upstream update.
                        statusBar.UpdateStatusMessage(Message.Format("Starting ACP...."));
                    }
                    else
                    {
                        // Launch the refresh command for this container instead, it will load the contents of this setup container
                        RefreshSetupInvoker.InvokeAndWait(context.CommandContext, containerRef);
                    }
                }

                // Lastly, launch ACP if it isn't already open.
                StartACP.InvokeAndWait(context.CommandContext, containerRef, false, "pre", string.Empty);
            }
        }

        /// <summary>
        /// Causes the context menu item and/or toolbar icon to be added or removed from the screen.  ACP context
        /// menu items and toolbar icons are only shown on ACP top-level containers.
        /// </summary>
        /// <param name="guiInformation">The context information that provides the environment under which this command query occurs.</param>
        public void GuiItemCallBack(GuiInformationContext guiInformation)
        {
            // The item starts hidden and disabled, so every early return leaves it that way.
            guiInformation.Visible = false;
            guiInformation.Enabled = false;

            DataContainerReference containerRef = guiInformation.View.GetSingleUISelection<DataContainerReference>();

            if (containerRef == null || guiInformation.QueryContext.Project.GetContainerType(containerRef) != "ACP.Addin:SetupContainer")
            {
                return;
            }
            else
            {
                // The item is visible on any setup container, even when it ends up disabled.
                guiInformation.Visible = true;
            }

            Output<ComponentState> state = new Output<ComponentState>();
            SetupStatusQuery setupStatusQuery = new SetupStatusQuery{Container = containerRef, DefaultState = new ComponentState(State.NotUpToDate), State = state};
            setupStatusQuery.Execute(guiInformation.QueryContext);
            ComponentState retrievedState = state.GetOnceSet();

            // This uses the same enable rule as EditResults: the setup is not unfulfilled and the
            // Model is UpToDate.
            if (retrievedState.State != State.Unfulfilled && EditSetup.IsModelComplete(guiInformation))
            {
                guiInformation.Enabled = true; 
            }
        }

        /// <summary>
        /// Helper method to check whether or not the model component is has a valid state in order to enable
        /// the ACP edit process.
        /// </summary>
        /// <param name="context">The GuiInformationContext to perform the queries.</param>
        /// <returns bool="isModelComplete">Whether the model is complete.</returns>
        public static bool IsModelComplete(GuiInformationContext context)
        {
            // EditResults and RunScript also call this method, so the selection may be a setup or
            // a results container. The first component of that container decides which system is
            // used.
            DataContainerReference thisContainer = context.View.GetSingleUISelection<DataContainerReference>();
            DataReference component = GetComponentsForContainerQuery.InvokeAndWait(context.QueryContext, thisContainer, false)[0];
            DataReference system = GetSystemForComponentQuery.InvokeAndWait(context.QueryContext, component);

            // The Model container is looked up by name in the same system. Only UpToDate counts as
            // complete, so NotUpToDate or Unfulfilled disable the edit items.
            DataContainerReference modelContainer = GetContainerForSystemComponentQuery.InvokeAndWait(context.QueryContext, system, "Model");
            ComponentState modelState = GetComponentStateQuery.InvokeAndWait(context.QueryContext, GetComponentsForContainerQuery.InvokeAndWait(context.QueryContext, modelContainer, false)[0]);
            return (modelState.State == State.UpToDate);
        }
    }
}
