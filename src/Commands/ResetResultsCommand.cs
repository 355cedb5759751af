/*
 * Resets a results container by backing up and unregistering the files it produced and clearing
 * the references it stores. It first runs the base reset and closes the container's IPC
 * connection. It then reads each file reference from the results data object under read locks and
 * backs those files up. Only after that does it clear the references under one write lock, because
 * the references are the only route to the files. Finally it sweeps loose .acp files from the
 * addin working directory and clears the static input parameter state held on Addin.
 */
namespace ACP.Commands
{
  using System.Collections.Generic;
  using System.Linq;
  using Ansys.Core.Commands;
  using Ansys.Core.DataModel;
  using Ansys.Core.DataModel.DataObjects;
  using Ansys.Core.DataModel.ProjectSystem;
  using Ansys.Core.DataSpecs;
  using Ansys.Utilities;
  using ACP.DataModel;
  using Ansys.Core.UI;

  /// <summary>
  /// This command resets results back to the state just after Execute Preprocessing.
  /// </summary>
  [DataContainerMethodForJournaling("ACP.Addin:ResultsContainer", "Reset")]
  [CommandAttribute("ResetResultsCommand", Namespace = "ACP", Exposure = ExposureLevel.Internal)]
  public class ResetResultsCommand : ResetCommand
  {
    [ParameterAttribute]
    public override DataContainerReference Container { get; set; }

    /// <summary>
    /// Get the data object in context of data container
    /// </summary>
    /// <param name="context">Full Context</param>
    /// <returns>Data object</returns>
    public override DataObject GetDataObject(IFullContext context)
    {
      return Utilities.GetResultsDataObjectFromContainerRef(context, Container);
    }

    /// <summary>
    /// The type of the container where the command is applicable
    /// </summary>
    public override string ContainerType
    {
      get { return "ACP.Addin:ResultsContainer"; }
    }

    /// <summary>
    /// The steps run in a fixed order: every file reference is read and backed up before the write
    /// lock clears it, so moving the clearing block earlier would leave nothing to back up.
    /// </summary>
    public override void ExecuteCommand(IFullContext context)
    {
      base.ExecuteCommand(context);
      IPC.Close(this.Container, false);

      #region Backup pre files

      // Output Location
      DataObject resultsDataObject = this.GetDataObject(context);
      // The reference is read under a lock on the results container, while its Location is read
      // under a lock on the container that owns the reference, which can be a different container.
      DataReference acpPreFileReference;
      using (context.ContainerReadLock(resultsDataObject.Container.ContainerReference))
      {
        acpPreFileReference = resultsDataObject.GetProperty("ACPPreFileReference") as DataReference;
      }

      // A missing reference or a null Location simply skips this backup; neither case raises an
      // error.
      if (acpPreFileReference != null)
      {
        string filePath;
        using (context.ContainerReadLock(acpPreFileReference.Container))
        {
          filePath = (string)context.Project.GetProperty(acpPreFileReference, "Location");
        }

        if (filePath != null)
        {
          // The path handed to the backup is the one returned by UpdateResultFileLocation, not the
          // raw stored Location.
          Utilities.UnregisterAndBackupFile(context, Utilities.UpdateResultFileLocation(filePath), this.Container);
        }
      }

      // Imported Location
      DataReference acpImportedPreFileReference;
      // The imported pre file goes through the same read, null check and backup sequence as the
      // output pre file above.
      using (context.ContainerReadLock(resultsDataObject.Container.ContainerReference))
      {
        acpImportedPreFileReference = resultsDataObject.GetProperty("ACPImportedPreFileReference") as DataReference;
      }

      if (acpImportedPreFileReference != null)
      {
        string filePath;
        using (context.ContainerReadLock(acpImportedPreFileReference.Container))
        {
          filePath = (string)context.Project.GetProperty(acpImportedPreFileReference, "Location");
        }

        if (filePath != null)
        {
          Utilities.UnregisterAndBackupFile(context, Utilities.UpdateResultFileLocation(filePath), this.Container);
        }
      }

      // Output Internals
      IEnumerable<DataReference> resContainerReferences = this.GetDataObjectFileReferences(context);
      // Each reference returned by GetDataObjectFileReferences is backed up in turn, with no null
      // filtering here.
      foreach (var resContainerReference in resContainerReferences)
      {
        Utilities.UnregisterAndBackupFile(context, resContainerReference, this.Container);
      }
      #endregion

      IEnumerable<DataReference> geometryDataTransfers;
      using (context.ContainerReadLock(resultsDataObject.Container.ContainerReference))
      {
        // Concat is deferred, so both lists are only enumerated inside BackupFiles after the read
        // lock is released. It still sees the original entries because the reset below installs
        // new list instances instead of mutating these ones.
        geometryDataTransfers = (resultsDataObject.GetProperty("GeometryDataTransfers") as List<DataReference>)
          .Concat(resultsDataObject.GetProperty("ExternalGeometryDataTransfers") as List<DataReference>);
      }

      Utilities.BackupFiles(context, geometryDataTransfers);

      // Every stored reference and flag is reset inside one write lock. List properties get fresh
      // empty lists rather than null.
      using (context.ContainerWriteLock(resultsDataObject.Container.ContainerReference))
      {
        resultsDataObject.SetProperty("EngineeringDataTransfer", null);
        resultsDataObject.SetProperty("GeometryDataTransfers", new List<DataReference>());
        resultsDataObject.SetProperty("ExternalGeometryDataTransfers", new List<DataReference>());
        resultsDataObject.SetProperty("ModelDataTransfer", null);
        resultsDataObject.SetProperty("ACPFileReference", null);
        resultsDataObject.SetProperty("ACPPreFileReference", null);
        resultsDataObject.SetProperty("ACPImportedPreFileReference", null);
        resultsDataObject.SetProperty("ResultsDataTransfers", new List<DataReference>());
        resultsDataObject.SetProperty("ResultContainerNames", new List<string>());
        // ErrorDetected and StartACPExecuted return to their initial values, so a later run does
        // not start with a recorded error.
        resultsDataObject.SetProperty("ErrorDetected", ErrorState.NoError);
        resultsDataObject.SetProperty("StartACPExecuted", false);
      }

      // The working directory is found from the container's unique system directory name combined
      // with the ACP addin subfolder.
      string containerUniqueName = Ansys.ProjectSchematic.Queries.GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, this.Container);
      string processingDirectory = context.Project.FileManager.GetActiveAddinDirectoryPath(containerUniqueName, "ACP");

      // Clean up acp files which were generated by the addin (these do not exist in project file manager)
      string[] files = System.IO.Directory.GetFiles(processingDirectory, "*.acp");
      // GetFiles searches only the top level of the directory, so .acp files in subfolders are
      // left in place; each match is passed as a plain path string.
      foreach (string file in files)
      {
        Utilities.UnregisterAndBackupFile(context, file, this.Container);
      }

      // These are accessed through the Addin type rather than this container, so clearing them
      // resets state shared beyond this command.
      Addin.InputParameters.Clear();
      Addin.InputParameterChanged = false;
    }
  }
}
