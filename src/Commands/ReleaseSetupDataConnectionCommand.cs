using System;
using System.Linq;
using Ansys.Core.Commands;
using Ansys.Core.DataModel;
using Ansys.Core.DataModel.DataObjects;
using Ansys.Core.DataSpecs;
using Ansys.Core.ProgressMonitoring;
using System.Runtime.InteropServices;
using static Ansys.Addins.Infrastructure.StaticHelpers.DataModelHelper;
using Ansys.Addins.Infrastructure.StaticHelpers;

namespace ACP.Commands
{
    [Command("ReleaseSetupDataConnectionCommand", Namespace = "ACP", Exposure = ExposureLevel.Internal /* Required for invoking command from journal script. */ )]
    public partial class ReleaseSetupDataConnectionCommand : ICommand
    {
        #region Signature
        /// <summary>
        /// Entity and ConnectionKey are command parameters, so a journal script sets them before
        /// Execute runs.
        /// </summary>
        [Parameter]
        public DataReference/*<ACPCDBEntity>*/ Entity { get; set; }

        [Parameter]
        public Guid ConnectionKey { get; set; }
        #endregion

        /// <summary>
        /// Execute method for ReleaseSetupDataConnectionCommand
        /// </summary>
        public void Execute(IFullContext context)
        {
            // Binds the stored reference to the mesh entity, which then releases the connection
            // identified by ConnectionKey; an entity that no longer binds has nothing to release.
            var entity = DataModelHelper.TryBind<ACP.DataModel.ACPCDBEntity>(context, Entity);
            entity?.ReleaseDataConnection(context, ConnectionKey);
        }
    }
}
