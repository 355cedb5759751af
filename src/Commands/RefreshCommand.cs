/*
 * Abstract base for commands that refresh a container from its upstream cells; subclasses supply
 * the target Container, its data object, the expected container type and the ACP files to rewrite.
 * RefreshEngineeringData and RefreshModelData follow one pattern: look up the upstream connection,
 * ask the connected entity for its data through RetrieveData, back up the old transfer file, copy
 * the new one into the working directory and point the data object's property at the copy.
 * UpdateMaterialReferencesInACPFile then rewrites ACP files so that older material transfer IDs
 * become the current ones. UpstreamConnections must be assigned before either refresh method runs,
 * because both call RetrieveConnection on it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using Ansys.Addins.Infrastructure.CommandUtilities;
using Ansys.Addins.Infrastructure.StaticHelpers;
using Ansys.Core.Commands;
using Ansys.Core.DataModel;
using Ansys.Core.DataModel.DataObjects;
using Ansys.Core.DataModel.ProjectSystem;
using Ansys.Core.Locale;
using Ansys.EngineeringData.Material;
using Ansys.ProjectSchematic;
using Ansys.UI.Views;

namespace ACP.Commands
{
    public abstract class RefreshCommand : CommandHelper
    {
        #region Protected Methods

        /// <summary>
        /// Starts as null and nothing in this class assigns it, so a subclass must set it before
        /// RefreshEngineeringData or RefreshModelData, or those calls throw a
        /// NullReferenceException.
        /// </summary>
        protected ACP.DataModel.UpstreamConnectionsObject UpstreamConnections = null;

        /// <summary>
        /// One of the three options to implmnet RefreshData:
        ///  (1) Protected Abstract Classes
        /// </summary>
        public abstract DataContainerReference Container { get; set; }

        /// <summary>
        /// One of the three options to implmnet RefreshData:
        ///  (2) Protected Virtual Methods
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public abstract DataObject GetDataObject(IFullContext context);

        /// <summary>
        /// One of the three options to implmnet RefreshData:
        ///  (3) Template Method Pattern - for subclasses
        /// </summary>
        public abstract string ContainerType { get; }

        /// <summary>
        /// Template Method Pattern - for subclasses
        /// </summary>
        protected abstract List<DataReference> GetACPFileReferences(IQueryContext context, DataObject dataObject);

        /// <summary>
        /// Refresh data obtained from Engineering Data
        /// </summary>
        /// <param name="context"></param>
        /// <param name="dataObject"></param>
        /// <param name="modifiedUpstreamContainers"></param>
        /// <param name="cwd"></param>
        /// <returns></returns>
        protected bool RefreshEngineeringData(IFullContext context, DataObject dataObject, SourceContainerDictionary modifiedUpstreamContainers, string cwd)
        {
            // Validate the Engineering Data connections
            ValidateEngineeringDataConnections(context, dataObject.GetDataReference());

            // Keeps only the dictionary entries keyed "EngineeringData" and flattens their
            // container lists into one sequence; other upstream kinds are ignored here.
            var engineeringDataContainers = modifiedUpstreamContainers.Where(source => source.Key == "EngineeringData").SelectMany(source => source.Value);

            // The loop stops at the first container whose RetrieveData call yields a non-null
            // reference, so later containers are not read; if none yields data the method returns
            // false and nothing is changed.
            foreach (var engineeringDataContainer in engineeringDataContainers)
            {
                Guid connectionKey;
                DataReference setupOrResultsDataReference; // Used because RetrieveData query needs context.Protected.CreateProxy(setupOrResults) for context to access this information

                // Resolves the connection key and the entity to query for this upstream container,
                // both of which RetrieveData needs.
                UpstreamConnections.RetrieveConnection(context, "EngineeringData", engineeringDataContainer, out connectionKey, out setupOrResultsDataReference);

                var dataRef = new Output<DataReference>();
                // RetrieveData writes its answer into the Output wrapper passed as "Data", and
                // InvokeMethodAndWait blocks until the call has finished, so dataRef can be read
                // right after it.
                var argumentDictionary = new ArgumentDictionary { { "Entity", setupOrResultsDataReference }, { "ConnectionKey", connectionKey }, { "Data", dataRef } };
                context.InvokeMethodAndWait(setupOrResultsDataReference, "RetrieveData", argumentDictionary);

                DataReference engineeringDataRef = dataRef.Get();
                // A null result means this connection had nothing to hand over, so the next
                // container is tried.
                if (engineeringDataRef != null)
                {
                    // Unregister and move to backup folder the old EngineeringDataTransfer file
                    DataModel.Utilities.UnregisterAndBackupFile(context, DataModelHelper.GetProperty<DataReference>(context, dataObject.GetDataReference(),
                        "EngineeringDataTransfer"), Container, new List<string> { "apdl" });

                    DataReference transferFile;
                    // Each container is read-locked only while its own property is read: first the
                    // upstream object's TransferFile, then that file's Location.
                    using (context.ContainerReadLock(engineeringDataRef.Container))
                    {
                        transferFile = (DataReference)context.Project.GetProperty(engineeringDataRef, "TransferFile");
                    }

                    string filePath;
                    using (context.ContainerReadLock(transferFile.Container))
                    {
                        filePath = (string)context.Project.GetProperty(transferFile, "Location");
                    }

                    // The new transfer file is copied into cwd and registered against Container
                    // before the property is switched to it under a write lock on the data
                    // object's container.
                    var dataRefNew = DataModel.Utilities.CopyAndRegisterFile(context, Container, cwd, filePath);

                    using (context.ContainerWriteLock(dataObject.Container.ContainerReference))
                    {
                        dataObject.SetProperty("EngineeringDataTransfer", dataRefNew);
                    }

                    Trace.WriteLine("Refreshed EngineeringData connected to ACP Setup or Results cell", "ACP");
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Rewrites the ACP file at filePath in place, replacing every previous material transfer
        /// ID with the material's current DataTransferID; a null, empty or missing path returns
        /// without doing anything.
        /// </summary>
        protected void UpdateMaterialReferencesInACPFile(IFullContext context, string filePath, IMaterialColl matColl)
        {
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
            {
                return;
            }

            // Get all the relevant material DataTransferIDs and PreviousTransferIDs from the IMaterial objects in IMaterialColl
            var refIDs = new Dictionary<string, IEnumerable<string>>();
            foreach (var engData in matColl)
            {
                // This is a direct cast, so an element that is not an IMaterial throws
                // InvalidCastException; the null check below only skips null elements and
                // materials with no previous IDs.
                var material = (IMaterial) engData;
                
                // This should never be null, but let's check anyway
                if (material == null || material.GetPreviousTransferIDsCount() == 0)
                {
                    continue;
                }
                
                var previousTransferIDs = new List<string>();

                // Get the Material Previous Transfer IDs
                for (var i = 0; i < material.GetPreviousTransferIDsCount(); i++)
                {
                    previousTransferIDs.Add(material.GetPreviousTransferID(i));
                }

                // Keyed by the current transfer ID, so two materials with the same DataTransferID
                // make Dictionary.Add throw ArgumentException.
                refIDs.Add(material.DataTransferID, previousTransferIDs);
            }

            // If there are no refIDs, return
            if (refIDs.Count == 0)
            {
                // When no material has previous IDs the file is left untouched and no backup is
                // made.
                return;
            }

            // Backup the old file
            ACP.DataModel.Utilities.BackupFile(context, filePath, false);

            // Create the a temporary file name that does not currently exist
            var workingDir = Path.GetDirectoryName(filePath);
            // Path.GetTempFileName creates an empty file in the system temp folder; it is deleted
            // at once and only its name is reused inside the ACP file's own folder, and the loop
            // draws a new name while that name already exists there.
            string tempFilePath = null;
            while (string.IsNullOrEmpty(tempFilePath))
            {
                tempFilePath = Path.GetTempFileName();
                File.Delete(tempFilePath);
                var tempFileName = Path.GetFileName(tempFilePath);
                if (tempFileName != null)
                {
                    tempFilePath = Path.Combine(workingDir, tempFileName);
                }
                if (File.Exists(tempFilePath))
                {
                    tempFilePath = null;
                }
            }
            
// ReSharper disable once AssignNullToNotNullAttribute
            using (var sr = new StreamReader(filePath))
            {
                using (var sw = new StreamWriter(tempFilePath))
                {
                    while (!sr.EndOfStream)
                    {
                        // get next line
                        var line = sr.ReadLine();
                        // Empty lines are copied through unchanged.
                        if (string.IsNullOrEmpty(line))
                        {
                            sw.WriteLine(line);
                            continue;
                        }

                        // search previous transfer ids for match and update if match is found
                        foreach (var refEng in refIDs)
                        {
                            // For each material, only the first of its previous IDs found in the
                            // line is replaced (all occurrences of it), and the break leaves only
                            // this inner loop, so other materials can still rewrite the same line;
                            // for example "MAT OLD1" with {NEW1: [OLD1, OLD2]} becomes "MAT NEW1".
                            foreach (var refTransIDs in refEng.Value)
                            {
                                // The match test and the replace both ignore case.
                                if (line.IndexOf(refTransIDs, StringComparison.InvariantCultureIgnoreCase) == -1)
                                {
                                    continue;
                                }

                                // Update line to include new data transfer ID
                                line = line.Replace(refTransIDs, refEng.Key, StringComparison.InvariantCultureIgnoreCase);
                                break;
                            }
                        }
                        // Every line is written, changed or not, so the temp file keeps the
                        // original line count.
                        sw.WriteLine(line); // write the UPDATED line
                    }
                }
            }

            // Delete the original ACP File
            File.Delete(filePath);

            // Move the tempFile to the original location
            File.Move(tempFilePath, filePath);
        }

        /// <summary>
        /// Update material references in the given xml ACP File.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="dataObject"></param>
        protected void UpdateMaterialReferencesInACPFile(IFullContext context, DataObject dataObject)
        {
            // Obtain ACP File(s)
            var fileArray = GetACPFileReferences(context, dataObject);
            if (fileArray == null || fileArray.Count == 0)
            {
                return;
            }

            // Get the current EngineeringData file DataReference
            var engineeringDataFileRef = DataModelHelper.GetProperty<DataReference>(context, dataObject.GetDataReference(),
                "EngineeringDataTransfer");

            if (engineeringDataFileRef == null)
            {
                return;
            }

            var locationDatFile = DataModelHelper.GetProperty<string>(context, engineeringDataFileRef, "Location");

            // Load up the Material Collection
            var materials = DataModel.Utilities.GetMaterialsFromEngineeringData(locationDatFile);
            if (materials == null)
            {
                return;
            }

            // Loop through the files
            foreach (var DRef in fileArray)
            {
                if (DRef == null)
                {
                    continue;
                }
                // locationDatFile is reused here to hold each ACP file's location, after its first
                // use for the engineering data file.
                locationDatFile = DataModelHelper.GetProperty<string>(context, DRef, "Location");
                UpdateMaterialReferencesInACPFile(context, locationDatFile, materials);
            }
        }

        /// <summary>
        /// Collects every model Engineering Data container that is not among the ACP Engineering
        /// Data containers and, if any are found, throws one user-readable error listing each of
        /// them by name and schematic coordinate.
        /// </summary>
        private static void ValidateEngineeringDataConnections(IFullContext context, DataReference setupOrResults)
        {
            List<DataContainerReference> engineeringDataContainers;
            List<DataContainerReference> acpEngineeringDataContainers;

            DataModel.Utilities.GetModelAndACPEngineeringDataSources(context, setupOrResults.Container, out engineeringDataContainers, out acpEngineeringDataContainers);

            // Create error lsit to inform users what EnginneringData sources, if any, need to be connected to ACP Engineering Data sources
            var errorList = new StringBuilder();
            var errorFlag = false;
            View pSView = null;
            foreach (var engineeringDataContainer in engineeringDataContainers)
            {
                if (acpEngineeringDataContainers.Contains(engineeringDataContainer))
                {
                    continue;
                }

                errorFlag = true;
                if (pSView == null)
                {
                    // The schematic view is fetched once, on the first unshared container, and
                    // reused for naming the rest.
                    pSView = DataModel.Utilities.PSView;
                }
                var engineeringData = Ansys.ProjectSchematic.Queries.GetMasterComponentForContainerQuery.InvokeAndWait(context, engineeringDataContainer);
                errorList.AppendLine(DataModel.Utilities.BuildNameWithCoordinate(pSView, engineeringData, false));
            }
            if (errorFlag)
            {
                throw new UserReadableFailureException(Message.Format("The following Engineering Data sources to ACP Model are not shared with the ACP Engineering Data:\n{0}.\nThe Engineering Data sources to ACP Model must be shared with ACP Engineering Data", errorList)).SetIncludeCallStack(false);
            }
        }

        /// <summary>
        /// Uses the same flow as RefreshEngineeringData for "SimulationGeneratedMesh" sources, but
        /// also checks the mesh file before taking it and carries the upstream unit system over to
        /// the data object.
        /// </summary>
        protected bool RefreshModelData(IFullContext context, DataObject dataObject, Ansys.ProjectSchematic.SourceContainerDictionary modifiedUpstreamContainers, string cwd)
        {
            const string msg = "Refreshing Model data connected to ACP Setup or Results cell.";
            Trace.WriteLine(msg, "ACP");

            // The result selector keeps only the containers, dropping their keys.
            var geometryLocations = modifiedUpstreamContainers.Where(item => item.Key == "SimulationGeneratedMesh").SelectMany(
                                                                            item => item.Value, (item, data) => data);

            // Loop over geometry cell's incoming geometry files
            foreach (var geometryDataContainer in geometryLocations)
            {
                Guid connectionKey;
                DataReference setupOrResultsDataReference; // Used because RetrieveData query needs context.Protected.CreateProxy(setupOrResults) for context to access this information
                
                UpstreamConnections.RetrieveConnection(context, "SimulationGeneratedMesh", geometryDataContainer, out connectionKey, out setupOrResultsDataReference);

                var dataRef = new Output<DataReference>();
                var argumentDictionary = new ArgumentDictionary { { "Entity", setupOrResultsDataReference }, { "ConnectionKey", connectionKey }, { "Data", dataRef } };
                context.InvokeMethodAndWait(setupOrResultsDataReference, "RetrieveData", argumentDictionary);
                
                var geometryDataRef = dataRef.Get();
                
                if (geometryDataRef != null)
                {
                    DataReference transferFile;
                    string unitSystem;

                    using (context.ContainerReadLock(geometryDataRef.Container))
                    {
                         transferFile = (DataReference) context.Project.GetProperty(geometryDataRef, "TransferFile");
                         // TransferFile and UnitSystem are both read under the one read lock on
                         // the upstream container.
                         unitSystem = (string) context.Project.GetProperty(geometryDataRef, "UnitSystem");
                    }

                    string inFilePath;
                    // Any failure while reading the transfer file's location, including a null
                    // TransferFile, is turned into a user-readable message asking to regenerate
                    // the mesh.
                    try
                    {
                        using (context.ContainerReadLock(transferFile.Container))
                        {
                            inFilePath = (string) context.Project.GetProperty(transferFile, "Location");
                        }
                    }
                    catch(Exception)
                    {
                        throw new UserReadableFailureException(Message.Format("The mesh transfer file is missing.\nPlease re-generate the mesh and try again.")).SetIncludeCallStack(false);
                    }
                    
                    // Carry out input validation
                    var result = DataModel.Utilities.ValidateInputMesh(context, inFilePath);

                    // ValidateInputMesh returns a pair whose Key is the pass flag and whose Value
                    // is the failure text shown to the user.
                    if (!result.Key)
                    {
                        var message = Message.Format("{0}\n{1}", "ACP Input Validation Failure.", result.Value);
                        throw new UserReadableFailureException(message).SetIncludeCallStack(false);
                    }

                    // Unregister and move to backup folder the old ModelDataTransfer file
// ReSharper disable once RedundantNameQualifier
                    DataModel.Utilities.UnregisterAndBackupFile(context, DataModelHelper.GetProperty<DataReference>(context, dataObject.GetDataReference(), "ModelDataTransfer"), Container);

                    var dataReference = DataModel.Utilities.CopyAndRegisterFile(context, Container, cwd, inFilePath);
                    
                    using (context.ContainerWriteLock(dataObject.Container.ContainerReference))
                    {
                        dataObject.SetProperty("ModelDataTransfer", dataReference);

                        // ModelDataUnitSystem is only set on data objects that already define that
                        // property, so container types without it still refresh.
                        if (dataObject.HasProperty("ModelDataUnitSystem"))
                        {
                            dataObject.SetProperty("ModelDataUnitSystem", unitSystem);
                        }
                    }

                    return true;
                }
            }
            return false;
        }

        #endregion Protected Methods

        #region Public Methods

        /// <summary>
        /// Validate ACP Command arguments.
        /// </summary>
        /// <param name="context"></param>
        public override void ValidateArguments(IFullContext context)
        {
            // The container handed to the command must have the type the subclass names in
            // ContainerType; otherwise an ArgumentException reports both types.
            if (context.Project.GetContainerType(Container) != ContainerType)
            {
                throw new ArgumentException(Message.Format("The Container parameter must be of type {0}. It is of type {1}",
                                                           ContainerType, context.Project.GetContainerType(Container)));
            }
        }

        #endregion Public Methods
    }
}
