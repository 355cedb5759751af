/*
 * Duplicates an ACP setup or results container. It creates an empty container of the same type and
 * replicates the source's data objects into it. It then copies each file referenced by the
 * source's setup or results data object into the system directory and points the matching
 * destination properties at the copies. Derived classes supply the name, source container,
 * container type, shared system properties and upstream map, and Execute publishes the new
 * container through CreatedContainer. Every copy helper reads the first value under
 * "UniqueSystemDirectoryName" in AllSystemProperties, so that key must be filled before Execute
 * runs.
 */
using Ansys.Addins.Infrastructure.StaticHelpers;
using Ansys.Core.Base.WrapperHelpers;
using Ansys.Core.Commands;
using Ansys.Core.DataModel;
using Ansys.Core.DataModel.DataObjects;
using Ansys.Core.DataModel.ProjectSystem;
using Ansys.Core.DesignTools;
using Ansys.Core.FileManagement.Queries;
using Ansys.ProjectSchematic.Queries;
using ACP.DataModel;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ansys.Utilities;
using ACP.Commands;

// Modification per CR-54919, CR-56716

namespace ACP.Commands
{
    public abstract class DuplicateCommand : ICommand
    {
        /// <summary>
        /// Name handed to the create command for the new container.
        /// </summary>
        public abstract string Name { get; set; }
        
        /// <summary>
        /// Source container whose data objects and files are duplicated.
        /// </summary>
        public abstract DataContainerReference Container { get; set; }

        // Properties shared by all containers in the system, i.e. contain hashed directory name
        public abstract Dictionary<string, List<string>> AllSystemProperties { get; set; }

        // For determining site/project directories in case of static structural
        public abstract Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap { get; set; }

        /// <summary>
        /// Receives the new container reference, set only when the create command returned a
        /// non-null one.
        /// </summary>
        public abstract Output<DataContainerReference> CreatedContainer { get; set; }

        /// <summary>
        /// returns the data object for this container
        /// </summary>
        /// <param name="context"></param>
        /// <returns></returns>
        public abstract DataObject GetDataObject(IFullContext context);

        /// <summary>
        /// create a data object - specific to derived container types
        /// </summary>
        /// <param name="context"></param>
        /// <param name="containerObject"></param>
        /// <returns></returns>
        protected abstract DataObject CreateDataObject(IFullContext context, DataObjectContainer containerObject);

        /// <summary>
        /// copy a data object -- specific to derived container type
        /// </summary>
        /// <param name="context"></param>
        /// <param name="source"></param>
        /// <param name="srcContRef"></param>
        /// <param name="dest"></param>
        /// <param name="destContRef"></param>
        protected abstract void CopyDataObject(IFullContext context, DataObject source, DataContainerReference srcContRef, DataObject dest, DataContainerReference destContRef);

        /// <summary>
        /// Compared with Constants.SetupContainerType; any other value makes Execute create a
        /// results container and skip the setup-only steps.
        /// </summary>
        public abstract string ContainerType { get; }

