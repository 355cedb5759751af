namespace ACP.DataModel
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Text;
    using Ans.StructuredStorage;
    using Ansys.Addins.Infrastructure.StaticHelpers;
    using Ansys.Core.Commands;
    using Ansys.Core.DataModel;
    using Ansys.Core.DataModel.ProjectSystem;
    using Ansys.Core.Locale;
    using Ansys.EngineeringData.Material;
    using Ansys.ProjectSchematic;
    using Ansys.ProjectSchematic.Data;
    using Ansys.ProjectSchematic.Queries;
    using Ansys.SolverManager.ServerLib;
    using Ansys.SolverManager.ServerLib.ClientApi;
    using Ansys.UI;
    using Ansys.UI.Views;
    using Ansys.Utilities.Collections;

    /// <summary>
    /// Utility class for ACP 
    /// </summary>
    public class Utilities
    {
        /// <summary>
        /// The project schematic view if it exists. 
        /// </summary>
        public static View PSView
        {
            // This is null when not running interactively, or when the workspace or view lookup
            // throws. Callers then fall back to plain display text.
            get
            {
                View psView = null;
                try
                {
                    if (UIManager.IsRunningInteractively)
                    {
                        psView = UIManager.Instance.GetActiveWorkspace().GetView("ProjectSchematic");
                    }
                }
                catch (Exception)
                {
                    psView = null;
                }

                return psView;
            }
        }

        /// <summary>
        /// This function will try to build a "A:Model"-type name
        /// </summary>
        /// <param name="containerReference"></param>
        /// <returns></returns>
        public static string BuildNameWithCoordinate(DataContainerReference containerReference)
        {
            return Utilities.BuildNameWithCoordinate(
                Utilities.PSView,
                GetMasterComponentForContainerQuery.InvokeAndWait(containerReference),
                false);
        }

        /// <summary>
        /// This function will try to build a "A:Model"-type name
        /// </summary>
        /// <param name="systemOrComponent"></param>
        /// <param name="system"></param>
        /// <returns></returns>
        public static string BuildNameWithCoordinate(DataReference systemOrComponent, bool system)
        {
            return Utilities.BuildNameWithCoordinate(
                Utilities.PSView,
                systemOrComponent,
                system);
        }

        /// <summary>
        /// This function will try to build a "A:Model"-type name
        /// </summary>
        /// <param name="psView"></param>
        /// <param name="systemOrComponent"></param>
        /// <param name="system"></param>
        /// <returns></returns>
        public static string BuildNameWithCoordinate(
            View psView,
            DataReference systemOrComponent,
            bool system)
        {
            // The display text is the fallback result. It is returned unchanged when there is no
            // view, no coordinate, or the label lookup fails.
            string name = DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, systemOrComponent, "DisplayText");

            if (psView != null)
            {
                List<Coordinate> coordinates;
                // A reference can map to several cells. Only the first coordinate is used for the
                // label.
                if (psView.CoordinateMap.TryGetValue(systemOrComponent, out coordinates))
                {
                    if (coordinates.Count > 0)
                    {
                        // Label lookup failures are swallowed so a display name is always
                        // returned.
                        try
                        {
                            if (system)
                            {
                                Coordinate first = coordinates[0];
                                string coordName = IDManager.GetAlphabeticLabelFromIndex(first.Column);
                                name = coordName + ":" + name;
                            }
                            else
                            {
                                Coordinate first = coordinates[0];
                                string coordName = IDManager.GetAlphabeticLabelFromCoordinate(first);
                                name = coordName + ":" + name;
                            }
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }

            return name;
        }

        /// <summary>
        /// Obtains all the engineering data sources given a Model Component container and an ACPToolbox Component container.
        /// </summary>
        /// <param name="context">The current context.</param>
        /// <param name="acpContainer">The ACP Toolbox Component Container.</param>
        /// <param name="modelEDSources">The Model ED Sources that were found.</param>
        /// <param name="acpEDSources">The ACP ED Sources that were found.</param>
        /// <returns>A boolean indicating success or failure.</returns>
        public static bool GetModelAndACPEngineeringDataSources(
          IFullContext context,
          DataContainerReference acpContainer,
          out List<DataContainerReference> modelEDSources,
          out List<DataContainerReference> acpEDSources)
        {
            // The out lists are assigned first so callers get empty lists, not null, on every
            // early false return.
            modelEDSources = new List<DataContainerReference>();
            acpEDSources = new List<DataContainerReference>();
            // Only ACP setup containers are traced. Any other type, or a dead reference, yields
            // false with empty lists.
            if (acpContainer == null || !acpContainer.IsAlive || acpContainer.Type != "ACP.Addin:SetupContainer")
            {
                return false;
            }

            SourceContainerDictionary sources = GetSourcesForContainerQuery.InvokeAndWait(context, acpContainer);
            if (sources == null || sources.Count() == 0)
            {
                return false;
            }

            List<DataContainerReference> meshSources;
            if (!sources.TryGetValue("SimulationGeneratedMesh", out meshSources) || meshSources == null || meshSources.Count < 1)
            {
                return false;
            }

            // Only the first mesh source is treated as the model. Any further entries are ignored.
            DataContainerReference modelContainer = meshSources.First();
            if (modelContainer == null || !modelContainer.IsAlive)
            {
                return false;
            }

            // This walks upstream recursively from the model to collect every Engineering Data
            // container it draws from.
            modelEDSources = GetEDSources(context, modelContainer);
            if (modelEDSources == null || modelEDSources.Count < 1)
            {
                return false;
            }

            // On this path acpEDSources takes the dictionary's list, which may be null. Callers
            // must not rely on it being empty on failure.
            if (!sources.TryGetValue("EngineeringData", out acpEDSources) || acpEDSources == null)
            {
                return false;
            }

            // Success means the setup uses at least one Engineering Data source that the model
            // also uses. Disjoint lists give false even though both out lists are filled.
            return acpEDSources.Any(modelEDSources.Contains);
        }

        /// <summary>
        /// Gets all the Engineering Data source referenes from the model container.
        /// </summary>
        /// <param name="context">The current context.</param>
        /// <param name="modelContainer">The model container.</param>
        /// <returns>A list of Engineering Data Source references.</returns>
        private static List<DataContainerReference> GetEDSources(
          IFullContext context,
          DataContainerReference modelContainer)
        {
            // The result can hold duplicates when two upstream paths reach the same Engineering
            // Data container, because recursive results are appended without de-duplication.
            List<DataContainerReference> edSources = new List<DataContainerReference>();
            SourceContainerDictionary sources = GetSourcesForContainerQuery.InvokeAndWait(context, modelContainer);

            if (sources == null)
            {
                return edSources;
            }

            // The set merges the three Engineering Data source slots so a container listed in more
            // than one slot is visited once here.
            Set<DataContainerReference> allSources = new Set<DataContainerReference>();
            List<DataContainerReference> currentSources;
            if (sources.TryGetValue(
                "EngineeringData",
                out currentSources) &&
                currentSources != null)
            {
                allSources.AddMany(currentSources);
            }

            if (sources.TryGetValue(
                "CompositeEngineeringData",
                out currentSources) &&
                currentSources != null)
            {
                allSources.AddMany(currentSources);
            }

            if (sources.TryGetValue(
                "SimulationEngineeringData",
                out currentSources) &&
                currentSources != null)
            {
                allSources.AddMany(currentSources);
            }

            List<DataContainerReference> relevantSources;
            foreach (DataContainerReference reference in allSources)
            {
                if (reference == null)
                {
                    continue;
                }

                // When the model container lists itself as a source, the walk goes through its
                // Geometry sources instead, so that branch does not recurse back into itself.
                if (reference == modelContainer)
                {
                    if (sources.TryGetValue(
                        "Geometry",
                        out relevantSources) &&
                        relevantSources != null)
                    {
                        foreach (DataContainerReference edSource in relevantSources)
                        {
                            edSources.AddRange(GetEDSources(context, edSource));
                        }
                    }
                }
                else if (reference.Type == "Ansys.EngineeringData.Commands.Addin:Engineering Data")
                {
                    edSources.Add(reference);
                }
                else
                {
                    edSources.AddRange(GetEDSources(context, reference));
                }
            }

            return edSources;
        }

        /// <summary>
        /// Obtains all the geometry files from the model component that was plugged in, along with what is used in the setup.
        /// </summary>
        /// <param name="context">The current context.</param>
        /// <param name="setupContainer">The setup container.</param>
        /// <param name="modelGeometrySources">The model geometry sources found.</param>
        /// <param name="setupGeometrySources">The setup geometry sources found.</param>
        /// <returns>A boolean indicating success or failure.</returns>
        public static bool GetModelAndSetupGeometrySources(
            IFullContext context,
            DataContainerReference setupContainer,
            out List<DataContainerReference> modelGeometrySources,
            out List<DataContainerReference> setupGeometrySources)
        {
            // As in the Engineering Data variant, the out lists start empty so early false returns
            // never leave them null.
            modelGeometrySources = new List<DataContainerReference>();
            setupGeometrySources = new List<DataContainerReference>();
            if (setupContainer == null || !setupContainer.IsAlive || setupContainer.Type != "ACP.Addin:SetupContainer")
            {
                return false;
            }

            SourceContainerDictionary setupSources = GetSourcesForContainerQuery.InvokeAndWait(context, setupContainer);
            if (setupSources == null || setupSources.Count() == 0)
            {
                return false;
            }

            List<DataContainerReference> generatedMeshSources;
            if (!setupSources.TryGetValue("SimulationGeneratedMesh", out generatedMeshSources) || generatedMeshSources == null || generatedMeshSources.Count < 1)
            {
                return false;
            }

            DataContainerReference modelContainer = generatedMeshSources.First();
            if (modelContainer == null || !modelContainer.IsAlive)
            {
                return false;
            }

            // Model geometry comes from the first SimulationGeneratedMesh source of the setup, not
            // from the setup itself.
            SourceContainerDictionary modelSources = GetSourcesForContainerQuery.InvokeAndWait(context, modelContainer);
            if (modelSources == null || modelSources.Count() == 0)
            {
                return false;
            }

            // On this failure modelGeometrySources may be null, not empty, because TryGetValue
            // overwrote it.
            if (!modelSources.TryGetValue("Geometry", out modelGeometrySources) || modelGeometrySources == null || modelGeometrySources.Count < 1)
            {
                return false;
            }

            if (!setupSources.TryGetValue("Geometry", out setupGeometrySources) || setupGeometrySources == null)
            {
                return false;
            }

            // True only when the setup consumes at least one geometry container that the model
            // also consumes.
            return setupGeometrySources.Any(modelGeometrySources.Contains);
        }

        /// <summary>
        /// Gets a SetupDataObject from a container.
        /// </summary>
        /// <param name="context">The IQueryContext.</param>
        /// <param name="containerRef">The container.</param>
        /// <returns>A SetupDataObject.</returns>
        public static SetupDataObject GetSetupDataObjectFromContainerRef(IQueryContext context, DataContainerReference containerRef)
        {
            DataReference dataRef;
            // The read lock covers only the lookup of the reference. Binding happens after the
            // lock is released.
            using (context.ContainerReadLock(containerRef))
            {
                // Only the first SetupDataObject is used if several exist.
                dataRef = context.Project.GetDataReferencesByType(containerRef, "SetupDataObject").FirstOrDefault();
            }
            
            if (dataRef != null)
            {
                // TryBind can still return null, so callers must handle null even when a reference
                // was found.
                return DataModelHelper.TryBind<SetupDataObject>(context, dataRef);
            }

            return null;
        }

        /// <summary>
        /// Gets a ResultsDataObject from a container.
        /// </summary>
        /// <param name="context">The IQueryContext.</param>
        /// <param name="containerRef">The container.</param>
        /// <returns>A ResultsDataObject.</returns>
        public static ResultsDataObject GetResultsDataObjectFromContainerRef(IQueryContext context, DataContainerReference containerRef)
        {
            DataReference dataRef;
            using (context.ContainerReadLock(containerRef))
            {
                // Only the first ResultsDataObject is used if several exist.
                dataRef = context.Project.GetDataReferencesByType(containerRef, "ResultsDataObject").FirstOrDefault();
            }

            if (dataRef != null)
            {
                return DataModelHelper.TryBind<ResultsDataObject>(context, dataRef);
            }

            return null;
        }


        #region State Helper Methods

        /// <summary>
        /// Obtains the current state of the cell.
        /// </summary>
        /// <param name="context">The current query context.</param>
        /// <param name="container">The DataContainerReference that the cell is based on.</param>
        /// <returns>The State of a given container.</returns>
        public static Ansys.ProjectSchematic.State GetCellState(IQueryContext context, DataContainerReference container)
        {
            ComponentState state = null;

            // The state comes from the first component bound to the container.
            DataReference dataRef = GetComponentsForContainerQuery.InvokeAndWait(context, container, false).FirstOrDefault();
            if (dataRef != null)
            {
                state = GetComponentStateQuery.InvokeAndWait(context, dataRef);
            }

            // A container with no component, or a component with no state, reports NoInput rather
            // than null.
            if (state == null)
            {
                return Ansys.ProjectSchematic.State.NoInput;
            }

            return state.State;
        }

        /// <summary>
        /// Checks if the parameter values are ready.
        /// </summary>
        /// <param name="context">The current protected context.</param>
        /// <param name="container">The system container.</param>
        /// <returns>True if the Parameter Value Refresh is ready.</returns>
        public static bool ParameterValueRefreshPending(IProtectedContext context, DataContainerReference container)
        {
            // True only for RefreshRequired. Every other state, including NoInput, gives false.
            return Utilities.GetCellState(context, container) == Ansys.ProjectSchematic.State.RefreshRequired;
        }

        #endregion

        /// <summary>
        /// Gets the DataReference corresponding to the system a DataContainerReference container belongs to.
        /// </summary>
        /// <param name="context">The query context to use.</param>
        /// <param name="container">The container.</param>
        /// <returns>null if container not part of a system, the corresponding DataReference otherwise.</returns>
        public static DataReference GetSystemForContainer(IQueryContext context, DataContainerReference container)
        {
            // Any failure, such as a container outside a system, yields null instead of an
            // exception.
            try
            {
                DataReference masterComponentRef = GetMasterComponentForContainerQuery.InvokeAndWait(context, container);
                return Ansys.ProjectSchematic.Queries.GetSystemForComponentQuery.InvokeAndWait(context, masterComponentRef);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Gets the DataContainerReference from a DataReference based on the container type.
        /// </summary>
        /// <param name="type">The string representing the container type.</param>
        /// <param name="context">The query context to use.</param>
        /// <param name="system">The DataReference corresponding to the system.</param>
        /// <returns>null if the system does not contain a container of that type, the corresponding container otherwise.</returns>
        public static DataContainerReference GetDataContainerReferenceByContainerType(string type, IQueryContext context, DataReference system)
        {
            // A reference that does not bind to a SystemEntity, including null, returns null.
            SystemEntity sysEntity = DataModelHelper.TryBind<SystemEntity>(context, system);
            if (sysEntity == null)
            {
                return null;
            }

            // Only the first container of the given type is returned.
            return sysEntity.ContainsContainers.FirstOrDefault(container => context.Project.GetContainerType(container) == type);
        }

        /// <summary>
        /// Gets a list of all the container references that are part of the system: model, setup and results containers.
        /// </summary>
        /// <param name="context">The context to use.</param>
        /// <param name="system">The DataReference corresponding to the system.</param>
        /// <returns>An empty list containing no items if the system does not contain containers of the given types, otherwise it contains the corresponding DataContainerReferences.</returns>
        public static List<DataContainerReference> GetAllContainersInSystem(IProtectedContext context, DataReference system)
        {
            // Order is fixed: model, setup, results. Missing containers are skipped, so indexes do
            // not map to types.
            List<DataContainerReference> allContainers = new List<DataContainerReference>();
            if (system != null)
            {
                DataContainerReference modelContainer = GetDataContainerReferenceByContainerType("Ansys.Simulation.Core.Addin:SimulationModel", context, system);
                if (modelContainer != null)
                {
                    allContainers.Add(modelContainer);
                }

                DataContainerReference setupContainer = GetDataContainerReferenceByContainerType("ACP.Addin:SetupContainer", context, system);
                if (setupContainer != null)
                {
                    allContainers.Add(setupContainer);
                }

                DataContainerReference resultsContainer = GetDataContainerReferenceByContainerType("ACP.Addin:ResultsContainer", context, system);
                if (resultsContainer != null)
                {
                    allContainers.Add(resultsContainer);
                }
            }

            return allContainers;
        }

        #region Unfulfilled

        /// <summary>
        /// Determines if the specified container is unfulfilled
        /// </summary>
        /// <param name="context">Current protected context</param>
        /// <param name="container">Container in question</param>
        /// <returns></returns>
        public static bool IsContainerUnfulfilled(IProtectedContext context, DataContainerReference container)
        {
            return GetCellState(context, container) == Ansys.ProjectSchematic.State.Unfulfilled;
        }

        /// <summary>
        /// Determines if any given container in the list is unfulfilled.
        /// </summary>
        /// <param name="context">Current protected context</param>
        /// <param name="containers">List of containers in question</param>
        /// <returns></returns>
        public static bool IsAnyContainerUnfulfilled(IProtectedContext context, List<DataContainerReference> containers)
        {
            // An empty list gives false.
            return containers.Any(container => IsContainerUnfulfilled(context, container));
        }

        /// <summary>
        /// Determines if all the containers in the list are unfulfilled.
        /// </summary>
        /// <param name="context">Current protected context</param>
        /// <param name="containers">List of containers in question</param>
        /// <returns></returns>
        public static bool AreAllContainersUnfulfilled(IProtectedContext context, List<DataContainerReference> containers)
        {
            // An empty list gives true, because All over no items is true.
            return containers.All(container => IsContainerUnfulfilled(context, container));
        }

        #endregion

        #region Refresh Required

        /// <summary>
        /// Determines if any given container in the list requires a refresh.
        /// </summary>
        /// <param name="context">Current protected context</param>
        /// <param name="containers">List of containers in question</param>
        /// <returns></returns>
        public static bool IsAnyContainerRefreshRequired(IProtectedContext context, List<DataContainerReference> containers)
        {
            // An empty list gives false.
            return containers.Select(container => GetCellState(context, container)).Any(state => state == Ansys.ProjectSchematic.State.RefreshRequired);
        }

        #endregion

        #region Validation

        /// <summary>
        /// Validates an input mesh file given a DataReference.
        /// </summary>
        /// <param name="context">The current query context.</param>
        /// <param name="fileReference">The DataReference to the input mesh file.</param>
        /// <returns>A boolean notating success/failure and the specific error message.</returns>
        public static ErrorPair ValidateInputMesh(IProtectedContext context, DataReference fileReference)
        {
            string filePath;
            // Only the property read happens under the lock. Validation of the path runs after it
            // is released.
            using (context.ContainerReadLock(fileReference.Container))
            {
                filePath = DataModelHelper.GetProperty<string>(context, fileReference, "Location");
            }

            if (!string.IsNullOrEmpty(filePath))
            {
                return ValidateInputMesh(context, filePath);
            }

            // A missing or empty Location is reported the same way as a file that does not exist.
            return new ErrorPair(false, Message.Format("The input mesh file could not be found."));
        }

        /// <summary>
        /// Validates the input mesh file.
        /// </summary>
        /// <param name="context">The current query context.</param>
        /// <param name="filePath">The file path to the input mesh file.</param>
        /// <returns>A boolean notating success/failure and the specific error message.</returns>
        public static ErrorPair ValidateInputMesh(IProtectedContext context, string filePath)
        {
            // The result starts as a failure. It is switched to success only once the file exists,
            // and each later check can turn it back to false while adding its own message. Several
            // errors can accumulate.
            ErrorPair ep = new ErrorPair(false, Message.Format("The input mesh file could not be found."));
            IStgFileCpp file = null;
            try
            {
                // A path that does not exist is not an exception. The initial "could not be found"
                // result is returned.
                if (File.Exists(filePath))
                {
                    ep.Key = true;
                    ep.Value = string.Empty;

                    // Check the global structure of the MESH CAE file
                    file = new StgFileCppImpl();

                    // The file is opened before IsStorageFile is checked, so a non-storage file is
                    // still opened here.
                    file.Open(filePath, _ANSSTGAP.ANSSTG_FWD);

                    if (file.IsStorageFile(filePath))
                    {
                        IStgGroupCpp rootGroup = file.GetGroup(@"/");
                        IStgGroupCpp compositeCaeGroup = rootGroup.GetGroup("composite_cae");

                        if (compositeCaeGroup != null)
                        {
                            // Check the number of group in the composite_cae group.
                            // It should be 4: Boundaries, Contacts, Groups, and Meshes.
                            IStgGroupListCpp grpList = compositeCaeGroup.GetSubgroupList();
                            // Fewer than four subgroups under composite_cae is treated as an empty
                            // mesh file, whatever the group names are.
                            if (grpList.Length < 4)
                            {
                                ep.Key = false;
                                ep.AddError(Message.Format("There is no data contained in the input mesh file"));
                            }
                            else
                            {
                                // check if Meshes group exists.
                                IStgGroupCpp meshGrp = compositeCaeGroup.GetGroup("Meshes");
                                IStgGroupListCpp subMeshGroupsList = meshGrp.GetSubgroupList();
                                if (subMeshGroupsList.Length > 0)
                                {
                                    // Only the first mesh group, M1, is examined, even when Meshes
                                    // holds more groups.
                                    IStgGroupCpp subMeshGrp = meshGrp.GetGroup("M1");
                                    IStgDatasetListCpp subMeshDataSetsList = subMeshGrp.GetDatasetList();

                                    if (subMeshDataSetsList.Length > 0)
                                    {
                                        IStgDatasetCpp nodeLabelsDataset = subMeshGrp.GetDataset("Node_Labels");
                                        // The dimension pointer is copied into a managed array.
                                        // The first extent is the number of node labels.
                                        IntPtr dim = nodeLabelsDataset.GetDimensions();
                                        Int64[] dimsArray = new Int64[1];
                                        Marshal.Copy(dim, dimsArray, 0, 1);
                                        Int64 numNodeLabels = dimsArray[0];
                                        if (numNodeLabels <= 0)
                                        {
                                            ep.Key = false;
                                            ep.AddError(Message.Format("No node label information was found in the input file"));
                                        }

                                        nodeLabelsDataset.Close();

                                        IStgDatasetCpp nodeLocationsDataset = subMeshGrp.GetDataset("Node_Locations");
                                        dim = nodeLocationsDataset.GetDimensions();
                                        // Node locations are two-dimensional. Only the first
                                        // extent, the node count, is compared with the label
                                        // count. For example, 100 labels and 100 by 3 locations
                                        // pass.
                                        Int64[] dims = new Int64[2];
                                        Marshal.Copy(dim, dims, 0, 2);
                                        Int64 numNodeLocations = dims[0];
                                        // The count comparison runs only when locations exist, so
                                        // a zero count reports one error, not two.
                                        if (numNodeLocations <= 0)
                                        {
                                            ep.Key = false;
                                            ep.AddError(Message.Format("No node location information was found in the input file."));
                                        }
                                        else
                                        {
                                            if (numNodeLocations != numNodeLabels)
                                            {
                                                ep.Key = false;
                                                ep.AddError(Message.Format("The number of node labels and node locations are not the same."));
                                            }
                                        }

                                        nodeLocationsDataset.Close();

                                        IStgDatasetCpp elementLabelsDataset = subMeshGrp.GetDataset("Element_Labels");
                                        dim = elementLabelsDataset.GetDimensions();
                                        dimsArray = new Int64[1];
                                        Marshal.Copy(dim, dimsArray, 0, 1);
                                        Int64 numElemLabels = dimsArray[0];
                                        if (numElemLabels <= 0)
                                        {
                                            ep.Key = false;
                                            ep.AddError(Message.Format("No element label information was found in the input file."));
                                        }

                                        elementLabelsDataset.Close();

                                        // Check elements labels and nodes.
                                        IStgDatasetCpp elementDataset = subMeshGrp.GetDataset("Element_Nodes");
                                        dim = elementDataset.GetDimensions();
                                        // The one-element array from the element label check is
                                        // reused. Only the first extent, the element count, is
                                        // read.
                                        Marshal.Copy(dim, dimsArray, 0, 1);
                                        Int64 numElems = dimsArray[0];
                                        if (numElems <= 0)
                                        {
                                            ep.Key = false;
                                            ep.AddError(Message.Format("No element node information was found in the input file."));
                                        }
                                        else
                                        {
                                            // Element labels and element node rows must match one
                                            // to one. For example, 50 labels and 50 rows pass.
                                            if (numElemLabels != numElems)
                                            {
                                                ep.Key = false;
                                                ep.AddError(Message.Format("The number of element labels and element nodes do not match."));
                                            }
                                        }

                                        elementDataset.Close();

                                        // Every dataset handed out by the list is closed as well,
                                        // not just the ones opened by name above.
                                        for (uint count = 0; count < subMeshDataSetsList.Length; ++count)
                                        {
                                            IStgDatasetCpp dataSet = subMeshDataSetsList.GetItem(count);
                                            dataSet.Close();
                                        }
                                    }
                                    else
                                    {
                                        ep.Key = false;
                                        ep.AddError(Message.Format("No Mesh information was found in the input mesh file"));
                                    }

                                    subMeshGrp.Close();

                                    // Every subgroup handed out by the list is closed, including
                                    // M1 again.
                                    for (uint count = 0; count < subMeshGroupsList.Length; ++count)
                                    {
                                        IStgGroupCpp grp = subMeshGroupsList.GetItem(count);
                                        grp.Close();
                                    }
                                }
                                else
                                {
                                    ep.Key = false;
                                    ep.AddError(Message.Format("No Mesh information was found in the input mesh file"));
                                }

                                meshGrp.Close();
                            }

                            for (uint count = 0; count < grpList.Length; ++count)
                            {
                                IStgGroupCpp grp = grpList.GetItem(count);
                                grp.Close();
                            }

                            // Groups are closed innermost first: subgroups, composite_cae, then
                            // the root.
                            compositeCaeGroup.Close();
                            rootGroup.Close();
                        }
                        else
                        {
                            ep.Key = false;
                            ep.AddError(Message.Format("There is no data contained in the input mesh file"));
                        }
                    }
                    else
                    {
                        ep.Key = false;
                        ep.AddError(Message.Format("The input mesh file has an invalid format."));
                    }
                }
            }
            catch (Exception)
            {
                // Any exception from the storage layer replaces all collected errors with one
                // generic failure.
                return new ErrorPair(false, Message.Format("Unable to validate the input mesh file"));
            }
            finally
            {
                // The file is closed on every path, whatever the validation found.
                if (file != null)
                    file.Close();
            }

            return ep;
        }

        #endregion

        /// <summary>
        /// Gets materials from an engineering data file.
        /// </summary>
        /// <param name="filePath">The file path.</param>
        /// <returns>An IMaterialColl.</returns>
        public static IMaterialColl GetMaterialsFromEngineeringData(string filePath)
        {
            // A missing file gives null, not an empty collection. Callers check for null.
            if (string.IsNullOrEmpty(filePath) || !File.Exists(filePath))
            {
                return null;
            }

            Ansys.EngineeringData.Core.IReaderWriterItf matMlReaderWriter = new Ansys.EngineeringData.Core.MatMLReaderWriterClass();
            IMaterial material = new MaterialClass();
            IMaterialColl materialColl = new MaterialCollClass();

            // The reader fills materialColl. The separate material object is only passed through
            // to the loader.
            matMlReaderWriter.Load(filePath, materialColl, null, false, material);
            return materialColl;
        }

        /// <summary>
        /// Gets the ANSYS materials from an engineering data file.
        /// </summary>
        /// <param name="context">The current protected context.</param>
        /// <param name="filePath">The engineering data file.</param>
        /// <param name="unitSystem">The unit system.</param>
        /// <returns>A string containing the materials.</returns>
        public static string GetAnsysMaterialsRepresentationFromFile(IProtectedContext context, string filePath, string unitSystem)
        {
            // A missing Engineering Data file and an unavailable solver both give an empty string,
            // not an error.
            IMaterialColl materialColl = GetMaterialsFromEngineeringData(filePath);
            if (materialColl == null)
            {
                return string.Empty;
            }

            ISolverManager solvMgr = SolverManagerClient.Instance;
            SolverProxy solvMgrProxy;
            // The material text is produced by the solver proxy registered as "ANSYS2". Without it
            // nothing is written.
            solvMgr.Inventory.TryGetProxy("ANSYS2", out solvMgrProxy);
            if (solvMgrProxy == null)
            {
                return string.Empty;
            }

            // Material numbers start at 1 and rise only for non-null materials, so numbering stays
            // gap-free.
            int matCount = 1;
            string unitSystemType;
            // unitSystem must be non-null, since ToLowerInvariant is called on it. Matching
            // ignores case. "mpa" and "nmm" both map to the NMM solver system, and unrecognised
            // names, including "si" and "user", fall back to MKS.
            switch (unitSystem.ToLowerInvariant())
            {
                case "mks":
                    unitSystemType = "DS_SOLV_MKS";
                    break;
                case "umks":
                    unitSystemType = "DS_SOLV_UMKS";
                    break;
                case "cgs":
                    unitSystemType = "DS_SOLV_CGS";
                    break;
                case "mpa":
                case "nmm":
                    unitSystemType = "DS_SOLV_NMM";
                    break;
                case "bft":
                     unitSystemType = "DS_SOLV_BFT";
                     break;
                case "bin":
                    unitSystemType = "DS_SOLV_BIN";
                     break;
                default:
                    unitSystemType = "DS_SOLV_MKS";
                    break;
            }

            StringBuilder builder = new StringBuilder();
            foreach (IMaterial mat in materialColl)
            {
                if (mat != null)
                {
                    // The proxy reads these eight options by position. The first two are the
                    // material number and the solver unit system; the order must not change.
                    List<object> options = new List<object>(8);
                    options.Add(matCount);
                    options.Add(unitSystemType);
                    options.Add(true); 
                    options.Add(true);
                    options.Add(true);
                    options.Add(22.0);
                    options.Add(false);
                    options.Add(true);

                    // Each block is preceded by two comment lines, the transfer ID and the
                    // number-to-name mapping. For example, "! Material 1 = Epoxy" is followed by
                    // the solver text for that material.
                    builder.AppendFormat("! GUID {0}\n", mat.DataTransferID);
                    builder.AppendFormat("! Material {0} = {1}\n", matCount, mat.DisplayName);
                    builder.Append(solvMgrProxy.GetMaterialDataRepresentation(mat, options.ToArray()));
                    builder.Append("\n");
                    ++matCount;
                }
            }
 
            return builder.ToString();
        }

        /// <summary>
        /// Gets the UnitSystem from a .acp file.
        /// </summary>
        /// <param name="context">The current protected context.</param>
        /// <param name="filePath">The path to the .acp file.</param>
        /// <returns>The unit system used.</returns>
        public static string GetUnitSystemFromFile(IProtectedContext context, string filePath)
        {
            // The order of this list fixes the order of values in the key built below. The switch
            // cases depend on it.
            List<string> unitSystem = new List<string> { "Length_Unit", "Mass_Unit", "Temp_Unit", "Time_Unit", "Force_Unit" };
            // Units not present in the file stay empty strings, which show up as empty slots in
            // the joined key.
            List<string> unitValues = new List<string>(unitSystem.Select(n => string.Empty));

            // Open the file as read-only
            IStgFileCpp file = new StgFileCppImpl();
            // The file is opened without a prior existence check. A bad path surfaces from the
            // storage layer.
            file.Open(filePath, _ANSSTGAP.ANSSTG_FWD);

            if (file.IsStorageFile(filePath))
            {
                IStgGroupCpp rootGroup = file.GetGroup(@"/");

                IStgGroupCpp compositeCaeGroup = rootGroup.GetGroup("composite_cae");
                if (compositeCaeGroup != null)
                {
                    IStgAttributesCpp compositeCAE = compositeCaeGroup as IStgAttributesCpp;
                    IStgAttributeListCpp attrList = compositeCAE.GetAttributeList();

                    for (uint count = 0; count < attrList.Length; ++count)
                    {
                        IStgAttrCpp attr = attrList.GetItem(count);
                        string name = attr.GetName();

                        // Attributes not in the unit list are ignored.
                        int valIdx = unitSystem.IndexOf(name);
                        if (valIdx >= 0)
                        {
                            int arrayLength = 1;
                            // The attribute read writes one pointer to an ANSI string into this
                            // single-slot array.
                            IntPtr[] units = new IntPtr[arrayLength];
                            unsafe
                            {
                                fixed (IntPtr* unit = &units[0])
                                {
                                    attr.Read((IntPtr)unit);
                                }
                            }

                            unitValues[valIdx] = Marshal.PtrToStringAnsi(units[0]);
                            // Stripping "degree" turns a temperature such as "degreeC" into "C" so
                            // it matches the keys below.
                            unitValues[valIdx] = unitValues[valIdx].Replace("degree", "").Trim();
                        }
                    }

                    compositeCaeGroup.Close();
                }

                rootGroup.Close();
            }
            file.Close();

            // The key joins the five units in list order. For example, m, kg, C, s with no force
            // unit gives "m,kg,C,s," and maps to MKS. Any other combination, including a file
            // without composite_cae, which gives ",,,,", returns USER.
            switch (string.Join(",", unitValues.ToArray()))
            {
                case "m,kg,k,s,":
                    return "SI";
                case "m,kg,C,s,":
                    return "MKS";
                case "um,kg,C,s,":
                    return "UMKS";
                case "cm,g,C,s,":
                    return "CGS";
                case "mm,t,C,s,":
                case "mm,tonne,C,s,":
                    return "NMM";
                case "ft,slug,F,s,":
                    return "BFT";
                case "in,slinch,F,s,":
                case "in,,F,s,lbf":
                    return "BIN";
                default:
                    return "USER";
            }
        }

        /// <summary>
        /// Unregisters a file, then backs it up.
        /// </summary>
        /// <param name="context">The current context.</param>
        /// <param name="location">The file path of the file to remove.</param>
        /// <param name="container">The container.</param>
        /// <param name="additionalExtensions">File extensions for files to delete. These must all be different from the existing extension.</param>
        public static void UnregisterAndBackupFile(IFullContext context, string location, DataContainerReference container, IEnumerable<string> additionalExtensions = null)
        {
            // With no location, nothing is unregistered or backed up.
            if (string.IsNullOrEmpty(location))
            {
                return;
            }

            DataReference file = Ansys.Core.FileManagement.Queries.GetRegisteredFileQuery.InvokeAndWait(context, location);
            if (file != null)
            {
                UnregisterAndBackupFile(context, file, container, additionalExtensions);
            }
            else
            {
                // This branch handles an unregistered file: it is moved to backup and removed,
                // since no other container can hold it.
                if (!string.IsNullOrEmpty(location))
                {
                    BackupFile(context, location, true);
                    if (additionalExtensions != null)
                    {
                        foreach (string ext in additionalExtensions)
                        {
                            // Each extension replaces the previous one on the same base path. For
                            // example, model.acp with ".h5" gives model.h5.
                            location = Path.ChangeExtension(location, ext);
                            // Companion files are handled without further extensions, so the
                            // recursion stops after one level.
                            UnregisterAndBackupFile(context, location, container, null);
                        }
                    }
                }
            }
        }

        #region File handling

        /// <summary>
        /// Unregisters a file, then backs it up.
        /// </summary>
        /// <param name="context">The current context.</param>
        /// <param name="file">The file to remove.</param>
        /// <param name="container">The container.</param>
        /// <param name="additionalExtensions">File extensions for files to delete. These must all be different from the existing extension.</param>
        public static void UnregisterAndBackupFile(IFullContext context, DataReference file, DataContainerReference container, IEnumerable<string> additionalExtensions = null)
        {
            // This defaults to true so a dead or null reference, with no location, backs up
            // nothing but would remove if a location were known.
            bool lastReference = true;
            string location = null;
            if (file != null && file.IsAlive)
            {
                long refCt;
                List<DataContainerReference> associatedContainers = null;

                // Location, reference count and associations are read together under one lock, so
                // they describe the same moment.
                using (context.ContainerReadLock(file.Container))
                {
                    location = (string)context.Project.GetProperty(file, "Location");
                    refCt = (long)Ansys.Core.FileManagement.FileReferenceEntityReader.GetReferenceCount(file, context.Project);
                    associatedContainers = Ansys.Core.FileManagement.FileReferenceEntityReader.GetContainerAssociations(file, context.Project);
                }

                if (associatedContainers != null)
                {
                    // The file counts as last-referenced only when every associated container is
                    // this one. An empty association list also counts.
                    lastReference = associatedContainers.All(associatedContainer => associatedContainer == container);
                }

                // The association with this container is dropped before unregistering.
                Ansys.Core.FileManagement.Commands.DisassociateFileWithContainerCommand.InvokeAndWait(context, file, container);

                Ansys.Core.FileManagement.Commands.UnregisterFileCommand.InvokeAndWait(context, file, true, true);
                if (lastReference)
                {
                    // With no other users, the remaining refCt - 1 registrations are released so
                    // the file leaves the project entirely. Otherwise one registration is released
                    // and the others keep it.
                    for (int i = 1; i < refCt; i++)
                    {
                        Ansys.Core.FileManagement.Commands.UnregisterFileCommand.InvokeAndWait(context, file, true, true);
                    }
                }
            }

            if (!string.IsNullOrEmpty(location))
            {
                // The file is removed from disk only when no other container still uses it.
                // Otherwise only a backup copy is made.
                BackupFile(context, location, lastReference);
                if (additionalExtensions != null)
                {
                    foreach (string ext in additionalExtensions)
                    {
                        location = Path.ChangeExtension(location, ext);
                        UnregisterAndBackupFile(context, location, container, null);
                    }
                }
            }
        }

        /// <summary>
        /// Backs up a file; when removing, moves it to the backup and deletes any remaining copy.
        /// </summary>
        /// <param name="context">The current context.</param>
        /// <param name="location">The location.</param>
        /// <param name="remove">if set to <c>true</c>, the file is removed.</param>
        public static void BackupFile(IFullContext context, string location, bool remove)
        {
            if (File.Exists(location))
            {
                // Without remove, a backup copy is made and the original stays in place.
                if (!remove)
                {
                    context.Project.FileManager.BackupFile(location);
                    return;
                }
                else
                {
                    context.Project.FileManager.MoveFileToBackup(location);
                }
            }

            // After moving to backup, any copy still on disk is deleted. Delete failures are
            // traced, not thrown. A file that never existed is a no-op.
            if (File.Exists(location))
            {
                try
                {
                    File.Delete(location);
                }
                catch (Exception e)
                {
                    Trace.TraceError(e.Message);
                }
            }
        }

        /// <summary>
        /// Copies input file and renames. Does not throw exception if the input file does not exist.
        /// </summary>
        /// <param name="cwd">Workspace to copy the file to</param>
        /// <param name="inputFile">Input file path</param>
        /// <param name="newFileNameWithoutExt">New file name without extension</param>
        /// <returns>Returns the full path of the copied and renamed file</returns>
        public static string CopyFile(string cwd, string inputFile, string newFileNameWithoutExt)
        {
            string outputfile;
            // A missing input gives null, not an exception.
            if (string.IsNullOrEmpty(inputFile) || !File.Exists(inputFile))
            {
                return null;
            }

            if (string.IsNullOrEmpty(newFileNameWithoutExt))
            {
                // With no new name, the original file name is kept.
                outputfile = Path.Combine(cwd, Path.GetFileName(inputFile));
            }
            else
            {
                // The original extension is always kept. For example, name "mesh" with input a.h5
                // gives mesh.h5 in cwd.
                outputfile = Path.Combine(cwd, newFileNameWithoutExt) + Path.GetExtension(inputFile);
            }

            // An existing file at the destination is overwritten.
            File.Copy(inputFile, outputfile, true);
            return outputfile;
        }

        /// <summary>
        /// Helper function to update the ACP result file location based on a file location.
        /// </summary>
        /// <param name="acpFileLocation">The result file location.</param>
        /// <returns>The updated file path.</returns>
        public static string UpdateResultFileLocation(string acpFileLocation)
        {
            // The result sits next to the .acp file. For example, model.acp gives
            // model_update_results.h5 in the same folder.
            return Path.Combine(
                    Path.GetDirectoryName(acpFileLocation),
                    Path.GetFileNameWithoutExtension(acpFileLocation) + "_update_results.h5");
        }

        /// <summary>
        /// Obtains the external iges/step files outside of the database so that it can be copied in a local context.
        /// </summary>
        /// <param name="acpFileLocation">The .acp file path.</param>
        /// <returns>A list of supported file types to copy.</returns>
        public static List<string> ExternalGeometryFileLocations(string acpFileLocation)
        {
            string basePath = Path.GetDirectoryName(acpFileLocation);

            string[] filters = { "*.iges", "*.igs", "*.step", "*.stp" };

            // Directory.EnumerateFiles already returns paths under basePath. Path.Combine returns
            // a rooted second argument unchanged.
            return filters.SelectMany(wildcard => Directory.EnumerateFiles(basePath, wildcard))
               .Select(loc => Path.Combine(basePath, loc)).ToList();
        }

        /// <summary>
        /// Copies a source file to a destination folder and registers it with a container.
        /// </summary>
        /// <param name="context">The current context.</param>
        /// <param name="container">The source container that the file is attached to.</param>
        /// <param name="cwd">The destination folder to copy to.</param>
        /// <param name="inputFile">The input file to copy.</param>
        /// <param name="newFileNameWithoutExt">The name of the output file without an extension.</param>
        /// <returns>A DataReference to the new file that was copied and registered.</returns>
        public static DataReference CopyAndRegisterFile(
            IFullContext context,
            DataContainerReference container,
            string cwd,
            string inputFile,
            string newFileNameWithoutExt = null)
        {
            // The file is associated with the container only if copying and registration
            // succeeded.
            DataReference outputfile = CopyAndRegisterFile(context, cwd, inputFile, newFileNameWithoutExt);

            if (outputfile != null)
            {
                Ansys.Core.FileManagement.Commands.AssociateFileWithContainerCommand.InvokeAndWait(context, outputfile, container);
            }

            return outputfile;
        }

        /// <summary>
        /// Copies a source file to a destination folder and registers it.
        /// </summary>
        /// <param name="context">The current context.</param>
        /// <param name="cwd">The destination folder to copy to.</param>
        /// <param name="inputFile">The input file to copy.</param>
        /// <param name="newFileNameWithoutExt">The name of the output file without an extension.</param>
        /// <returns>A DataReference to the new file that was copied and registered.</returns>
        public static DataReference CopyAndRegisterFile(IFullContext context, string cwd, string inputFile, string newFileNameWithoutExt)
        {
            string outputfile = CopyFile(cwd, inputFile, newFileNameWithoutExt);
            if (string.IsNullOrEmpty(outputfile))
            {
                return null;
            }

            // The file type is taken from the source file, and the copy is registered with that
            // type. If no type is found, the copy stays on disk but is not registered, and null is
            // returned.
            DataReference fileType = Ansys.Core.FileManagement.Queries.GetFileTypeOfFileQuery.InvokeAndWait(context, inputFile);
            if (fileType != null)
            {
                return Ansys.Core.FileManagement.Commands.RegisterFileCommand.InvokeAndWait(context, outputfile, null, fileType);
            }

            return null;
        }

        /// <summary>
        /// Copies a source file to the container's workspace and registers it with the container.
        /// </summary>
        /// <param name="context">The current context.</param>
        /// <param name="container">The source container that the file is attached to.</param>
        /// <param name="fileRef">Reference to the file to copy.</param>
        /// <param name="systemId">Parent system id.</param>
        /// <param name="newFileNameWithoutExt">The name of the output file without an extension.</param>
        /// <returns>A DataReference to the new file that was copied and registered.</returns>
        public static DataReference CopyAndRegisterFile(
            IFullContext context,
            DataContainerReference container,
            DataReference fileRef,
            string systemId,
            string newFileNameWithoutExt)
        {
            if (fileRef == null || !fileRef.IsAlive)
            {
                return null;
            }

            // The copy goes into the ACP add-in folder of the given system.
            string cwd = context.Project.FileManager.GetActiveAddinDirectoryPath(systemId, "ACP");
            string inputFile = DataModelHelper.GetProperty<string>(context, fileRef, "Location");
            return CopyAndRegisterFile(context, container, cwd, inputFile, newFileNameWithoutExt);
        }

        /// <summary>
        /// Backs up the files referenced by the given old geometry references.
        /// </summary>
        /// <param name="context">The current context.</param>
        /// <param name="oldGeometryReferences">The old geometry references.</param>
        internal static void BackupFiles(IFullContext context, IEnumerable<DataReference> oldGeometryReferences)
        {
            if (oldGeometryReferences == null)
            {
                return;
            }

            // Null or dead references and empty locations are skipped. Files are only copied to
            // backup, never removed.
            foreach (DataReference oldRef in oldGeometryReferences)
            {
                if (oldRef != null && oldRef.IsAlive)
                {
                    string fileName = DataModelHelper.GetProperty<string>(context, oldRef, "Location");
                    if (!string.IsNullOrEmpty(fileName))
                    {
                        BackupFile(context, fileName, false);
                    }
                }
            }
        }

        /// <summary>
        /// Determines whether the container is consuming ACPSetupData from upstream.
        /// </summary>
        /// <param name="context">IQueryContext.</param>
        /// <param name="selectedContainer">The selected container.</param>
        /// <returns>True if it is, false otherwise.</returns>
        public static bool IsConsumingACPSetupDataFromUpstreamSystem(IQueryContext context, DataContainerReference selectedContainer)
        {
            DataContainerReference sourceContainer;
            return IsConsumingACPSetupDataFromUpstreamSystem(context, selectedContainer, out sourceContainer);
        }

        /// <summary>
        /// Determines whether the container is consuming ACP setup data from upstream.
        /// </summary>
        /// <param name="context">IQueryContext.</param>
        /// <param name="selectedContainer">The selected container.</param>
        /// <param name="sourceContainer">The source container to use.</param>
        /// <returns>True if it is, false otherwise.</returns>
        public static bool IsConsumingACPSetupDataFromUpstreamSystem(IQueryContext context, DataContainerReference selectedContainer, out DataContainerReference sourceContainer)
        {
            sourceContainer = null;
            List<DataContainerReference> existingACPMeshContainer;
            var sources = GetSourcesForContainerQuery.InvokeAndWait(context, selectedContainer);
            // Only the first ACPSetupData source is returned. A container without that slot yields
            // false with a null source.
            sources.TryGetValue("ACPSetupData", out existingACPMeshContainer);

            if (existingACPMeshContainer != null && existingACPMeshContainer.Count > 0)
            {
                sourceContainer = existingACPMeshContainer.First();
            }

            return sourceContainer != null;
        }
        #endregion
    }
}
