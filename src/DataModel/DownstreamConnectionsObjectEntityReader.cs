using System;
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
	/// Provides read access to data model properties and queries for entity: DownstreamConnectionsObject.
	/// </summary>
	[GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
	public class DownstreamConnectionsObjectEntityReader
	{
		/// <summary>
		/// The type string expected when createing an instance of a DownstreamConnectionsObject entity.
		/// </summary>
		public const string TypeString = "DownstreamConnectionsObject";
		
		protected readonly DataReference _entity;
		private readonly IReadDataModel _project;
		
		/// <summary>
		/// Expectes a data reference of type "DownstreamConnectionsObject". An exception is thrown if the type does not match the expected.
		/// </summary>
		public DownstreamConnectionsObjectEntityReader(DataReference entityReference, IReadDataModel project)
		{
			if (entityReference.Type != DownstreamConnectionsObjectEntityReader.TypeString)
			{
				throw new ArgumentException("Expected entity of type DownstreamConnectionsObject, got " + entityReference.DataIdentifier, "entityReference");
			}
			
			_entity = entityReference;
			_project = project;
		}
	}
	#endregion
}
