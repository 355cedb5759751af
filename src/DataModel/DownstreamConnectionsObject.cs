using System;
using System.Collections.Generic;
using System.Linq;
using Ansys.Addins.Infrastructure.StaticHelpers;
using Ansys.Core.Commands;
using Ansys.Core.DataModel;
using Ansys.Core.DataModel.DataObjects;
using Ansys.Core.DataModel.ProjectSystem;
using Ansys.Core.DataSpecs;
using Ansys.Core.FileManagement;
using Ansys.Core.FileManagement.Queries;
using Ansys.Core.Locale;
using Ansys.Utilities.Collections;
using ACP;

namespace ACP.DataModel
{
	/// <summary>
	/// This is an implementation of a data model entity, it contains data as well as behavior and event handling code
	/// </summary>
	[DataEntity("ACPDownstreamConnectionsObject", Usage = SpecUsage.Internal, Exposure = ExposureLevel.TechnologyDeveloper)]
	public class DownstreamConnectionsObject : DataObject
	{
		/// <summary>
		/// Persisted as "Version" on save; data without that key is read as this version, and
		/// anything older is ignored on load.
		/// </summary>
		private static readonly int R140 = 1;
		private static readonly int CurrentVersion = R140;
		/// <summary>
		/// Keyed by data type. A type stays here only while its request still holds at least one
		/// connection key.
		/// </summary>
		private readonly Dictionary <string, DataRequest> _dataTypeToRequests;
		/// <summary>
		/// Maps each connection Guid to its data type, so every Guid here must have a matching
		/// entry in _dataTypeToRequests.
		/// </summary>
		private readonly Dictionary <Guid, string> _connectionToDataTypes;
		/// <summary>
		/// Returns the number of downstream connections
		/// </summary>
		public int ConnectionsCount
		{
			get
			{
				return _connectionToDataTypes.Count;
			}
		}
		/// <summary>
		/// Construct a downstream connection for a new DataObject
		/// </summary>
		public DownstreamConnectionsObject(string name, DataObjectContainer owningContainer)
			:
			base(name, owningContainer)
		{
			_dataTypeToRequests = new Dictionary<string, DataRequest>();
			_connectionToDataTypes = new Dictionary<Guid, string>();
		}
		/// <summary>
		/// Adds a Connection which is assumed to represents a consumer of the particular type of data in the data entity passed in 
		/// and to produce that if it doesn't already exist.
		/// </summary>
		public Guid AddConnection(IFullContext context, DataReference dataEntity, string dataType)
		{
			// The request is created only for the first connection of a type, and later
			// connections of that type reuse it even if dataEntity differs.
			if (!_dataTypeToRequests.ContainsKey(dataType))
			{
				_dataTypeToRequests.Add(dataType, new DataRequest(null, dataEntity));
				// if this is the first connection after a switch from System to Analysis (Bug 286507) 
				// then modify the tab state
				SetupDataObject setupData = Utilities.GetSetupDataObjectFromContainerRef(context, this.Container.ContainerReference);
				using (((IWriteLockContainer)context).ContainerWriteLock(this.Container.ContainerReference))
				{
					// The flag is cleared and the container marked modified when no transfer files
					// exist yet or when the flag was set beforehand.
					if (setupData.CDBTransfers == null || setupData.CDBTransfers.Count <= 0 || setupData.ModifyStateOnDownstreamConnection)
					{
						setupData.ModifyStateOnDownstreamConnection = false;
						Container.SignalModified();
					}
				}
			}
			// Registration is always done here, whether or not the request is new, so both
			// dictionaries stay in step.
			Guid guid = _dataTypeToRequests[dataType].AddConnection();
			_connectionToDataTypes[guid] = dataType;
			return guid;
		}

		/// <summary>
		/// Checks to see whether this object has a connection of particular type for a valid entity with an attached reference data entity.
		/// </summary>
		public bool ContainsConnectionOfDataType(string dataType)
		{
			if (_dataTypeToRequests == null) return false;
			// Only the first matching request decides the result. With no match, FirstOrDefault
			// yields false.
			return _dataTypeToRequests.Values
				.Where(dataRequest => dataRequest != null)
				.Where(dataRequest => dataRequest.Entity != null)
				.Where(dataRequest => dataRequest.Entity.Type == dataType)
				.Select(dataRequest => !dataRequest.IsEmpty()).FirstOrDefault();
		}

