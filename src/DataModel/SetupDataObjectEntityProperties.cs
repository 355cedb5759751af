using System.CodeDom.Compiler;


namespace ACP.DataModel
{
    [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
    public static class SetupDataObjectEntityProperties
    {
        public const string bCoupled = "bCoupled";

        public const string EngineeringDataTransfer = "EngineeringDataTransfer";

        public const string GeometryDataTransfers = "GeometryDataTransfers";

        public const string ModelDataTransfer = "ModelDataTransfer";

        public const string ModelDataUnitSystem = "ModelDataUnitSystem";

        public const string ModelEnhancementData = "ModelEnhancementData";

        public const string ACPFileReference = "ACPFileReference";

        public const string ACPPreFileReference = "ACPPreFileReference";

        public const string CDBTransfers = "CDBTransfers";

        public const string LoadModelGeometry = "LoadModelGeometry";

        public const string ShouldBackup = "ShouldBackup";

        public const string GeometryIs2D = "GeometryIs2D";

        public const string ErrorDetected = "ErrorDetected";

        public const string ScriptExecuted = "ScriptExecuted";

        public const string OutputsGenerated = "OutputsGenerated";

        public const string ModifyStateOnDownstreamConnection = "ModifyStateOnDownstreamConnection";

        public const string ACPMode = "ACPMode";
    }
}
