using System.CodeDom.Compiler;
using Ansys.Core.Commands;
using Ansys.Core.DataModel;
using Ansys.Core.DataModel.ProjectSystem;
using Ansys.Core.DataModel.Types;
using Ansys.Core.Internal.Utilities;
namespace ACP.Commands {
[GeneratedCode("Ansys.Core.CodeGeneration","0.0")]
public class DeleteResultsCommandInvoker {
  private ArgumentDictionary _args = new ArgumentDictionary();
  
  public static CommandAsyncResult InvokeAsync(IProtectedContext context,DataContainerReference Container) {
    var cmd = new DeleteResultsCommandInvoker();
    cmd.SetContainer(Container);
    return ((IQueryContext)context).InvokeAsync(DeleteResultsCommandInvoker.Name,cmd._args);
  }
  public static void InvokeAndWait(IProtectedContext context,DataContainerReference Container) {
    var cmd = new DeleteResultsCommandInvoker();
    cmd.SetContainer(Container);
    ((IQueryContext)context).InvokeAsync(DeleteResultsCommandInvoker.Name,cmd._args).Wait();
  }
  public static DeleteResultsCommandInvoker Create() {
    return new DeleteResultsCommandInvoker();
  }
  public static string Name="DeleteResultsCommand";
  public  DeleteResultsCommandInvoker SetContainer(DataContainerReference Container) {
    _args["Container"] = Container;
    return this;
  }
  public void InvokeAndWait(IProtectedContext context) {
    ((IQueryContext)context).InvokeAsync(DeleteResultsCommandInvoker.Name,_args).Wait();
  }
  public CommandAsyncResult InvokeAsync(IProtectedContext context) {
    return ((IQueryContext)context).InvokeAsync(DeleteResultsCommandInvoker.Name,_args);
  }
  
}
}
