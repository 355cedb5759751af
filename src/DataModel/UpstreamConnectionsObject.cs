using System;
using System.Collections.Generic;
using System.Linq;
using Ansys.Core.Commands;
using Ansys.Core.DataModel;
using Ansys.Core.DataModel.DataObjects;
using Ansys.Core.DataModel.ProjectSystem;
using Ansys.Core.DataSpecs;
using Ansys.Core.Locale;
using Ansys.Utilities.Collections;

namespace ACP.DataModel
{
    [DataEntity("ACPUpstreamConnectionsObject", Usage = SpecUsage.Required, Exposure = ExposureLevel.Private)]
    public class UpstreamConnectionsObject : DataObject
    {
        /// <summary>
        /// definition of the version number variable and all version numbers
        /// this is used to accept simulations PRIOR to v12
        /// because the name (containers) aren't stored, we need
        /// to grab the default ones. This assumes that the saved simulation
        /// referenced these container instances. This can't be guaranteed
        /// but the risk is considered low. To eliminate the risk, the user
        /// can disconnect and then re-connect the component.
        /// </summary>
        private static int R12011 = 1;
        private static int R12012 = 2;
        private static int R1211 = 3;
        private static int R1301 = 5;

        /// <summary>
        /// The outer key is the connection type; the inner key is the upstream container. Each
        /// container appears at most once per type, but the same container may appear under several
        /// types.
        /// </summary>
        readonly Dictionary<string, Dictionary<DataContainerReference, UpstreamConnections>> _typeToConnections;

        /// <summary>
        /// The constructor for this class.
        /// </summary>
        /// <param name="name">The data object name.</param>
        /// <param name="owningContainer">The owning data object container.</param>
        public UpstreamConnectionsObject(string name, DataObjectContainer owningContainer)
            : base(name, owningContainer)
        {
            // Initialize the upstream connections. 
            _typeToConnections = new Dictionary<string, Dictionary<DataContainerReference, UpstreamConnections>>();
        }

        public Dictionary<string, Dictionary<DataContainerReference, UpstreamConnections>> GetUpstreamConnectionData()
        {
            return _typeToConnections;
        }

        /// <summary>
        /// Merges without overwriting: an existing type or container keeps its current entry. A new
        /// type adds the caller's inner dictionary itself, so later changes are shared with the
        /// caller.
        /// </summary>
        public void SetUpstreamConnectionData(Dictionary<string, Dictionary<DataContainerReference, UpstreamConnections>> data)
        {
            foreach (var typeConnections in data)
            {
                if(!_typeToConnections.ContainsKey(typeConnections.Key))
                    _typeToConnections.Add(typeConnections.Key, typeConnections.Value);
                else
                {
                    foreach (var containerConnection in typeConnections.Value.Where(kp=>!_typeToConnections[typeConnections.Key].ContainsKey(kp.Key)))
                    {
                        _typeToConnections[typeConnections.Key].Add(containerConnection.Key,containerConnection.Value);
                    }
                }
            }
        }

        /// <summary>
        /// Add the connection information for a specific upstream container.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="container"></param>
        /// <param name="entity"></param>
        /// <param name="connectionKey"></param>
        public void AddConnection(string type, DataContainerReference container, DataReference entity, Guid connectionKey)
        {
            // A repeated type/container pair is ignored, so the first entity and Guid stay in
            // place, including their Processed flag.
            var connectionInfo = new UpstreamConnections(entity, type, connectionKey);

            if (!_typeToConnections.ContainsKey(type))
            {
                _typeToConnections.Add(type, new Dictionary<DataContainerReference, UpstreamConnections>());
                var typeConnections = _typeToConnections[type];
                typeConnections.Add(container, connectionInfo);
                // We know it exists or we wouldn't have added it. 
                connectionInfo.Processed = true;
                return;
            }
            if (_typeToConnections[type].ContainsKey(container))
                return;

            _typeToConnections[type].Add(container, connectionInfo);
            // We know it exists or we wouldn't have added it. 
            connectionInfo.Processed = true;
        }