        public void Execute(IFullContext context)
        {
            // create the base container of same type as the source container.
            // This will give us the new hashed uid directory name under 
            // WorkbenchFiles, which we need for moving files.
            Output<DataContainerReference> created = new Output<DataContainerReference>();
            // The new container's type follows the source, so a setup duplicates to a setup and
            // anything else goes to the results command.
            if (this.ContainerType == Constants.SetupContainerType)
            {
                CreateSetupContainerCommand.InvokeAndWait(context, this.Name, created); 
            }
            else
            {
                CreateResultsContainerCommand.InvokeAndWait(context, this.Name, created); 
            }

            DataContainerReference dest = created.Get();

            if (dest != null)
            {
                this.CreatedContainer.Set(dest);
            }
            
            DataObjectContainer destObj = (DataObjectContainer)context.Project.GetContainerObject(dest, Addin.ContainerKey);
            DataObjectContainer srcObj = (DataObjectContainer)context.Project.GetContainerObject(this.Container, Addin.ContainerKey);
            // The replicator copies the source's data objects into the destination under locks,
            // using UpstreamContainerMap to resolve upstream links.
            StandardDataObjectReplicator replicator = new StandardDataObjectReplicator(srcObj, destObj, context.Project);
            replicator.LockAndReplicateAll(context, this.UpstreamContainerMap);

            // The first setup or results data object in each container holds the file reference
            // properties; source and destination are found the same way so their properties line
            // up.
            DataReference srcRef = srcObj.GetAllDataObjects().FirstOrDefault(item => item is SetupDataObject || item is ResultsDataObject).GetDataReference();

            DataReference destRef = destObj.GetAllDataObjects().FirstOrDefault(item => item is SetupDataObject || item is ResultsDataObject).GetDataReference();

            // copy and register files
            DataReference engineeringDataFile = CopyAndRegisterFiles(context, srcRef, destRef, destObj.ContainerReference, "EngineeringDataTransfer", string.Empty);
            // Only setup containers carry a CompositeEngineeringData object that points at the
            // engineering data transfer file.
            if (this.ContainerType == Constants.SetupContainerType)
            {
                using (context.ContainerWriteLock(destRef.Container))
                {
                    // First throws if the destination has no CompositeEngineeringData object.
                    DataReference dr = context.Project.GetDataReferencesByType(destRef.Container, "CompositeEngineeringData").First();
                    // Set even when the source had no engineering data file, in which case
                    // TransferFile becomes null.
                    context.Project.SetProperty(dr, "TransferFile", engineeringDataFile);
                }

                // The APDL file is not a registered property, so it is found beside the transfer
                // file by swapping the extension; a location ending in mat.xml becomes mat.apdl.
                if (engineeringDataFile != null && engineeringDataFile.IsAlive)
                {
                    // copy APDL file too
                    DataReference srcTransfer = DataModelHelper.GetProperty<DataReference>(context, srcRef, "EngineeringDataTransfer");
                    string srcTransferLocation = DataModelHelper.GetProperty<string>(context, srcTransfer, "Location");
                    srcTransferLocation = Path.ChangeExtension(srcTransferLocation, "apdl");

                    string destTransferLocation = DataModelHelper.GetProperty<string>(context, engineeringDataFile, "Location");
                    destTransferLocation = Path.ChangeExtension(destTransferLocation, "apdl");

                    // Overwrites any file already at the destination path; File.Copy throws if the
                    // source APDL file does not exist.
                    File.Copy(srcTransferLocation, destTransferLocation, true);
                }
            }

            // CR-45513 : copy and register 'ModelEnhancementDataTransfer' file
            CopyAndRegisterFiles(context, srcRef, destRef, destObj.ContainerReference, "ModelEnhancementData", string.Empty);
            
            DataReference acpFile = CopyAndRegisterFiles(context, srcRef, destRef, destObj.ContainerReference, "ACPFileReference", string.Empty);
            if (this.ContainerType == Constants.SetupContainerType)
            {
                // The pre file is preferred as the setup's transfer file; when the source has
                // none, acpPreFile is null and the copied ACP file is used instead.
                DataReference acpPreFile = CopyAndRegisterFiles(context, srcRef, destRef, destObj.ContainerReference, "ACPPreFileReference", string.Empty);
                using (context.ContainerWriteLock(destRef.Container))
                {
                    DataReference dr = context.Project.GetDataReferencesByType(destRef.Container, "ACPSetupData").First();
                    context.Project.SetProperty(dr, "TransferFile", acpPreFile ?? acpFile);
                }
            }

            // CDB transfers are a list of file references and go through the collection helper,
            // which also copies matching .h5 files.
            CopyAndRegisterFilesCollection(context, srcRef, destRef, destObj.ContainerReference, "CDBTransfers", string.Empty);
            
            // Same directory the copy helpers use, passed here as the new name for the model data
            // transfer file.
            string uniqueSystemDir = ListOperations.First(AllSystemProperties["UniqueSystemDirectoryName"]);

            // CR-45511, no need to rename since the same directory is used
            CopyAndRegisterFiles(context, srcRef, destRef, destObj.ContainerReference, "ModelDataTransfer", uniqueSystemDir);

            // CR-45514 : keep unit system of the source 
            DataModelHelper.SetProperty(context, destRef, "ModelDataUnitSystem", DataModelHelper.GetProperty<string>(context, srcRef, "ModelDataUnitSystem"));

            // Copy and Register files creates properties and then sets them, which means they're have SignificantData == false,
            // this messes with GetDuplicate refresh logic since we can't tell which cells we've already processed, so, as
            // a hack/workaround add the cell
            if (DataModelHelper.GetProperty<DataReference>(context, destRef, "ModelDataTransfer") != null)
            {
                RefreshCellState(context, destObj.ContainerReference);
            }

            // CR-50263 add project/site directory to the properties
            if (this.UpstreamContainerMap != null)
            {
                // Takes the value of the first map entry whose key is a simulation model
                // container; later matches are ignored.
                DataContainerReference simModel = null;
                foreach (KeyValuePair<DataContainerReference, DataContainerReference> pair in UpstreamContainerMap)
                {
                    if (pair.Key.Type == "Ansys.Simulation.Core.Addin:SimulationModel")
                    {
                        simModel = pair.Value;
                        break;
                    }
                }

                if (simModel != null)
                {
                    // Walks from the simulation model container to its master component and then
                    // to its system, whose name is added to the system properties dictionary.
                    DataReference simComp = GetMasterComponentForContainerQuery.InvokeAndWait(CurrentContext.AsQueryContext, simModel);
                    DataReference system = GetSystemForComponentQuery.InvokeAndWait(CurrentContext.AsQueryContext, simComp);
                    FrameworkEventHandlers.AddSystemNameToSystemPropertiesDictionary(system);
                }
            }
        }