		/// <summary>
		/// Checks to see whether this object has a connection request of particular type.
		/// </summary>
		public bool ContainsConnectionOfType(string dataType)
		{
			return _dataTypeToRequests.ContainsKey(dataType);
		}

		/// <summary>
		/// Retrieve the request types.
		/// </summary>
		/// <returns></returns>
		public List<string> GetTypes()
		{
			return (from pair in _dataTypeToRequests
					select pair.Key).ToList();
		}

		/// <summary>
		/// Removes a particular type of connection if it exists in the current data entity.
		/// </summary>
		public bool RemoveConnection(IProtectedContext context, Guid connectionKey, out string dataTypeOutput)
		{
			// An unknown key is treated as a broken invariant and throws instead of returning
			// false.
			if (!_connectionToDataTypes.ContainsKey(connectionKey)) throw new Exception("We should have this connection registered : " + connectionKey);
			string dataType = _connectionToDataTypes[connectionKey];
			dataTypeOutput = dataType;
			DataRequest dataRequest = _dataTypeToRequests[dataType];
			dataRequest.RemoveConnection(connectionKey);
			_connectionToDataTypes.Remove(connectionKey);
			// Returns true only when this removal emptied the request, in which case the whole
			// type is dropped.
			if (!dataRequest.IsEmpty()) return false;
			_dataTypeToRequests.Remove(dataType);
			return true;
		}

		/// <summary>
		/// Retrieves the computed data associated with the connection passed in.
		/// </summary>
		public DataReference RetrieveData(IFullContext context, Guid connectionKey)
		{
			if (!_connectionToDataTypes.ContainsKey(connectionKey)) throw new Exception("We should have this connection registered : " + connectionKey);
			var dataType = _connectionToDataTypes[connectionKey];
			var dataRequest = _dataTypeToRequests[dataType];

			SetupDataObject setupData = Utilities.GetSetupDataObjectFromContainerRef(context, this.Container.ContainerReference);
			// The transfer list is copied into the entity's AuxiliaryFiles, and an empty set is
			// used when no transfers exist or the list is null.
			DataReferenceSet files = setupData.CDBTransfers != null && setupData.CDBTransfers.Count > 0 ? new DataReferenceSet(setupData.CDBTransfers) : new DataReferenceSet();
			DataModelHelper.SetProperty(context, dataRequest.Entity, "AuxiliaryFiles", files);
			DataModelHelper.SetProperty(context, dataRequest.Entity, "AllowRenumbering", setupData.AllowRenumbering);
			// Build CompositeSectionFiles DataReferenceSet
			Set<DataReference> compositeSectionFilesSetBuilder = new Set<DataReference> ();
			foreach (var file in files)
			{
				string pathXMLName = DataModelHelper.GetProperty<string>(context, file, "Location");
				// Each section file is looked up at the transfer file's path with the extension
				// changed. For example, "a/model.xml" becomes "a/model.h5".
				pathXMLName = System.IO.Path.ChangeExtension( pathXMLName, "h5");
				var compositeSectionFile = GetRegisteredFileQuery.InvokeAndWait(context, pathXMLName);
				// Files that are not registered or no longer alive are skipped, so
				// CompositeSectionFiles can hold fewer entries than AuxiliaryFiles.
				if (compositeSectionFile != null && compositeSectionFile.IsAlive)
				{
					compositeSectionFilesSetBuilder.Add(compositeSectionFile);
				}
			}
			files = new DataReferenceSet(compositeSectionFilesSetBuilder);

			DataModelHelper.SetProperty(context, dataRequest.Entity, "CompositeSectionFiles", files);

			// Only the first transfer file is used as the value of the dataType property.
			if (setupData.CDBTransfers != null && setupData.CDBTransfers.Count > 0)
			{
				DataModelHelper.SetProperty(context, dataRequest.Entity, dataType, setupData.CDBTransfers[0]);
			}

			// The value is read back from the entity rather than taken from CDBTransfers, so with
			// no transfers the previously stored value is returned and cached.
			var setupDataFile = DataModelHelper.GetProperty<DataReference> (context, dataRequest.Entity, dataType);
			dataRequest.Data = setupDataFile;
			return setupDataFile;
		}

