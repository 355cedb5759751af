#pragma warning disable 1591

namespace ACP.DataModel
{
    
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Ansys.Core.CodeGeneration", "0.0")]
	public class SetupDataObjectEntityReader
	{
		public const string TypeString = "SetupDataObject";
		protected readonly Ansys.Core.DataModel.DataReference _entity;
		private readonly Ansys.Core.DataModel.ProjectSystem.IReadDataModel _project;
		
		public SetupDataObjectEntityReader(Ansys.Core.DataModel.DataReference entityReference, Ansys.Core.DataModel.ProjectSystem.IReadDataModel project)
		{
			if (entityReference.Type != TypeString)
				throw new System.ArgumentException("Expected entity of type SetupDataObject, got " + entityReference.DataIdentifier, "entityReference");

			_entity = entityReference;
			_project = project;
		}
		
		public bool bCoupled
		{
			get { return (bool)_project.GetProperty(_entity, "bCoupled"); }
		}
		
		public Ansys.Core.DataModel.DataReference EngineeringDataTransfer
		{
			get { return (Ansys.Core.DataModel.DataReference)_project.GetProperty(_entity, "EngineeringDataTransfer"); }
		}
		
		public System.Collections.Generic.List<Ansys.Core.DataModel.DataReference> GeometryDataTransfers
		{
			get { return (System.Collections.Generic.List<Ansys.Core.DataModel.DataReference>)_project.GetProperty(_entity, "GeometryDataTransfers"); }
		}
		
		public Ansys.Core.DataModel.DataReference ModelDataTransfer
		{
			get { return (Ansys.Core.DataModel.DataReference)_project.GetProperty(_entity, "ModelDataTransfer"); }
		}
		
		public string ModelDataUnitSystem
		{
			get { return (string)_project.GetProperty(_entity, "ModelDataUnitSystem"); }
		}
		
		public Ansys.Core.DataModel.DataReference ModelEnhancementData
		{
			get { return (Ansys.Core.DataModel.DataReference)_project.GetProperty(_entity, "ModelEnhancementData"); }
		}
		
		public Ansys.Core.DataModel.DataReference ACPFileReference
		{
			get { return (Ansys.Core.DataModel.DataReference)_project.GetProperty(_entity, "ACPFileReference"); }
		}
		
		public Ansys.Core.DataModel.DataReference ACPPreFileReference
		{
			get { return (Ansys.Core.DataModel.DataReference)_project.GetProperty(_entity, "ACPPreFileReference"); }
		}
		
		public System.Collections.Generic.List<Ansys.Core.DataModel.DataReference> CDBTransfers
		{
			get { return (System.Collections.Generic.List<Ansys.Core.DataModel.DataReference>)_project.GetProperty(_entity, "CDBTransfers"); }
		}
		
		public bool LoadModelGeometry
		{
			get { return (bool)_project.GetProperty(_entity, "LoadModelGeometry"); }
		}
		
		public bool ShouldBackup
		{
			get { return (bool)_project.GetProperty(_entity, "ShouldBackup"); }
		}
		
		public bool GeometryIs2D
		{
			get { return (bool)_project.GetProperty(_entity, "GeometryIs2D"); }
		}
		
		public object ErrorDetected
		{
			get { return _project.GetProperty(_entity, "ErrorDetected"); }
		}
		
		public bool ScriptExecuted
		{
			get { return (bool)_project.GetProperty(_entity, "ScriptExecuted"); }
		}
		
		public bool OutputsGenerated
		{
			get { return (bool)_project.GetProperty(_entity, "OutputsGenerated"); }
		}
		
		public bool ModifyStateOnDownstreamConnection
		{
			get { return (bool)_project.GetProperty(_entity, "ModifyStateOnDownstreamConnection"); }
		}
		
		public object ACPMode
		{
			get { return _project.GetProperty(_entity, "ACPMode"); }
		}
		
		
		public static bool GetbCoupled(Ansys.Core.DataModel.DataReference entity, Ansys.Core.DataModel.ProjectSystem.IReadDataModel project)
		{
			return new SetupDataObjectEntityReader(entity, project).bCoupled;
		}
		
		public static void SetbCoupled(Ansys.Core.DataModel.DataReference entity, bool bCoupled, Ansys.Core.DataModel.ProjectSystem.Project project)
		{
			new SetupDataObjectEntityWriter(entity, project).bCoupled = bCoupled;
		}
		