        /// <summary>
        /// Search for a connection. True iff the connection is found.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="container"></param>
        public bool FindConnection(string type, DataContainerReference container)
        {
            UpstreamConnections connection = FindInternalConnection(type, container);
            return (connection != null);
        }

        /// <summary>
        /// Find the connection information for a specific type and container.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="container"></param>
        /// <returns></returns>
        private UpstreamConnections FindInternalConnection(string type, DataContainerReference container)
        {
            if (_typeToConnections.ContainsKey(type) && _typeToConnections[type].ContainsKey(container))
            {
                return _typeToConnections[type][container];
            }
            return null;
        }

        /// <summary>
        /// Get the total number of connections.
        /// </summary>
        /// <returns></returns>
        public int GetConnectionsCount()
        {
            return _typeToConnections.Values.Sum(connections => connections.Count);
        }

        /// <summary>
        /// Find the connection and mark it as verified if it exists.
        /// </summary>
        /// <param name="type"></param>
        /// <param name="container"></param>
        /// <exception cref="Exception"></exception>
        public void MarkConnectionAsProcessed(string type, DataContainerReference container)
        {
            // Throws rather than silently skipping, because callers are expected to mark only
            // connections they know were added.
            UpstreamConnections connection = FindInternalConnection(type, container);
            if (connection == null)
            {
                throw new Exception("We should have a valid connection for the type (" + type
                    + ") and this container (" + container + ")");
            }
            connection.Processed = true;
        }

        /// <summary>
        /// Remove all the unverified connections. Typically. this is called
        /// when starting to process connections to handle changes in the
        /// upstream connections. Processed connections are removed via calls to
        /// MarkConnectionAsProcessed(...).
        /// </summary>
        public void RemoveAllConnections()
        {
            // Passing false removes every connection regardless of Processed and drops all types.
            RemoveInternalConnections(false);
        }

        private void RemoveInternalConnections(bool bUseProcessedFlag)
        {
            List<string> emptyTypes = new List<string>();
            foreach (var pair in _typeToConnections /* Typically there is only ever one. */)
            {
                List<DataContainerReference> removedConnections = new List<DataContainerReference>();
                foreach (KeyValuePair<DataContainerReference, UpstreamConnections> connection in pair.Value)
                {
                    if (bUseProcessedFlag)
                    {
                        // Method will only remove a connection if unverified.
                        if (!connection.Value.Processed)
                        {
                            removedConnections.Add(connection.Key);
                        }
                    }
                    else
                    {
                        removedConnections.Add(connection.Key);
                    }
                }
                // Removal is collected first and applied afterwards because a Dictionary cannot be
                // modified while it is being enumerated.
                foreach (DataContainerReference container in removedConnections)
                {
                    pair.Value.Remove(container);
                }
                // If this type is empty, remove it to avoid having to iterate 
                // through its empty table in the future unless it gets re-added. 
                if (pair.Value.Count == 0)
                {
                    emptyTypes.Add(pair.Key);
                }
            }
            foreach (string emptyType in emptyTypes)
            {
                _typeToConnections.Remove(emptyType);
            }
        }

        /// <summary>
        /// Remove obsolete connections. Typically, this is used after processing 
        /// all valid connections via calls to MarkConnectionAsProcessed(). Anything 
        /// that is still unverified is assumed to represent a connection which is 
        /// no longer being used.
        /// </summary>
        public void RemoveObsoleteConnections()
        {
            // Removes only entries whose Processed flag is false. Call StartProcessingSources
            // first, then mark the live ones, or stale flags survive.
            RemoveInternalConnections(true);
        }

        /// <summary>
        /// Utility method to pull out a key and a DataReference which is the key.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="type"></param>
        /// <param name="container"></param>
        /// <param name="key"></param>
        /// <param name="dataEntity"></param>
        /// <exception cref="ApplicationException"></exception>
        public void RetrieveConnection(IFullContext context, string type, DataContainerReference container, out Guid key, out DataReference dataEntity)
        {
            var connection = FindInternalConnection(type, container);
            if(connection == null)
            {
                string details = Message.Format("Failed to find the connection information. This may be because the selected system in not compatible with ACP.");
                throw new ApplicationException(details);
            }
            key = connection.Connection;
            dataEntity = connection.Entity;
        }

