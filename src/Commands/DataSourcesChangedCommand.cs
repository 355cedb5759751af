using System.Collections.Generic;
using Ansys.Core.Commands;
using Ansys.Core.Commands.Parameters;
using Ansys.Core.DataModel;
using Ansys.Core.DataModel.ProjectSystem;
using ACP.DataModel;
using Ansys.ProjectSchematic;
using Ansys.Core;
using System.Linq;
using Ansys.Utilities;

namespace ACP.Commands
{
    /// <summary>
    /// Base class for the commands which handle changes of the upstream data sources of a container.
    /// </summary>
    public abstract class DataSourcesChangedCommand : ICommand
    {
        /// <summary>
        /// Stores the results of the derived query method in the class to be used
        /// by its derived classes.
        /// </summary>
        protected UpstreamConnectionsObject UpstreamConnections;

        /// <summary>
        /// A helper method used to get the results data object from the container reference.
        /// </summary>
        /// <param name="context">The current context which is being passed. </param>
        /// <param name="adDataContainer">The container in which the UpstreamConnectionsObject is located.</param>
        /// <returns>The upstream connections object (so this can be updated as downstream id's are added).</returns>
        public static UpstreamConnectionsObject GetUpstreamConnections(IQueryContext context, DataContainerReference adDataContainer)
        {
            IEnumerable<DataReference> drList;
            using (context.ContainerReadLock(adDataContainer))
            {
                drList = context.Project.GetAllDataReferences(adDataContainer);
            }

            foreach (var tmp in drList)
            {
                // Only the first object of this type is used. If that first one does not implement
                // the class, the method throws instead of checking later ones.
                if (tmp.Type == "ACPUpstreamConnectionsObject")
                {
                    using (context.ContainerReadLock(tmp.Container))
                    {
                        if (context.Project.Implements<UpstreamConnectionsObject>(tmp))
                        {
                            return context.Project.Bind<UpstreamConnectionsObject>(tmp);
                        }
                        throw new UserReadableFailureException("The Upstream connections object does not implement the UpstreamConnectionsObject class").SetIncludeCallStack(false);
                    }
                }
            }
            throw new UserReadableFailureException(
                Ansys.Core.Locale.Message.Format("We could not find the UpstreamConnections data object in the container")).SetIncludeCallStack(false);
        }

        /// <summary>
        /// A helper method used to get a downstream connections object from the container reference.
        /// </summary>
        /// <param name="context">The current context which is being passed. </param>
        /// <param name="dataContainerReference">The container in which the downstream connections object is (expected) to be located.</param>
        /// <returns>The downstream connections object in the data container which is passed in.</returns>
        public static DownstreamConnectionsObject GetDownstreamConnections(IQueryContext context, DataContainerReference dataContainerReference)
        {
            IEnumerable<DataReference> drList;
            using (context.ContainerReadLock(dataContainerReference))
            {
                drList = context.Project.GetAllDataReferences(dataContainerReference);
            }

            foreach (var tmp in drList)
            {
                // Only the first object of this type is used; any later ones are ignored.
                if (tmp.Type == "ACPDownstreamConnectionsObject")
                {
                    using (context.ContainerReadLock(tmp.Container))
                    {
                        if (context.Project.Implements<DownstreamConnectionsObject>(tmp))
                        {
                            return context.Project.Bind<DownstreamConnectionsObject>(tmp);
                        }
                        else
                        {
                            throw new UserReadableFailureException("The downstream connections object does not implement the DownstreamConnectionsObject class.").SetIncludeCallStack(false);
                        }
                    }
                }
            }
            // The downstream lookup reuses the upstream wording in its not-found message.
            throw new UserReadableFailureException(
                Ansys.Core.Locale.Message.Format("We could not find the UpstreamConnections data object in the container")).SetIncludeCallStack(false);
        }