		public static Ansys.Core.DataModel.DataReference GetEngineeringDataTransfer(Ansys.Core.DataModel.DataReference entity, Ansys.Core.DataModel.ProjectSystem.IReadDataModel project)
		{
			return new SetupDataObjectEntityReader(entity, project).EngineeringDataTransfer;
		}
		
		public static void SetEngineeringDataTransfer(Ansys.Core.DataModel.DataReference entity, Ansys.Core.DataModel.DataReference EngineeringDataTransfer, Ansys.Core.DataModel.ProjectSystem.Project project)
		{
			new SetupDataObjectEntityWriter(entity, project).EngineeringDataTransfer = EngineeringDataTransfer;
		}
		
		public static System.Collections.Generic.List<Ansys.Core.DataModel.DataReference> GetGeometryDataTransfers(Ansys.Core.DataModel.DataReference entity, Ansys.Core.DataModel.ProjectSystem.IReadDataModel project)
		{
			return new SetupDataObjectEntityReader(entity, project).GeometryDataTransfers;
		}
		
		public static void SetGeometryDataTransfers(Ansys.Core.DataModel.DataReference entity, System.Collections.Generic.List<Ansys.Core.DataModel.DataReference> GeometryDataTransfers, Ansys.Core.DataModel.ProjectSystem.Project project)
		{
			new SetupDataObjectEntityWriter(entity, project).GeometryDataTransfers = GeometryDataTransfers;
		}
		
		public static Ansys.Core.DataModel.DataReference GetModelDataTransfer(Ansys.Core.DataModel.DataReference entity, Ansys.Core.DataModel.ProjectSystem.IReadDataModel project)
		{
			return new SetupDataObjectEntityReader(entity, project).ModelDataTransfer;
		}
		
		public static void SetModelDataTransfer(Ansys.Core.DataModel.DataReference entity, Ansys.Core.DataModel.DataReference ModelDataTransfer, Ansys.Core.DataModel.ProjectSystem.Project project)
		{
			new SetupDataObjectEntityWriter(entity, project).ModelDataTransfer = ModelDataTransfer;
		}
		
		public static string GetModelDataUnitSystem(Ansys.Core.DataModel.DataReference entity, Ansys.Core.DataModel.ProjectSystem.IReadDataModel project)
		{
			return new SetupDataObjectEntityReader(entity, project).ModelDataUnitSystem;
		}
		
		public static void SetModelDataUnitSystem(Ansys.Core.DataModel.DataReference entity, string ModelDataUnitSystem, Ansys.Core.DataModel.ProjectSystem.Project project)
		{
			new SetupDataObjectEntityWriter(entity, project).ModelDataUnitSystem = ModelDataUnitSystem;
		}
		
		public static Ansys.Core.DataModel.DataReference GetModelEnhancementData(Ansys.Core.DataModel.DataReference entity, Ansys.Core.DataModel.ProjectSystem.IReadDataModel project)
		{
			return new SetupDataObjectEntityReader(entity, project).ModelEnhancementData;
		}
		
		public static void SetModelEnhancementData(Ansys.Core.DataModel.DataReference entity, Ansys.Core.DataModel.DataReference ModelEnhancementData, Ansys.Core.DataModel.ProjectSystem.Project project)
		{
			new SetupDataObjectEntityWriter(entity, project).ModelEnhancementData = ModelEnhancementData;
		}
		
		public static Ansys.Core.DataModel.DataReference GetACPFileReference(Ansys.Core.DataModel.DataReference entity, Ansys.Core.DataModel.ProjectSystem.IReadDataModel project)
		{
			return new SetupDataObjectEntityReader(entity, project).ACPFileReference;
		}
		
		public static void SetACPFileReference(Ansys.Core.DataModel.DataReference entity, Ansys.Core.DataModel.DataReference ACPFileReference, Ansys.Core.DataModel.ProjectSystem.Project project)
		{
			new SetupDataObjectEntityWriter(entity, project).ACPFileReference = ACPFileReference;
		}
		
		public static Ansys.Core.DataModel.DataReference GetACPPreFileReference(Ansys.Core.DataModel.DataReference entity, Ansys.Core.DataModel.ProjectSystem.IReadDataModel project)
		{
			return new SetupDataObjectEntityReader(entity, project).ACPPreFileReference;
		}
		
		public static void SetACPPreFileReference(Ansys.Core.DataModel.DataReference entity, Ansys.Core.DataModel.DataReference ACPPreFileReference, Ansys.Core.DataModel.ProjectSystem.Project project)
		{
			new SetupDataObjectEntityWriter(entity, project).ACPPreFileReference = ACPPreFileReference;
		}
		
