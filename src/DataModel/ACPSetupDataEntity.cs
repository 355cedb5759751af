using System;
using System.Collections.Generic;
using System.CodeDom.Compiler;

using Ansys.Core.DataModel;
using Ansys.Core.Commands;
using Ansys.Core.DataModel.Metadata;
using Ansys.Core.Mesh;
using Ansys.Core.PostProcessing;
using Ansys.Core.Geometry;
using Ansys.Core.Simulation;
using Ansys.Core.SimulationSetup;
using Ansys.Core.Statistics;
using Ansys.Core.DataModel.ProjectSystem;
using Ansys.Core.EngineeringData;
using Ansys.Core.ComponentSystem;
using Ansys.Core.ComponentSystem.Implementation;
using Ansys.Core.Analysis;

namespace ACP.DataModel
{
	#region Generated Readers
	
	/// <summary>
	/// Provides read access to data model properties and queries for entity: ACPSetupData.
	/// </summary>
	[GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
	public class ACPSetupDataEntityReader
	{
		/// <summary>
		/// The type string expected when createing an instance of a ACPSetupData entity.
		/// </summary>
		public const string TypeString = "ACPSetupData";
		
		protected readonly DataReference _entity;
		private readonly IReadDataModel _project;
		
		/// <summary>
		/// Expectes a data reference of type "ACPSetupData". An exception is thrown if the type does not match the expected.
		/// </summary>
		public ACPSetupDataEntityReader(DataReference entityReference, IReadDataModel project)
		{
			if (entityReference.Type != ACPSetupDataEntityReader.TypeString)
			{
				throw new ArgumentException("Expected entity of type ACPSetupData, got " + entityReference.DataIdentifier, "entityReference");
			}
			
			_entity = entityReference;
			_project = project;
		}
		
		/// <summary>
		/// The "TransferFile" property.
		/// </summary>
		public DataReference TransferFile
		{
			get
			{
				return (DataReference)_project.GetProperty(_entity, "TransferFile");
			}
		}
		
		/// <summary>
		/// Returns the "TransferFile" property.
		/// </summary>
		public static DataReference GetTransferFile(DataReference entity, IReadDataModel project)
		{
			var reader = new ACPSetupDataEntityReader(entity, project);
			return reader.TransferFile;
		}
		
		/// <summary>
		/// Set "TransferFile" configuration
		/// </summary>
		public static void SetTransferFile(DataReference entity, DataReference TransferFile, Project project)
		{
			var writer = new ACPSetupDataEntityWriter(entity, project);
			writer.TransferFile = TransferFile;
		}
	}
	#endregion
	
	#region Generated Writers
	
	/// <summary>
	/// Provides read/write access to data model properties and queries for entity: ACPSetupData.
	/// </summary>
	[GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
	public class ACPSetupDataEntityWriter : ACPSetupDataEntityReader
	{
		private readonly Project _project;
		
		/// <summary>
		/// Expectes a data reference of type "ACPSetupData". An exception is thrown if the type does not match the expected.
		/// </summary>
		public ACPSetupDataEntityWriter(DataReference entityReference, Project project) : 
				base(entityReference, project)
		{
			_project = project;
		}
		
		/// <summary>
		/// The "TransferFile" property.
		/// </summary>
		public new DataReference TransferFile
		{
			get
			{
				return base.TransferFile;
			}
			
			set
			{
				Dictionary<string, object> values = new Dictionary<string, object>();
				values.Add("TransferFile", value);
				_project.SetProperties(_entity, values);
			}
		}
	}
	#endregion
}
