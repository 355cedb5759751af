/*
 * Resets an ACP setup container to its initial state. Base reset runs first, then the container is
 * closed through IPC. The result file, file references, CDB transfers and the ACP directory's .py
 * and .acp files are each unregistered and backed up through one shared utility. Stored references
 * are read before the setup properties are cleared, and the Addin input parameters are cleared at
 * the end.
 */
using System.Collections.Generic;
using System.Linq;
using Ansys.Core.Commands;
using Ansys.Core.DataModel;
using Ansys.Core.DataModel.DataObjects;
using Ansys.Core.DataModel.ProjectSystem;
using Ansys.Core.DataSpecs;
using Ansys.Core.ProgressMonitoring;
using static Ansys.Addins.Infrastructure.StaticHelpers.DataModelHelper;

namespace ACP.Commands
{
    /// <summary>
    /// ResetSetupCommand
    /// </summary>
    [Command("ResetSetupCommand", Namespace = "ACP", Exposure = ExposureLevel.Internal /* Required for invoking command from journal script. */ )]
    [DataContainerMethodForJournaling("ACP.Addin:SetupContainer", "Reset")]
    public partial class ResetSetupCommand : ResetCommand
    {
        #region Signature
        [Parameter]
        public override DataContainerReference/*<SetupContainer>*/ Container { get; set; }
        #endregion

        /// <summary>
        /// Resolves the setup data object from Container through a shared utility; ExecuteCommand
        /// uses it to reach the properties it reads and then clears.
        /// </summary>
        public override DataObject GetDataObject(IFullContext context)
        {
            return ACP.DataModel.Utilities.GetSetupDataObjectFromContainerRef(context, Container);
        }

        public override string ContainerType { get { return "ACP.Addin:SetupContainer"; } }

        /// <summary>
        /// Customize this method to handle container specific reset requirements.
        /// </summary>
        /// <param name="context">The full context interface</param>
        public override void ExecuteCommand(IFullContext context)
        {
            // Base reset runs before any file or property handled here is touched.
            base.ExecuteCommand(context);

            IPC.Close(Container, false);
            //remove links in SetupContainer data object
            var data = GetDataObject(context);
            DataReference oldResultFileRef = null;
            string oldResultFileLocation = null;

            // A missing result-file reference, or a value that is not a DataReference, becomes
            // null and skips the whole result-file step.
            using (context.ContainerReadLock(data.Container.ContainerReference))
            {
                oldResultFileRef = data.GetProperty("ACPFileReference") as DataReference;
            }
            if (oldResultFileRef != null)
            {
                using (context.ContainerReadLock(oldResultFileRef.Container))
                {
                    // The location is read under the read lock of the reference's own container,
                    // not the setup container's lock.
                    oldResultFileLocation = (string)context.Project.GetProperty(oldResultFileRef, "Location");
                }
                // A null location skips the step; otherwise the path is first passed through
                // UpdateResultFileLocation before being unregistered.
                if (oldResultFileLocation != null)
                    ACP.DataModel.Utilities.UnregisterAndBackupFile(context, ACP.DataModel.Utilities.UpdateResultFileLocation(oldResultFileLocation), Container, null);

            }

            // File references reported for this data object are each unregistered and backed up
            // with no extra extensions.
            var datafilereferences = GetDataObjectFileReferences(context);
            foreach (var item in datafilereferences)
            {
                ACP.DataModel.Utilities.UnregisterAndBackupFile(context, item, Container, null);
            }
            using (context.ContainerReadLock(data.Container.ContainerReference))
            {
                // Each transfer is released with ".h5" as an extra argument; a missing or
                // differently typed list is skipped.
                var transfers = data.GetProperty("CDBTransfers") as List<DataReference>; //.cdb files and .h5
                if (transfers != null)
                {
                    foreach (var item in transfers)
                    {
                        ACP.DataModel.Utilities.UnregisterAndBackupFile(context, item, Container, new string[] { ".h5" });
                    }
                }
            }

            // Clearing happens only after every old reference above was read, since the references
            // to release would otherwise be lost. CDBTransfers gets a fresh empty list rather than
            // null.
            using (context.ContainerWriteLock(data.Container.ContainerReference))
            {
                data.SetProperty("ModelEnhancementData", null);
                data.SetProperty("ACPFileReference", null);
                data.SetProperty("ACPPreFileReference", null);
                data.SetProperty("CDBTransfers", new List<DataReference>());
                data.SetProperty("ErrorDetected", ACP.DataModel.ErrorState.NoError);
                data.SetProperty("AllowRenumbering", true);
                data.SetProperty("StartACPExecuted", false);
            }
                     

            #region GetContainerFolder
            // The .py and .acp files are found by scanning the container's ACP addin directory,
            // not from any stored reference.
            var uniqueSystemDirectoryName = Ansys.ProjectSchematic.Queries.GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, Container);
            var targetDir = context.Project.FileManager.GetActiveAddinDirectoryPath(uniqueSystemDirectoryName, "ACP");
            var pyFiles = System.IO.Directory.GetFiles(targetDir, "*.py");
            var acpFiles = System.IO.Directory.GetFiles(targetDir, "*.acp");
            foreach (var item in pyFiles)
            {
                ACP.DataModel.Utilities.UnregisterAndBackupFile(context, item, Container, null);
            }
            foreach (var item in acpFiles)
            {
                ACP.DataModel.Utilities.UnregisterAndBackupFile(context, item, Container, null);
            }
            #endregion
            Addin.InputParameters.Clear();
            Addin.InputParameterChanged = false;
        }
    }
}
