namespace ACP.Commands
{
    using System.Collections.Generic;
    using System.Linq;
    using Ansys.Addins.Infrastructure.Events;
    using Ansys.Addins.Infrastructure.StaticHelpers;
    using Ansys.Addins.Infrastructure.Xml;
    using Ansys.Core.Commands;
    using Ansys.Core.Commands.Standard;
    using Ansys.Core.DataModel;
    using Ansys.Core.DataModel.DataObjects;
    using Ansys.Core.DataModel.ProjectSystem;
    using Ansys.Core.Events;
    using Ansys.Core.FileManagement.Queries;
    using Ansys.Core.Messaging;
    using Ansys.DesignModeler.Core.DataModel;
    using Ansys.ProjectSchematic;
    using Ansys.ProjectSchematic.Commands;
    using Ansys.ProjectSchematic.Queries;
    using Ansys.UI.Toolkit;
    using Ansys.UI.Views;
    using Ansys.Utilities;

    /// <summary>
    /// Handles Framework events.
    /// </summary>
    internal class FrameworkEventHandlers
    {
        // Dictionary to store old add-in directories path for each container
        private Dictionary<DataContainerReference, string> _oldAddinDirectories;

        /// <summary>
        /// Initializes a new instance of the <see cref="FrameworkEventHandlers" /> class.
        /// </summary>
        internal FrameworkEventHandlers()
        {
            FrameworkEvents frameworkEvents = FrameworkEvents.Instance;
            frameworkEvents.ProjectAboutToSave += this.frameworkEvents_ProjectAboutToSave;
            frameworkEvents.ProjectAboutToReplace += this.frameworkEvents_ProjectAboutToReplace;
            // Revert is handled the same way as replace: connections close and containers are
            // flagged for backup.
            frameworkEvents.ProjectAboutToRevert += this.frameworkEvents_ProjectAboutToReplace;
            frameworkEvents.ProjectSaved += this.frameworkEvents_ProjectSaved;
            frameworkEvents.AboutToUpdateProject += this.frameworkEvents_AboutToUpdateProject;
            frameworkEvents.ContainerOutputsGenerated += this.frameworkEvents_ContainerOutputsGenerated;
            frameworkEvents.ContainerUpdated += this.frameworkEvents_ContainerUpdated;
            frameworkEvents.ContainerReverted += this.frameworkEvents_ContainerReverted;
            frameworkEvents.ContainerModified += this.frameworkEvents_ContainerModified;
            frameworkEvents.ContainerDeleted += this.frameworkEvents_ContainerDeleted;
            frameworkEvents.SystemAboutToDelete += this.frameworkEvents_SystemAboutToDelete;
            frameworkEvents.SessionExiting += this.frameworkEvents_SessionExiting;
            frameworkEvents.ProjectRecovered += this.frameworkEvents_ProjectRecovered;
            frameworkEvents.EntityModified += this.frameworkEvents_EntityModified;
            frameworkEvents.SystemFullyCreated += this.frameworkEvents_SystemFullyCreated;
            // Design point changes are handled statically; every setup and results container is
            // closed and remapped, not only those that have a connection.
            frameworkEvents.DesignPointChanged += frameworkEvents_DesignPointChanged;
        }

        private static void frameworkEvents_DesignPointChanged(object sender, FrameworkEventArgs e)
        {
            foreach (var setupContainer in e.Context.Project.GetContainersByType("ACP.Addin:SetupContainer"))
            {
                // The connection is closed before file references are remapped so the running
                // process does not keep the old design point files.
                IPC.Close(setupContainer, false);

                var setupRef = ProjectSchematicHelper.GetDataReferencesByType(e.Context, setupContainer, "SetupDataObject").TryFirst();

                // A null remap list means every live FileReference on the setup object moves into
                // the current design point work directory.
                UpdateFileReferences(e.Context, setupRef, null, e.Context.Project.FileManager.DesignPointWorkDirectoryName);
            }

            foreach (var resultsContainer in e.Context.Project.GetContainersByType("ACP.Addin:ResultsContainer"))
            {
                IPC.Close(resultsContainer, false);
                var resultsRef = ProjectSchematicHelper.GetDataReferencesByType(e.Context, resultsContainer, "ResultsDataObject").TryFirst();
                UpdateFileReferences(e.Context, resultsRef, null, e.Context.Project.FileManager.DesignPointWorkDirectoryName);
            }
        }

        /// <summary>
        /// Remaps live FileReference properties, single or in a List, to the copy in the target
        /// design point directory. Only changed properties are written back. A list is replaced
        /// whole, keeping entries that are null, not FileReference, not alive or not selected in
        /// their original positions. If nothing matches, an empty dictionary is still passed to
        /// SetEntityPropertiesCommand.
        /// </summary>
        private static void UpdateFileReferences(IFullContext context, DataReference setupRef, System.Collections.ObjectModel.ReadOnlyCollection<DataReference> filesToRemap, string targetDesignPointDirectoryName)
        {
            // see if there are file references that need to be remapped.
            var values = GetEntityPropertiesQuery.InvokeAndWait(context, setupRef);
            var updated = new Dictionary<string, object>();
            foreach (var propertyName in values.Keys)
            {
                var val = values[propertyName];

                // Check to see if the property contains a DataReference
                if (val != null)
                {
                    if (val is DataReference)
                    {
                        var dr = (val as DataReference);
                        // Dead references and references outside filesToRemap are left untouched,
                        // so their property is not added to the update set.
                        if (dr.Type == "FileReference" && dr.IsAlive && (filesToRemap == null || filesToRemap.Contains(dr)))
                        {
                            var newDr = GetDesignPointFileQuery.InvokeAndWait(context, dr, targetDesignPointDirectoryName);
                            updated.Add(propertyName, newDr);
                        }
                    }
                    else if (val is List<DataReference>)
                    {
                        var anyChanged = false;
                        var newFiles = new List<DataReference>();
                        var reflist = val as List<DataReference>;
                        foreach (var refItem in reflist)
                        {
                            if (refItem != null && refItem.Type == "FileReference" && refItem.IsAlive)
                            {
                                if (filesToRemap == null || filesToRemap.Contains(refItem))
                                {
                                    var newDr = GetDesignPointFileQuery.InvokeAndWait(context, refItem, targetDesignPointDirectoryName);
                                    newFiles.Add(newDr);
                                    anyChanged = true;
                                }
                                else
                                {
                                    newFiles.Add(refItem);
                                }
                            }
                            else
                            {
                                // Null and non-file entries stay in place so the list keeps its
                                // length and order.
                                newFiles.Add(refItem);
                            }
                        }

                        // The list is written back only if at least one entry was remapped, which
                        // avoids a needless property change.
                        if (anyChanged)
                        {
                            updated.Add(propertyName, newFiles);
                        }
                    }
                }
            }

            // update properties
            SetEntityPropertiesCommand.InvokeAndWait(context, setupRef, updated);
        }