		public static System.Collections.Generic.List<Ansys.Core.DataModel.DataReference> GetCDBTransfers(Ansys.Core.DataModel.DataReference entity, Ansys.Core.DataModel.ProjectSystem.IReadDataModel project)
		{
			return new SetupDataObjectEntityReader(entity, project).CDBTransfers;
		}
		
		public static void SetCDBTransfers(Ansys.Core.DataModel.DataReference entity, System.Collections.Generic.List<Ansys.Core.DataModel.DataReference> CDBTransfers, Ansys.Core.DataModel.ProjectSystem.Project project)
		{
			new SetupDataObjectEntityWriter(entity, project).CDBTransfers = CDBTransfers;
		}
		
		public static bool GetLoadModelGeometry(Ansys.Core.DataModel.DataReference entity, Ansys.Core.DataModel.ProjectSystem.IReadDataModel project)
		{
			return new SetupDataObjectEntityReader(entity, project).LoadModelGeometry;
		}
		
		public static void SetLoadModelGeometry(Ansys.Core.DataModel.DataReference entity, bool LoadModelGeometry, Ansys.Core.DataModel.ProjectSystem.Project project)
		{
			new SetupDataObjectEntityWriter(entity, project).LoadModelGeometry = LoadModelGeometry;
		}
		
		public static bool GetShouldBackup(Ansys.Core.DataModel.DataReference entity, Ansys.Core.DataModel.ProjectSystem.IReadDataModel project)
		{
			return new SetupDataObjectEntityReader(entity, project).ShouldBackup;
		}
		
		public static void SetShouldBackup(Ansys.Core.DataModel.DataReference entity, bool ShouldBackup, Ansys.Core.DataModel.ProjectSystem.Project project)
		{
			new SetupDataObjectEntityWriter(entity, project).ShouldBackup = ShouldBackup;
		}
		
		public static bool GetGeometryIs2D(Ansys.Core.DataModel.DataReference entity, Ansys.Core.DataModel.ProjectSystem.IReadDataModel project)
		{
			return new SetupDataObjectEntityReader(entity, project).GeometryIs2D;
		}
		
		public static void SetGeometryIs2D(Ansys.Core.DataModel.DataReference entity, bool GeometryIs2D, Ansys.Core.DataModel.ProjectSystem.Project project)
		{
			new SetupDataObjectEntityWriter(entity, project).GeometryIs2D = GeometryIs2D;
		}
		
		public static object GetErrorDetected(Ansys.Core.DataModel.DataReference entity, Ansys.Core.DataModel.ProjectSystem.IReadDataModel project)
		{
			return new SetupDataObjectEntityReader(entity, project).ErrorDetected;
		}
		
		public static void SetErrorDetected(Ansys.Core.DataModel.DataReference entity, object ErrorDetected, Ansys.Core.DataModel.ProjectSystem.Project project)
		{
			new SetupDataObjectEntityWriter(entity, project).ErrorDetected = ErrorDetected;
		}
		
		public static bool GetScriptExecuted(Ansys.Core.DataModel.DataReference entity, Ansys.Core.DataModel.ProjectSystem.IReadDataModel project)
		{
			return new SetupDataObjectEntityReader(entity, project).ScriptExecuted;
		}
		
		public static void SetScriptExecuted(Ansys.Core.DataModel.DataReference entity, bool ScriptExecuted, Ansys.Core.DataModel.ProjectSystem.Project project)
		{
			new SetupDataObjectEntityWriter(entity, project).ScriptExecuted = ScriptExecuted;
		}
		
		public static bool GetOutputsGenerated(Ansys.Core.DataModel.DataReference entity, Ansys.Core.DataModel.ProjectSystem.IReadDataModel project)
		{
			return new SetupDataObjectEntityReader(entity, project).OutputsGenerated;
		}
		
		public static void SetOutputsGenerated(Ansys.Core.DataModel.DataReference entity, bool OutputsGenerated, Ansys.Core.DataModel.ProjectSystem.Project project)
		{
			new SetupDataObjectEntityWriter(entity, project).OutputsGenerated = OutputsGenerated;
		}
		
		public static bool GetModifyStateOnDownstreamConnection(Ansys.Core.DataModel.DataReference entity, Ansys.Core.DataModel.ProjectSystem.IReadDataModel project)
		{
			return new SetupDataObjectEntityReader(entity, project).ModifyStateOnDownstreamConnection;
		}
		
