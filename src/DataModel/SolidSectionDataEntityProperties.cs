using Ansys.Core.Commands;
using Ansys.Core.DataModel;
using Ansys.Core.DataModel.ProjectSystem;
using Ansys.Core.EventLogging;
using Ansys.Core.Types;


namespace ACP.DataModel
{
    /// <summary>
    /// Generated supporting class defining the entity names and property values for SolidSectionDataEntityProperties.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
    public static class SolidSectionDataEntityProperties
    {
		/// <summary>
		/// Name of the transfer file
		/// </summary>
		public const string TransferFile = "TransferFile";
		/// <summary>
		/// Auxiliary files
		/// </summary>
		public const string AuxiliaryFiles = "AuxiliaryFiles";
		/// <summary>
		/// Composite sections description file
		/// </summary>
		public const string CompositeSectionFiles = "CompositeSectionFiles";
		/// <summary>
		/// Renumbering allowed
		/// </summary>
		public const string AllowRenumbering = "AllowRenumbering";
		/// <summary>
		/// Generated input file
		/// </summary>
		public const string InputFile = "InputFile";
	}
}
