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
	/// Provides read access to data model properties and queries for entity: SolidSectionData.
	/// </summary>
	[GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
	public class SolidSectionDataEntityReader
	{
		/// <summary>
		/// The type string expected when createing an instance of a SolidSectionData entity.
		/// </summary>
		public const string TypeString = "SolidSectionData";
		
		protected readonly DataReference _entity;
		private readonly IReadDataModel _project;
		
		/// <summary>
		/// Expectes a data reference of type "SolidSectionData". An exception is thrown if the type does not match the expected.
		/// </summary>
		public SolidSectionDataEntityReader(DataReference entityReference, IReadDataModel project)
		{
			if (entityReference.Type != SolidSectionDataEntityReader.TypeString)
			{
				throw new ArgumentException("Expected entity of type SolidSectionData, got " + entityReference.DataIdentifier, "entityReference");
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
		/// The "AuxiliaryFiles" property.
		/// </summary>
		public DataReferenceSet AuxiliaryFiles
		{
			get
			{
				return (DataReferenceSet)_project.GetProperty(_entity, "AuxiliaryFiles");
			}
		}
		
		/// <summary>
		/// The "CompositeSectionFiles" property.
		/// </summary>
		public DataReferenceSet CompositeSectionFiles
		{
			get
			{
				return (DataReferenceSet)_project.GetProperty(_entity, "CompositeSectionFiles");
			}
		}
		
		/// <summary>
		/// The "AllowRenumbering" property.
		/// </summary>
		public bool AllowRenumbering
		{
			get
			{
				return (bool)_project.GetProperty(_entity, "AllowRenumbering");
			}
		}
		
		/// <summary>
		/// The "InputFile" property.
		/// </summary>
		public DataReference InputFile
		{
			get
			{
				return (DataReference)_project.GetProperty(_entity, "InputFile");
			}
		}
		
		/// <summary>
		/// Returns the "TransferFile" property.
		/// </summary>
		public static DataReference GetTransferFile(DataReference entity, IReadDataModel project)
		{
			var reader = new SolidSectionDataEntityReader(entity, project);
			return reader.TransferFile;
		}
		
		/// <summary>
		/// Set "TransferFile" configuration
		/// </summary>
		public static void SetTransferFile(DataReference entity, DataReference TransferFile, Project project)
		{
			var writer = new SolidSectionDataEntityWriter(entity, project);
			writer.TransferFile = TransferFile;
		}
		
		/// <summary>
		/// Returns the "AuxiliaryFiles" property.
		/// </summary>
		public static DataReferenceSet GetAuxiliaryFiles(DataReference entity, IReadDataModel project)
		{
			var reader = new SolidSectionDataEntityReader(entity, project);
			return reader.AuxiliaryFiles;
		}
		
		/// <summary>
		/// Set "AuxiliaryFiles" configuration
		/// </summary>
		public static void SetAuxiliaryFiles(DataReference entity, DataReferenceSet AuxiliaryFiles, Project project)
		{
			var writer = new SolidSectionDataEntityWriter(entity, project);
			writer.AuxiliaryFiles = AuxiliaryFiles;
		}
		
		/// <summary>
		/// Returns the "CompositeSectionFiles" property.
		/// </summary>
		public static DataReferenceSet GetCompositeSectionFiles(DataReference entity, IReadDataModel project)
		{
			var reader = new SolidSectionDataEntityReader(entity, project);
			return reader.CompositeSectionFiles;
		}
		
		/// <summary>
		/// Set "CompositeSectionFiles" configuration
		/// </summary>
		public static void SetCompositeSectionFiles(DataReference entity, DataReferenceSet CompositeSectionFiles, Project project)
		{
			var writer = new SolidSectionDataEntityWriter(entity, project);
			writer.CompositeSectionFiles = CompositeSectionFiles;
		}
		
		/// <summary>
		/// Returns the "AllowRenumbering" property.
		/// </summary>
		public static bool GetAllowRenumbering(DataReference entity, IReadDataModel project)
		{
			var reader = new SolidSectionDataEntityReader(entity, project);
			return reader.AllowRenumbering;
		}
		
		/// <summary>
		/// Set "AllowRenumbering" configuration
		/// </summary>
		public static void SetAllowRenumbering(DataReference entity, bool AllowRenumbering, Project project)
		{
			var writer = new SolidSectionDataEntityWriter(entity, project);
			writer.AllowRenumbering = AllowRenumbering;
		}
		
		/// <summary>
		/// Returns the "InputFile" property.
		/// </summary>
		public static DataReference GetInputFile(DataReference entity, IReadDataModel project)
		{
			var reader = new SolidSectionDataEntityReader(entity, project);
			return reader.InputFile;
		}
		
		/// <summary>
		/// Set "InputFile" configuration
		/// </summary>
		public static void SetInputFile(DataReference entity, DataReference InputFile, Project project)
		{
			var writer = new SolidSectionDataEntityWriter(entity, project);
			writer.InputFile = InputFile;
		}
	}
	#endregion
	
	#region Generated Writers
	
	/// <summary>
	/// Provides read/write access to data model properties and queries for entity: SolidSectionData.
	/// </summary>
	[GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
	public class SolidSectionDataEntityWriter : SolidSectionDataEntityReader
	{
		private readonly Project _project;
		
		/// <summary>
		/// Expectes a data reference of type "SolidSectionData". An exception is thrown if the type does not match the expected.
		/// </summary>
		public SolidSectionDataEntityWriter(DataReference entityReference, Project project) : 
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
		
		/// <summary>
		/// The "AuxiliaryFiles" property.
		/// </summary>
		public new DataReferenceSet AuxiliaryFiles
		{
			get
			{
				return base.AuxiliaryFiles;
			}
			
			set
			{
				Dictionary<string, object> values = new Dictionary<string, object>();
				values.Add("AuxiliaryFiles", value);
				_project.SetProperties(_entity, values);
			}
		}
		
		/// <summary>
		/// The "CompositeSectionFiles" property.
		/// </summary>
		public new DataReferenceSet CompositeSectionFiles
		{
			get
			{
				return base.CompositeSectionFiles;
			}
			
			set
			{
				Dictionary<string, object> values = new Dictionary<string, object>();
				values.Add("CompositeSectionFiles", value);
				_project.SetProperties(_entity, values);
			}
		}
		
		/// <summary>
		/// The "AllowRenumbering" property.
		/// </summary>
		public new bool AllowRenumbering
		{
			get
			{
				return base.AllowRenumbering;
			}
			
			set
			{
				Dictionary<string, object> values = new Dictionary<string, object>();
				values.Add("AllowRenumbering", value);
				_project.SetProperties(_entity, values);
			}
		}
		
		/// <summary>
		/// The "InputFile" property.
		/// </summary>
		public new DataReference InputFile
		{
			get
			{
				return base.InputFile;
			}
			
			set
			{
				Dictionary<string, object> values = new Dictionary<string, object>();
				values.Add("InputFile", value);
				_project.SetProperties(_entity, values);
			}
		}
	}
	#endregion
}