        /// <summary>
        /// Utility method to pull out a key and a DataReference which is the key. This is a mammoth 
        /// copy and paste of the above form. Given the complexity for querying, this seemed
        /// to be the lesser of the evils.
        /// </summary>
        /// <param name="context"></param>
        /// <param name="type"></param>
        /// <param name="container"></param>
        /// <param name="key"></param>
        /// <param name="dataEntity"></param>
        /// <exception cref="ApplicationException"></exception>
        public void RetrieveConnection(IQueryContext context, string type, DataContainerReference container, out Guid key, out DataReference dataEntity)
        {
            var connection = FindInternalConnection(type, container);
            if (connection == null)
            {
                string details = Message.Format("Failed to find the connection information. This may be because the selected system in not compatible with ACP.");
                throw new ApplicationException(details);
            }
            key = connection.Connection;
            dataEntity = connection.Entity;
        }

        /// <summary>
        /// Fill the passed in lists with the obsolete data for processing.
        /// </summary>
        /// <param name="types"></param>
        /// <param name="containers"></param>
        /// <param name="entities"></param>
        /// <param name="connections"></param>
        public void RetrieveObsoleteConnections(out List<string> types, out List<DataContainerReference> containers, out List<DataReference> entities, out List<Guid> connections)
        {
            types = new List<string>();
            containers = new List<DataContainerReference>();
            entities = new List<DataReference>();
            connections = new List<Guid>();

            // Lists only unprocessed entries without removing them, so call this before
            // RemoveObsoleteConnections. The four lists run in parallel by index.
            var connectionList = from pair in _typeToConnections.Values
                                 from connection in pair
                                 where connection.Value.Processed == false
                                 select connection;

            foreach(var connection in connectionList)
            {
                types.Add(connection.Value.Type);
                containers.Add(connection.Key);
                entities.Add(connection.Value.Entity);
                connections.Add(connection.Value.Connection);
            }
        }
        /// <summary>
        /// Clears every Processed flag. This begins a pass in which each live connection must be
        /// marked again.
        /// </summary>
        public void StartProcessingSources()
        {
            var connectionList = _typeToConnections.Values.SelectMany(pair => pair.Values);

            foreach (var connection in connectionList)
            {
                connection.Processed = false;
            }
        }

        /// <summary>
        /// Clears the flag for this container under every type, so the next
        /// RemoveObsoleteConnections drops it.
        /// </summary>
        public void MarkConnectionAsDead(DataContainerReference container)
        {
            foreach(var connections in _typeToConnections.Values.Where(connections => connections.ContainsKey(container)))
            {
                connections[container].Processed = false;
            }
        }

        /// <summary>
        /// Scans every connection linearly. Returns false when there are none.
        /// </summary>
        public bool HasConnectionByGUID(Guid guid)
        {
            var upstreamConnections = _typeToConnections.Values.SelectMany(connections => connections);
            return upstreamConnections.Any(upstreamConnection => upstreamConnection.Value.Connection.Equals(guid));
        }

        /// <summary>
        /// Augmentation to the set of persisted data
        /// </summary>
        /// <param name="dataPairs">Dictionary holding store values</param>
        /// <param name="context">The protected context</param>
        public override void AugmentPersistedData(IDictionary<string, object> dataPairs, IProtectedContext context)
        {
            base.AugmentPersistedData(dataPairs, context);
            // Version lets ProcessAugmentedPersistedData choose how to rename and match. It must
            // be raised whenever the stored layout or names change.
            dataPairs.Add("Version", CurrentVersion);

            var dataContainers = new Dictionary<string, object>();
            dataPairs.Add("m_TypeToConnections", dataContainers);

            foreach(var outerEntry in _typeToConnections)
            {
                var entityList = new Dictionary<string, object>();
                dataContainers[outerEntry.Key] = entityList;    // add a new paragraph
                int entityCount = 0;
                foreach (var innerEntry in outerEntry.Value)
                {
                    var runDictionary = new Dictionary<string, object>();
                    // Entries are keyed "No0", "No1", ... in enumeration order. The loader depends
                    // on this contiguous numbering.
                    entityList["No" + entityCount] = runDictionary;
                    // The container type and name are stored rather than the reference itself, so
                    // loading can resolve them again with GetContainersByType plus a name match.
                    string type = context.Project.GetContainerType(innerEntry.Key);
                    runDictionary.Add("KeyDataContainerType", type);   // add a new sentence per paragraph
                    runDictionary.Add("KeyDataContainerName", innerEntry.Key.Name);
                    type = context.Project.GetContainerType(innerEntry.Value.Entity.Container);
                    runDictionary.Add("ValueEntityContainerType", type);
                    runDictionary.Add("ValueEntityContainerName", innerEntry.Value.Entity.Container.Name);
                    runDictionary.Add("ValueEntity", innerEntry.Value.Entity.ToString());
                    runDictionary.Add("ValueType", innerEntry.Value.Type);
                    runDictionary.Add("ValueGuid", innerEntry.Value.Connection.ToString());
                    runDictionary.Add("ValueProcessed", innerEntry.Value.Processed.ToString()); 
                    entityCount++;
                }
            }
        }

