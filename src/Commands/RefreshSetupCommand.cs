/*
 * Refreshes an ACP setup container from its upstream systems by pulling engineering data,
 * geometry, model and ACP setup data into the container's working directory and recording the new
 * file references on the setup data object. ExecuteCommand drives the sequence: it clears the
 * error state, gathers the upstream sources, runs each refresh step, and switches ACPMode between
 * Shared and Pre when consumption of upstream setup data starts or stops. It then regenerates the
 * APDL material file and, if an ACP process is connected, tells it to refresh over IPC. The
 * geometry step may activate DesignModeler on a source to retrieve its data, and deactivates it
 * afterwards only when this command started it.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using ACP.DataModel;
using Ansys.Addins.Infrastructure.StaticHelpers;
using Ansys.Core.Commands;
using Ansys.Core.DataModel;
using Ansys.Core.DataModel.DataObjects;
using Ansys.Core.DataModel.ProjectSystem;
using Ansys.Core.DataSpecs;
using Ansys.Core.Locale;
using Ansys.DesignModeler.Core.Interop;
using Ansys.ProjectSchematic;
using Ansys.ProjectSchematic.Queries;
using Ansys.Utilities;
using Ansys.Utilities.Collections;

namespace ACP.Commands
{
    /// <summary>
    /// Command to refresh a given SetupContainer from its upstream sources.
    /// </summary>
    [DataContainerMethodForJournaling("ACP.Addin:SetupContainer", "Refresh")]
    [Command("RefreshSetup", Namespace = "ACP", Exposure = ExposureLevel.Private)]
    public class RefreshSetupCommand : RefreshCommand
    {
        /// <summary>
        /// Specifies the ACP setup container reference to refresh.
        /// </summary>
        [Parameter]
        public override DataContainerReference Container { get; set; }


        /// <summary>
        /// Resolves the setup data object for the Container parameter; ExecuteCommand uses it as
        /// the object whose properties every refresh step reads and writes.
        /// </summary>
        public override DataObject GetDataObject(IFullContext context)
        {
            return Utilities.GetSetupDataObjectFromContainerRef(context, Container);
        }

        /// <summary>
        /// Identifies the container type this command works on; the same string appears in the
        /// journaling attribute on the class.
        /// </summary>
        public override string ContainerType
        {
            get { return "ACP.Addin:SetupContainer"; }
        }

        /// <summary>
        /// Executes the command for the given context.
        /// </summary>
        /// <param name="context">The context in which to execute this command.</param>
        public override void ExecuteCommand(IFullContext context)
        {
            // Set by any refresh step that reports a change or by a mode switch; together with
            // Addin.InputParameterChanged it decides whether the APDL material file is regenerated
            // and ACP is notified.
            bool isModified = false;

            DataObject wbpObject = GetDataObject(context);

            using (context.ContainerWriteLock(Container))
            {
                // The error state is reset at the start and is set to Maybe at the end only when
                // something changed, so an unchanged refresh leaves it at NoError.
                wbpObject.SetProperty("ErrorDetected", ErrorState.NoError);
            }

            // The refresh steps look up each source's connection key and upstream entity through
            // UpstreamConnections, so it has to be assigned before any of them runs.
            UpstreamConnections = DataSourcesChangedCommand.GetUpstreamConnections(CurrentContext.AsQueryContext, Container);

            // Query upstream
            var modifiedUpstreamContainersOutput = new Output<SourceContainerDictionary>();
            // This dictionary drives the per-source retrieval in each step, while
            // allUpstreamContainers, holding every source, lets the geometry step rebuild the
            // complete list of geometry transfers.
            GetModifiedUpstreamContainersQuery.InvokeAndWait(context, Container, modifiedUpstreamContainersOutput);
            SourceContainerDictionary upstreamContainers = modifiedUpstreamContainersOutput.Get();

            SourceContainerDictionary allUpstreamContainers = GetSourcesForContainerQuery.InvokeAndWait(context, Container);

            // get the current wd
            string uniqueSystemName = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, Container);
            // cwd stays null when no unique system directory name is returned; it is passed to the
            // refresh steps as the target directory for copied files.
            string cwd = null;
            if (!string.IsNullOrEmpty(uniqueSystemName))
                cwd = context.Project.FileManager.GetActiveAddinDirectoryPath(uniqueSystemName, "ACP");

            bool engineeringDataModified = false;

            // When engineering data was refreshed, the new EngineeringDataTransfer reference is
            // mirrored onto the container's CompositeEngineeringData data reference as its
            // TransferFile; First() throws if the container has no such reference.
            if (RefreshEngineeringData(context, wbpObject, upstreamContainers, cwd))
            {
                using (context.ContainerWriteLock(wbpObject.Container.ContainerReference))
                {
                    var edtRef = context.Project.GetDataReferencesByType(wbpObject.Container.ContainerReference, "CompositeEngineeringData").First();
                    context.Project.SetProperty(edtRef, "TransferFile", wbpObject.GetProperty("EngineeringDataTransfer"));
                }
                isModified = true;
                engineeringDataModified = true;
            }

            // Geometry needs both dictionaries: changed sources trigger retrieval, and all sources
            // determine the full list of geometry transfer files.
            if (RefreshGeometryData(context, wbpObject, upstreamContainers, allUpstreamContainers, cwd))
            {
                isModified = true;
            }

            // Always update model data first, as the unit of the model determines if Setup needs to convert its own data, and also if a new ACP file gets generated
            if (RefreshModelData(context, wbpObject, upstreamContainers, cwd))
            {
                isModified = true;
            }

            // The mode is read before setup data is refreshed so it can be compared with the mode
            // derived afterwards; a difference triggers the switch below.
            bool isSharedMode = context.GetProperty<ACPMode>(wbpObject.GetDataReference(), "ACPMode") == ACPMode.Shared;

            bool acpModelModified = false;

            // As with engineering data, the new ACPPreFileReference is mirrored onto the
            // ACPSetupData reference's TransferFile.
            if (RefreshSetupData(context, wbpObject, upstreamContainers, cwd))
            {
                using (context.ContainerWriteLock(wbpObject.Container.ContainerReference))
                {
                    var ptsRef = context.Project.GetDataReferencesByType(wbpObject.Container.ContainerReference, "ACPSetupData").First();
                    context.Project.SetProperty(ptsRef, "TransferFile", wbpObject.GetProperty("ACPPreFileReference"));
                }
                isModified = true;
                acpModelModified = true;
            }

            // If the data (ComponetizedModel) changes in or out of shared mode, than ACP Setup has to close/open its data
            bool isFinalSharedMode = Utilities.IsConsumingACPSetupDataFromUpstreamSystem(context, Container);
            // For example, Pre before and now consuming upstream setup data: the mode becomes
            // Shared, the setup's own ACP file is unregistered and backed up, and ACPFileReference
            // is cleared. Going the other way only sets the mode back to Pre.
            if (isSharedMode != isFinalSharedMode)
            {
                context.SetProperty(wbpObject.GetDataReference(), "ACPMode",
                    isFinalSharedMode ? ACPMode.Shared : ACPMode.Pre);

                if (isFinalSharedMode)
                {
                    Utilities.UnregisterAndBackupFile(context,
                        context.GetProperty<DataReference>(wbpObject.GetDataReference(), "ACPFileReference"), Container);
                    context.SetProperty<DataReference>(wbpObject.GetDataReference(), "ACPFileReference", null);
                }
                isModified = true;
            }

            // Material references inside the ACP file are updated only when new materials or a new
            // ACP model came in.
            if (engineeringDataModified || acpModelModified)
                UpdateMaterialReferencesInACPFile(context, wbpObject);

            if (isModified || Addin.InputParameterChanged)
            {
                // Runs after the model refresh above, because the APDL materials are written in
                // the model file's unit system.
                RefreshMaterialAPDLData(context, wbpObject);

                // When an ACP process is connected for this container it is told to refresh. With
                // an unchanged mode the database is neither saved nor closed; with a changed mode
                // it is closed, and saved only if it was in shared mode before. The refresh
                // argument is true only when switching into shared mode.
                if (IPC.Connections.ContainsKey(Container))
                {
                    var command = new StartACP
                    {
                        Container = Container,
                        ACPMode = "pre",
                        BatchMode = false,
                        SaveDatabase = isFinalSharedMode == isSharedMode ? false : isSharedMode,
                        CloseDatabase = !(isFinalSharedMode == isSharedMode)
                    };
                    // The StartACP command is only used here to prepare its inputs on the setup
                    // object; it is not invoked in this method.
                    command.PrepareInputs(context, wbpObject);
                    IPC.Invoke<object>(Container, "refresh", (isFinalSharedMode && !isSharedMode));
                }
                else
                {
                    // Without a connected process, entering shared mode just marks
                    // StartACPExecuted on the setup object.
                    if (isFinalSharedMode)
                    {
                        using (context.ContainerWriteLock(Container))
                        {
                            wbpObject.SetProperty("StartACPExecuted", true);
                        }
                    }
                }

                using (context.ContainerWriteLock(Container))
                {
                    wbpObject.SetProperty("ErrorDetected", ErrorState.Maybe);
                }

                // Reset here so that a parameter change triggers this block only once.
                Addin.InputParameterChanged = false;
            }

            // Signalled whether or not anything changed; the null-conditional skips the call when
            // the container object is not a DataObjectContainer.
            using (context.ContainerWriteLock(Container))
            {
                (context.Project.GetContainerObject(Container, Addin.ContainerKey) as DataObjectContainer)?.SignalRefreshed();
            }
        }

        /// <summary>
        /// Only when this setup consumes ACP setup data from an upstream setup container are the
        /// engineering data sources of both compared; otherwise matchingConnections stays true and
        /// the method returns. Differing sources raise a warning-type UserReadableFailureException
        /// naming both containers and this setup's first engineering data source.
        /// </summary>
        private static void ValidateEngineeringDataConnections(IFullContext context, DataContainerReference setupContainer)
        {
            bool matchingConnections = true;
            List<DataContainerReference> edSources = null;
            DataContainerReference ptsContainer;


            if (Utilities.IsConsumingACPSetupDataFromUpstreamSystem(context, setupContainer, out ptsContainer))
            {
                List<DataContainerReference> modelSources;
                List<DataContainerReference> sourceEDSources;

                Utilities.GetModelAndACPEngineeringDataSources(context, setupContainer, out modelSources,
                    out edSources);
                Utilities.GetModelAndACPEngineeringDataSources(context, ptsContainer, out modelSources,
                    out sourceEDSources);

                // Two-way membership after a count check means [A, B] and [B, A] match, while [A,
                // B] and [A, C] do not.
                if (edSources != sourceEDSources)
                {
                    if (edSources.Count() != sourceEDSources.Count())
                        matchingConnections = false;
                    else
                    {
                        if (edSources.Any(container => !sourceEDSources.Contains(container)))
                            matchingConnections = false;
                        if (sourceEDSources.Any(container => !edSources.Contains(container)))
                            matchingConnections = false;
                    }
                }
            }

            if (matchingConnections)
                return;

            var resultString = Message.Format(
                        "{0} and {1} do not share same engineering data cell. The update of {0} might fail if materials consumed by {1} are not present in {2}",
                        setupContainer.Name,
                        ptsContainer.Name,
                        edSources[0].Name);

            // The warning is shown without a call stack and is tied to the setup container for
            // display.
            throw
                new
                    UserReadableFailureException(resultString)
                    .SetContext(context)
                    .SetDataContainerReference(setupContainer)
                    .SetIncludeCallStack(false)
                    .SetMessageType(Ansys.Core.Messaging.MessageType.Warning);
        }

        /// <summary>
        /// Tries each ACPSetupData source in turn. For the first one whose RetrieveData yields
        /// proxy data, it backs up the current ACPPreFileReference file, follows the proxy's
        /// TransferFile to its Location, copies that file into cwd, stores the new reference and
        /// returns true.
        /// </summary>
        private bool RefreshSetupData(IFullContext context, DataObject dataObject,
            SourceContainerDictionary modifiedUpstreamContainers, string cwd)
        {
            IEnumerable<DataContainerReference> ptsContainers =
                modifiedUpstreamContainers.Where(source => source.Key == "ACPSetupData")
                    .SelectMany(source => source.Value);

            foreach (var container in ptsContainers)
            {
                Guid connectionKey;
                DataReference upstreamContainerEntity;
                UpstreamConnections.RetrieveConnection(context, "ACPSetupData", container, out connectionKey,
                    out upstreamContainerEntity);

                // Execute the retrive the data transfer
                var dataOutput = new Output<DataReference>();
                var arguments = new ArgumentDictionary
                {
                    {"Entity", upstreamContainerEntity},
                    {"ConnectionKey", connectionKey},
                    {"Data", dataOutput}
                };

                // RetrieveData fills dataOutput through the argument dictionary; a null result
                // means this source has nothing to transfer and the next one is tried.
                context.InvokeMethodAndWait(upstreamContainerEntity, "RetrieveData", arguments);

                // Get the output
                DataReference upstreamProxyData = dataOutput.Get();
                if (upstreamProxyData != null)
                {
                    Utilities.UnregisterAndBackupFile(context,
                        context.GetProperty<DataReference>(dataObject.GetDataReference(),
                            "ACPPreFileReference"), Container);

                    DataReference dataTransferReference;
                    using (context.ContainerReadLock(upstreamProxyData.Container))
                    {
                        dataTransferReference = (DataReference)context.Project.GetProperty(upstreamProxyData, "TransferFile");
                    }
                    string transferFilePath;
                    using (context.ContainerReadLock(dataTransferReference.Container))
                    {
                        transferFilePath = (string)context.Project.GetProperty(dataTransferReference, "Location");
                    }
                    // The copy gets the source's base name with -Imported appended; for a transfer
                    // file named layup.h5 the name passed is layup-Imported.
                    var dataTransferName = Utilities.CopyAndRegisterFile(context, Container, cwd,
                        transferFilePath,
                        Path.GetFileNameWithoutExtension(transferFilePath) + "-Imported");

                    using (context.ContainerWriteLock(dataObject.Container.ContainerReference))
                    {
                        dataObject.SetProperty("ACPPreFileReference", dataTransferName);
                    }
                    Trace.WriteLine($"Refreshed ACP Setup data from {upstreamProxyData.Container.Name} to {Container}", "ACP");

                    // Returning here means later ACPSetupData sources are not processed once one
                    // has delivered data.
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Runs DesignModeler.ActivateDM synchronously and returns true only when DesignModeler was
        /// not already running, which tells the caller to deactivate it afterwards. Any exception
        /// yields plugInName NoGeometryFound and false.
        /// </summary>
        protected bool ActivateDesignModeler(IFullContext context, DataContainerReference geomContainer, out string plugInName)
        {
            var plugInNameOutput = new Output<string>();
            var dMIsRunningOutput = new Output<bool>();

            var arguments = new ArgumentDictionary
            {
                {"GeometryContainer", geomContainer},
                {"plugInName", plugInNameOutput},
                {"DMIsRunning", dMIsRunningOutput}
            };

            CommandAsyncResult res;
            try
            {
                res = context.InvokeAsync("DesignModeler.ActivateDM", arguments);
                res.Wait();
            }
            catch (Exception)
            {
                plugInName = "NoGeometryFound";
                return false;
            }
            plugInName = plugInNameOutput.Get();
            return !dMIsRunningOutput.Get();
        }

        /// <summary>
        /// Counterpart to ActivateDesignModeler; waits until DeActivateDM has finished.
        /// </summary>
        protected void DeactivateDesignModeler(IFullContext context, DataContainerReference geomContainer)
        {
            var arguments = new ArgumentDictionary
            {
                {"GeometryContainer", geomContainer}
            };

            CommandAsyncResult res = context.InvokeAsync("DesignModeler.DeActivateDM", arguments);
            res.Wait();
        }

        /// <summary>
        /// Forces a DesignModeler geometry update for the source container with no remaining
        /// downstream containers and waits for it, so a following RetrieveData can see fresh data.
        /// </summary>
        protected void UpdateDesignModeler(IFullContext context, DataContainerReference geomContainer)
        {
            var arguments = new ArgumentDictionary
            {
                {"Container", geomContainer},
                {"RemainingDownstreamContainers", null}
            };

            var res = context.InvokeAsync("DesignModeler.UpdateGeometry", arguments);
            res.Wait();
        }

        /// <summary>
        /// Returns true only when the container's first Geometry data reference has a
        /// GeomFileReference that is registered among the file manager's current files and whose
        /// Location exists on disk; any missing step returns false.
        /// </summary>
        protected bool IsGeometryFileThere(IFullContext context, DataContainerReference geomContainer)
        {
            // Get the geometry
            IEnumerable<DataReference> dataRefs = context.GetDataReferencesByType(geomContainer, "Geometry");
            if (dataRefs == null)
            {
                return false;
            }
            DataReference geomDataRef = dataRefs.TryFirst();
            if (geomDataRef == null)
            {
                return false;
            }

            ReadOnlyDictionary<string, object> dataProperties;
            using (context.ContainerReadLock(geomDataRef.Container))
            {
                dataProperties = context.Project.GetProperties(geomDataRef);
            }

            if (dataProperties == null)
            {
                return false;
            }

            if (dataProperties.ContainsKey("GeomFileReference"))
            {
                var geomFileReference = dataProperties["GeomFileReference"] as DataReference;

                bool fileRegistered;
                // Registration is checked under a read lock on the file manager's container,
                // separately from the lock on the geometry file's own container.
                using (context.ContainerReadLock(context.Project.FileManager.ContainerReference))
                {
                    fileRegistered = context.Project.FileManager.CurrentFiles.Contains(geomFileReference);
                }

                if (fileRegistered)
                {
                    if (geomFileReference != null)
                    {
                        using (context.ContainerReadLock(geomFileReference.Container))
                        {
                            var geomFilePath = (string)context.Project.GetProperty(geomFileReference, "Location");
                            if (File.Exists(geomFilePath))
                            {
                                return true;
                            }
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Returns true when sourceContainer is not one of targetContainer's model geometry
        /// sources, so the Where calls that use it keep only such sources; the setup geometry
        /// sources are not consulted.
        /// </summary>
        protected bool FilterOutUnNeededGeometry(IFullContext context, DataContainerReference sourceContainer, DataContainerReference targetContainer)
        {
            List<DataContainerReference> modelSources;
            List<DataContainerReference> setupSources;
            Utilities.GetModelAndSetupGeometrySources(context, targetContainer, out modelSources, out setupSources);
            return !modelSources.Contains(sourceContainer);
        }

        /// <summary>
        /// Works in two passes. The first pass retrieves data from changed geometry sources, using
        /// DesignModeler where needed. The second pass collects the transfer files of every source
        /// whose geometry file exists. The stored list is rebuilt and true is returned when the
        /// first pass got data or the count of transfers changed.
        /// </summary>
        protected bool RefreshGeometryData(IFullContext context, DataObject dataObject,
            SourceContainerDictionary modifiedUpstreamContainers,
            SourceContainerDictionary allUpstreamContainers, string cwd)
        {
            bool loadModel;
            using (context.ContainerReadLock(dataObject.Container.ContainerReference))
            {
                // When LoadModelGeometry is false, both passes drop sources that feed the model.
                loadModel = (bool)dataObject.GetProperty("LoadModelGeometry");
            }
            
            var terminalProperties = GetSystemPropertiesForContainerInvoker.InvokeAndWait(context, Container);
            // SingleOrDefault throws if more than one SystemType entry is returned; the first
            // value is compared with each source's system type.
            var terminalModelType = terminalProperties.SingleOrDefault(item => item.Key == "SystemType");
            string desiredDesignIndication = terminalModelType.Value.FirstOrDefault();
            bool dmRelatedChange = false;

            // always check if the setup container is path of the OAF to determine if a shared component has changed or is initializing
            var upstreamSources =
                modifiedUpstreamContainers.Where(container => container.Key == "Geometry")
                    .SelectMany(items => items.Value);

            if (!loadModel)
            {
                upstreamSources = upstreamSources.Where(item => FilterOutUnNeededGeometry(context, item, Container));
            }

            foreach (var source in upstreamSources)
            {
                Guid connectionKey;
                DataReference upstreamContainerEntity;
                bool shouldRunDesignModeler = false;

                // Dismiss if the container is one from an upstream, but not participating the GOF/OAF.
                // This has to be checked here because the modifiedUpstreamContainerrs data takes the Geometry cells into account
                UpstreamConnections.RetrieveConnection(context, "Geometry", source, out connectionKey,
                    out upstreamContainerEntity);

                // determine here if the upstream connected cell is part of the common OAF
                var sourceTerminalProperties = GetSystemPropertiesForContainerInvoker.InvokeAndWait(context, source);
                var sourceSystemType = sourceTerminalProperties.FirstOrDefault(item => item.Key == "SystemType");
                // DesignModeler is activated only for a source whose system type differs from this
                // container's and which does not feed the model.
                if (sourceSystemType.Value.FirstOrDefault() != desiredDesignIndication && FilterOutUnNeededGeometry(context, source, Container))
                {
                    shouldRunDesignModeler = ActivateDesignModeler(context, source, out string plugInName);
                    // NoGeometryFound comes from a failed activation and ends the whole geometry
                    // refresh with false.
                    if (plugInName.Contains("NoGeometryFound"))
                    {
                        // Mixed geometry types if one component is not in shared mode. Treat it as not possible to open in DM
                        return false;
                    }
                }

                // Execute the retrieve entity on DM
                var geometryDataOutput = new Output<DataReference>();
                var arguments = new ArgumentDictionary
                {
                    {"Entity", upstreamContainerEntity},
                    {"ConnectionKey", connectionKey},
                    {"Data", geometryDataOutput}
                };

                context.InvokeMethodAndWait(upstreamContainerEntity, "RetrieveData", arguments);

                // Get the output
                DataReference upstreamProxyData = geometryDataOutput.Get();
                if (upstreamProxyData != null)
                {
                    dmRelatedChange = true;
                }
                else
                {
                    // With no data on the first try, a source of the same system type as this
                    // container ends the method with false; any other source gets a forced
                    // DesignModeler update and one retry.
                    var sourceProperties =
                    GetSystemPropertiesForContainerInvoker.InvokeAndWait(
                        context, source);
                    var modelType =
                        sourceProperties.FirstOrDefault(data => data.Key == "SystemType");
                    if (modelType.Value.FirstOrDefault() == desiredDesignIndication)
                        return false;

                    UpdateDesignModeler(context, source);

                    // Execute the retrieve again to force an update
                    geometryDataOutput = new Output<DataReference>();
                    // The output is replaced so the retry's result is read rather than the earlier
                    // null.
                    arguments["Data"] = geometryDataOutput;
                    context.InvokeMethodAndWait(upstreamContainerEntity, "RetrieveData", arguments);

                    // Get the output
                    upstreamProxyData = geometryDataOutput.Get();
                    if (upstreamProxyData != null)
                    {
                        dmRelatedChange = true;
                    }
                }

                // Deactivation runs only if this method started DesignModeler for the source.
                if (shouldRunDesignModeler)
                {
                    DeactivateDesignModeler(context, source);
                }
            }

            // The second pass uses every geometry source, filtered the same way, and only sources
            // whose geometry file exists on disk.
            var allUpstreamSources =
                allUpstreamContainers.Where(container => container.Key == "Geometry")
                    .SelectMany(items => items.Value);

            // if not in standalone mode than processed as above
            if (! loadModel)
            {
                allUpstreamSources = allUpstreamSources.Where(item => FilterOutUnNeededGeometry(context, item, Container));
            }

            var dataRefs = new List<DataReference>();
            foreach (var source in allUpstreamSources.Where(source => IsGeometryFileThere(context, source)))
            {
                Guid connectionKey;
                DataReference upstreamContainerEntity;

                // Execute the retrieve entity on DM
                UpstreamConnections.RetrieveConnection(context, "Geometry", source, out connectionKey,
                    out upstreamContainerEntity);

                var geometryDataOutput = new Output<DataReference>();
                var arguments = new ArgumentDictionary
                {
                    {"Entity", upstreamContainerEntity},
                    {"ConnectionKey", connectionKey},
                    {"Data", geometryDataOutput}
                };

                context.InvokeMethodAndWait(upstreamContainerEntity, "RetrieveData", arguments);

                // Get the output
                var upstreamProxyData = geometryDataOutput.Get();
                // A source whose file exists but whose data cannot be retrieved stops the refresh
                // with a message asking the user to edit that geometry cell.
                if (upstreamProxyData == null)
                {
                    throw new UserReadableFailureException(Message.Format("Unable to retrieve the geometry from {0}.\nPlease edit the {0} geometry cell and try again.", source.Name)).SetIncludeCallStack(false);
                }

                DataReference proxyDataTransfer;
                using (context.ContainerReadLock(upstreamProxyData.Container))
                {
                    proxyDataTransfer = (DataReference)context.Project.GetProperty(upstreamProxyData, "TransferFile");
                }
                // Proxies without a TransferFile are skipped, so dataRefs can be shorter than the
                // number of sources.
                if (proxyDataTransfer != null)
                {
                    dataRefs.Add(proxyDataTransfer);
                }
            }

            List<DataReference> currentList;
            using (context.ContainerReadLock(dataObject.Container.ContainerReference))
            {
                currentList = dataObject.GetProperty("GeometryDataTransfers") as List<DataReference>;
            }
            // For example, two stored transfers and three collected now triggers a rebuild. With
            // no stored list and no data from the first pass, nothing is rebuilt.
            if (dmRelatedChange || (currentList != null && dataRefs.Count != currentList.Count))
            {
                // The previous copies are backed up before the list that refers to them is
                // replaced.
                Utilities.BackupFiles(context, currentList);
                Trace.WriteLine($"Refreshing list with geometry references. {dataRefs.Count} geometries are now connected to the ACP cell.", "ACP");

                // Need to refresh the list of geometry file references
                var geomTransferRefs = new List<DataReference>();
                // Only live references are copied; each file is copied into cwd and registered,
                // and the new list replaces GeometryDataTransfers as a whole.
                foreach (var uprefs in dataRefs.Where(uprefs => uprefs.IsAlive))
                {
                    string filePath;
                    using (context.ContainerReadLock(uprefs.Container))
                    {
                        filePath =
                            (string)context.Project.GetProperty(uprefs, "Location");
                    }

                    geomTransferRefs.Add(Utilities.CopyAndRegisterFile(context, Container, cwd,
                        filePath));
                }

                using (context.ContainerWriteLock(dataObject.Container.ContainerReference))
                {
                    dataObject.SetProperty("GeometryDataTransfers", geomTransferRefs);
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns two entries in a fixed order, ACPFileReference then ACPPreFileReference; either
        /// can be null, for example ACPFileReference after switching to shared mode.
        /// </summary>
        protected override List<DataReference> GetACPFileReferences(IQueryContext context, DataObject dataObject)
        {
            var accumulatedACPFiles = new List<DataReference>
            {
                context.GetProperty<DataReference>(dataObject.GetDataReference(), "ACPFileReference"),
                context.GetProperty<DataReference>(dataObject.GetDataReference(), "ACPPreFileReference")
            };
            return accumulatedACPFiles;
        }

        /// <summary>
        /// Writes the APDL form of the engineering data, converted to the model file's unit system,
        /// next to the engineering data file with the extension changed to apdl, so materials.xml
        /// becomes materials.apdl. Without ModelDataTransfer nothing is written, and without
        /// EngineeringDataTransfer only the unit system is read.
        /// </summary>
        internal static void RefreshMaterialAPDLData(IFullContext context, DataObject dataObject)
        {
            // take the file reference and check the unit type of the cdb
            var modelFileRef = (DataReference)dataObject.GetProperty("ModelDataTransfer");
            if (modelFileRef == null)
                return;

            var modelFilePath = context.GetProperty<string>(modelFileRef, "Location");
            var unitType = Utilities.GetUnitSystemFromFile(context, modelFilePath);

            // take the engineering data and format for APDL
            var edFileRef = dataObject.GetProperty("EngineeringDataTransfer") as DataReference;

            if (edFileRef != null)
            {
                var edFilePath = context.GetProperty<string>(edFileRef, "Location");
                var apdlFilePath = Path.ChangeExtension(edFilePath, "apdl");

                var apdlMaterialData = Utilities.GetAnsysMaterialsRepresentationFromFile(context, edFilePath, unitType);

                // FileMode.Create overwrites an existing APDL file, so the output always reflects
                // the latest engineering data.
                using (var writer = new FileStream(apdlFilePath, FileMode.Create))
                {
                    // The text is written as UTF-8; Encoding.UTF8.GetBytes adds no byte order
                    // mark.
                    var data = System.Text.Encoding.UTF8.GetBytes(apdlMaterialData);
                    writer.Write(data, 0, data.Length);
                }
            }
        }
    }
}
