/*
 * Defines an advanced command that binds the given reference to an ACPCDBEntity and asks that
 * entity to acquire a data connection for the requested data type, handing the resulting key back
 * as the command's return value.
 */
#region Using
using System;
using Ansys.Addins.Infrastructure.StaticHelpers;
using Ansys.Addins.Infrastructure.Connection;
using Ansys.Core.Commands;
using Ansys.Core.DataModel.ProjectSystem;
using Ansys.Core.DataSpecs;
using Ansys.Core.DataModel.DataObjects;
using Ansys.Core.DataModel;
using Ansys.Core.ProgressMonitoring;
using Ansys.Core.Utilities.Events;

using ACP.DataModel;
#endregion

namespace ACP.Commands
{
	[Command(Exposure = ExposureLevel.Advanced)]
	public partial class AcquireSetupDataConnectionCommand : ICommand
	{
		#region Parameters
		[Parameter]
		public DataReference Entity { get; set; }
		[Parameter]
		public string DataType { get; set; }
		[Parameter(IsReturnValue = true)]
		public  Output<Guid> ConnectionKey { get; set; }
		#endregion

		/// <summary>
		/// Execute the command.
		/// </summary>
		/// <param name="context">Execution context.</param>
		public void Execute(IFullContext context)
		{
            // The requested data type reaches the entity inside the transfer arguments rather than
            // as a separate call argument.
            CDBTransferArgs connUserData = new CDBTransferArgs()
            {
                DataType = DataType
            };

            var cdbSetup = DataModelHelper.TryBind<ACPCDBEntity>(context, Entity);
            // The key is assigned through Output.SetIfNotNull, which guards the assignment instead
            // of setting the output directly.
            Output.SetIfNotNull(ConnectionKey, cdbSetup.AcquireDataConnection(context, connUserData));
		}
	}
}