		/// <summary>
		/// Impacted by design point update. Replace design point file references for imported file references. Call only when there is an update
		/// </summary>
		public void UpdateFileReferences(IFullContext context)
		{
			foreach (var pair in _dataTypeToRequests)
			{
				var requestEntity = pair.Value.Data;
				// Requests that were never retrieved have no Data and are left untouched.
				if (requestEntity == null) continue;
				var entityInDesignPoint = GetDesignPointFileQuery.InvokeAndWait(context, requestEntity, null);
				// A null lookup result keeps the current reference instead of clearing it.
				if (entityInDesignPoint != null)
				{
					pair.Value.Data = entityInDesignPoint;
				}
			}
		}

		/// <summary>
		/// Provides an opportunity to augment the persisted form of this data entity. 
		/// This typically involves gathering additional runtime data that the entity provides 
		/// that would be useful to persist but that is not provided in the entity's primary persisting 
		/// through it's <see cref="Ansys.Core.DataModel.DataObjects.IDataObject.GetState() "/> and   
		/// <see cref="Ansys.Core.DataModel.DataObjects.IDataObject.LoadState(System.IO.Stream, System.Collections.Generic.IDictionary{System.Guid, ILockable}, Ansys.Core.Commands.IProtectedContext)"/> methods.
		/// </summary>
		/// <param name="dataPairs">The read dictionary of the entity that contains the runtime data it has been persisted</param>
		/// <param name="context">A context with privileges to perform the action under which this handler was invoked</param>
		public override void AugmentPersistedData(IDictionary<string, object> dataPairs, IProtectedContext context)
		{
			base.AugmentPersistedData(dataPairs, context);
			dataPairs.Add("Version", CurrentVersion);
			Dictionary <string, object> dataTypeToRequest = new Dictionary <string, object>();
			dataPairs.Add("m_DataTypeToRequests", dataTypeToRequest);

			foreach (var pair in _dataTypeToRequests)
			{
				// A request whose entity was not found on load has no entity to save.
				if (pair.Value.Entity == null) continue;
				Dictionary <string, object> entityDataContainer = new Dictionary <string, object>();
				// Containers are saved by type and name, not by reference, and the load step
				// resolves them again by that pair.
				string entityContainerType = context.Project.GetContainerType(pair.Value.Entity.Container);
				// The type of a DataContainerReference remains unchanged for a given Container regardless of the 
				// where it is in the project. It can be a project, local project or design point. 
				entityDataContainer.Add("EntityContainerType", entityContainerType);
				entityDataContainer.Add("EntityContainerName", pair.Value.Entity.Container.Name);
				entityDataContainer.Add("Entity", pair.Value.Entity.ToString());
				// Empty strings mark a request without data. The load step relies on an empty
				// DataContainerType to skip resolving the data.
				if (pair.Value.Data == null)
				{
					entityDataContainer.Add("DataContainerType", string.Empty);
					entityDataContainer.Add("DataContainerName", string.Empty);
					entityDataContainer.Add("Data", string.Empty);
				}
				else
				{
					string dataContainerType = context.Project.GetContainerType(pair.Value.Data.Container);
					entityDataContainer.Add("DataContainerType", dataContainerType);
					entityDataContainer.Add("DataContainerName", pair.Value.Data.Container.Name);
					entityDataContainer.Add("Data", pair.Value.Data.ToString());
				}
				Dictionary <string, object> keys = new Dictionary <string, object>();
				entityDataContainer.Add("Keys", keys);
				for (int i = 0; i < pair.Value.Keys.Count; ++i)
				{
					// Keys are saved as "No0", "No1" and so on, in list order. The load step
					// rebuilds them by index and needs this numbering to have no gaps.
					keys.Add("No" + i, pair.Value.Keys[i].ToString());
				}
				dataTypeToRequest.Add(pair.Key, entityDataContainer);
			}
			Dictionary <string, object> connectionToDataType = new Dictionary <string, object>();
			dataPairs.Add("m_ConnectionToDataTypes", connectionToDataType);
			foreach (var pair in _connectionToDataTypes)
			{
				// The "GUID" prefix is four characters, and the load step strips exactly four to
				// parse the Guid back.
				connectionToDataType["GUID" + pair.Key] = pair.Value;
			}
		}

