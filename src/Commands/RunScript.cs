/*
 * Runs a script file in the ACP process attached to a setup or results container, starting that
 * process only when no connection exists yet. The container type chooses the start mode: "pre" for
 * setup and "post" for results. A script failure is logged and recorded on the container as an
 * error state rather than rethrown. A process started by this command is closed, and its pre files
 * cleaned up, in the finally block, while a connection that was already open is left running.
 */
namespace ACP.Commands
{
  using System;
  using System.Diagnostics;
  using Ansys.Core.Commands;
  using Ansys.Core.DataModel.ProjectSystem;
  using Ansys.Core.DataSpecs;
  using Ansys.Core.Locale;
  using Ansys.Core.Messaging;
  using ACP.DataModel;

  /// <summary>
  /// This command calls ACP's server to execute the script specified as parameter.
  /// </summary>
  [DataContainerMethodForJournaling("ACP.Addin:SetupContainer", "RunScript")]
  [DataContainerMethodForJournaling("ACP.Addin:ResultsContainer", "RunScript")]
  [CommandAttribute("RunScript", Namespace = "ACP", Exposure = ExposureLevel.Internal)]
  public class RunScript : ICommand
  {
    [ParameterAttribute]
    public DataContainerReference Container;

    [ParameterAttribute]
    public string ScriptPath;

    /// <summary>
    /// Executes the command 
    /// </summary>
    /// <param name="context">Full Context</param>
    public void Execute(IFullContext context)
    {
      DataContainerReference upstreamContainer;
      // Containers fed by an upstream system cannot be edited here; the exception is thrown before
      // any process starts, so nothing needs closing.
      if (Utilities.IsConsumingACPSetupDataFromUpstreamSystem(context, this.Container, out upstreamContainer))
      {
        string errorMessage = Message.Format("{0} is consuming setup data from {1}. Further editing of {0} is not allowed.", Container.Name, upstreamContainer.Name);
        throw new UserReadableFailureException(errorMessage)
                .SetContext(context)
                .SetDataContainerReference(this.Container)
                .SetIncludeCallStack(false)
                .SetMessageType(MessageType.ErrorClosed).OverrideVisibility(MessageType.Info);
      }

      // Any container type other than the two handled below keeps the default "pre" mode.
      string acpMode = "pre";
      bool bStartACP = false;
      
      // Check type of Container
      string containerType = context.Project.GetContainerType(this.Container);

      switch (containerType)
      {
        case "ACP.Addin:SetupContainer":
          // Execute on Setup ACP
          Utilities.GetSetupDataObjectFromContainerRef(context, this.Container);
          break;

        case "ACP.Addin:ResultsContainer":
          // Execute on Post ACP
          acpMode = "post";
          Utilities.GetResultsDataObjectFromContainerRef(context, this.Container);
          break;
      }

      Trace.WriteLine(string.Format("Running script: {0}", this.ScriptPath), "ACP");

      // bStartACP is true only when this call opens the connection, and the finally block uses it
      // to decide whether to close it.
      if (!IPC.Connections.ContainsKey(this.Container))
      {
        bStartACP = true;
        // StartACP runs outside the try block, so a failure to start propagates without reaching
        // the close and cleanup below.
        StartACP.InvokeAndWait(context, this.Container, bStartACP, acpMode, null);
      }

      try
      {
        IPC.Invoke<object>(this.Container, "runscript", new object[] { this.ScriptPath });
        Trace.WriteLine(string.Format("Script {0} terminted successfully", this.ScriptPath), "ACP");
      }
      catch (Exception ex)
      {
        // Any exception from the remote call is absorbed after setting ErrorState.Error, so the
        // command itself completes normally.
        Trace.WriteLine(string.Format("Script {0} terminated with error {1}", this.ScriptPath, ex.Message), "ACP");
        ACPCommandHelpers.SetErrorDetectedState(this.Container, context, ErrorState.Error);
      }
      finally
      {
        if (bStartACP)
        {
          // The close happens before CleanupPreFileIfRequired, and only for a process this call
          // started.
          IPC.Close(this.Container, true);

          // Cleanup the pre files if required
          ACPCommandHelpers.CleanupPreFileIfRequired(context, this.Container);
        }
      }
    }
  }
}
