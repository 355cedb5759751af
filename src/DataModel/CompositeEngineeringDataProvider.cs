/*
 * Publishes composite engineering data for transfer and tracks the connections that consumers
 * acquire on it. Both constructors point TransferDataObject at this object's own reference. When a
 * consumer acquires a connection, its key is registered first, and then RequiredOutputsGenerated
 * decides whether the owning container must be marked modified. That check reports true once more
 * than one connection exists; otherwise it requires TransferFile to be alive and to name an
 * existing file through its "Location" property.
 */
using System;
using System.IO;
using Ansys.Core.DataModel;
using Ansys.Core.DataModel.DataObjects;
using Ansys.Core.Exceptions;
using Ansys.Core.Commands;
using Ansys.Core.Units;
using Ansys.Addins.Infrastructure.DataTransfer;
using Ansys.Core.Controls.CustomDataSpecificationControls;

namespace ACP.DataModel
{
	/// <summary>
	/// Provides the composite engineering data for transfer.
	/// </summary>
	[Ansys.Core.DataModel.DataEntity("CompositeEngineeringData", Exposure = Ansys.Core.DataSpecs.ExposureLevel.Internal, Usage=Ansys.Core.DataSpecs.SpecUsage.Output)]
	public class CompositeEngineeringDataProvider : DataTransferProvider
	{
		/// <summary>
		/// Dataset text file (csv) containing solid section information.
		/// </summary>
		[Ansys.Core.DataSpecs.Spec(Exposure = Ansys.Core.DataSpecs.ExposureLevel.ReadOnly, Usage = Ansys.Core.DataSpecs.SpecUsage.Output, Access = Ansys.Core.DataSpecs.SpecAccess.ReadOnly)]
		public DataReference TransferFile;
		/// <summary>
		/// ACP Composite Engineering Data Provider Constructor
		/// </summary>
		/// <param name="name"></param>
		public CompositeEngineeringDataProvider(string name) : base(name)
		{
		 	TransferDataObject = GetDataReference();
		}
	
		/// <summary>
		/// Constructor used by the framework
		/// </summary>
		/// <param name="name"></param>
		/// <param name="container"></param>
		public CompositeEngineeringDataProvider(string name, DataObjectContainer container) : base(name, container)
		{
			TransferDataObject = GetDataReference();
		}
	
	
	    protected override Guid AcquireDataConnection(string transferDataType)
		{        	
	        // The key is added before the check, so the connection count seen by
	        // RequiredOutputsGenerated already includes this one, and the first consumer always
	        // gets the file check.
	        Guid connectionKey = AddDataConnection(transferDataType);
        	
	        if (!RequiredOutputsGenerated())
	        {
	            // SignalModified runs under the container write lock and marks the container
	            // modified when no usable output file exists yet.
	            using (CurrentContext.AsWriteContext.ContainerWriteLock(Container.ContainerReference))
	            {
	                CurrentContext.AsWriteContext.Project.SignalModified(Container.ContainerReference);
	            }
	        }
        
	        return connectionKey;
	    }
	
		protected bool RequiredOutputsGenerated()
	    {
	        DataReference sectionFile;
	        using (CurrentContext.AsQueryContext.ContainerReadLock(Container.ContainerReference))
	        {
	            // A count above one means another consumer was connected before this call, so the
	            // file check is skipped.
	            if (DataConnections.Count > 1)
	            {
	                return true;
	            }        	
	            sectionFile = TransferFile;
	            if (sectionFile == null || !sectionFile.IsAlive)
	            {
	                return false;
	            }
	        }
	        // A null or empty Location yields false; otherwise the result is whether that path
	        // exists on disk at this moment.
	        string fileLocation = Ansys.Addins.Infrastructure.StaticHelpers.DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, sectionFile, "Location");
	        if (!string.IsNullOrEmpty(fileLocation))
	        {
	            return File.Exists(fileLocation);
	        }
	        return false;
	    }
	}
}