        /// <summary>
        /// Handle the System Fully Created event.  Issue a warning if the setup/results cell is not upstream of the model
        /// or if the model has LoadGeometry Property set
        /// </summary>
        /// <param name="sender">Method caller information.</param>
        /// <param name="e">Framework Event Arguments.</param>
        private void frameworkEvents_SystemFullyCreated(object sender, FrameworkEventArgs e)
        {
            ////  Get the event info
            var eventInfo = e.EventInformation as SystemFullyCreatedEvent;
            if (eventInfo == null)
            {
                return;
            }

            //// Get context
            var context = eventInfo.GetData("CommandContext") as IFullContext;
            if (context == null)
            {
                return;
            }

            //// Get the system
            var systemRef = eventInfo.GetData("System") as DataReference;
            if (systemRef == null)
            {
                return;
            }

            //// Early outs
            if (!systemRef.BaseName.Contains("ACP"))
            {
                return;
            }

            // if there's a valid geometry component, retrieve the geometry import analysis type data
            var geoContainerRef = ACP.DataModel.Utilities.GetDataContainerReferenceByContainerType("Ansys.DesignModeler.Core.Addin:Geometry", context, systemRef);
            if (geoContainerRef != null)
            {
                // May throw UserReadableFailureException when the geometry is 2D, which skips the
                // steps after it.
                IssueWarningFor2DGeometryIfNeeded(context, geoContainerRef, false);
            }

            // Runs before the connection checks, which read SystemName from the system properties.
            AddSystemNameToSystemPropertiesDictionary(systemRef);

            RemoveTransferConnectionToResultsIfRequired(context, systemRef);
            RemoveTransferConnectionToSetupIfRequired(context, systemRef);
        }