        /// <summary>
        /// The destination property is first set to an empty list, so after this call it never
        /// holds the source's references, even when the source list is null or empty.
        /// </summary>
        public List<DataReference> CopyAndRegisterFilesCollection(IFullContext context, DataReference sourceRef, DataReference destRef, DataContainerReference destContRef, string propName, string newFilePrefix)
        {
            List<DataReference> dataReferenceCollectionToCopy = DataModelHelper.GetProperty<List<DataReference>>(context, sourceRef, propName);
            List<DataReference> allRefsToBeSet = new List<DataReference>();

            DataModelHelper.SetProperty(context, destRef, propName, allRefsToBeSet);

            if ((dataReferenceCollectionToCopy != null) && (dataReferenceCollectionToCopy.Count > 0))
            {
                string uniqueSystemDir = ListOperations.First(AllSystemProperties["UniqueSystemDirectoryName"]);
                foreach (DataReference dataRef in dataReferenceCollectionToCopy)
                {
                    // Each copied file goes under the system directory, and its new reference is
                    // collected in the order of the source list.
                    allRefsToBeSet.Add(DataModel.Utilities.CopyAndRegisterFile(context, destContRef, dataRef, uniqueSystemDir, newFilePrefix));

                    // CR-51781 explicitly look for CDB H5 files
                    if (propName == "CDBTransfers")
                    {
                        // The .h5 companion of a CDB file is only found by path: ChangeExtension
                        // turns model.cdb into model.h5, which is then looked up among registered
                        // files.
                        string h5File = DataModelHelper.GetProperty<string>(context, dataRef, "Location");
                        h5File = Path.ChangeExtension(h5File, ".h5");
                        DataReference h5dataRef = GetRegisteredFileQuery.InvokeAndWait(context, h5File);
                        // The companion is copied only when registered and alive, and its
                        // reference is not added to the returned list.
                        if (h5dataRef != null && h5dataRef.IsAlive)
                        {
                            DataModel.Utilities.CopyAndRegisterFile(context, destContRef, h5dataRef, uniqueSystemDir, newFilePrefix);
                        }
                    }
                }

                // The property is set again once the list is filled so the data model stores the
                // complete collection.
                DataModelHelper.SetProperty(context, destRef, propName, allRefsToBeSet);
            }

            return allRefsToBeSet;
        }

        /// <summary>
        /// Copies the single file referenced by propertyName on sourceRef and points the same
        /// property on destRef at the copy. When the source property is null, nothing is copied,
        /// the destination property is left as the replicator set it, and null is returned.
        /// </summary>
        public DataReference CopyAndRegisterFiles
            (
             IFullContext    context
           , DataReference   sourceRef
           , DataReference   destRef
           , DataContainerReference destContRef
           , string          propertyName
           , string          newFileNameWithoutExtension
            )
        {
            DataReference dataRef = DataModelHelper.GetProperty<DataReference>
                (
                 context
               , sourceRef
               , propertyName
                );

            if (dataRef != null)
            {
                string uniqueSystemDir = ListOperations.First(AllSystemProperties["UniqueSystemDirectoryName"]);
                // The returned reference is the newly registered copy, not the source file.
                dataRef = DataModel.Utilities.CopyAndRegisterFile(context, destContRef, dataRef, uniqueSystemDir, newFileNameWithoutExtension);
                DataModelHelper.SetProperty<DataReference>(context, destRef, propertyName, dataRef);
            }

            return dataRef;
        }

        /// <summary>
        /// Marks the destination container as holding significant data and then signals it
        /// refreshed under a write lock, so the refresh logic treats the cell as processed. Derived
        /// commands may override this.
        /// </summary>
        protected virtual void RefreshCellState(IFullContext context, DataContainerReference destinationContainerRef)
        {
            // Dispatcher won't refresh since the DO doesn't have significant data
            context.Project.SetContainsSignificantData(destinationContainerRef);
            using(context.ContainerWriteLock(destinationContainerRef))
            {
                context.Project.SignalRefreshed(destinationContainerRef);
            }
        }
    }
}
