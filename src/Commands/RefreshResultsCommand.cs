/*
 * Refreshes the ACP results cell by pulling data from its upstream containers and mirroring it
 * into the results data object. ExecuteCommand clears the error state and gathers the upstream
 * connections, the modified and all upstream containers, and the working directory. It then runs
 * the engineering data, model, setup, solution and geometry refresh steps in that order, and each
 * writes file references back onto the results object under a container write lock. Setup must run
 * before solution because the setup container name it outputs selects which renumbering
 * information is kept. When any step reports a change or an input parameter changed, and an IPC
 * connection exists, the connected process is told to refresh, and the container is then signalled
 * as refreshed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ansys.Addins.Infrastructure.StaticHelpers;
using Ansys.Core.Commands;
using Ansys.Core.DataModel;
using Ansys.Core.DataModel.DataObjects;
using Ansys.Core.DataModel.ProjectSystem;
using Ansys.Core.DataSpecs;
using Ansys.Core.ProgressMonitoring;
using Ansys.ProjectSchematic;
using Ansys.ProjectSchematic.Queries;
using Ansys.Utilities;
using Ansys.Utilities.Collections;
using Ansys.Core.Units;
using ACP.DataModel;
using System.Diagnostics;
using System.IO;

namespace ACP.Commands
{
    /// <summary>
    /// Journaled as the Refresh method of the same container type string that ContainerType
    /// returns, and registered as the RefreshResults command in the ACP namespace with suppressed
    /// exposure.
    /// </summary>
    [DataContainerMethodForJournaling("ACP.Addin:ResultsContainer", "Refresh")]
    [Command("RefreshResults", Namespace = "ACP", Exposure = ExposureLevel.Suppressed)]
    public class RefreshResultsCommand : RefreshCommand
    {
        // The container to perform the command on...
        [Parameter]
        public override DataContainerReference Container { get; set; }
        /// <summary>
        /// Resolves the results data object behind Container; ExecuteCommand fetches it once and
        /// passes it to every refresh step.
        /// </summary>
        public override DataObject GetDataObject( IFullContext context)
        {
            return Utilities.GetResultsDataObjectFromContainerRef(context, Container);
        }

        public override string ContainerType
        {
            get
            {
                // Same string as the container type named in the journaling attribute.
                return "ACP.Addin:ResultsContainer";
            }
        }

        public override void ExecuteCommand(IFullContext context)
        {
            // Set by any refresh step that reports a change; together with
            // Addin.InputParameterChanged it decides whether the refresh is sent over IPC.
            bool updated = false;
            DataObject dataObject = this.GetDataObject(context);

            // Clears any error state from an earlier run before refreshing; the write lock is
            // released right away, so the queries below run outside it.
            using (context.ContainerWriteLock(this.Container))
            {
                dataObject.SetProperty("ErrorDetected", ErrorState.NoError);
            }

            // Must be assigned before the refresh steps, because RefreshSolutionData looks up each
            // upstream solution's connection key and solution entity through it.
            UpstreamConnections = DataSourcesChangedCommand.GetUpstreamConnections(CurrentContext.AsQueryContext, Container);

            //Check which upstream data connections that have been changed
            Output<SourceContainerDictionary> outputModifiedUpstreamContainers = new Output<SourceContainerDictionary>();

            // Only containers reported as modified feed the engineering data, model and solution
            // change checks; the setup and geometry steps read all upstream containers instead.
            GetModifiedUpstreamContainersQuery.InvokeAndWait(context, this.Container, outputModifiedUpstreamContainers);

            SourceContainerDictionary modifiedUpstreamContainers = outputModifiedUpstreamContainers.Get();

            SourceContainerDictionary allUpstreamContainers = GetSourcesForContainerQuery.InvokeAndWait(context, this.Container);
            string containerSystemDirName = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, Container);
            // cwd stays null when the container has no unique system directory name, and is then
            // passed as is to every copy step.
            string cwd = null;
            if (!string.IsNullOrEmpty(containerSystemDirName))
            {
                cwd = context.Project.FileManager.GetActiveAddinDirectoryPath(containerSystemDirName, "ACP");
            }
            
            // Each step has its own if, so all steps run even after one has reported a change;
            // joining them with || would skip the later ones.
            if (RefreshEngineeringData(context, dataObject, modifiedUpstreamContainers, cwd))
            {
                updated = true;
            }
            if (RefreshModelData(context, dataObject, modifiedUpstreamContainers, cwd))
            {
                updated = true;
            }
            // setupContainerName comes back null when no setup object is found, and
            // RefreshSolutionData then keeps an empty renumbering list per Mechanical solution,
            // since no dictionary key can equal null.
            if (RefreshSetupData(context, dataObject, allUpstreamContainers, cwd, out var setupContainerName))
            {
                updated = true;
            }
            if (RefreshSolutionData(context, dataObject, modifiedUpstreamContainers, allUpstreamContainers, cwd, setupContainerName))
            {
                updated = true;
            }
            

            // Runs last and resolves the setup object again through GetSetupDataObject instead of
            // reusing the one found by RefreshSetupData.
            if (RefreshGeometryData(context, dataObject, allUpstreamContainers, cwd))
            {
                updated = true;
            }

            // Called on every refresh, whether or not any step reported a change.
            UpdateMaterialReferencesInACPFile(context, dataObject);

            if (updated || Addin.InputParameterChanged)
            {
                // Without an IPC connection for this container nothing is sent, and
                // Addin.InputParameterChanged keeps its value for a later refresh.
                if(IPC.Connections.Keys.Contains(this.Container))
                {
                    // Inputs are prepared for post mode without batch mode before the refresh call
                    // is sent over IPC with a single false argument.
                    StartACP startAcp = new StartACP() { Container = this.Container, ACPMode = "post", BatchMode = false };
                    startAcp.PrepareInputs(context, dataObject);
                    IPC.Invoke<object>(this.Container, "refresh", new object[] { false });
                    // Cleared only after the refresh was sent, so an input change is not dropped
                    // while no connection exists.
                    Addin.InputParameterChanged = false;
                }

            }

            using (context.ContainerWriteLock(this.Container))
            {
                // The refreshed signal is sent only when the lookup yields a DataObjectContainer;
                // any other result is skipped.
                DataObjectContainer container = context.Project.GetContainerObject(this.Container, Addin.ContainerKey) as DataObjectContainer;
                if (container != null)
                    container.SignalRefreshed();
            }
        }

        /// <summary>
        /// Returns the results object's ACPFileReference, ACPPreFileReference and
        /// ACPImportedPreFileReference in that order; the list has three entries whatever their
        /// values. The last two are the copies RefreshSetupData makes of the setup's
        /// ACPFileReference and ACPPreFileReference.
        /// </summary>
        protected override List<DataReference> GetACPFileReferences(IQueryContext context, DataObject dataObject)
        {
            List<DataReference> references = new List<DataReference>
            {
                DataModelHelper.GetProperty<DataReference>( context, dataObject.GetDataReference(), "ACPFileReference" ),
                DataModelHelper.GetProperty<DataReference>( context, dataObject.GetDataReference(), "ACPPreFileReference" ),
                DataModelHelper.GetProperty<DataReference>( context, dataObject.GetDataReference(), "ACPImportedPreFileReference" )
            };
            return references;
        }

        /// <summary>
        /// Rebuilds the lists of solution files the results cell reads and returns true when they
        /// were written. The first pass only checks whether any modified upstream Mechanical or
        /// MAPDL solution yields a file, and the second collects files from all upstream solutions.
        /// For example, 2 stored and 3 collected files trigger a write, while 3 and 3 with no
        /// modified solution return false even if the files differ.
        /// </summary>
        protected bool RefreshSolutionData( IFullContext context,
                                            DataObject dataObject, 
                                            SourceContainerDictionary modifiedUpstreamContainers,
                                            SourceContainerDictionary allUpstreamContainers,
                                            string cwd,
                                            string setupContainerName)
        {
            bool newSolutionAdded = false;
            foreach (var modifiedUpstreamContainer in modifiedUpstreamContainers.Where(source => 
                source.Key == "MechanicalSolution" ||
                source.Key == "MAPDLSolution"))
            {
                foreach (DataContainerReference containerReference in modifiedUpstreamContainer.Value)
                {
                    // RetrieveConnection yields the connection key and solution entity, and
                    // RetrieveData on that entity fills outputSolution with one file reference.
                    UpstreamConnections.RetrieveConnection(context, modifiedUpstreamContainer.Key, containerReference, out Guid connectionKey, out DataReference solution);

                    Output<DataReference> outputSolution = new Output<DataReference>();
                    var argumentsSolution = new ArgumentDictionary
                    {
                        {"Entity", solution },
                        {"ConnectionKey", connectionKey },
                        {"Data", outputSolution }
                    };
                    context.InvokeMethodAndWait(solution, "RetrieveData", argumentsSolution);

                    // specific file
                    DataReference solutionFile = outputSolution.Get();
                    // Any file from a modified solution forces the lists below to be rewritten,
                    // even if their length stays the same.
                    if (solutionFile != null)
                    {
                        newSolutionAdded = true;
                    }
                }
            }

            // containerNames and renumberingInformation grow only for Mechanical solutions, while
            // MAPDL solutions add their .rst files to transferFiles alone, so the three lists need
            // not have equal lengths.
            List<DataReference> transferFiles = new List<DataReference>(); // list containing solution files and auxillary solution files for export
            List<string> containerNames = new List<string>();
            List<List<DataReference>> renumberingInformation = new List<List<DataReference>>();

            foreach (var upStreamContainer in allUpstreamContainers.Where(source =>
                source.Key == "MechanicalSolution" ||
                source.Key == "MAPDLSolution"))
            {
                foreach (var containerReference in upStreamContainer.Value)
                {
                    UpstreamConnections.RetrieveConnection(context, upStreamContainer.Key, containerReference, out Guid connectionKey, out DataReference solution);

                    Output<DataReference> outputSolution = new Output<DataReference>();
                    var argumentsSolution = new ArgumentDictionary
                    {
                        { "Entity", solution },
                        { "ConnectionKey", connectionKey },
                        // specific file that we are interested in, not the list of all result files
                        { "Data", outputSolution }
                    };
                    context.InvokeMethodAndWait(solution, "RetrieveData", argumentsSolution);

                    DataReference solutionFile = outputSolution.Get();
                    if (solutionFile != null)
                    {
                        switch (upStreamContainer.Key)
                        {
                            case "MechanicalSolution":
                                // The solution file's properties are read under a read lock on the
                                // container that owns that file, not on the results container.
                                using (context.ContainerReadLock(solutionFile.Container))
                                {
                                    DataReference transferFile = context.Project.GetProperty(solutionFile, "TransferFile") as DataReference;
                                    if (transferFile != null)
                                    {
                                        transferFiles.Add(transferFile);
                                        containerNames.Add(solutionFile.Container.Name);
                                    }
                                    List<DataReference> renumberingInfo = new List<DataReference>();
                                    // The dictionary is keyed by setup container name; only the
                                    // lists under setupContainerName are kept and flattened, so a
                                    // missing key leaves an empty list.
                                    var renumberingDict = context.Project.GetProperty(solutionFile, "AcpRenumberingInformation") as Dictionary<string, List<DataReference>>;
                                    if (renumberingDict != null)
                                    {
                                        renumberingInfo = renumberingDict
                                            .Where(mapping => mapping.Key == setupContainerName)
                                            .SelectMany(mapping => mapping.Value)
                                            .ToList();
                                    }
                                    // An entry is added for every Mechanical solution file, even
                                    // one without a TransferFile.
                                    renumberingInformation.Add(renumberingInfo);
                                }

                                break;
                            case "MAPDLSolution":
                                using (context.ContainerReadLock(solutionFile.Container))
                                {
                                    // A direct cast, so a non-null property of any other type
                                    // throws InvalidCastException.
                                    DataReferenceSet auxiliaryFiles = (DataReferenceSet)context.Project.GetProperty(solutionFile, "AuxiliaryFiles");
                                    if (auxiliaryFiles != null)
                                    {
                                        // Only auxiliary files whose Location has the exact,
                                        // case-sensitive .rst extension are taken; for example
                                        // result.rst is kept while result.RST and result.rth are
                                        // skipped.
                                        transferFiles.AddRange((auxiliaryFiles.Select(dataReference => new { dataReference, loc = DataModelHelper.GetProperty<string>(context, dataReference, "Location") }).Where(e => Path.GetExtension(e.loc).Equals(@".rst")).Select(e => e.dataReference)));
                                    }
                                }

                                break;
                        }
                    }
                }
            }

            List<DataReference> resultsDataTransfersContent;
            // The stored list is read under a read lock and used only for the change check below.
            using (context.ContainerReadLock(dataObject.Container.ContainerReference))
            {
                resultsDataTransfersContent = dataObject.GetProperty("ResultsDataTransfers") as List<DataReference>;
            }

            // The three properties are written together in one lock, so they always come from the
            // same pass.
            if (newSolutionAdded || resultsDataTransfersContent == null || transferFiles.Count != resultsDataTransfersContent.Count)
            {
                using (context.ContainerWriteLock(dataObject.Container.ContainerReference))
                {
                    dataObject.SetProperty("ResultsDataTransfers", transferFiles);
                    dataObject.SetProperty("AcpRenumberingInformation", renumberingInformation);
                    dataObject.SetProperty("ResultContainerNames", containerNames);
                }
                Trace.WriteLine($"Refreshing list with solution references. { transferFiles.Count } solutions are now connected to the ACP Results cell.", "ACP");
                return true;
            }
            return false;
        }

        /// <summary>
        /// Copies the setup's ACP files into this cell's working directory and records them on the
        /// results object. The setup's ACPFileReference becomes the results' ACPPreFileReference,
        /// and the setup's ACPPreFileReference becomes ACPImportedPreFileReference. Only the first
        /// copy counts as an update. setupContainerName is set whenever a setup is found, even if
        /// neither file exists, so RefreshSolutionData can filter renumbering data by it.
        /// </summary>
        protected bool RefreshSetupData(IFullContext context,
                                        DataObject resultsDataObject,
                                        SourceContainerDictionary allUpstreamContainers,
                                        string cwd,
                                        out string setupContainerName)
        {
            bool updated = false;
            SetupDataObject setupDataObject = GetSetupDataObject(context, resultsDataObject, allUpstreamContainers);
            setupContainerName = null;
            if (setupDataObject != null)
            {
                setupContainerName = setupDataObject.Container.Name;

                // The input mesh has been changed maybe (new pre file?)
                DataReference setupPreFileReference = setupDataObject.GetProperty("ACPFileReference") as DataReference;
                if (setupPreFileReference != null)
                {
                    string setupPreFileLocation;
                    // The location is read under a read lock on the file's own container, and the
                    // copy runs after that lock is released.
                    using (context.ContainerReadLock(setupPreFileReference.Container))
                    {
                        setupPreFileLocation = context.Project.GetProperty(setupPreFileReference, "Location") as string;
                    }

                    // The copy is registered against this command's Container rather than the
                    // setup's container.
                    DataReference copiedFileReference = Utilities.CopyAndRegisterFile(context, Container, cwd, setupPreFileLocation);

                    using (context.ContainerWriteLock(resultsDataObject.Container.ContainerReference))
                    {
                        resultsDataObject.SetProperty("ACPPreFileReference", copiedFileReference);
                    }

                    // Besides the pre file itself, the file whose path UpdateResultFileLocation
                    // derives from it is copied into cwd; a null location skips this extra copy
                    // but not the registration above.
                    if (setupPreFileLocation != null) 
                    { 
                        Utilities.CopyFile(cwd, Utilities.UpdateResultFileLocation(setupPreFileLocation), null);
                    }

                    Trace.WriteLine("Refreshed SetupData connected to ACP Results cell.", "ACP");
                    updated = true;
                }

                // This copy does not set updated, so a change in the imported pre file alone does
                // not trigger the IPC refresh.
                DataReference acpPreFileReference = setupDataObject.GetProperty("ACPPreFileReference") as DataReference;
                if (acpPreFileReference != null)
                {
                    string acpPreLocation;
                    using (context.ContainerReadLock(acpPreFileReference.Container))
                    {
                        acpPreLocation = context.Project.GetProperty(acpPreFileReference, "Location") as string;
                    }
                    DataReference acpReference = Utilities.CopyAndRegisterFile(context, Container, cwd, acpPreLocation);

                    using (context.ContainerWriteLock(resultsDataObject.Container.ContainerReference))
                    {
                        resultsDataObject.SetProperty("ACPImportedPreFileReference", acpReference);
                    }
                }
            }

            return (updated);
        }

        /// <summary>
        /// Mirrors the setup's geometry files, and the external geometry files named in the setup's
        /// ACP file, into this cell, backing up the files already recorded first. It returns false
        /// only when no setup is found or both new lists are empty, so an unchanged setup that has
        /// geometries still reports an update.
        /// </summary>
        protected bool RefreshGeometryData( IFullContext context,
                                            DataObject dataObject,
                                            SourceContainerDictionary allUpstreamContainers,
                                            string cwd)
        {
            SetupDataObject setupObject = GetSetupDataObject(context, dataObject, allUpstreamContainers);
            if (setupObject == null)
            {
                return false;
            }
            List<DataReference> acpPreGeometries;
            List<DataReference> externalGeometryDataTransferContent, geometryDataTransferContent;
            // The setup's list and the results object's two stored lists are read inside one read
            // lock on the results container.
            using (context.ContainerReadLock(dataObject.Container.ContainerReference))
            {
                acpPreGeometries = setupObject.GetProperty("GeometryDataTransfers") as List<DataReference>;
                geometryDataTransferContent = dataObject.GetProperty("GeometryDataTransfers") as List<DataReference>;
                externalGeometryDataTransferContent = dataObject.GetProperty("ExternalGeometryDataTransfers") as List<DataReference>;
            }

            // Both stored lists are handed to BackupFiles before they are replaced below.
            var filesToKeep = geometryDataTransferContent.Concat(externalGeometryDataTransferContent);
            Utilities.BackupFiles(context, filesToKeep);

            Trace.WriteLine(string.Format("Refreshing list with geometry references. {0} geometries are now connected to the ACP Results cell.",
                acpPreGeometries.Count), "ACP");

            DataReference acpFileReference = setupObject.GetProperty("ACPFileReference") as DataReference;
            List<string> externalGeometryFileLocations = new List<string>();
            if (acpFileReference != null) 
            {
                string acpFileLocation;
                using (context.ContainerReadLock(acpFileReference.Container))
                {
                    acpFileLocation = context.Project.GetProperty(acpFileReference, "Location") as string;
                }
                // External locations are parsed from the setup's ACP file; with no ACP file the
                // list stays empty and only the setup's geometries are copied.
                externalGeometryFileLocations = Utilities.ExternalGeometryFileLocations(acpFileLocation);
            }

            List<string> copiedFilesSourceLocations = new List<string>();
            foreach (var geometry in acpPreGeometries) 
            {
                using (context.ContainerReadLock(geometry.Container))
                {
                    var dataReferenceLocation = context.Project.GetProperty(geometry, "Location") as string;
                    // Each setup geometry's location is dropped from the external list, so a file
                    // listed in both places is copied once, as a geometry. For example, with
                    // geometries a and b and external locations a, b and c, only c stays external.
                    // List.Remove drops only the first exact match.
                    externalGeometryFileLocations.Remove(dataReferenceLocation);
                    copiedFilesSourceLocations.Add(dataReferenceLocation);
                }
            }            
            // Copies run after the read locks are released, for the reason given in the note
            // below.
            var geometryDataTransfers = copiedFilesSourceLocations
                .Select(loc => Utilities.CopyAndRegisterFile(context, Container, cwd, loc))
                .ToList();

            //Copying of pre-files has to happen outside lock to prevent conflict when the active project is the same that the pre-file comes from
            var externalGeometryDataTransfers = externalGeometryFileLocations
                                                .Select(loc => Utilities.CopyAndRegisterFile(context, Container, cwd, loc))
                                                .ToList();

            // Both lists are replaced as a whole, so geometries no longer in the setup drop off
            // the results object.
            using (context.ContainerWriteLock(dataObject.Container.ContainerReference))
            {
                dataObject.SetProperty("GeometryDataTransfers", geometryDataTransfers);
                dataObject.SetProperty("ExternalGeometryDataTransfers", externalGeometryDataTransfers);
            }
            return (geometryDataTransfers.Count + externalGeometryDataTransfers.Count) > 0;
        }

        /// <summary>
        /// Finds the ACP-Pre setup data object upstream of this results cell, or null. For each
        /// upstream solution it picks the model container and collects the section data containers
        /// feeding that model. It then walks from the results cell's mesh sources to the ACP-Pre
        /// systems, returning the first setup whose container is one of those section data
        /// containers.
        /// </summary>
        private SetupDataObject GetSetupDataObject( IFullContext context,
                                                    DataObject dataObject,
                                                    SourceContainerDictionary allUpstreamContainers)
        {
            List<DataContainerReference> preContainers = new List<DataContainerReference>();
            foreach (var upstream in allUpstreamContainers.Where(source => source.Key == "MechanicalSolution" || source.Key == "MAPDLSolution"))
            {
                foreach (var containerReference in upstream.Value)
                {
                    DataContainerReference dataReference = null;
                    switch (upstream.Key)
                    {
                        case "MechanicalSolution":
                            // For a Mechanical solution the system's components are searched for
                            // the model container: the first enhanced model wins at once,
                            // otherwise the last plain simulation model seen is used.
                            var solution = GetSystemForComponentQuery.InvokeAndWait(context, GetMasterComponentForContainerQuery.InvokeAndWait(context, containerReference));
                            var components = DataModelHelper.GetProperty<IEnumerable<DataReference>>(context, solution, "Components");

                            foreach (DataReference component in components)
                            {
                                DataContainerReference dcRef = DataModelHelper.GetProperty<DataContainerReference>(context, component, "DataContainer");
                                if (context.Project.GetContainerType(dcRef) == "Ansys.Simulation.Core.Addin:SimulationEnhancedModel")
                                {
                                    dataReference = dcRef;
                                    break;
                                }
                                if (context.Project.GetContainerType(dcRef) == "Ansys.Simulation.Core.Addin:SimulationModel")
                                {
                                    dataReference = dcRef;
                                }
                            }
                            break;
                        case "MAPDLSolution":
                            // For MAPDL the solution container itself is treated as the model.
                            dataReference = containerReference;
                            break;
                    }

                    // Section data comes from enhanced model data and solid section data sources,
                    // and null or empty lists add nothing.
                    List<DataContainerReference> sectionDataForPre = new List<DataContainerReference>();

                    SourceContainerDictionary upstreamSources = GetSourcesForContainerQuery.InvokeAndWait(context, dataReference);
                    if (upstreamSources.TryGetValue("EnhancedModelData", out var enhancedModelData) && enhancedModelData != null && enhancedModelData.Count > 0)
                    {
                        sectionDataForPre.AddRange(enhancedModelData);
                    }

                    // ACP Pre
                    if (upstreamSources.TryGetValue("SolidSectionData", out var solidSectionData) && solidSectionData != null && solidSectionData.Count > 0)
                    {
                        sectionDataForPre.AddRange(solidSectionData);
                    }

                    // Look at upstream fem mesh and see if there is a section data for pre up stream it
                    if (sectionDataForPre.Count <= 0 && upstreamSources.TryGetValue("Geometry", out var upGeometries))
                    {
                        foreach (var geometry in upGeometries)
                        {
                            if (context.Project.GetContainerType(geometry) == "Ansys.FEModeler.Core.Addin:FEMSetup")
                            {
                                upstreamSources = GetSourcesForContainerQuery.InvokeAndWait(context, geometry);
                                // TryGetValue replaces sectionDataForPre, setting it to null when
                                // this FEM setup has no SolidSectionData; with several FEM setups
                                // only the last one's result remains, which is why null is checked
                                // below.
                                upstreamSources.TryGetValue("SolidSectionData", out sectionDataForPre);
                            }
                        }
                    }

                    if (sectionDataForPre != null)
                    {
                        preContainers.AddRange(sectionDataForPre);
                    }
                }
            }

            // The mesh lookup runs only when some section data container was found; otherwise null
            // is returned.
            if (preContainers.Count > 0)
            {
                // Get the setup acp object
                IEnumerable<DataReference> components = GetComponentsForContainerQuery.InvokeAndWait(context, dataObject.Container.ContainerReference, false);
                // The results cell's first component leads to its container, whose
                // SimulationGeneratedMesh sources are mapped to model containers through their
                // master components.
                DataReference firstComponent = ListOperations.TryFirst(components);
                DataContainerReference resultContainerReference = GetContainerForComponentQuery.InvokeAndWait(context, firstComponent);
                SourceContainerDictionary sourceslist = GetSourcesForContainerQuery.InvokeAndWait(context, resultContainerReference);

                List<DataContainerReference> result = sourceslist
                    .Where(keyValuePair => keyValuePair.Key == "SimulationGeneratedMesh")
                    .SelectMany(keyValuePair => keyValuePair.Value)
                    .Select(containerReference => GetMasterComponentForContainerQuery.InvokeAndWait(context, containerReference))
                    .Select(component => GetContainerForComponentQuery.InvokeAndWait(context, component))
                    .ToList();

                // With no generated mesh source no setup can be matched.
                if (result.Count <= 0)
                {
                    return null;
                }

                // Only model containers fed by a "SimulationGeneratedMesh" source are searched,
                // and only components whose system base name contains "ACP-Pre" count as setup
                // candidates. The first setup whose container is also in preContainers is returned, so
                // the order of the components decides which setup wins.
                foreach (IEnumerable<DataReference> attachedStructuredMeshComponents in result.Select(modelContainer => GetComponentsForContainerQuery.InvokeAndWait(context, modelContainer, true)))
                {
                    var modelComponents = attachedStructuredMeshComponents
                        .Select(c => new { modelComponent = c, simulation = GetSystemForComponentQuery.InvokeAndWait(context, c) })
                        .Where(c => c.simulation.BaseName.Contains("ACP-Pre"));

                    foreach (DataReference setupComponent in modelComponents.Select(c =>
                    {
                        // If the Setup component query throws for a system, the exception becomes
                        // null and that system is skipped.
                        try
                        {
                            return GetComponentQuery.InvokeAndWait(context, c.simulation, "Setup");
                        }
                        catch (Exception) { return null; }
                    }))
                    {
                        if (setupComponent != null)
                        {
                            DataContainerReference setupContainerRef = GetContainerForComponentQuery.InvokeAndWait(context, setupComponent);
                            if (preContainers.Contains(setupContainerRef))
                            {
                                // The data object is built from the first setup container that
                                // also appears among the collected section data containers.
                                return Utilities.GetSetupDataObjectFromContainerRef(context, setupContainerRef);
                            }
                        }
                    }
                }
            }

            return null;
        }
    }
}