        /// <summary>
        /// Check and delete modelgeom transfer connection if LoadModelGeometry property is false
        /// </summary>
        /// <param name="context">The full context.</param>
        /// <param name="systemRef">The system reference.</param>
        private static void RemoveTransferConnectionToSetupIfRequired(IFullContext context, DataReference systemRef)
        {
            // Applies only to ACP-Pre systems. Any failure while looking up components or
            // properties is swallowed, so system creation is never interrupted.
            if (systemRef == null || !systemRef.IsAlive || !systemRef.BaseName.Contains("ACP-Pre"))
            {
                return;
            }

            try
            {
                var setupComponent = GetComponentQuery.InvokeAndWait(context, systemRef, "Setup");
                if (setupComponent == null || !setupComponent.IsAlive)
                {
                    return;
                }

                var setupContainer = GetContainerForComponentQuery.InvokeAndWait(context, setupComponent);
                if (setupContainer == null || !setupContainer.IsAlive)
                {
                    return;
                }

                // First() throws if the setup container has no SetupDataObject; the surrounding
                // catch absorbs this.
                var setupData = ProjectSchematicHelper.GetDataReferencesByType(context, setupContainer, "SetupDataObject").First();
                // When model geometry is not loaded, the automatic Geometry-to-Setup transfer
                // created with the system is removed.
                var loadModelGeometry = setupData.GetProperty<bool>(context, "LoadModelGeometry");
                if (!loadModelGeometry)
                {
                    var modelComponent = GetComponentQuery.InvokeAndWait(context, systemRef, "Geometry");
                    if (modelComponent == null || !modelComponent.IsAlive)
                    {
                        return;
                    }

                    DeleteTransferConnectionCommand.InvokeAndWait(context, modelComponent, setupComponent);
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Delete connections upstream of all cells on the System if cell is not of correct template type.
        /// </summary>
        /// <param name="context">The full context.</param>
        /// <param name="systemRef">The system reference.</param>
        private static void RemoveTransferConnectionToResultsIfRequired(IFullContext context, DataReference systemRef)
        {
            // Applies only to ACP-Post systems whose Results cell uses an ACPResultsCellTemplate
            // template. If the lookup fails, both references become null and the method returns.
            if (systemRef == null || !systemRef.IsAlive || !systemRef.BaseName.Contains("ACP-Post"))
            {
                return;
            }

            DataReference resultsComponent;
            DataReference resultsTemplate;
            try
            {
                resultsComponent = GetComponentQuery.InvokeAndWait(context, systemRef, "Results");
                resultsTemplate = resultsComponent.GetProperty<DataReference>(context, "Template");
            }
            catch (System.Exception)
            {
                resultsComponent = null;
                resultsTemplate = null;
            }

            // Early outs
            if (resultsComponent == null || resultsTemplate == null || !resultsTemplate.Name.StartsWith("ACPResultsCellTemplate"))
            {
                return;
            }

            var resultsContainer = GetContainerForComponentQuery.InvokeAndWait(context, resultsComponent);
            var masterResultsComponent = GetMasterComponentForContainerQuery.InvokeAndWait(context, resultsContainer);
            // Only the master component of the results container is processed, so shared or
            // duplicated cells are skipped.
            if (masterResultsComponent != resultsComponent)
            {
                return;
            }

            var canUseTransferQueryName = resultsTemplate.GetProperty<string>(context, "CanUseTransferDataQueryName");
            // Without a CanUseTransferDataQueryName on the template there is no way to validate
            // connections, so nothing is deleted.
            if (canUseTransferQueryName == null)
            {
                return;
            }

            var targetDataTypes = new List<string>();
            var systemProps = GetSystemPropertiesForContainerQuery.InvokeAndWait(context, resultsContainer);
            if (systemProps.ContainsKey("SystemName") && systemProps["SystemName"].Count > 0)
            {
                var systemName = systemProps["SystemName"][0];
                var systemObject = Addin.TemplateHandler.GetSystem(systemName);
                if (systemObject != null && systemObject.AdditionalInputs != null)
                {
                    // Collects the transfer types declared as additional inputs for results-cell
                    // templates of this system. Only incoming connections of these types are
                    // checked.
                    targetDataTypes.AddRange(systemObject.AdditionalInputs
                      .Where(pair => pair.Key.StartsWith("ACPResultsCellTemplate"))
                      .SelectMany(pair => pair.Value, (pair, componentInput) => componentInput.TransferType));
                }
            }

            // Uses the current query context rather than the event's context for the source
            // lookup.
            var inputContainers = GetSourcesForContainerQuery.InvokeAndWait(CurrentContext.AsQueryContext, resultsContainer);
            foreach (var containerPair in inputContainers)
            {
                if (targetDataTypes.Contains(containerPair.Key))
                {
                    var dataTypes = new List<string>() { containerPair.Key };
                    foreach (var sourceContainer in containerPair.Value)
                    {
                        DataReference referenceComponent;
                        DataReference referenceTemplate;
                        SystemPropertyDictionary referenceSys;
                        try
                        {
                            referenceComponent = GetMasterComponentForContainerQuery.InvokeAndWait(context, sourceContainer);
                            referenceTemplate = referenceComponent.GetProperty<DataReference>(context, "Template");
                            referenceSys = GetSystemPropertiesForContainerQuery.InvokeAndWait(context, sourceContainer);
                        }
                        catch (System.Exception)
                        {
                            referenceComponent = null;
                            referenceTemplate = null;
                            referenceSys = null;
                        }

                        // If the source lookup failed, null template and properties are passed on;
                        // an exception thrown by the query is swallowed below.
                        var transferArgDict = new ArgumentDictionary()
                        {
                            { "SourceComponentTemplate", referenceTemplate },
                            { "TargetComponentTemplate", resultsTemplate },
                            { "SourceSystemProperties", referenceSys },
                            { "TargetSystemProperties", systemProps },
                            { "TransferDataTypes", dataTypes },
                        };

                        var realTypes = new Output<List<string>>();
                        transferArgDict.Add("CanUseDataTypes", realTypes);
                        try
                        {
                            context.InvokeWithValidArgs(canUseTransferQueryName, transferArgDict);
                            // An empty CanUseDataTypes result means the source cannot supply this
                            // transfer type, so the connection is removed and the user is told
                            // why.
                            if (realTypes.Get().Count == 0)
                            {
                                // transfer connection is invalid, delete it
                                DeleteTransferConnectionCommand.InvokeAndWait(context, referenceComponent, resultsComponent);

                                // output message to user
                                var systemBelongingToContainer = Ansys.ProjectSchematic.Queries.GetSystemForComponentQuery.InvokeAndWait(context, referenceComponent);
                                var psview = ACP.DataModel.Utilities.PSView;
                                var referenceCoordinateName = ACP.DataModel.Utilities.BuildNameWithCoordinate(psview, resultsComponent, false);
                                var sourceCoordinateName = ACP.DataModel.Utilities.BuildNameWithCoordinate(psview, referenceComponent, false);
                                var systemCoordinateName = ACP.DataModel.Utilities.BuildNameWithCoordinate(psview, systemRef, true);
                                var systemCoordinateNameOfSource = ACP.DataModel.Utilities.BuildNameWithCoordinate(psview, systemBelongingToContainer, true);

                                // Arguments are the results cell, the source cell, this system and
                                // the source system, matching {0} to {3}.
                                string msg = Ansys.Core.Locale.Message.Format(
                                    "The connection between {0} and {1} is invalid because systems {2} and {3} do not share a common model. The connection has been deleted.",
                                    referenceCoordinateName,
                                    sourceCoordinateName,
                                    systemCoordinateName,
                                    systemCoordinateNameOfSource);

                                ErrorHelper.PublishInfoMessage(msg);
                            }
                        }
                        catch (System.Exception)
                        {
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Handle the EntityModifiedEvent.
        /// </summary>
        /// <param name="sender">Method caller information.</param>
        /// <param name="e">Framework Event Arguments.</param>
        private void frameworkEvents_EntityModified(object sender, FrameworkEventArgs e)
        {
            var entityEvent = e.EventInformation as StandardDataEvent;
            if (entityEvent == null)
            {
                return;
            }

            IFullContext context = entityEvent.GetData("CommandContext") as IFullContext;
            if (context == null)
            {
                return;
            }

            var setupContainerReference = entityEvent.GetData("Container") as DataContainerReference;
            if (setupContainerReference == null)
            {
                return;
            }

            // Both a list and a read only collection are taken.
            var properties = entityEvent.GetData("Properties") as IList<string>;  // This can be a list or generic read only collection resulting from the event data becomming serialized and deserialized.
            if (properties == null)
            {
                return;
            }

            // An empty property list carries nothing to act on.
            if (properties.Count == 0)
            {
                return;
            }

            if (properties.Contains("GeometryImportAnalysisType"))
            {
                IssueWarningFor2DGeometryIfNeeded(context, setupContainerReference, false);
            }

            if (properties.Contains("LoadModelGeometry"))
            {
                var setup = entityEvent.GetData("Entity") as DataReference;
                // A return inside one property check also skips all later checks in this handler,
                // for example Sources and AllowRenumbering.
                if (setup == null || !setup.IsAlive || setup.Type != "SetupDataObject")
                {
                    return;
                }

                UpdateGeometrySourceIfNeeded(context, setup);
            }

            if (properties.Contains("Sources"))
            {
                var component = entityEvent.GetData("Entity") as DataReference;
                // Only a Model component whose Sources changed is checked for the Load Model
                // Geometry link.
                if (component == null || !component.IsAlive || component.Type != "Component" || component.BaseName != "Model")
                {
                    return;
                }

                IssueWarningLoadModelGeometryIfNeeded(context, component);
            }

            if (properties.Contains("AllowRenumbering"))
            {
                var setup = entityEvent.GetData("Entity") as DataReference;
                if (setup == null || !setup.IsAlive || setup.Type != "SetupDataObject")
                {
                    return;
                }

                SetOutputsGeneratedIfRequired(context, setup);
            }
        }

        /// <summary>
        /// Optionally sets ACP outputs to generated when AllowRenumbering property is changed.
        /// </summary>
        /// <param name="context">the command context</param>
        /// <param name="entity">the setup data object reference</param>
        private static void SetOutputsGeneratedIfRequired(IFullContext context, DataReference entity)
        {
            // Acts only while the cell is Updated: the new AllowRenumbering value is copied to
            // every SolidSectionData, then the container signals updated and outputs generated so
            // it is not marked out of date.
            if (ACP.DataModel.Utilities.GetCellState(context, entity.Container) == State.Updated)
            {
                var allowRenumbering = entity.GetProperty<bool>(context, "AllowRenumbering");
                // The write lock covers both the property copies and the signals, so the two state
                // changes happen together.
                using (context.ContainerWriteLock(entity.Container))
                {
                    var solidSectionObjectRefs = context.Project.GetDataReferencesByType(entity.Container, "SolidSectionData");
                    foreach (var solidSectionObjectRef in solidSectionObjectRefs)
                    {
                        solidSectionObjectRef.SetProperty(context, "AllowRenumbering", allowRenumbering);
                    }

                    var setupContainer = context.Project.GetContainerObject(entity.Container, Addin.ContainerKey) as DataObjectContainer;
                    if (setupContainer != null)
                    {
                        setupContainer.SignalUpdated();
                        setupContainer.SignalOutputsGenerated();
                    }
                }
            }
        }

        /// <summary>
        /// Send an info message to the user if the transfer data connection from the DM cell to _Setup is missing.
        /// Script:
        ///    sendinfomessage "The connection between the A2 Geometry cell and ACP Setup cell does not exist. The Load Model Geometry property has been reset.  Set the property again to automatically establish the transfer connection between A2 Geometry and ACP Setup."
        /// </summary>
        /// <param name="context">The context.</param>
        /// <param name="component">The model component on the schematic that is being updated.</param>
        private static void IssueWarningLoadModelGeometryIfNeeded(IFullContext context, DataReference component)
        {
            try
            {
                var systemOfDependentComponent = GetSystemForComponentQuery.InvokeAndWait(context, component);
                if (systemOfDependentComponent == null || !systemOfDependentComponent.IsAlive)
                {
                    return;
                }

                if (!systemOfDependentComponent.BaseName.Contains("ACP-Pre"))
                {
                    return;
                }

                var setupComponent = GetComponentQuery.InvokeAndWait(context, systemOfDependentComponent, "Setup");
                if (setupComponent == null || !setupComponent.IsAlive)
                {
                    return;
                }

                var setupContainer = GetContainerForComponentQuery.InvokeAndWait(context, setupComponent);
                if (setupContainer == null || !setupContainer.IsAlive)
                {
                    return;
                }

                var setupData = ProjectSchematicHelper.GetDataReferencesByType(context, setupContainer, "SetupDataObject").First();
                var isLoadingModelGeometry = setupData.GetProperty<bool>(context, "LoadModelGeometry");
                // There is nothing to check unless Load Model Geometry is on.
                if (!isLoadingModelGeometry)
                {
                    return;
                }

                List<DataContainerReference> validConnectingContainers;
                List<DataContainerReference> invalidConnectingContainers;
                // When the geometry transfer is not of the expected kind, the property is reset
                // and the user is told to set it again.
                var validTransferConnection = ACP.DataModel.Utilities.GetModelAndSetupGeometrySources(context, setupContainer, out validConnectingContainers, out invalidConnectingContainers);
                if (validTransferConnection == false)
                {
                    // dms the geometry cell that is upstream of the setup cell
                    var incorrectGeomContainer = validConnectingContainers.First();
                    if (incorrectGeomContainer == null || !incorrectGeomContainer.IsAlive)
                    {
                        return;
                    }

                    var geomComponent = GetMasterComponentForContainerQuery.InvokeAndWait(context, incorrectGeomContainer);
                    if (geomComponent == null || !geomComponent.IsAlive)
                    {
                        return;
                    }

                    var psview = ACP.DataModel.Utilities.PSView;
                    var geoNameWithCoordinate = ACP.DataModel.Utilities.BuildNameWithCoordinate(psview, geomComponent, false);
                    var acpSetupNameWithCoordinate = ACP.DataModel.Utilities.BuildNameWithCoordinate(psview, setupComponent, false);

                    setupData.SetProperty(context, "LoadModelGeometry", false);
                    string msg = Ansys.Core.Locale.Message.Format(
                        "The connection between the {0} and ACP {1} cell does not exist. The Load Model Geometry property has been reset. Set the property again to automatically establish the transfer connection between {0} and {1}",
                        geoNameWithCoordinate,
                        acpSetupNameWithCoordinate);

                    ErrorHelper.PublishInfoMessage(msg);
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// Update the _Setup cell to have the DM Geometry source if and only if:
        ///  (1) the geometry cell is upstream of the _Setup.geometry cell, and the LoadModelGeometry property is set to true
        ///  (2) the geometry cell is upstream of the _Setup.solidsectiondataobject cell, and the LoadModelGeometry property is set to false
        /// Remove the geometry source from the _Setup cell otherwise.
        /// </summary>
        /// <param name="context">The full context.</param>
        /// <param name="setup">The _setup cell.</param>
        private static void UpdateGeometrySourceIfNeeded(IFullContext context, DataReference setup)
        {
            try
            {
                var setupContainer = setup.Container;
                if (setupContainer == null || !setupContainer.IsAlive || setupContainer.Type != "ACP.Addin:SetupContainer")
                {
                    return;
                }

                List<DataContainerReference> validConnectingContainers;
                List<DataContainerReference> invalidConnectingContainers;
                var isCorrectTypeOfTransfer = ACP.DataModel.Utilities.GetModelAndSetupGeometrySources(context, setupContainer, out validConnectingContainers, out invalidConnectingContainers);
                var loadModelGeometry = setup.GetProperty<bool>(context, "LoadModelGeometry");

                // Acts only on a mismatch: loading is on without the model geometry transfer, or
                // off while the transfer still exists.
                if (loadModelGeometry && !isCorrectTypeOfTransfer || !loadModelGeometry && isCorrectTypeOfTransfer)
                {
                    var geomContainer = validConnectingContainers.First();
                    if (geomContainer == null || !geomContainer.IsAlive)
                    {
                        return;
                    }

                    var geomComponent = GetMasterComponentForContainerQuery.InvokeAndWait(context, geomContainer);
                    if (geomComponent == null || !geomComponent.IsAlive)
                    {
                        return;
                    }

                    // This overload takes no context, unlike the other master component lookups
                    // here.
                    var setupComponent = GetMasterComponentForContainerQuery.InvokeAndWait(setup.Container);
                    if (setupComponent == null || !setupComponent.IsAlive)
                    {
                        return;
                    }

                    if (loadModelGeometry)
                    {
                        // add the mesh source
                        try
                        {
                            AddSourceToComponentCommand.InvokeAndWait(context, geomComponent, setupComponent);
                        }
                        catch (System.Exception)
                        {
                            // If the source cannot be added, the property is reverted so it does
                            // not claim a transfer that does not exist.
                            setup.SetProperty(context, "LoadModelGeometry", false);
                            var psview = ACP.DataModel.Utilities.PSView;
                            string msg = Ansys.Core.Locale.Message.Format(
                              "Cannot create transfer connection between {0} and {1}. The model geometry cannot be imported into ACP. The property has been reset.",
                              ACP.DataModel.Utilities.BuildNameWithCoordinate(psview, geomComponent, false),
                              ACP.DataModel.Utilities.BuildNameWithCoordinate(psview, setupComponent, false));
                            ErrorHelper.PublishErrorMessage(msg);
                        }
                    }
                    else
                    {
                        // remove the mesh source
                        DeleteTransferConnectionCommand.InvokeAndWait(context, geomComponent, setupComponent);
                    }
                }
            }
            catch (System.Exception)
            {
            }
        }

        /// <summary>
        /// This method is used to issue the warning for 2D geometry
        /// </summary>
        /// <param name="context">The full context</param>
        /// <param name="dataContainerReference">The ACP container whose geometry import analysis type needs to be checked</param>
        /// <param name="resetTo3D">A flag to indicate if we want to revert back to 3D</param>
        /// <exception cref="UserReadableFailureException">UserReadableFailureException is thrown if GeometryImportAnalysisTypes contain a 2D geometry</exception>   
        private static void IssueWarningFor2DGeometryIfNeeded(IFullContext context, DataContainerReference dataContainerReference, bool resetTo3D)
        {
            // Target cell that is flagged 2D or re-enabled; it stays null when no ACP cell is
            // linked, so no flag is changed.
            DataContainerReference containerToDisableOrReenable = null;

            // start with first datacontainer from the current system
            var systemRef = ACP.DataModel.Utilities.GetSystemForContainer(context, dataContainerReference);

            if (systemRef == null)
            {
                return;
            }

            // Tweak for DMAD: DMAD table can have a "BoundingBox" geometry type -- we only want to do this check for DM geometry types.
            // ACP systems should have a name "ACP-Pre" or "ACP-Post" because this is the same name as in the template xml name
            // all other templates should have a proper display name set
            List<enumAnalysisType> geometryImportAnalysisTypes = new List<enumAnalysisType>();
            // For a non-ACP system, the ACP cells fed by this container are found by matching this
            // container's TransferData ConnectionKeys against each ACP cell's upstream connection
            // GUIDs.
            if (!systemRef.BaseName.Contains("ACP"))
            {
                var containerList = new List<DataContainerReference>();
                containerList.AddRange(context.Project.GetContainersByType("ACP.Addin:SetupContainer"));
                containerList.AddRange(context.Project.GetContainersByType("ACP.Addin:ResultsContainer"));

                if (containerList.IsEmpty())
                {
                    return;
                }

                // Builds one upstream connection snapshot per ACP setup and results container in
                // the project.
                var acpUpstreamConnectionsObjects = containerList.ToDictionary(containerReference => containerReference, containerReference => DataSourcesChangedCommand.GetUpstreamConnections(context, containerReference));

                // For each ACP cell on the current project, retrieve the acp upstream connections data to see lookup the geometry import analysis type for all the connecting DM cells (assuming there is at most on setup and one results cell)
                System.Collections.ObjectModel.ReadOnlyCollection<DataReference> transferRefs;
                using (context.ContainerReadLock(dataContainerReference))
                {
                    transferRefs = context.Project.GetDataReferencesByType(dataContainerReference, "TransferData");
                }

                if (transferRefs != null)
                {
                    foreach (var transferRef in transferRefs)
                    {
                        Ansys.Utilities.Collections.ReadOnlyDictionary<string, object> properties;
                        using (context.ContainerReadLock(transferRef.Container))
                        {
                            properties = context.Project.GetProperties(transferRef);
                        }

                        if (properties != null && properties.ContainsKey("ConnectionKeys"))
                        {
                            var guidList = properties["ConnectionKeys"] as List<System.Guid>;
                            if (guidList != null)
                            {
                                // One entry is produced for each key and ACP cell that match. The
                                // last match decides containerToDisableOrReenable, and the same
                                // geometry type may be added more than once, which does not change
                                // the Contains test.
                                foreach (var kvp in guidList.SelectMany(connectionKey => acpUpstreamConnectionsObjects, (connectionKey, acpUpstreamConnectionsObject) => new { connectionKey, acpUpstreamConnectionsObject }).Where(e => e.acpUpstreamConnectionsObject.Value.HasConnectionByGUID(e.connectionKey)).Select(e => e.acpUpstreamConnectionsObject))
                                {
                                    containerToDisableOrReenable = kvp.Key;

                                    // get the geometry import analysis ype
                                    var geomRefList = ProjectSchematicHelper.GetDataReferencesByType(context, dataContainerReference, "Geometry");

                                    if (geomRefList == null)
                                    {
                                        return;
                                    }

                                    var geomRef = geomRefList.TryFirst();

                                    if (geomRef == null)
                                    {
                                        return;
                                    }

                                    using (context.ContainerReadLock(geomRef.Container))
                                    {
                                        geometryImportAnalysisTypes.Add((enumAnalysisType)context.Project.GetProperty(geomRef, "GeometryImportAnalysisType"));
                                    }
                                }
                            }
                        }
                    }
                }
            }
            else
            {
                var containerRefList = ACP.DataModel.Utilities.GetAllContainersInSystem(context, systemRef);
                // Inside an ACP system, the first setup or results container is taken as the cell
                // to flag.
                foreach (var containerReference in containerRefList.Where(systemContainerReference => context.Project.GetContainerType(systemContainerReference) == "ACP.Addin:SetupContainer" || context.Project.GetContainerType(systemContainerReference) == "ACP.Addin:ResultsContainer"))
                {
                    // If enabling only, we know definitely that this is the ACP setup cell/results cell only cell. No workaround needed
                    containerToDisableOrReenable = containerReference;
                    break;
                }

                // get the geometry import analysis ype
                var geomRefList = ProjectSchematicHelper.GetDataReferencesByType(context, dataContainerReference, "Geometry");

                if (geomRefList == null)
                {
                    return;
                }

                var geomRef = geomRefList.TryFirst();

                if (geomRef == null)
                {
                    return;
                }

                using (context.ContainerReadLock(geomRef.Container))
                {
                    geometryImportAnalysisTypes.Add((enumAnalysisType)context.Project.GetProperty(geomRef, "GeometryImportAnalysisType"));
                }
            }

            // Any 2D planar geometry sets GeometryIs2D on the target cell and then throws, so the
            // exception is the way the user is warned. Callers in these handlers pass resetTo3D
            // false, so the text says the cell stays disabled.
            if (geometryImportAnalysisTypes.Contains(enumAnalysisType.e2DPlanar))
            {
                // if container to disable is of type setup mark 2D will need to be set to yes.
                // if this isn't done, then when a setup is updated right away error will be generated
                // set file geometry to 2d if setup container type
                if (containerToDisableOrReenable != null)
                {
                    if (context.Project.GetContainerType(containerToDisableOrReenable) == "ACP.Addin:SetupContainer")
                    {
                        var setupObject = ACP.DataModel.Utilities.GetSetupDataObjectFromContainerRef(context, containerToDisableOrReenable);
                        if (setupObject != null)
                        {
                            setupObject.GeometryIs2D = true;
                        }
                    }

                    if (context.Project.GetContainerType(containerToDisableOrReenable) == "ACP.Addin:ResultsContainer")
                    {
                        var resultsObject = ACP.DataModel.Utilities.GetResultsDataObjectFromContainerRef(context, containerToDisableOrReenable);
                        if (resultsObject != null)
                        {
                            resultsObject.GeometryIs2D = true;
                        }
                    }
                }

                string msgString = Ansys.Core.Locale.Message.Format(
"A Geometry component has the property \"Analysis Type\" set to 2D.\nThis is not compatible with ACP.\n");

                if (resetTo3D)
                {
                    msgString += Ansys.Core.Locale.Message.Format(
"\n\nThe Geometry Import Analysis Type will be reset back to 3D.");
                }
                else if (containerToDisableOrReenable != null)
                {
                    msgString += Ansys.Core.Locale.Message.Format("The {0} cell will be disabled until all Geometry components have the property \"Analysis Type\" set to 3D.", containerToDisableOrReenable.Name);
                }

                throw new UserReadableFailureException(msgString).SetIncludeCallStack(false).SetMessageType(MessageType.Error);
            }
            else
            {
                // With no 2D type in this container, the cell is re-enabled only if no geometry
                // upstream of it is 2D planar.
                if (containerToDisableOrReenable != null)
                {
                    var enableContainer = true;
                    var acpUpstreamConnectionsObject = DataSourcesChangedCommand.GetUpstreamConnections(context, containerToDisableOrReenable);
                    if (acpUpstreamConnectionsObject != null)
                    {
                        var upstreamConnectionsDictionary = acpUpstreamConnectionsObject.GetUpstreamConnectionData();

                        // For each ACP cell on the current project, retrieve the acp upstream connections data to see lookup the geometry import analysis type for all the connecting DM cells (assuming there is at most on setup and one results cell)
                        if (upstreamConnectionsDictionary != null)
                        {
                            foreach (var geomRef in upstreamConnectionsDictionary.SelectMany(keyValuePair => keyValuePair.Value, (keyValuePair, valuePair) => ProjectSchematicHelper.GetDataReferencesByType(context, valuePair.Key, "Geometry")).Where(geomRefList => geomRefList != null).SelectMany(geomRefList => geomRefList))
                            {
                                // get the geometry import analysis ype
                                // If any one of the geometry objects has a 2D Planar profile, file will not be enabled
                                using (context.ContainerReadLock(geomRef.Container))
                                {
                                    enumAnalysisType geomImportAnalysisProperty =
                                      (enumAnalysisType)context.Project.GetProperty(
                                        geomRef,
                                        "GeometryImportAnalysisType");

                                    if (geomImportAnalysisProperty == enumAnalysisType.e2DPlanar)
                                    {
                                        // A single 2D planar geometry anywhere upstream keeps the
                                        // cell disabled.
                                        enableContainer = false;
                                    }
                                }                            
                            }
                        }
                    }

                    if (enableContainer)
                    {
                        if (context.Project.GetContainerType(containerToDisableOrReenable) == "ACP.Addin:SetupContainer")
                        {
                            var setupObject = ACP.DataModel.Utilities.GetSetupDataObjectFromContainerRef(context, containerToDisableOrReenable);
                            if (setupObject != null)
                            {
                                setupObject.GeometryIs2D = false;
                            }
                        }

                        if (context.Project.GetContainerType(containerToDisableOrReenable) == "ACP.Addin:ResultsContainer")
                        {
                            var resultsObject = ACP.DataModel.Utilities.GetResultsDataObjectFromContainerRef(context, containerToDisableOrReenable);
                            if (resultsObject != null)
                            {
                                resultsObject.GeometryIs2D = false;
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        ///  Ensure to backup when the project is recovered if the acp file state indeeds needs to be updated on tbe design points
        /// </summary>
        /// <param name="sender">Method caller information.</param>
        /// <param name="e">Framework Event Arguments.</param>
        private void frameworkEvents_ProjectRecovered(object sender, FrameworkEventArgs e)
        {
            ////  Get the event info
            StandardEvent eventInfo = e.EventInformation as StandardEvent;
            if (eventInfo == null)
            {
                return;
            }

            //// Get context
            IFullContext context = eventInfo.GetData("CommandContext") as IFullContext;
            if (context == null)
            {
                return;
            }

            // Only connections whose container still exists are flagged, since SetShouldBackup
            // needs a live container.
            foreach (var containerKVP in IPC.Connections.Where(kvp => kvp.Key.IsAlive))
            {
                SetShouldBackup(context.RootContext, containerKVP.Key, true);
            }
        }

        /// <summary>
        /// Handle the ProjectAboutToReplace event.  Close all rpc connections and force them to re-back up their
        /// file when next performing solve.
        /// </summary>
        /// <param name="sender">Method caller information.</param>
        /// <param name="e">Framework Event Arguments.</param>
        private void frameworkEvents_ProjectAboutToReplace(object sender, FrameworkEventArgs e)
        {
            ////  Get the event info
            StandardEvent eventInfo = e.EventInformation as StandardEvent;
            if (eventInfo == null)
            {
                return;
            }

            //// Get context
            IFullContext context = eventInfo.GetData("CommandContext") as IFullContext;
            if (context == null)
            {
                return;
            }

            // Copied to an array because closing connections inside the loop changes
            // IPC.Connections.
            DataContainerReference[] containersInAcpCurrent = IPC.Connections.Keys.ToArray();
            foreach (DataContainerReference container in containersInAcpCurrent)
            {
                // Connections are closed before the project is replaced or reverted; afterwards
                // the ShouldBackup flag is set only on containers that still exist.
                IPC.Close(container, false);

                // No matter what, we know that the state has changed at this point -- and we need to ensure a file backup.
                if (container.IsAlive)
                {
                    // Uses the root context, as ProjectRecovered does, rather than the event's own
                    // context.
                    SetShouldBackup(context.RootContext, container, true);
                }
            }
        }

        /// <summary>
        /// Handle the SystemAboutToDelete event.
        /// </summary>
        /// <param name="sender">Method caller information.</param>
        /// <param name="e">Framework Event Arguments.</param>
        private void frameworkEvents_SystemAboutToDelete(object sender, FrameworkEventArgs e)
        {
            ////  Get the event info
            StandardEvent eventInfo = e.EventInformation as StandardEvent;
            if (eventInfo == null)
            {
                return;
            }

            //// Get context
            IFullContext context = eventInfo.GetData("CommandContext") as IFullContext;
            if (context == null)
            {
                return;
            }

            ////  Get the containers
            System.Collections.ObjectModel.ReadOnlyCollection<DataContainerReference> containers = eventInfo.GetData("DataContainers") as System.Collections.ObjectModel.ReadOnlyCollection<DataContainerReference>;
            if (containers != null)
            {
                // Setup and results containers have their connections closed when a system is deleted.
                var acpContainers = containers.Where(dcr => { string type = context.Project.GetContainerType(dcr); return type == "ACP.Addin:SetupContainer" || type == "ACP.Addin:ResultsContainer"; });
                foreach (DataContainerReference container in acpContainers)
                {
                    IPC.Close(container, false);
                }
            }
        }

        /// <summary>
        /// Handle the ProjectSaved event.  Close all rpc connections to the solver and instruct each container to back up the file state.
        /// </summary>
        /// <param name="sender">Method caller information.</param>
        /// <param name="e">Framework Event Arguments.</param>
        private void frameworkEvents_ProjectSaved(object sender, FrameworkEventArgs e)
        {
            ////  Get the event info
            StandardEvent eventInfo = e.EventInformation as StandardEvent;
            if (eventInfo == null)
            {
                return;
            }

            //// Get context
            IFullContext context = eventInfo.GetData("CommandContext") as IFullContext;
            if (context == null)
            {
                return;
            }

            // Keys are copied to an array because IPC.Close may change the connection collection
            // while it is being walked.
            DataContainerReference[] containersInAcpCurrent = IPC.Connections.Keys.ToArray();
            foreach (DataContainerReference container in containersInAcpCurrent)
            {
                //// Check if system1 or system3 (this appply for setup and results cell) prior to save is different from that current system1(or 3)
                var systemUniqueName = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, container);
                // Compares the ACP directory after save with the one captured in
                // ProjectAboutToSave. Only a container whose directory moved has its connection
                // closed; others stay open. The indexer requires that ProjectAboutToSave recorded
                // this container.
                if (context.Project.FileManager.GetActiveAddinDirectoryPath(systemUniqueName, "ACP") != this._oldAddinDirectories[container])
                {
                    IPC.Close(container, false);
                }

                // No matter what, we know that the state has changed at this point -- and we need to ensure a file backup.
                if (container.IsAlive)
                {
                    // Flagged first, then the ACP file is backed up right away while its path is
                    // still valid.
                    SetShouldBackup(context, container, true);
                    BackupAcpFileNow(context, container);
                }
            }
        }

        /// <summary>
        /// Set ShouldBackup to value if the given conatiner is the proper type.
        /// </summary>
        /// <param name="ctx">The execution context to use.</param>
        /// <param name="container">The container containing the setup object to set the ShouldBackup flag of.</param>
        /// <param name="value">The value to set the flag to.</param>
        private static void SetShouldBackup(IFullContext ctx, DataContainerReference container, bool value)
        {
            if (!container.IsAlive)
            {
                return;
            }

            switch (ctx.Project.GetContainerType(container))
            {
                case "ACP.Addin:SetupContainer":
                    {
                        // Assumes the container holds the data object; a null result would throw
                        // here.
                        var dataObject = ACP.DataModel.Utilities.GetSetupDataObjectFromContainerRef(ctx, container);
                        dataObject.ShouldBackup = value;
                        return;
                    }

                case "ACP.Addin:ResultsContainer":
                    {
                        var dataObject = ACP.DataModel.Utilities.GetResultsDataObjectFromContainerRef(ctx, container);
                        dataObject.ShouldBackup = value;
                        return;
                    }
            }
        }

        /// <summary>
        /// Back up the ACP file if it still exists.
        /// </summary>
        /// <param name="context">The API context to use.</param>
        /// <param name="container">The container to use.</param>
        private static void BackupAcpFileNow(IFullContext context, DataContainerReference container)
        {
            if (!container.IsAlive)
            {
                return;
            }

            DataObject dataObject = null;
            switch (context.Project.GetContainerType(container))
            {
                case "ACP.Addin:SetupContainer":
                    {
                        dataObject = ACP.DataModel.Utilities.GetSetupDataObjectFromContainerRef(context, container);
                        break;
                    }

                case "ACP.Addin:ResultsContainer":
                    {
                        dataObject = ACP.DataModel.Utilities.GetResultsDataObjectFromContainerRef(context, container);
                        break;
                    }
            }

            if (dataObject == null)
            {
                return;
            }

            // ACPFileReference is assumed present; the backup runs only if the file exists at its
            // Location.
            DataReference acpFileReference = dataObject.GetDataReference().GetProperty<DataReference>(context, "ACPFileReference");
            using (context.ContainerReadLock(acpFileReference.Container))
            {
                string filePath = (string)context.Project.GetProperty(acpFileReference, "Location");
                if (System.IO.File.Exists(filePath))
                {
                    context.Project.FileManager.BackupFile(filePath);
                }
            }
        }

        /// <summary>
        /// Handle the ProjectAboutToSave event.  Close all the any rpc connections before save.
        /// </summary>
        /// <param name="sender">Method caller information.</param>
        /// <param name="e">Framework Event Arguments.</param>
        private void frameworkEvents_ProjectAboutToSave(object sender, FrameworkEventArgs e)
        {
            ////  Get the event info
            StandardEvent eventInfo = e.EventInformation as StandardEvent;
            if (eventInfo == null)
            {
                return;
            }

            //// Get context
            IFullContext context = eventInfo.GetData("CommandContext") as IFullContext;
            if (context == null)
            {
                return;
            }

            // Recreated on every save so directories from an earlier save cannot be compared
            // against.
            this._oldAddinDirectories = new Dictionary<DataContainerReference, string>();

            DataContainerReference[] containersInAcpCurrent = IPC.Connections.Keys.ToArray();
            foreach (DataContainerReference container in containersInAcpCurrent)
            {
                // Asks the connected process to save before the project is written, so the file on
                // disk matches its current state.
                IPC.Invoke<object>(container, "save");

                // Call the command to clean up the pre cell
                ACPCommandHelpers.CleanupPreFileIfRequired(context.RootContext, container);

                //// Check if system1 or system3 (this appply for setup and results cell) prior to save is different from that current system1(or 3) after save
                var systemUniqueName = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, container);
                // Captures each connected container's ACP directory before save so ProjectSaved
                // can compare it afterwards. ProjectSaved indexes this dictionary for every open
                // connection, so a connection opened between the two events would have no entry
                // and the lookup would throw.
                this._oldAddinDirectories[container] = context.Project.FileManager.GetActiveAddinDirectoryPath(systemUniqueName, "ACP");
                if (container.IsAlive)
                {
                    SetShouldBackup(context, container, true);
                }
            }
        }

        /// <summary>
        /// The frameworkEvents_AboutToUpdateProject event.
        /// </summary>
        /// <param name="sender">The sender object.</param>
        /// <param name="e">The track event arguments.</param>
        private void frameworkEvents_AboutToUpdateProject(object sender, FrameworkEventArgs e)
        {
        }

        /// <summary>
        /// Handle the ContainerUpdated event.
        /// </summary>
        /// <param name="sender">Method caller information.</param>
        /// <param name="e">Framework Event Arguments.</param>
        private void frameworkEvents_ContainerUpdated(object sender, FrameworkEventArgs e)
        {
        }

        /// <summary>
        /// Handle the ContainerReverted event.
        /// </summary>
        /// <param name="sender">Method caller information.</param>
        /// <param name="e">Framework Event Arguments.</param>
        private void frameworkEvents_ContainerReverted(object sender, FrameworkEventArgs e)
        {
        }

        /// <summary>
        /// Handle the ContainerModified event.
        /// </summary>
        /// <param name="sender">Method caller information.</param>
        /// <param name="e">Framework Event Arguments.</param>
        private void frameworkEvents_ContainerModified(object sender, FrameworkEventArgs e)
        {
        }

        /// <summary>
        /// Handle the ContainerDeleted event.
        /// </summary>
        /// <param name="sender">Method caller information.</param>
        /// <param name="e">Framework Event Arguments.</param>
        private void frameworkEvents_ContainerDeleted(object sender, FrameworkEventArgs e)
        {
        }

        /// <summary>
        /// Handle the ContainerOutputsGenerated event.
        /// </summary>
        /// <param name="sender">Method caller information.</param>
        /// <param name="e">Framework Event Arguments.</param>
        private void frameworkEvents_ContainerOutputsGenerated(object sender, FrameworkEventArgs e)
        {
        }

        /// <summary>
        /// Handle the Framework's Session Exiting event.
        /// </summary>
        /// <param name="sender">Method caller information.</param>
        /// <param name="e">Framework Event Arguments.</param>
        private void frameworkEvents_SessionExiting(object sender, FrameworkEventArgs e)
        {
            // Copied to an array because Close changes the connection collection.
            DataContainerReference[] containers = IPC.Connections.Keys.ToArray();
            foreach (DataContainerReference container in containers)
            {
                IPC.Close(container, false);
            }
        }

        /// <summary>
        /// Add a display name that is the same as the system name to a system that's non-parametric.
        /// Display names are only visible in the front end, and are "fake".
        /// This is a fix for bug 16187039.
        /// </summary>
        /// <param name="drSystem">A reference to the system.</param>
        public static void AddSystemNameToSystemPropertiesDictionary(DataReference drSystem)
        {
            // Parametric systems are skipped; only non-parametric systems get the volatile
            // SystemName attribute.
            var isParametric = drSystem.GetProperty<bool>(CurrentContext.AsQueryContext, "IsParametric");
            if (isParametric)
            {
                return;
            }

            // get attributes dictionary
            var attributesDictionary = drSystem.GetProperty<Dictionary<string, string>>(CurrentContext.AsQueryContext, "Attributes");

            // add display name to attributes IF it doesn't already exist
            var key = string.Format("{0}SystemName", "VOLATILE:");
            if (attributesDictionary.ContainsKey(key))
            {
                attributesDictionary[key] = drSystem.Name;
            }
            else
            {
                attributesDictionary.Add(key, drSystem.Name);
            }

            // set attributes again
            drSystem.SetProperty<Dictionary<string, string>>(CurrentContext.AsWriteContext, "Attributes", attributesDictionary);
        }
    }
}