        /// <summary>Processes all upstream data sources and releases the connections which are no longer in use.</summary>
        /// <param name="context">The current context which is passed in.</param>
        public void Execute(IFullContext context)
        {
            // we need the UpstreamConnections object so that we can associate values with it
            UpstreamConnections = GetUpstreamConnections(context, Container);
            SourceHelper = new DataSourceHelper(context);
            // This must run before the loop. Connections that are neither added nor marked as
            // processed during the loop are the ones RetrieveObsoleteConnections reports
            // afterwards.
            UpstreamConnections.StartProcessingSources();
            // Now loop through all the upstream data containers
            IEnumerable<KeyValuePair<string, List<DataContainerReference>>> d = SourceContainers;
            foreach (KeyValuePair<string, List<DataContainerReference>> tmp in d)
            {
                switch (tmp.Key)
                {
                    case "SimulationGeneratedMesh":
                        HandleContainers(context, tmp.Key, "ANSYSHDF5Model", tmp.Value, Container);
                        break;
                    case "EngineeringData":
                        HandleContainers(context, tmp.Key, "material", tmp.Value, Container);
                        break;
                    case "Geometry":
                        HandleContainers(context, tmp.Key, "STEPGeometry", tmp.Value, Container);
                        break;
                    case "MechanicalSolution":
                        HandleContainers(context, tmp.Key, "SimulationResultsFile", tmp.Value, Container);
                        break;
                    case "MAPDLSolution":
                        HandleContainers(context, tmp.Key, "AuxiliaryFiles", tmp.Value, Container);
                        break;
                    case "ACPSetupData":
                        HandleContainers(context, tmp.Key, "ACPSetupData", tmp.Value, Container);
                        break;
                    default:
                        // Any key not listed above is passed as its own data type.
                        HandleContainers(context, tmp.Key, tmp.Key, tmp.Value, Container);
                        break;
                }
            }

            // This runs only after every source key has been handled, so a connection still in use
            // by any key is already marked and is not released.
            RemoveAllObsoleteConnections(context);
        }

        /// <summary>gets the containers that are handled by the logic in this class.</summary>
        public abstract DataContainerReference Container { get; set; }

        /// <summary>gets the last data from the source containers that are handled by the logic in this class.</summary>
        public abstract SourceContainerDictionary SourceContainers { get; set; }
        protected DataSourceHelper SourceHelper;

