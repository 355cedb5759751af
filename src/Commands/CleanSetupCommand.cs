/*
 * Implements the CleanSetup command for setup containers. It runs the base clean, then unregisters
 * and backs up the files the setup produced: the model-enhancement data, every CDB transfer, and a
 * result file derived from the ACP file location. Each setup property is read under a short read
 * lock that is released before any file work starts. The cleared properties are written back under
 * a write lock. If an IPC connection exists for the container, ACP is given fresh inputs, told to
 * refresh, and the derived result file is deleted. Otherwise the setup is flagged with
 * StartACPExecuted when any file had been registered.
 */
#region Using
using System;
using System.IO;
using System.Collections.Generic;
using System.Diagnostics;
using Ansys.Addins.Infrastructure.Connection;
using Ansys.Core.Commands;
using Ansys.Core.DataModel.ProjectSystem;
using Ansys.Core.DataSpecs;
using Ansys.Core.DataModel.DataObjects;
using Ansys.Core.DataModel;
using Ansys.Core.ProgressMonitoring;

using ACP.DataModel;
#endregion

namespace ACP.Commands
{
	[DataContainerMethodForJournaling("ACP.Addin:SetupContainer", "Clean")]
	[Command("CleanSetup", Exposure = ExposureLevel.Advanced)]
	public partial class CleanSetupCommand : CleanCommand
	{
		#region Parameters
		[Parameter]
		public override DataContainerReference Container { get; set; }
		#endregion

		#region CleanCommand partial
		/// <summary>
		/// Resolves the setup data object that both the base clean and the steps after it operate
		/// on.
		/// </summary>
		public override DataObject GetDataObject(IFullContext context)
		{
			return Utilities.GetSetupDataObjectFromContainerRef(context, Container);
		}

		public override string ContainerType
		{
			// Matches the container type named in the journaling attribute on the class.
			get { return "ACP.Addin:SetupContainer"; }
		}
        #endregion

        // start ACP after cleanup
        public override void ExecuteCommand(IFullContext context)
        {
            // The base clean runs first, so all file handling below works on the setup after the
            // inherited clean.
            base.ExecuteCommand(context);
            
            // need to manually get container object, as otherwise ClearOutput will set container as 
            //      AssemblySetup, not SetupContainer.
            Project proj = context.Project;
            DataContainerObject dco = proj.GetContainerObject(Container, Addin.ContainerKey);

            var setup = GetDataObject(context);

            // check if the file was already invalidated
            bool fileRegistered = false;
            DataReference fileRef = null;
            // The lock covers only the property read and is released before the backup call that
            // follows.
            using (((IReadLockContainer)context).ContainerReadLock(setup.Container.ContainerReference))
            {
                fileRef = setup.GetProperty("ModelEnhancementData") as DataReference;
            }
            // The flag is true only for a live reference, but the backup call below receives the
            // reference even when it is null or dead.
            fileRegistered = fileRef != null && fileRef.IsAlive;
            ACP.DataModel.Utilities.UnregisterAndBackupFile(context, fileRef, Container);

            List<DataReference> cdbTransfers;
            using (((IReadLockContainer)context).ContainerReadLock(setup.Container.ContainerReference))
            {
                cdbTransfers = setup.GetProperty("CDBTransfers") as List<DataReference>;
            }
            // Any non-empty transfer list marks output as registered, whether or not its
            // references are alive.
            if (cdbTransfers != null && cdbTransfers.Count > 0)
            {
                foreach (DataReference r in cdbTransfers)
                {
                    ACP.DataModel.Utilities.UnregisterAndBackupFile(context, r, Container, new string[] { ".h5" });
                }
                fileRegistered = true;
            }

            // Stays empty unless an ACP file location is found, which in turn disables the delete
            // step further down.
            string resultFileLocation = string.Empty;
            using (((IReadLockContainer)context).ContainerReadLock(setup.Container.ContainerReference))
            {
                fileRef = setup.GetProperty("ACPFileReference") as DataReference;
            }

            if (fileRef != null)
            {
                string filePath = null;
                // The location is a property of the referenced file, so the lock is taken on that
                // file's container rather than on the setup's.
                using (((IReadLockContainer)context).ContainerReadLock(fileRef.Container))
                {
                    filePath = (string)context.Project.GetProperty(fileRef, "Location");
                }
                if (filePath != null)
                {
                    // The result file path is derived from the ACP file path, and that derived
                    // file, not the ACP file itself, is backed up.
                    resultFileLocation = ACP.DataModel.Utilities.UpdateResultFileLocation(filePath);
                    ACP.DataModel.Utilities.UnregisterAndBackupFile(context, resultFileLocation, Container);
                }
            }

            // The reset comes after all backups. CDBTransfers becomes an empty list rather than
            // null, which the null and count checks above both tolerate.
            using (((IWriteLockContainer)context).ContainerWriteLock(setup.Container.ContainerReference))
            {
                setup.SetProperty("ModelEnhancementData", null);
                setup.SetProperty("CDBTransfers", new List<DataReference>());
            }

            if (IPC.Connections.ContainsKey(Container))
            {
                // ACP is prepared in pre mode, non-batch, with inputs rebuilt from the cleaned
                // setup before the refresh is sent over IPC.
                StartACP acp = new StartACP()
                {
                    Container = this.Container,
                    ACPMode = "pre",
                    BatchMode = false
                };
                acp.PrepareInputs(context, setup);
                IPC.Invoke<object>(Container, "refresh", new object[] { false });
                // The result file is deleted only on this branch and only after the refresh. A
                // failed delete is traced rather than thrown, so the command still completes.
                if (!string.IsNullOrEmpty(resultFileLocation) && File.Exists(resultFileLocation))
                {
                    try
                    {
                        File.Delete(resultFileLocation);
                    }
                    catch (Exception exc)
                    {
                        Trace.TraceError(exc.Message);
                    }
                }
            }
            else if (fileRegistered)
            {
                using (((IWriteLockContainer)context).ContainerWriteLock(setup.Container.ContainerReference))
                {
                    setup.SetProperty("StartACPExecuted", true);
                }
            }
        }
    }
}