        /// <summary>
        /// Looking up the properties of a refrence, via entity name doesn't work for versions
        /// prior to V12. These versions resolely used the base name to do lookup since the path
        /// didn't contain any reference to the owning container. This was a mistake that only
        /// wa eliminated post V12 by implementaiton of this class.
        /// 
        /// Archived entities WILL site in containers that have a POST V12 FORMAT (e.g. it has
        /// ':' in the path). SPACEMAN was a container after v12 with recognized entities. Use
        /// this to find the guid of the unnamed (both archived by mult/ntuple component systems
        /// and to find the properties available.
        /// 
        ///  V12 RELEASE 2.0.0
        ///  Inputs->/Materials/materials.xml->StainlessSteel<-Inputs->/input.mapdl
        ///  
        ///  V12B LINUX WINDOWS 4.0.1
        ///  Inputs->/Materials/materials.xml->A<-Inputs->/input_copy
        ///  Looks like they are both entity base name dependent. Caused
        ///  duplicate entries for V12 **
        ///  
        ///  V12B LINUX WINDOWS 6
        ///  Inputs(Archived By MULT/NTUPLE)->/Materials/materials.xml->StainlessSteel<-Inputs(Archived By MULT/NTUPLE)->/input.mapdl
        /// 
        /// V14.X Versions
        ///  From assember
        ///  Inputs->/Materials/materials.xml->StainlessSteel<-Inputs->input.mapdl
        ///  
        ///  Archived to container (Archived By SPACE MAN)
        ///  
        /// 
        /// V15 RX
        ///  Released: SYSTEM->ASSEMBLER 
        ///  Parameterized Assembler Archived Works Famous: GOOD 
        ///  Input->[Ans.ProjectSchematic.Xml.dll|Ans.ProjectSchematic.Xml:Input]:/Materials/materials.xml[StainlessSteel]->Main
        ///  Input->[Ansys.EngineeringData.MatMLReaderWriter.dll|Xml:Input]:/Materials/materials.xml[StainlessSteel]->Main
        /// 
        ///  v16 BL 148246
        ///  put on shelf: GOOD 
        /// 
        ///  v16 B2  148248
        ///  take from shelf first selection : BAD  
        ///  Input->[Ans.ProjectSchematic.Xml.dll|Ans.ProjectSchematic.Xml:Input]:/Materials/materials.xml[StainlessSteel]->Main
        ///  Input->[Ansys.EngineeringData.MatMLReaderWriter.dll|Xml:Input]:/Materials/materials.xml[StainlessSteel]->Main
        ///  
        ///  take from shelf subsequent selections: GOOD 
        ///  Input->[Ans.ProjectSchematic.Xml.dll|Ans.ProjectSchematic.Xml:Input]:/Materials/materials.xml[StainlessSteel]->Main
        ///  Input->[Ansys.EngineeringData.MatMLReaderWriter.dll|Xml:Input]:/Materials/materials.xml[StainlessSteel]->Main
        ///  
        ///  
        ///  Coding Around The Bug
        ///  
        ///  v16 B3  148256
        ///  put on shelf first selection : BAD  
        ///  
        ///  v16 B4  148367
        ///  put on shelf first selection : BAD  
        /// 
        /// v17 B2
        /// NOT FIXED
        ///  [Ans.ProjectSchematic.Xml.dll|Ans.ProjectSchematic.Xml:Input]
        ///  Input->[Ans.ProjectSchematic.Xml.dll|Ans.ProjectSchematic.Xml:Input]:/Materials/materials.xml[StainlessSteel]->Main
        ///  
        ///  replcaced by
        /// 
        ///  [Ansys.EngineeringData.MatMLReaderWriter.dll|Xml:Input]
        ///  Input->[Ansys.EngineeringData.MatMLReaderWriter.dll|Xml:Input]:/Materials/materials.xml[StainlessSteel]->Main
        /// </summary>
        /// <param name="dataPairs">Loaded data</param>
        /// <param name="context">The protected context</param>
        public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
        {
            base.ProcessAugmentedPersistedData(dataPairs, context);
            int version;
            if (!dataPairs.ContainsKey("Version"))
                version = R12011;   // Pre V12 Sims
            else
                version = (int) dataPairs["Version"];
            // Every save writes "m_TypeToConnections", so a missing key means the stored data is
            // not from this class; the cast throws on any other stored shape.
            var data = (Dictionary<string, object>)dataPairs["m_TypeToConnections"];
            foreach (var entry in data)
            {
                var list = (Dictionary<string, object>) entry.Value;
                var newEntry = new Dictionary<DataContainerReference, UpstreamConnections>();
                string entryKey = entry.Key;
                // Before R1301 the type key was named "SimulationSetupData"; it is renamed so
                // lookups use the current name. Entity strings and value types below get the same
                // rename.
                if ((version < R1301) && (entryKey == "SimulationSetupData"))
                    entryKey = "MechanicalSetup";
                // Add throws on a duplicate key, so loading assumes the dictionary starts empty.
                // This holds for a freshly constructed object but not if data was set beforehand.
                _typeToConnections.Add(entryKey, newEntry);

                int cnt = 0;
                foreach (var innerEntry in list)
                {
                    // Entries are read by the positional key "No" + cnt rather than innerEntry, so
                    // saved keys must run No0, No1, ... with no gaps. A gap throws
                    // KeyNotFoundException before the count is reached.
                    Dictionary<string, object> runDictionary = (Dictionary<string, object>)list["No" + cnt.ToString()];
                    String containerType = (String) runDictionary["KeyDataContainerType"];
                    // Type names saved with the short "Ans." prefix are widened to "Ansys.", e.g.
                    // "Ans.Simulation.Core.Addin:SimulationModel" becomes
                    // "Ansys.Simulation.Core.Addin:SimulationModel".
                    if (containerType.StartsWith("Ans."))
                    {
                        containerType = "Ansys" + containerType.Substring(3);
                    }

                    var containerList = new List<DataContainerReference>(context.Project.GetContainersByType(containerType));

                    // For R12011 and R12012 data, SimulationModel containers may now be registered
                    // under the Meshing add-in type, so both type lists are searched. The original
                    // type's containers come first in the list.
                    if (version <= R12012)
                    {
                        // old V12 dlls
                        if ((containerType == "Ans.Simulation.Core.Addin:SimulationModel") || (containerType == "Ansys.Simulation.Core.Addin:SimulationModel"))
                        {
                            // New V12 dll
                            containerType = "Ansys.Meshing.Core.Addin:SimulationModel";
                            // containers of this type will be of masses amounts of "SimulationModel" Since versions
                            // before v12 used base name to store connections, we need to use them here
                            containerList.AddRange(context.Project.GetContainersByType(containerType));
                        }
                    }

                    var name = (string)runDictionary["KeyDataContainerName"];
                    DataContainerReference keyContainerReference = null;
                    foreach (var container in containerList)
                    {
                        // Pre-V12 data stored only the base name, so matching is by BaseName and
                        // the first container with that base name wins. This is the assumption
                        // described in the version-number comment above.
                        if (version == R12011)
                        {
                            if (container.BaseName != name)
                                continue;
                            keyContainerReference = container;
                            break;
                        }

                        // If no container matches, keyContainerReference stays null and is still
                        // used as the dictionary key below; Dictionary.Add throws
                        // ArgumentNullException on a null key.
                        if (container.Name != name)
                            continue;
                        keyContainerReference = container;
                        break;
                    }
                    containerType = (string)runDictionary["ValueEntityContainerType"];
                    // The same list is reused for the value container, so it must be cleared or
                    // key-type containers could match the value name.
                    containerList.Clear();
                    if (containerType.StartsWith("Ans."))
                    {
                        containerType = "Ansys" + containerType.Substring(3);
                    }
                    containerList.AddRange(context.Project.GetContainersByType(containerType));

                    if (version <= R12012)
                    {
                        // old V12 dlls
                        if ((containerType == "Ans.Simulation.Core.Addin:SimulationModel") || (containerType == "Ansys.Simulation.Core.Addin:SimulationModel"))
                        {
                            // New V12 dll
                            containerType = "Ansys.Meshing.Core.Addin:SimulationModel";
                            // containers of this type will be of masses amounts of "SimulationModel" Since versions
                            // before v12 used base name to store connections, we need to use them here
                            containerList.AddRange(context.Project.GetContainersByType(containerType));
                        }
                    }

                    name = (string)runDictionary["ValueEntityContainerName"];
                    DataContainerReference valueContainerReference = null;
                    foreach (var container in containerList)
                    {
                        if (version == R12011)
                        {
                            if (container.BaseName != name)
                                continue;
                            valueContainerReference = container;
                            break;
                        }
                        if (container.Name != name)
                            continue;
                        valueContainerReference = container;
                        break;
                    }

                    IEnumerable<DataReference> refs;
                    // The read lock covers only the call that fetches references. refs is then
                    // enumerated outside the lock, so any lazy enumeration runs unlocked.
                    using (context.ContainerReadLock(valueContainerReference))
                    {
                        refs = context.Project.GetAllDataReferences(valueContainerReference);
                    }
                    var valueEntity = (string) runDictionary["ValueEntity"];
                    if ((version < R1301) && valueEntity.Contains("SimulationSetupData"))
                    {
                        valueEntity = valueEntity.Replace("SimulationSetupData", "MechanicalSetup");
                    }
                    // If nothing matches, entity stays null and the connection is stored with a
                    // null Entity. A later save then dereferences Entity.Container.
                    DataReference entity = null;
                    foreach (var reference in refs)
                    {
                        // An exact string match wins. For R1211 and older, stored strings may use
                        // the older SimulationModel/SimulationMesh names, so the current reference
                        // string is rewritten to the old name before comparing.
                        if (valueEntity == reference.ToString())
                        {
                            entity = reference;
                            break;
                        }

                        if (version <= R1211)
                        {
                            // Previous internal storage mechanism
                            string oldReferenceName = reference.ToString().Replace("MechanicalModel", "SimulationModel");
                            if (valueEntity == oldReferenceName)
                            {
                                entity = reference;
                                break;
                            }

                            oldReferenceName = reference.ToString().Replace("MechanicalMesh", "SimulationMesh");
                            if (valueEntity == oldReferenceName)
                            {
                                entity = reference;
                                break;
                            }
                        }
                    }

                    var entityType = (string)runDictionary["ValueType"];
                    if ((version < R1301) && entityType.Contains("SimulationSetupData"))
                    {
                        entityType = entityType.Replace("SimulationSetupData", "MechanicalSetup");
                    }

                    // The Guid and Processed flag are parsed from the exact strings written by
                    // AugmentPersistedData (Guid.ToString and bool.ToString). Other formats throw
                    // FormatException.
                    var guid = new Guid((string)runDictionary["ValueGuid"]);
                    var upstreamConnection = new UpstreamConnections(entity, entityType, guid)
                                                 {Processed = bool.Parse((string)runDictionary["ValueProcessed"])};

                    newEntry.Add(keyContainerReference, upstreamConnection);
                    cnt++;
                }
            }
        }

        /// <summary>
        /// The current version of this file
        /// </summary>
        private static readonly int CurrentVersion = R1301;
    }
}
