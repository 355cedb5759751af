using Ansys.Core.Commands;
using Ansys.Core.DataModel;
using Ansys.Core.DataModel.ProjectSystem;
using Ansys.Core.EventLogging;
using Ansys.Core.Types;


namespace ACP.DataModel
{
    /// <summary>
    /// Generated supporting class defining the entity names and property values for CompositeEngineeringDataEntityProperties.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
    public static class CompositeEngineeringDataEntityProperties
    {
		/// <summary>
		/// Name of the transfer file
		/// </summary>
		public const string TransferFile = "TransferFile";
	}
}
