using System;
using Ansys.Core.DataModel;
using Ansys.Core.DataModel.DataObjects;
using Ansys.Core.DataModel.ProjectSystem;
using Ansys.Core.Commands;
using Ansys.Core.Project;
using Ansys.Core.Units;
using Ansys.Core.Exceptions;
using Ansys.Addins.Infrastructure.Interfaces;
using Ansys.Core.Controls.CustomDataSpecificationControls;

using ACP.Commands;

namespace ACP.DataModel
{
	/// <summary>
	/// This is the class for defining ACP CDB Entity.
	/// </summary>
	// "SolidSection Data" is intentionally matching the name of the provider configured in the SolidSection, it is used in the composite section to identify the corresponding provider.
    // AcquireDataConnection, ReleaseDataConnection and RetrieveData Methods are used to exchange data between the section data and their provider.
	[Ansys.Core.DataModel.DataEntity("SolidSectionData", Exposure = Ansys.Core.DataSpecs.ExposureLevel.Internal)]
	[Ansys.Core.DataModel.DataEntityMethod("AcquireDataConnection", typeof(ACP.Commands.AcquireSetupDataConnectionCommand))]
	[Ansys.Core.DataModel.DataEntityMethod("ReleaseDataConnection", typeof(ACP.Commands.ReleaseSetupDataConnectionCommand))]
	[Ansys.Core.DataModel.DataEntityMethod("RetrieveData", typeof(ACP.Commands.RetrieveSetupDataCommand))]
	public class ACPCDBEntity : DataObject, ITransferData
	{
		/// <summary>
		/// Dataset text file (csv) containing solid section information.
		/// </summary>
		// It is important to set the Usage to "Output" in order to have the data written to a CDB file per the data transfer protocol.
		[Ansys.Core.DataSpecs.Spec(Exposure = Ansys.Core.DataSpecs.ExposureLevel.ReadOnly, Usage=Ansys.Core.DataSpecs.SpecUsage.Output, Access=Ansys.Core.DataSpecs.SpecAccess.ReadOnly)]
		public DataReference TransferFile;
		
		/// <summary>
		/// Auxiliary Files containing any previously defined tables before the new CDB file was created.
		/// </summary>
		[Ansys.Core.DataSpecs.Spec(Exposure = Ansys.Core.DataSpecs.ExposureLevel.ReadOnly, Usage=Ansys.Core.DataSpecs.SpecUsage.Output, Access=Ansys.Core.DataSpecs.SpecAccess.ReadOnly)]
		public DataReferenceSet AuxiliaryFiles;
		
		/// <summary>
		/// Any composite Section files received from upstream components.
		/// </summary>
		[Ansys.Core.DataSpecs.Spec(Exposure = Ansys.Core.DataSpecs.ExposureLevel.ReadOnly, Usage=Ansys.Core.DataSpecs.SpecUsage.Output, Access=Ansys.Core.DataSpecs.SpecAccess.ReadOnly)]
		public DataReferenceSet CompositeSectionFiles;
		
		/// <summary>
		/// Whether or not to renumber the solid sections in the merged file. Sections renamed in the source system are not considered duplicates.
		/// </summary>
		[Ansys.Core.DataSpecs.Spec(Exposure = Ansys.Core.DataSpecs.ExposureLevel.ReadOnly, Usage=Ansys.Core.DataSpecs.SpecUsage.Output, Access=Ansys.Core.DataSpecs.SpecAccess.ReadOnly)]
		public bool AllowRenumbering;
		
