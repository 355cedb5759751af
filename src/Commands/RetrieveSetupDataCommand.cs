/*
 * Exposes a public ACP command that binds the referenced entity as an ACPCDBEntity, asks it for
 * data tied to the given connection key, and returns that data reference through the Data output.
 */
using Ansys.Addins.Infrastructure.StaticHelpers;
using Ansys.Core.Commands;
using Ansys.Core.DataSpecs;
using Ansys.EngineeringData;
using Ansys.ProjectSchematic;
using Ansys.Core.DataModel.ProjectSystem;
using System;
using ACP.DataModel;
using Ansys.Core.DataModel;

namespace ACP.Commands
{    
    // command for retrieving setup data of an entity
    [Command("RetrieveSetupDataCommand", Namespace = "ACP", Exposure = ExposureLevel.Public)]
    public class RetrieveSetupDataCommand : ICommand
    {        
        [Parameter]
        public DataReference Entity { get; set; }
        
        [Parameter]
        public Guid ConnectionKey { get; set; }
        
        /// <summary>
        /// Return slot of the command, filled in Execute from RetrieveData through
        /// Output.SetIfNotNull.
        /// </summary>
        [Parameter(IsReturnValue=true)]
        public Output<DataReference> Data { get; set; }
        
        public void Execute(IFullContext context)
        {
            // ConnectionKey is only passed on to RetrieveData, not checked here.
            ACPCDBEntity cdbEntity = DataModelHelper.TryBind<ACPCDBEntity>(context, Entity);
            Output.SetIfNotNull<DataReference>(Data, cdbEntity.RetrieveData(context, ConnectionKey));
        }
    }
}
