namespace ACP.DataModel
{
    using System;
    using System.Collections.Generic;
    using Ansys.Core.DataModel;
    using Ansys.Core.DataModel.ProjectSystem;
    
    [System.CodeDom.Compiler.GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
    public class ResultsDataObjectEntityReader
    {
        
        public const string TypeString = "ResultsDataObject";
        
        protected readonly DataReference _entity;
        
        private readonly IReadDataModel _project;
        
        public ResultsDataObjectEntityReader(DataReference entityReference, IReadDataModel project)
        {
            if ((entityReference.Type != TypeString))
            {
                throw new System.ArgumentException(("Expected entity of type ResultsDataObject, got " + entityReference.DataIdentifier), "entityReference");
            }
            this._entity = entityReference;
            this._project = project;
        }
        
        public int StartupTimeout
        {
            get
            {
                return ((int)(this._project.GetProperty(this._entity, "StartupTimeout")));
            }
        }
        
        public DataReference EngineeringDataTransfer
        {
            get
            {
                return ((DataReference)(this._project.GetProperty(this._entity, "EngineeringDataTransfer")));
            }
        }
        
        public System.Collections.Generic.List<DataReference> GeometryDataTransfers
        {
            get
            {
                return ((System.Collections.Generic.List<DataReference>)(this._project.GetProperty(this._entity, "GeometryDataTransfers")));
            }
        }
        
        public System.Collections.Generic.List<DataReference> ExternalGeometryDataTransfers
        {
            get
            {
                return ((System.Collections.Generic.List<DataReference>)(this._project.GetProperty(this._entity, "ExternalGeometryDataTransfers")));
            }
        }
        
        public DataReference ModelDataTransfer
        {
            get
            {
                return ((DataReference)(this._project.GetProperty(this._entity, "ModelDataTransfer")));
            }
        }
        
        public System.Collections.Generic.List<DataReference> ResultsDataTransfers
        {
            get
            {
                return ((System.Collections.Generic.List<DataReference>)(this._project.GetProperty(this._entity, "ResultsDataTransfers")));
            }
        }
        
        public System.Collections.Generic.List<string> ResultContainerNames
        {
            get
            {
                return ((System.Collections.Generic.List<string>)(this._project.GetProperty(this._entity, "ResultContainerNames")));
            }
        }
        
        public DataReference ACPFileReference
        {
            get
            {
                return ((DataReference)(this._project.GetProperty(this._entity, "ACPFileReference")));
            }
        }
        
        public DataReference ACPPreFileReference
        {
            get
            {
                return ((DataReference)(this._project.GetProperty(this._entity, "ACPPreFileReference")));
            }
        }
        
        public DataReference ACPImportedPreFileReference
        {
            get
            {
                return ((DataReference)(this._project.GetProperty(this._entity, "ACPImportedPreFileReference")));
            }
        }
        
        public bool ShouldBackup
        {
            get
            {
                return ((bool)(this._project.GetProperty(this._entity, "ShouldBackup")));
            }
        }
        
        public bool GeometryIs2D
        {
            get
            {
                return ((bool)(this._project.GetProperty(this._entity, "GeometryIs2D")));
            }
        }
        
        public object ErrorDetected
        {
            get
            {
                return this._project.GetProperty(this._entity, "ErrorDetected");
            }
        }
        
        public bool StartACPExecuted
        {
            get
            {
                return ((bool)(this._project.GetProperty(this._entity, "StartACPExecuted")));
            }
        }
        
        public bool OutputsGenerated
        {
            get
            {
                return ((bool)(this._project.GetProperty(this._entity, "OutputsGenerated")));
            }
        }
        
        public System.Collections.Generic.List<System.Collections.Generic.List<DataReference>> AcpRenumberingInformation
        {
            get
            {
                return ((System.Collections.Generic.List<System.Collections.Generic.List<DataReference>>)(this._project.GetProperty(this._entity, "AcpRenumberingInformation")));
            }
        }
        
        public static int GetStartupTimeout(DataReference entity, IReadDataModel project)
        {
            ResultsDataObjectEntityReader reader = new ResultsDataObjectEntityReader(entity, project);
            return reader.StartupTimeout;
        }
        
        public static void SetStartupTimeout(DataReference entity, int StartupTimeout, Ansys.Core.DataModel.ProjectSystem.Project project)
        {
            ResultsDataObjectEntityWriter writer = new ResultsDataObjectEntityWriter(entity, project);
            writer.StartupTimeout = StartupTimeout;
        }
        
        public static DataReference GetEngineeringDataTransfer(DataReference entity, IReadDataModel project)
        {
            ResultsDataObjectEntityReader reader = new ResultsDataObjectEntityReader(entity, project);
            return reader.EngineeringDataTransfer;
        }
        
        public static void SetEngineeringDataTransfer(DataReference entity, DataReference EngineeringDataTransfer, Ansys.Core.DataModel.ProjectSystem.Project project)
        {
            ResultsDataObjectEntityWriter writer = new ResultsDataObjectEntityWriter(entity, project);
            writer.EngineeringDataTransfer = EngineeringDataTransfer;
        }
        
        public static System.Collections.Generic.List<DataReference> GetGeometryDataTransfers(DataReference entity, IReadDataModel project)
        {
            ResultsDataObjectEntityReader reader = new ResultsDataObjectEntityReader(entity, project);
            return reader.GeometryDataTransfers;
        }
        
        public static void SetGeometryDataTransfers(DataReference entity, System.Collections.Generic.List<DataReference> GeometryDataTransfers, Ansys.Core.DataModel.ProjectSystem.Project project)
        {
            ResultsDataObjectEntityWriter writer = new ResultsDataObjectEntityWriter(entity, project);
            writer.GeometryDataTransfers = GeometryDataTransfers;
        }
        
        public static System.Collections.Generic.List<DataReference> GetExternalGeometryDataTransfers(DataReference entity, IReadDataModel project)
        {
            ResultsDataObjectEntityReader reader = new ResultsDataObjectEntityReader(entity, project);
            return reader.ExternalGeometryDataTransfers;
        }
        
        public static void SetExternalGeometryDataTransfers(DataReference entity, System.Collections.Generic.List<DataReference> ExternalGeometryDataTransfers, Ansys.Core.DataModel.ProjectSystem.Project project)
        {
            ResultsDataObjectEntityWriter writer = new ResultsDataObjectEntityWriter(entity, project);
            writer.ExternalGeometryDataTransfers = ExternalGeometryDataTransfers;
        }
        
        public static DataReference GetModelDataTransfer(DataReference entity, IReadDataModel project)
        {
            ResultsDataObjectEntityReader reader = new ResultsDataObjectEntityReader(entity, project);
            return reader.ModelDataTransfer;
        }
        
        public static void SetModelDataTransfer(DataReference entity, DataReference ModelDataTransfer, Ansys.Core.DataModel.ProjectSystem.Project project)
        {
            ResultsDataObjectEntityWriter writer = new ResultsDataObjectEntityWriter(entity, project);
            writer.ModelDataTransfer = ModelDataTransfer;
        }
        
        public static System.Collections.Generic.List<DataReference> GetResultsDataTransfers(DataReference entity, IReadDataModel project)
        {
            ResultsDataObjectEntityReader reader = new ResultsDataObjectEntityReader(entity, project);
            return reader.ResultsDataTransfers;
        }
        
        public static void SetResultsDataTransfers(DataReference entity, System.Collections.Generic.List<DataReference> ResultsDataTransfers, Ansys.Core.DataModel.ProjectSystem.Project project)
        {
            ResultsDataObjectEntityWriter writer = new ResultsDataObjectEntityWriter(entity, project);
            writer.ResultsDataTransfers = ResultsDataTransfers;
        }
        
        public static System.Collections.Generic.List<string> GetResultContainerNames(DataReference entity, IReadDataModel project)
        {
            ResultsDataObjectEntityReader reader = new ResultsDataObjectEntityReader(entity, project);
            return reader.ResultContainerNames;
        }
        
        public static void SetResultContainerNames(DataReference entity, System.Collections.Generic.List<string> ResultContainerNames, Ansys.Core.DataModel.ProjectSystem.Project project)
        {
            ResultsDataObjectEntityWriter writer = new ResultsDataObjectEntityWriter(entity, project);
            writer.ResultContainerNames = ResultContainerNames;
        }
        
        public static DataReference GetACPFileReference(DataReference entity, IReadDataModel project)
        {
            ResultsDataObjectEntityReader reader = new ResultsDataObjectEntityReader(entity, project);
            return reader.ACPFileReference;
        }
        
        public static void SetACPFileReference(DataReference entity, DataReference ACPFileReference, Ansys.Core.DataModel.ProjectSystem.Project project)
        {
            ResultsDataObjectEntityWriter writer = new ResultsDataObjectEntityWriter(entity, project);
            writer.ACPFileReference = ACPFileReference;
        }
        
        public static DataReference GetACPPreFileReference(DataReference entity, IReadDataModel project)
        {
            ResultsDataObjectEntityReader reader = new ResultsDataObjectEntityReader(entity, project);
            return reader.ACPPreFileReference;
        }
        
        public static void SetACPPreFileReference(DataReference entity, DataReference ACPPreFileReference, Ansys.Core.DataModel.ProjectSystem.Project project)
        {
            ResultsDataObjectEntityWriter writer = new ResultsDataObjectEntityWriter(entity, project);
            writer.ACPPreFileReference = ACPPreFileReference;
        }
        
        public static DataReference GetACPImportedPreFileReference(DataReference entity, IReadDataModel project)
        {
            ResultsDataObjectEntityReader reader = new ResultsDataObjectEntityReader(entity, project);
            return reader.ACPImportedPreFileReference;
        }
        
        public static void SetACPImportedPreFileReference(DataReference entity, DataReference ACPImportedPreFileReference, Ansys.Core.DataModel.ProjectSystem.Project project)
        {
            ResultsDataObjectEntityWriter writer = new ResultsDataObjectEntityWriter(entity, project);
            writer.ACPImportedPreFileReference = ACPImportedPreFileReference;
        }
        
        public static bool GetShouldBackup(DataReference entity, IReadDataModel project)
        {
            ResultsDataObjectEntityReader reader = new ResultsDataObjectEntityReader(entity, project);
            return reader.ShouldBackup;
        }
        
        public static void SetShouldBackup(DataReference entity, bool ShouldBackup, Ansys.Core.DataModel.ProjectSystem.Project project)
        {
            ResultsDataObjectEntityWriter writer = new ResultsDataObjectEntityWriter(entity, project);
            writer.ShouldBackup = ShouldBackup;
        }
        
        public static bool GetGeometryIs2D(DataReference entity, IReadDataModel project)
        {
            ResultsDataObjectEntityReader reader = new ResultsDataObjectEntityReader(entity, project);
            return reader.GeometryIs2D;
        }
        
        public static void SetGeometryIs2D(DataReference entity, bool GeometryIs2D, Ansys.Core.DataModel.ProjectSystem.Project project)
        {
            ResultsDataObjectEntityWriter writer = new ResultsDataObjectEntityWriter(entity, project);
            writer.GeometryIs2D = GeometryIs2D;
        }
        
        public static object GetErrorDetected(DataReference entity, IReadDataModel project)
        {
            ResultsDataObjectEntityReader reader = new ResultsDataObjectEntityReader(entity, project);
            return reader.ErrorDetected;
        }
        
        public static void SetErrorDetected(DataReference entity, object ErrorDetected, Ansys.Core.DataModel.ProjectSystem.Project project)
        {
            ResultsDataObjectEntityWriter writer = new ResultsDataObjectEntityWriter(entity, project);
            writer.ErrorDetected = ErrorDetected;
        }
        
        public static bool GetStartACPExecuted(DataReference entity, IReadDataModel project)
        {
            ResultsDataObjectEntityReader reader = new ResultsDataObjectEntityReader(entity, project);
            return reader.StartACPExecuted;
        }
        
        public static void SetStartACPExecuted(DataReference entity, bool StartACPExecuted, Ansys.Core.DataModel.ProjectSystem.Project project)
        {
            ResultsDataObjectEntityWriter writer = new ResultsDataObjectEntityWriter(entity, project);
            writer.StartACPExecuted = StartACPExecuted;
        }
        
        public static bool GetOutputsGenerated(DataReference entity, IReadDataModel project)
        {
            ResultsDataObjectEntityReader reader = new ResultsDataObjectEntityReader(entity, project);
            return reader.OutputsGenerated;
        }
        
        public static void SetOutputsGenerated(DataReference entity, bool OutputsGenerated, Ansys.Core.DataModel.ProjectSystem.Project project)
        {
            ResultsDataObjectEntityWriter writer = new ResultsDataObjectEntityWriter(entity, project);
            writer.OutputsGenerated = OutputsGenerated;
        }
        
        public static System.Collections.Generic.List<System.Collections.Generic.List<DataReference>> GetAcpRenumberingInformation(DataReference entity, IReadDataModel project)
        {
            ResultsDataObjectEntityReader reader = new ResultsDataObjectEntityReader(entity, project);
            return reader.AcpRenumberingInformation;
        }
        
        public static void SetAcpRenumberingInformation(DataReference entity, System.Collections.Generic.List<System.Collections.Generic.List<DataReference>> AcpRenumberingInformation, Ansys.Core.DataModel.ProjectSystem.Project project)
        {
            ResultsDataObjectEntityWriter writer = new ResultsDataObjectEntityWriter(entity, project);
            writer.AcpRenumberingInformation = AcpRenumberingInformation;
        }
    }
}