		/// <summary>
		/// InputFile and TransferFile are two names for the same reference; setting either one
		/// changes both.
		/// </summary>
		[Ansys.Core.DataSpecs.Spec(Exposure = Ansys.Core.DataSpecs.ExposureLevel.ReadOnly, Usage=Ansys.Core.DataSpecs.SpecUsage.Output, Access=Ansys.Core.DataSpecs.SpecAccess.ReadOnly)]
		public DataReference InputFile {
			get {
				return TransferFile;
			}
	    	set {
				TransferFile = value;
			}
		}
		
		
		/// <summary>
		/// Implementation of the ACP CDB DataObject constructor 
		/// </summary>
		public ACPCDBEntity(string name, DataObjectContainer owningContainer) : base(name, owningContainer)
		{
		}
		
		
		/// <summary>
		/// This Method is called by the Provider of the CDB entity to acquire a connection
		/// </summary>
		/// <param name="context">Context of calling the method</param>
		/// <param name="args">Argument indicating the type of data being acquired.  </param>
		public Guid AcquireDataConnection(IFullContext context, ITransferDataArgs args)
	   	{
			// The data type comes from the caller's args and is stored with the connection, so a
			// later release can report it back.
			string dataType = args.DataType;
			DataReference objRef = this.GetDataReference();
			
			//Tells the provider to generate and store the upstream connection having the information about the file name/location to be used later 
			DownstreamConnectionsObject dsConnections = DataSourcesChangedCommand.GetDownstreamConnections(CurrentContext.AsQueryContext, this.Container.ContainerReference);
			
			// A null downstream connections object means the container cannot transfer data, and
			// the caller gets an exception instead of a key.
			if (dsConnections != null)
			{
				// The key returned here is the only handle the caller has for RetrieveData and
				// ReleaseDataConnection.
				return dsConnections.AddConnection(context, objRef, dataType);
			}
			else
			{
				throw new Exception(Ansys.Core.Locale.Message.Format("The container does not support data transfers."));
			}	
		}
		
		/// <summary>
		/// This method is called by the provider of the CDB entity to release the data connection.
		/// </summary>
		/// <param name="context">Context of calling the method</param>
		/// <param name="connectionKey">Reference to the connection that should be removed.  </param>
		public void ReleaseDataConnection(IFullContext context, Guid connectionKey)
	   	{
	      	// get the downstream connections object and use it to remove the connection.
			DownstreamConnectionsObject dsConnections = DataSourcesChangedCommand.GetDownstreamConnections(CurrentContext.AsQueryContext, this.Container.ContainerReference);
			// Releasing when the container has no connections object does nothing instead of
			// throwing, so a release after teardown passes without error.
			if (dsConnections != null)
			{
				string dataType;
				// The data type from the removed connection is not needed here, so it is
				// discarded.
				dsConnections.RemoveConnection(context, connectionKey, out dataType);
			}
		}
		
		/// <summary>
		/// This method is called by the CDB entity provider to retrieve the data for the connection it initiated.
		/// </summary>
		/// <param name="context">Context of calling the method</param>
		/// <param name="connectionKey">Guid identifying the connection </param>
		/// <return> Reference to this CDB entity holding the retrieved data  </return> 
		public DataReference RetrieveData(IFullContext context, Guid connectionKey)
	    {
			// get the downstream connections object and pass the connection information to retrieve the corresponding data.
			DownstreamConnectionsObject dsConnections = DataSourcesChangedCommand.GetDownstreamConnections(CurrentContext.AsQueryContext, this.Container.ContainerReference);
			if (dsConnections != null)
			{
				// The connections object resolves the key to the data reference that was
				// registered for this connection.
				DataReference data = dsConnections.RetrieveData(context, connectionKey);		
				
				// TransferFile is overwritten by each retrieval, so it always holds the data from
				// the most recent connection retrieved.
				TransferFile = data;
				// The caller receives a reference to this entity, not to the file, and reads the
				// file through TransferFile or InputFile.
				return this.GetDataReference();
			}
			else
			{
	      		throw new Exception(Ansys.Core.Locale.Message.Format("The continer does not support data transfers."));
			}
	    }
	}
	
	/// <summary>
	/// Possibly redundant to AcquireDataConnection for ACP, as we will always be requesting an input file from OM.
	/// </summary>
	public class CDBTransferArgs: ITransferDataArgs
	{
		/// <summary>
		/// Optional. Allows for control of what file format the data is written to downstream.
		/// </summary>
		/// <value>The type of the data.</value>
		public String DataType { get; set; }
	}
	
	
}
