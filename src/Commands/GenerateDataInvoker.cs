using System.CodeDom.Compiler;
using Ansys.Core.Commands;
using Ansys.Core.DataModel;
using Ansys.Core.DataModel.ProjectSystem;
using Ansys.Core.DataModel.Types;
using Ansys.Core.Internal.Utilities;
namespace ACP.Commands {
[GeneratedCode("Ansys.Core.CodeGeneration","0.0")]
public class GenerateDataInvoker {
  private ArgumentDictionary _args = new ArgumentDictionary();
  
  public static Output<DataReference> InvokeAsync(IProtectedContext context,DataContainerReference Container) {
    var cmd = new GenerateDataInvoker();
    cmd.SetContainer(Container);
    var OutputFile=new Output<DataReference>();
    cmd.SetOutputFile(OutputFile);
    ((IQueryContext)context).InvokeAsync(GenerateDataInvoker.Name,cmd._args);
    return OutputFile;
  }
  public static DataReference InvokeAndWait(IProtectedContext context,DataContainerReference Container) {
    var cmd = new GenerateDataInvoker();
    cmd.SetContainer(Container);
    var OutputFile=new Output<DataReference>();
    cmd.SetOutputFile(OutputFile);
    ((IQueryContext)context).InvokeAsync(GenerateDataInvoker.Name,cmd._args).Wait();
    return OutputFile.Get();
  }
  public static GenerateDataInvoker Create() {
    return new GenerateDataInvoker();
  }
  public static string Name="GenerateData";
  public  GenerateDataInvoker SetContainer(DataContainerReference Container) {
    _args["Container"] = Container;
    return this;
  }
  public  GenerateDataInvoker SetOutputFile(Output<DataReference> OutputFile) {
    _args["OutputFile"] = OutputFile;
    return this;
  }
  public void InvokeAndWait(IProtectedContext context) {
    ((IQueryContext)context).InvokeAsync(GenerateDataInvoker.Name,_args).Wait();
  }
  public CommandAsyncResult InvokeAsync(IProtectedContext context) {
    return ((IQueryContext)context).InvokeAsync(GenerateDataInvoker.Name,_args);
  }
  
}
}
