using System;

namespace ACP
{
	/// <summary>
	/// This class is intended to hold constants strings and values that should not be externalized.
	/// </summary>
	class Constants
	{
	    /// <summary>
	    /// The name of the container type used for setup.
	    /// </summary>
	    public const string SetupContainerType = "ACP.Addin:SetupContainer";
	
	    /// <summary>
	    /// The name of the container type used for results.
	    /// </summary>
	    public const string ResultsContainerType = "ACP.Addin:ResultsContainer";
	
	    /// <summary>
	    /// The name of the tranfer data reference used for setup.
	    /// </summary>
	    public const string SetupReferenceType = "SetupDataObject";
	
	    /// <summary>
	    /// The name of the tranfer data reference used for results.
	    /// </summary>
	    public const string ResultsReferenceType = "ResultsDataObject";
	
	    /// <summary>
	    /// The name of the tranfer data reference used for setup.
	    /// </summary>
	    public const string SetupReferenceName = "SetupReference";
	
	    /// <summary>
	    /// The name of the tranfer data reference used for results.
	    /// </summary>
	    public const string ResultsReferenceName = "ResultsReference";
	
	    /// <summary>
	    /// The file type of the add-in.
	    /// </summary>
	    public const string AddinFileType = "MyFileType";
	
	    /// <summary>
	    /// String attached to the body group tables for the upstream connections
	    /// </summary>
	    public const string UpstreamConnectionsObject = "ACPUpstreamConnectionsObject";
	
	    /// <summary>
	    /// String attached to the body group tables for the downstream connections
	    /// </summary>
	    public const string DownstreamConnectionsObject = "ACPDownstreamConnectionsObject";
	
	    /// <summary>
	    /// String attached to the body group tables 
	    /// </summary>
	    public const string MagicString = "ACP internal string constant";
	
		/// <summary>
		/// String identifying ACP CDB Entities (required for ACP commands to work)
		/// </summary>
		public const string ACPCDBEntity = "ACPCDBEntity";
	
		/// <summary>
		///  String identifying Enhanced Model Data Provider (required for ACP commands to work)
		/// </summary>
		public const string EnhancedModelDataProvider = "EnhancedModelData";
	
	    /// <summary>
	    /// The version of ACP.
	    /// </summary>
	    public const string ACPVersion = "18.2";
	
	    /// <summary>
	    /// The revision of ACP.
	    /// </summary>
	    public const string ACPRevision = "30000";
	
	    /// <summary>
	    /// The first part of the error message.
	    /// </summary>
	    public const string Geometry2DErrorPart1 = "A Geometry component has the property \"Analysis Type\" set to 2D.\nThis is not compatible with ACP.\n";
	
	    /// <summary>
	    /// The second part of the error message.
	    /// </summary>
	    public const string Geometry2DErrorPart2 = "The {0} cell will be disabled until all Geometry components have the property \"Analysis Type\" set to 3D.";
	}
}
