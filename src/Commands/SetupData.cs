using Ansys.Addins.Infrastructure.StaticHelpers;
using Ansys.Core.Commands;
using Ansys.EngineeringData;
using Ansys.ProjectSchematic;
using Ansys.Core.DataModel.ProjectSystem;
using ACP.DataModel;
using Ansys.Core.DataModel;



namespace ACP.Commands
{   
}
