/*
 * Abstract base for reset commands on Setup or Results containers: ExecuteCommand does nothing,
 * ValidateArguments checks that Container has the type named by ContainerType, and two helpers
 * read the data object's file properties. GetDataObjectFilesLocations returns the files'
 * locations, and GetDataObjectFileReferences returns the data references themselves. Both choose
 * which properties to read by checking whether ContainerType is "ACP.Addin:SetupContainer".
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ansys.Addins.Infrastructure.CommandUtilities;
using Ansys.Addins.Infrastructure.StaticHelpers;
using Ansys.Core.Commands;
using Ansys.Core.DataModel;
using Ansys.Core.DataModel.DataObjects;
using Ansys.Core.DataModel.ProjectSystem;
using Ansys.Core.Locale;

namespace ACP.Commands
{
    public abstract class ResetCommand : CommandHelper
    {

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
        /// Execute logic for Resetting a BB Setup or Results container
        /// </summary>
        /// <param name="context"></param>
        public override void ExecuteCommand(IFullContext context)
        {
            // No over-ride for Setup and Results
        }

        /// <summary>
        /// Validate ACP Command arguments.
        /// </summary>
        /// <param name="context"></param>
        public override void ValidateArguments(IFullContext context)
        {
            if (context.Project.GetContainerType(Container) != ContainerType)
            {
                throw new ArgumentException(Message.Format("The Container parameter must be of type {0}. It is of type {1}",
                                                           ContainerType, context.Project.GetContainerType(Container)));
            }
        }

        /// <summary>
        /// Gathers file locations from the data object under a single read lock on its container,
        /// in this order: engineering data transfer, geometry transfers, model data transfer, ACP
        /// file, ACP pre file, then either the model enhancement data (Setup) or the imported pre
        /// file and results files (other types).
        /// </summary>
        public List<string> GetDataObjectFilesLocations(IFullContext context)
        {
            var list = new List<string>();
            var dataObject = GetDataObject(context);

            // GetDataObject must return a PropertyObject, since each property read casts to it; a
            // property holding a value of another type becomes null through "as" and is skipped.
            using (context.ContainerReadLock(((PropertyObject) dataObject).Container.ContainerReference))
            {
                // Get engineering data transfer file.
                var dataRef = ((PropertyObject) dataObject).GetProperty("EngineeringDataTransfer") as DataReference;
                if (dataRef != null)
                {
                    list.Add(DataModelHelper.GetProperty<string>(context, dataRef, "Location"));
                }

                // Get geometry transfer files.
                var dataRefs = ((PropertyObject) dataObject).GetProperty("GeometryDataTransfers") as List<DataReference>;
                if (dataRefs != null)
                {
                    // Geometry references are used without a null or IsAlive check, unlike the
                    // results references below.
                    list.AddRange(dataRefs.Select(geometryReference => DataModelHelper.GetProperty<string>(context, geometryReference, "Location")));
                }

                // Get ACP file.
                dataRef = ((PropertyObject) dataObject).GetProperty("ModelDataTransfer") as DataReference;
                if (dataRef != null)
                {
                    list.Add(DataModelHelper.GetProperty<string>(context, dataRef, "Location"));
                }

                // Get MAPDL file(s)
                dataRef = ((PropertyObject) dataObject).GetProperty("ACPFileReference") as DataReference;
                if (dataRef != null)
                {
                    list.Add(DataModelHelper.GetProperty<string>(context, dataRef, "Location"));
                }

                // Get MAPDL pre file(s)
                dataRef = ((PropertyObject) dataObject).GetProperty("ACPPreFileReference") as DataReference;
                if (dataRef != null)
                {
                    list.Add(DataModelHelper.GetProperty<string>(context, dataRef, "Location"));
                }

                if (ContainerType == "ACP.Addin:SetupContainer")
                {
                    // Get enhanced model dataset
                    dataRef = ((PropertyObject) dataObject).GetProperty("ModelEnhancementData") as DataReference;
                    if (dataRef != null)
                    {
                        list.Add(DataModelHelper.GetProperty<string>(context, dataRef, "Location"));
                    }
                }
                else
                {
                    // Get the ACP Import file(s)
                    dataRef = ((PropertyObject) dataObject).GetProperty("ACPImportedPreFileReference") as DataReference;
                    if (dataRef != null)
                    {
                        list.Add(DataModelHelper.GetProperty<string>(context, dataRef, "Location"));
                    }

                    // Get model results files.
                    var resultsDataTransfers = ((PropertyObject) dataObject).GetProperty("ResultsDataTransfers") as List<DataReference>;
                    if (resultsDataTransfers != null)
                    {
                        // Results references that are null or no longer alive are skipped before
                        // their locations are read.
                        list.AddRange(resultsDataTransfers.Where(resultsReference => resultsReference != null && resultsReference.IsAlive).Select(resultsReference => 
                                                                                DataModelHelper.GetProperty<string>(context, resultsReference, "Location")));
                    }
                }
            }
            return list;
        }

        /// <summary>
        /// Returns the data references rather than their locations; for a Setup container only the
        /// model enhancement data, ACP file and ACP pre file are returned, and other types return
        /// five single references without geometry or results transfers.
        /// </summary>
        public List<DataReference> GetDataObjectFileReferences(IFullContext context)
        {
            var list = new List<DataReference>();
            var dataObject = GetDataObject(context);
            
            if (ContainerType == "ACP.Addin:SetupContainer")
            {
                using (context.ContainerReadLock(((PropertyObject)dataObject).Container.ContainerReference))
                {
                    // Get enhanced model dataset
                    var dataRef = ((PropertyObject) dataObject).GetProperty("ModelEnhancementData") as DataReference;
                    if (dataRef != null)
                    {
                        list.Add(dataRef);
                    }
                        

                    // Get MAPDL file(s)
                    dataRef = ((PropertyObject) dataObject).GetProperty("ACPFileReference") as DataReference;
                    if (dataRef != null)
                    {
                        list.Add(dataRef);
                    }
                        

                    // Get MAPDL pre file(s)
                    dataRef = ((PropertyObject) dataObject).GetProperty("ACPPreFileReference") as DataReference;
                    if (dataRef != null)
                    {
                        list.Add(dataRef);
                    }
                        
                }
                // Setup containers return here, so they never reach the engineering data or model
                // data references below.
                return list;
            }

            // For other container types the list order is engineering data transfer, model data
            // transfer, ACP file, ACP pre file and imported pre file, each added only when
            // present.
            using (context.ContainerReadLock(((PropertyObject)dataObject).Container.ContainerReference))
            {
                // Get engineering data transfer file.
                var dataRef = ((PropertyObject) dataObject).GetProperty("EngineeringDataTransfer") as DataReference;
                if (dataRef != null)
                {
                    list.Add(dataRef);
                }

                // Get ACP file(s)
                dataRef = ((PropertyObject) dataObject).GetProperty("ModelDataTransfer") as DataReference;
                if (dataRef != null)
                {
                    list.Add(dataRef);
                }
                    
                // Get MAPDL file(s)
                dataRef = ((PropertyObject) dataObject).GetProperty("ACPFileReference") as DataReference;
                if (dataRef != null)
                {
                    list.Add(dataRef);
                }
                    

                // Get MAPDL pre file(s)
                dataRef = ((PropertyObject) dataObject).GetProperty("ACPPreFileReference") as DataReference;
                if (dataRef != null)
                {
                    list.Add(dataRef);
                }
                    

                // Get the ACP Import file(s)
                dataRef = ((PropertyObject) dataObject).GetProperty("ACPImportedPreFileReference") as DataReference;
                if (dataRef != null)
                {
                    list.Add(dataRef);
                }
                    
            }
            return list;
        }
    }
}
