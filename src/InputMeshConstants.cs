/*
 * Holds constant message strings for input mesh validation: one main heading plus one message per
 * failure case. The cases cover a missing or unreadable file, missing content, missing node or
 * element data, and count mismatches between labels and their nodes or locations.
 */
using Ansys.Core.DataModel.DataBase;
using Ansys.Core.DataModel;
using Ansys.Core.Exceptions;
using Ansys.Core.Commands;

namespace ACP
{
	/// <summary>
	/// Every member is a const string, so each value is compiled into the code that references it.
	/// </summary>
	class InputMeshConstants
	{
		//OUTPUT CONSTANTS
	    public const string MainErrorMessage="ACP Input Validation Failure.";
	    public const string ValidationFailed="Unable to validate the input mesh file";
	    public const string FileNotFound="The input mesh file could not be found.";
	    public const string InvalidFormat="The input mesh file has an invalid format.";
	    public const string NoData="There is no data contained in the input mesh file";
	    public const string NoMeshesFound="No Mesh information was found in the input mesh file";
	    public const string NoNodesLabels="No node label information was found in the input file";
	    public const string NoNodesLocations="No node location information was found in the input file.";
	    public const string NodeMisMatch="The number of node labels and node locations are not the same.";
	    public const string NoElementsLabels="No element label information was found in the input file.";
	    public const string NoElementsNodes="No element node information was found in the input file.";
	    public const string ElementMisMatch="The number of element labels and element nodes do not match.";
		
	}
}