		public static void SetModifyStateOnDownstreamConnection(Ansys.Core.DataModel.DataReference entity, bool ModifyStateOnDownstreamConnection, Ansys.Core.DataModel.ProjectSystem.Project project)
		{
			new SetupDataObjectEntityWriter(entity, project).ModifyStateOnDownstreamConnection = ModifyStateOnDownstreamConnection;
		}
		
		public static object GetACPMode(Ansys.Core.DataModel.DataReference entity, Ansys.Core.DataModel.ProjectSystem.IReadDataModel project)
		{
			return new SetupDataObjectEntityReader(entity, project).ACPMode;
		}
		
		public static void SetACPMode(Ansys.Core.DataModel.DataReference entity, object ACPMode, Ansys.Core.DataModel.ProjectSystem.Project project)
		{
			new SetupDataObjectEntityWriter(entity, project).ACPMode = ACPMode;
		}
		
	}
}
	
namespace ACP.DataModel
{
	
	[System.CodeDom.Compiler.GeneratedCodeAttribute("Ansys.Core.CodeGeneration", "0.0")]
	public class SetupDataObjectEntityWriter
		: SetupDataObjectEntityReader
	{
		private readonly Ansys.Core.DataModel.ProjectSystem.Project _project;
		
		public SetupDataObjectEntityWriter(Ansys.Core.DataModel.DataReference entityReference, Ansys.Core.DataModel.ProjectSystem.Project project)
			: base(entityReference, project)
		{
			_project = project;
		}
		
		public new bool bCoupled
		{
			get { return base.bCoupled; }
			set { _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object> { { "bCoupled", value } }); }
		}
		
		public new Ansys.Core.DataModel.DataReference EngineeringDataTransfer
		{
			get { return base.EngineeringDataTransfer; }
			set { _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object> { { "EngineeringDataTransfer", value } }); }
		}
		
		public new System.Collections.Generic.List<Ansys.Core.DataModel.DataReference> GeometryDataTransfers
		{
			get { return base.GeometryDataTransfers; }
			set { _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object> { { "GeometryDataTransfers", value } }); }
		}
		
		public new Ansys.Core.DataModel.DataReference ModelDataTransfer
		{
			get { return base.ModelDataTransfer; }
			set { _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object> { { "ModelDataTransfer", value } }); }
		}
		
		public new string ModelDataUnitSystem
		{
			get { return base.ModelDataUnitSystem; }
			set { _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object> { { "ModelDataUnitSystem", value } }); }
		}
		
		public new Ansys.Core.DataModel.DataReference ModelEnhancementData
		{
			get { return base.ModelEnhancementData; }
			set { _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object> { { "ModelEnhancementData", value } }); }
		}
		
		public new Ansys.Core.DataModel.DataReference ACPFileReference
		{
			get { return base.ACPFileReference; }
			set { _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object> { { "ACPFileReference", value } }); }
		}
		
		public new Ansys.Core.DataModel.DataReference ACPPreFileReference
		{
			get { return base.ACPPreFileReference; }
			set { _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object> { { "ACPPreFileReference", value } }); }
		}
		
		public new System.Collections.Generic.List<Ansys.Core.DataModel.DataReference> CDBTransfers
		{
			get { return base.CDBTransfers; }
			set { _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object> { { "CDBTransfers", value } }); }
		}
		
		public new bool LoadModelGeometry
		{
			get { return base.LoadModelGeometry; }
			set { _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object> { { "LoadModelGeometry", value } }); }
		}
		
		public new bool ShouldBackup
		{
			get { return base.ShouldBackup; }
			set { _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object> { { "ShouldBackup", value } }); }
		}
		
		public new bool GeometryIs2D
		{
			get { return base.GeometryIs2D; }
			set { _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object> { { "GeometryIs2D", value } }); }
		}
		
		public new object ErrorDetected
		{
			get { return base.ErrorDetected; }
			set { _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object> { { "ErrorDetected", value } }); }
		}
		
		public new bool ScriptExecuted
		{
			get { return base.ScriptExecuted; }
			set { _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object> { { "ScriptExecuted", value } }); }
		}
		
		public new bool OutputsGenerated
		{
			get { return base.OutputsGenerated; }
			set { _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object> { { "OutputsGenerated", value } }); }
		}
		
		public new bool ModifyStateOnDownstreamConnection
		{
			get { return base.ModifyStateOnDownstreamConnection; }
			set { _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object> { { "ModifyStateOnDownstreamConnection", value } }); }
		}
		
		public new object ACPMode
		{
			get { return base.ACPMode; }
			set { _project.SetProperties(_entity, new System.Collections.Generic.Dictionary<string, object> { { "ACPMode", value } }); }
		}
	}
}
