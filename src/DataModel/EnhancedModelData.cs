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
	/// Model data containing all the body groups tables
	/// </summary>
	[Ansys.Core.DataModel.DataEntity("EnhancedModelData", Exposure = Ansys.Core.DataSpecs.ExposureLevel.Internal, Usage=Ansys.Core.DataSpecs.SpecUsage.Output)]
	public class EnhancedModelData : DataTransferProvider
	{ 
	    /// <summary>
	    /// Constructor used by the framework
	    /// </summary>
	    /// <param name="name"></param>
	    public EnhancedModelData(string name) : base(name)
	    {
	    }
	
	    /// <summary>
	    /// Constructor used by the framework
	    /// </summary>
	    /// <param name="name"></param>
	    /// <param name="container"></param>
	    public EnhancedModelData(string name, DataObjectContainer container) : base(name, container)
	    {
	    }
	
	    /// <summary>
	    /// Protected override that allows for post processing when a data connection is acquired
	    /// </summary>
	    /// <param name="transferDataType">Ansys.ACT.SystemModel.Interfaces.ITransferData.TransferDataType</param>
	    protected override Guid AcquireDataConnection(string transferDataType)
	    {        	
	        // The connection is counted before the check, so the first consumer sees a count of 1
	        // and triggers the file check.
	        Guid connectionKey = AddDataConnection(transferDataType);
        	
	        // Missing outputs mark the container modified so the project schedules an update for
	        // this provider.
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
		/// checks for required outputs
		/// </summary>
		/// <returns></returns>
	    protected bool RequiredOutputsGenerated()
	    {
	        DataReference sectionFile;
	        using (CurrentContext.AsQueryContext.ContainerReadLock(Container.ContainerReference))
	        {
	            if (DataConnections.Count > 1)
	            {
	                return true;
	            }        	
	            // Unlike the other providers, this one checks the provider's own
	            // TransferDataObject, not a TransferFile field.
	            sectionFile = TransferDataObject;
	            if (sectionFile == null || !sectionFile.IsAlive)
	            {
	                return false;
	            }
	        }
	        // Without a Location property value there is nothing to look for on disk, so the check
	        // returns false.
	        string fileLocation = Ansys.Addins.Infrastructure.StaticHelpers.DataModelHelper.GetProperty<string>(CurrentContext.AsQueryContext, sectionFile, "Location");
	        if (!string.IsNullOrEmpty(fileLocation))
	        {
	            return File.Exists(fileLocation);
	        }
	        return false;
	    }
	}
}
