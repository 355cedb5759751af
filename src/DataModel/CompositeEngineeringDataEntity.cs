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
	/// Provides read access to data model properties and queries for entity: CompositeEngineeringData.
	/// </summary>
	[GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
	public class CompositeEngineeringDataEntityReader
	{
		/// <summary>
		/// The type string expected when createing an instance of a CompositeEngineeringData entity.
		/// </summary>
		public const string TypeString = "CompositeEngineeringData";
		
		protected readonly DataReference _entity;
		private readonly IReadDataModel _project;
		
		/// <summary>
		/// Expectes a data reference of type "CompositeEngineeringData". An exception is thrown if the type does not match the expected.
		/// </summary>
		public CompositeEngineeringDataEntityReader(DataReference entityReference, IReadDataModel project)
		{
			if (entityReference.Type != CompositeEngineeringDataEntityReader.TypeString)
			{
				throw new ArgumentException("Expected entity of type CompositeEngineeringData, got " + entityReference.DataIdentifier, "entityReference");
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
			var reader = new CompositeEngineeringDataEntityReader(entity, project);
			return reader.TransferFile;
		}
		
		/// <summary>
		/// Set "TransferFile" configuration
		/// </summary>
		public static void SetTransferFile(DataReference entity, DataReference TransferFile, Project project)
		{
			var writer = new CompositeEngineeringDataEntityWriter(entity, project);
			writer.TransferFile = TransferFile;
		}
	}
	#endregion
	
	#region Generated Writers
	
	/// <summary>
	/// Provides read/write access to data model properties and queries for entity: CompositeEngineeringData.
	/// </summary>
	[GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
	public class CompositeEngineeringDataEntityWriter : CompositeEngineeringDataEntityReader
	{
		private readonly Project _project;
		
		/// <summary>
		/// Expectes a data reference of type "CompositeEngineeringData". An exception is thrown if the type does not match the expected.
		/// </summary>
		public CompositeEngineeringDataEntityWriter(DataReference entityReference, Project project) : 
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
