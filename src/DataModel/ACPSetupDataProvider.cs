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
	/// Provides the ACP setup data for transfer.
	/// </summary>
	[Ansys.Core.DataModel.DataEntity("ACPSetupData", Exposure = Ansys.Core.DataSpecs.ExposureLevel.Internal, Usage=Ansys.Core.DataSpecs.SpecUsage.Output)]
	public class ACPSetupDataProvider : DataTransferProvider
	{
		/// <summary>
		/// Dataset text file (csv) containing solid section information.
		/// </summary>
		[Ansys.Core.DataSpecs.Spec(Usage = Ansys.Core.DataSpecs.SpecUsage.Output, Access = Ansys.Core.DataSpecs.SpecAccess.ReadOnly)]
		public DataReference TransferFile;
		/// <summary>
		/// ACP Setup DataProvider Constructor
		/// </summary>
		/// <param name="name"></param>
		public ACPSetupDataProvider(string name) : base(name)
		{
		 	TransferDataObject = GetDataReference();
		}
	
		/// <summary>
		/// Constructor used by the framework
		/// </summary>
		/// <param name="name"></param>
		/// <param name="container"></param>
		public ACPSetupDataProvider(string name, DataObjectContainer container) : base(name, container)
		{
			TransferDataObject = GetDataReference();
		}
	
	
	    /// <summary>
	    /// Registers the connection first, so DataConnections.Count already includes the new one
	    /// when RequiredOutputsGenerated runs.
	    /// </summary>
	    protected override Guid AcquireDataConnection(string transferDataType)
		{        	
	        Guid connectionKey = AddDataConnection(transferDataType);
        	
	        // If the transfer file is not yet on disk, the container is marked modified, so the
	        // project sees it as needing an update before the downstream step can read the data.
	        if (!RequiredOutputsGenerated())
	        {
	            using (CurrentContext.AsWriteContext.ContainerWriteLock(Container.ContainerReference))
	            {
	                CurrentContext.AsWriteContext.Project.SignalModified(Container.ContainerReference);
	            }
	        }
        
	        return connectionKey;
	    }
	
		/// <summary>
		/// True when more than one connection exists, or when TransferFile is alive and its
		/// Location points to a file that exists; false when the reference is null or dead, or the
		/// location is empty.
		/// </summary>
		protected bool RequiredOutputsGenerated()
	    {
	        DataReference sectionFile;
	        string fileLocation;
	        using (CurrentContext.AsQueryContext.ContainerReadLock(Container.ContainerReference))
	        {
	            // With two or more connections, an earlier connection has already caused the
	            // outputs to be handled, so the file check is skipped.
	            if (DataConnections.Count > 1)
	            {
	                return true;
	            }        	
	            sectionFile = TransferFile;
	            if (sectionFile == null || !sectionFile.IsAlive)
	            {
	                return false;
	            }
	            // The location is read under the lock too, while the reference is known to be alive.
	            fileLocation = Ansys.Addins.Infrastructure.StaticHelpers.DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, sectionFile, "Location");
	        }
	        if (!string.IsNullOrEmpty(fileLocation))
	        {
	            return File.Exists(fileLocation);
	        }
	        return false;
	    }	
	}
}
