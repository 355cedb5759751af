/*
 * Internal journaled command that closes the ACP process behind a setup or results container,
 * optionally saving first. After a save it removes the pre file when required. JSON-RPC errors are
 * rethrown as user-readable failures without a call stack, and a ProcessException is ignored
 * because the process is already gone.
 */
using Ansys.Core.Base.Logging;
using Ansys.Core.Commands;
using Ansys.Core.DataModel.ProjectSystem;
using Jayrock.JsonRpc;
using System.Diagnostics;

namespace ACP.Commands
{
    [Command("ExitACP", Namespace = "ACP", Exposure = Ansys.Core.DataSpecs.ExposureLevel.Internal)]
    [DataContainerMethodForJournaling(Constants.SetupContainerType, "ExitACP")]
    [DataContainerMethodForJournaling(Constants.ResultsContainerType, "ExitACP")]
    public partial class ExitACP : ICommand
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter]
        public bool Save;

        public void Execute(IFullContext context)
        {
            Trace.WriteLine("Exiting ACP process ...", "ACP");

            try
            {
                IPC.Close(Container, Save);
                // Pre-file cleanup runs only after a saving close.
                if (Save)
                {
                    ACPCommandHelpers.CleanupPreFileIfRequired(context, Container);
                }
            }
            catch (JsonRpcException e)
            {
                throw new UserReadableFailureException(e.Message).SetIncludeCallStack(false);
            }
            catch (ProcessException)
            {
                // do nothing - ACP is already closed
            }
        }
    }
}
