using Ansys.Core.DataModel;
using Ansys.Core.DataModel.ProjectSystem;
using System.CodeDom.Compiler;
using System.Linq;

namespace ACP.DataModel
{
    /// <summary>
    /// EnhancedModelDataEntity_Writer provides a strongly typed mechanism to write values from the parameter set
    /// created from the corresponding template
    /// </summary>
    [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
    public class EnhancedModelDataEntityWriter : EnhancedModelDataEntityReader
    {
        private readonly Project _project;

        /// <summary>
        /// Initializes a new instance of <see cref="EnhancedModelDataEntityWriter" /> class to enable
        /// both reading and writing settable parameters in the parameter set
        /// </summary>
        /// <param name="entityReference">The <see cref="DataReference" /> for the Entity instance being requested
        /// </param>
        /// <param name="project">The <see cref="Project" /> instance containing the specified Entity
        /// </param>
        public EnhancedModelDataEntityWriter(DataReference entityReference, Project project) : base(entityReference, project)
        {
            _project = project;
        }
    }
}