		/// <summary>
		/// Provides an opportunity to process loaded augmented data (since 13.0) that was saved in <see cref="AugmentPersistedData"/>
		/// </summary>
		/// <param name="dataPairs">The read dictionary of the entity that contains the runtime data it has been persisted</param>
		/// <param name="context">A context with privileges to perform the action under which this handler was invoked</param>
		public override void ProcessAugmentedPersistedData(ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context)
		{
			base.ProcessAugmentedPersistedData(dataPairs, context);
			int version;
			if (!dataPairs.ContainsKey("Version"))
			{
				version = R140;
			}
			else
			{
				version = (int)dataPairs["Version"];
			}

			if (version < R140)
				return;

			Dictionary<string, object> dataTypeToRequest = (Dictionary<string, object>)dataPairs["m_DataTypeToRequests"];
			foreach (var pair in dataTypeToRequest)
			{
				Dictionary<string, object> entityDataContainer = (Dictionary<string, object>)pair.Value;
				DataReference entityReference = null;
				// This branch always runs because older versions have already returned. The block
				// just above is the only thing that stops older data from being read.
				if (version >= R140)
				{
					IEnumerable<DataContainerReference> entityDCRs = context.Project.GetContainersByType((string)entityDataContainer["EntityContainerType"]);
					var entityDcrName = (string)entityDataContainer["EntityContainerName"];
					var entityDCR = entityDCRs.FirstOrDefault(dcr => dcr.Name == entityDcrName);
					// If the producing container cannot be found, the whole type is skipped, and
					// its connection GUIDs are skipped with it below.
					if (entityDCR == null) // Not Found!!
					{
						ErrorHelper.PublishErrorMessage(Message.Format("Some errors were detected when processing the connections of the ACP System. Please unlink and re-link all connections from and to this ACP System."));
						continue;
					}
					IEnumerable<DataReference> entityDRs;
					using (((IReadLockContainer)context).ContainerReadLock(entityDCR))
					{
						entityDRs = context.Project.GetAllDataReferences(entityDCR);
					}
					var entityName = (string)entityDataContainer["Entity"];
					// The entity is matched by its string form and can be null if nothing matches.
					entityReference = entityDRs.FirstOrDefault(dr => (entityName == dr.ToString()));
				}

				DataReference nullableDataRef = null;
				var dataReferenceType = (string)entityDataContainer["DataContainerType"];
				// check if has connection first
				if (dataReferenceType != string.Empty)
				{
					IEnumerable<DataContainerReference> dataDCRs = context.Project.GetContainersByType(dataReferenceType);
					var dataDcrName = (string)entityDataContainer["DataContainerName"];
					var dataDCR = dataDCRs.FirstOrDefault(dcr => dcr.Name == dataDcrName);
					if (dataDCR == null) // Not Found!!
					{
						ErrorHelper.PublishErrorMessage(Message.Format("Some errors were detected when processing the connections of the ACP System. Please unlink and re-link all connections from and to a ACP System."));
						continue;
					}
					IEnumerable<DataReference> dataDRs;
					using (((IReadLockContainer)context).ContainerReadLock(dataDCR))
					{
						dataDRs = context.Project.GetAllDataReferences(dataDCR);
					}
					var dataName = (string)entityDataContainer["Data"];
					nullableDataRef = dataDRs.FirstOrDefault(dr => (dataName == dr.ToString()));
				}

				// The request is recreated with the data first and the entity second, which is the
				// reverse of the argument order used in AddConnection.
				DataRequest dataRequest = new DataRequest(nullableDataRef, entityReference);
				_dataTypeToRequests.Add(pair.Key, dataRequest);
				var keys = (Dictionary<string, object>)entityDataContainer["Keys"];
				List<Guid> drKeys = dataRequest.Keys;
				// The loop index i is what produces each "No" + i name, so the element t goes
				// unused.
				drKeys.AddRange(keys.Select((t, i) => new Guid((string)keys["No" + i])));
			}
			{
				Dictionary<string, object> connectionToDataType = (Dictionary<string, object>)dataPairs["m_ConnectionToDataTypes"];
				foreach (var pair in connectionToDataType)
				{
					string guid = pair.Key;
					// Drops the four-character "GUID" prefix added when saving. A GUID whose type
					// has no request was skipped above and is left out.
					guid = guid.Remove(0, 4);
					if (_dataTypeToRequests.ContainsKey((string)pair.Value))
						_connectionToDataTypes[new Guid(guid)] = (string)pair.Value;
				}
			}
		}
	}
}
