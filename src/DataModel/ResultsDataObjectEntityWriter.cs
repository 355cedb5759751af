namespace ACP.DataModel
{
    using System.Collections.Generic;
    using Ansys.Core.DataModel;
    using Ansys.Core.DataModel.ProjectSystem;
    
    [System.CodeDom.Compiler.GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
    public class ResultsDataObjectEntityWriter : ResultsDataObjectEntityReader
    {
        
        private readonly Project _project;
        
        public ResultsDataObjectEntityWriter(DataReference entityReference, Project project) : 
                base(entityReference, project)
        {
            this._project = project;
        }
        
        new public int StartupTimeout
        {
            get
            {
                return base.StartupTimeout;
            }
            set
            {
                var properties = new Dictionary<string, object>();
                properties.Add("StartupTimeout", value);
                this._project.SetProperties(this._entity, properties);
            }
        }
        
        new public DataReference EngineeringDataTransfer
        {
            get
            {
                return base.EngineeringDataTransfer;
            }
            set
            {
                var properties = new Dictionary<string, object>();
                properties.Add("EngineeringDataTransfer", value);
                this._project.SetProperties(this._entity, properties);
            }
        }
        
        new public System.Collections.Generic.List<DataReference> GeometryDataTransfers
        {
            get
            {
                return base.GeometryDataTransfers;
            }
            set
            {
                var properties = new Dictionary<string, object>();
                properties.Add("GeometryDataTransfers", value);
                this._project.SetProperties(this._entity, properties);
            }
        }
        
        new public System.Collections.Generic.List<DataReference> ExternalGeometryDataTransfers
        {
            get
            {
                return base.ExternalGeometryDataTransfers;
            }
            set
            {
                var properties = new Dictionary<string, object>();
                properties.Add("ExternalGeometryDataTransfers", value);
                this._project.SetProperties(this._entity, properties);
            }
        }
        
        new public DataReference ModelDataTransfer
        {
            get
            {
                return base.ModelDataTransfer;
            }
            set
            {
                var properties = new Dictionary<string, object>();
                properties.Add("ModelDataTransfer", value);
                this._project.SetProperties(this._entity, properties);
            }
        }
        
        new public System.Collections.Generic.List<DataReference> ResultsDataTransfers
        {
            get
            {
                return base.ResultsDataTransfers;
            }
            set
            {
                var properties = new Dictionary<string, object>();
                properties.Add("ResultsDataTransfers", value);
                this._project.SetProperties(this._entity, properties);
            }
        }
        
        new public System.Collections.Generic.List<string> ResultContainerNames
        {
            get
            {
                return base.ResultContainerNames;
            }
            set
            {
                var properties = new Dictionary<string, object>();
                properties.Add("ResultContainerNames", value);
                this._project.SetProperties(this._entity, properties);
            }
        }
        
        new public DataReference ACPFileReference
        {
            get
            {
                return base.ACPFileReference;
            }
            set
            {
                var properties = new Dictionary<string, object>();
                properties.Add("ACPFileReference", value);
                this._project.SetProperties(this._entity, properties);
            }
        }
        
        new public DataReference ACPPreFileReference
        {
            get
            {
                return base.ACPPreFileReference;
            }
            set
            {
                var properties = new Dictionary<string, object>();
                properties.Add("ACPPreFileReference", value);
                this._project.SetProperties(this._entity, properties);
            }
        }
        
        new public DataReference ACPImportedPreFileReference
        {
            get
            {
                return base.ACPImportedPreFileReference;
            }
            set
            {
                var properties = new Dictionary<string, object>();
                properties.Add("ACPImportedPreFileReference", value);
                this._project.SetProperties(this._entity, properties);
            }
        }
        
        new public bool ShouldBackup
        {
            get
            {
                return base.ShouldBackup;
            }
            set
            {
                var properties = new Dictionary<string, object>();
                properties.Add("ShouldBackup", value);
                this._project.SetProperties(this._entity, properties);
            }
        }
        
        new public bool GeometryIs2D
        {
            get
            {
                return base.GeometryIs2D;
            }
            set
            {
                var properties = new Dictionary<string, object>();
                properties.Add("GeometryIs2D", value);
                this._project.SetProperties(this._entity, properties);
            }
        }
        
        new public object ErrorDetected
        {
            get
            {
                return base.ErrorDetected;
            }
            set
            {
                var properties = new Dictionary<string, object>();
                properties.Add("ErrorDetected", value);
                this._project.SetProperties(this._entity, properties);
            }
        }
        
        new public bool StartACPExecuted
        {
            get
            {
                return base.StartACPExecuted;
            }
            set
            {
                var properties = new Dictionary<string, object>();
                properties.Add("StartACPExecuted", value);
                this._project.SetProperties(this._entity, properties);
            }
        }
        
        new public bool OutputsGenerated
        {
            get
            {
                return base.OutputsGenerated;
            }
            set
            {
                var properties = new Dictionary<string, object>();
                properties.Add("OutputsGenerated", value);
                this._project.SetProperties(this._entity, properties);
            }
        }
        
        new public System.Collections.Generic.List<System.Collections.Generic.List<DataReference>> AcpRenumberingInformation
        {
            get
            {
                return base.AcpRenumberingInformation;
            }
            set
            {
                var properties = new Dictionary<string, object>();
                properties.Add("AcpRenumberingInformation", value);
                this._project.SetProperties(this._entity, properties);
            }
        }
    }
}
