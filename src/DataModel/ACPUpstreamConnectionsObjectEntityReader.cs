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
	/// Provides read access to data model properties and queries for entity: ACPUpstreamConnectionsObject.
	/// </summary>
	[GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
	public class ACPUpstreamConnectionsObjectEntityReader
	{
		/// <summary>
		/// The type string expected when createing an instance of a ACPUpstreamConnectionsObject entity.
		/// </summary>
		public const string TypeString = "ACPUpstreamConnectionsObject";
		
		protected readonly DataReference _entity;
		private readonly IReadDataModel _project;
		
		/// <summary>
		/// Expectes a data reference of type "ACPUpstreamConnectionsObject". An exception is thrown if the type does not match the expected.
		/// </summary>
		public ACPUpstreamConnectionsObjectEntityReader(DataReference entityReference, IReadDataModel project)
		{
			if (entityReference.Type != ACPUpstreamConnectionsObjectEntityReader.TypeString)
			{
				throw new ArgumentException("Expected entity of type ACPUpstreamConnectionsObject, got " + entityReference.DataIdentifier, "entityReference");
			}
			
			_entity = entityReference;
			_project = project;
		}
	}
	#endregion
}