        /// <summary>
        /// Virtual handles the logic associated with adding DAB objects to the Upstream connections object which will be added into the application container.
        /// </summary>
        /// <param name="context">The context passed in to the derived classes.</param>
        /// <param name="entityType">The entity type of the data being passed in (this is the actual entity type and does not include the value_ prefix if this is a value).</param>
        /// <param name="dataType">An overloaded data Type.  This allows us to specify that we want a value from Ansys.ACT.Automation.Mechanical.MaterialProperty.Density for instance.</param>
        /// <param name="containers">The source containers to iterate through.</param>
        /// <param name="masterContainer">The application container which is used to add the data objects to.</param>
        protected virtual void HandleContainers(IProtectedContext context, string entityType, string dataType, List<DataContainerReference> containers, DataContainerReference masterContainer)
        {
            bool hasFound2Dgeometry = false;
            foreach (var tmp in containers)
            {
                // A connection already recorded for this entity type and container is only marked
                // as processed. No second AcquireDataConnection is sent, which keeps one
                // connection key per source.
                bool connectionFound = UpstreamConnections.FindConnection(entityType, tmp);
                if (!connectionFound)
                {
                    // Then this is a new connection, we should establish a connection in the source, and cache its data connection object into the upstreams connections object
                    var dict = new ArgumentDictionary();
                    var argKey = new Output<System.Guid>();
                    // With a null or empty data type, the DataType argument is left out of the
                    // call entirely rather than passed empty.
                    if (!string.IsNullOrEmpty(dataType))
                        dict.Add("DataType", dataType);
                    dict.Add("ConnectionKey", argKey);

                    DataReference dr;
                    dr = SourceHelper.GetEntity(tmp, entityType);
                    // If the source has no entity of this type, nothing is acquired or recorded.
                    // The pair is then looked up again as new on the next run.
                    if (dr != null)
                    {
                        context.InvokeMethodAndWait(dr, "AcquireDataConnection", dict);
                        // The key written by AcquireDataConnection is stored with the connection,
                        // because the same key has to be passed back to ReleaseDataConnection when
                        // the connection becomes obsolete.
                        UpstreamConnections.AddConnection(entityType, tmp, dr, argKey.Get());
                    }
                }
                else
                {
                    // If the connection has been found, mark it as processed in this loop so that it isn't disposed of later.
                    UpstreamConnections.MarkConnectionAsProcessed(entityType, tmp);
                }
                if (entityType == "Geometry")
                {
                    // The default is 3D, so a container with no Geometry entity, or an empty
                    // result, is never treated as 2D.
                    Ansys.DesignModeler.Core.DataModel.enumAnalysisType analysisType = Ansys.DesignModeler.Core.DataModel.enumAnalysisType.Threed;
                    var geometryDrs = Ansys.Addins.Infrastructure.StaticHelpers.ProjectSchematicHelper.GetDataReferencesByType(context, tmp, "Geometry");
                    if (geometryDrs != null)
                    {
                        DataReference geometryDr = ListOperations.TryFirst(geometryDrs);
                        if (geometryDr != null)
                        {
                            using (context.ContainerReadLock(geometryDr.Container))
                            {
                                analysisType = (Ansys.DesignModeler.Core.DataModel.enumAnalysisType)context.Project.GetProperty(geometryDr, "GeometryImportAnalysisType");
                            }
                        }
                    }
                    if (analysisType == Ansys.DesignModeler.Core.DataModel.enumAnalysisType.Twod)
                    {
                        // The container type decides whether the setup or the results data object
                        // receives the 2D flag. For any other container type, neither object is
                        // touched.
                        if (context.Project.GetContainerType(Container) == "ACP.Addin:SetupContainer")
                        {
                            var setupData = ACP.DataModel.Utilities.GetSetupDataObjectFromContainerRef(context, Container);
                            if (setupData != null)
                            {
                                setupData.GeometryIs2D = true;
                            }
                        }

                        if (context.Project.GetContainerType(Container) == "ACP.Addin:ResultsContainer")
                        {
                            var resultsData = ACP.DataModel.Utilities.GetResultsDataObjectFromContainerRef(context, Container);
                            if (resultsData != null)
                            {
                                resultsData.GeometryIs2D = true;
                            }
                        }

                        hasFound2Dgeometry = true;
                    }
                }
            }
            if (hasFound2Dgeometry)
            {
                string message = Ansys.Core.Locale.Message.Format("A Geometry component has the property \"Analysis Type\" set to 2D.\n" +
                                                                  "This is not compatible with ACP.\n");
                message += Ansys.Core.Locale.Message.Format("The {0} cell will be disabled until all Geometry components have the property \"Analysis Type\" set to 3D.",
                                                            Container.Name);
                // The failure is raised as an information message and only after every container
                // has been processed. Connections acquired in this call are therefore already
                // recorded, but RemoveAllObsoleteConnections in Execute is not reached.
                throw new UserReadableFailureException(message).SetIncludeCallStack(false).SetMessageType(Ansys.Core.Messaging.MessageType.Information);
            }
        }

        /// <summary>Removes all of the data sources which are no longer in use by the application.</summary>
        /// <param name="context">The context which is passed into the class. </param>
        protected virtual void RemoveAllObsoleteConnections(IFullContext context)
        {
            List<string> entityTypes;
            List<DataContainerReference> dataReferenceContainers;
            List<DataReference> dataReferences;
            List<System.Guid> matPropertiesKeys;
            // The four lists are parallel, so index i in each refers to the same obsolete
            // connection. They must stay the same length for the loop below.
            UpstreamConnections.RetrieveObsoleteConnections(out entityTypes, out dataReferenceContainers, out dataReferences, out matPropertiesKeys);

            for (int i = 0; i < entityTypes.Count; i++)
            {
                // A release is sent only when the source container still exists. The entry is
                // dropped from the connections object below either way, so a connection whose
                // source is gone is forgotten without a release call.
                if (dataReferenceContainers[i].IsAlive)
                {
                    var dict = new ArgumentDictionary { { "ConnectionKey", matPropertiesKeys[i] } };
                    context.InvokeMethodAndWait(dataReferences[i], "ReleaseDataConnection", dict);
                }
            }

            // This runs after the loop, so it also drops entries whose container was no longer
            // alive and received no release.
            UpstreamConnections.RemoveObsoleteConnections();
        }
    }
}
