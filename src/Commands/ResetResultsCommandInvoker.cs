using Ansys.Core.Commands;
using Ansys.Core.DataModel.ProjectSystem;

namespace ACP.Commands
{
    [System.CodeDom.Compiler.GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
    public class ResetResultsCommandInvoker
    {
        public static Ansys.Core.Commands.CommandAsyncResult InvokeAsync(Ansys.Core.Commands.IProtectedContext context , Ansys.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var i = new ResetResultsCommandInvoker();
            i.SetContainer(Container);
            return (context as Ansys.Core.Commands.IQueryContext).InvokeAsync(ResetResultsCommandInvoker.Name, i._args);
        }
        public static void InvokeAndWait(Ansys.Core.Commands.IProtectedContext context , Ansys.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var i = new ResetResultsCommandInvoker();
            i.SetContainer(Container);
            (context as Ansys.Core.Commands.IQueryContext).InvokeAsync(ResetResultsCommandInvoker.Name, i._args).Wait();
        }

        public static ResetResultsCommandInvoker Create()
        {
            return new ResetResultsCommandInvoker();
        }

        public static string Name="ResetResultsCommand";

        private ArgumentDictionary _args = new ArgumentDictionary();
        
        public ResetResultsCommandInvoker SetContainer( Ansys.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args[@"Container"] = Container;
            return this;
        }
       public void InvokeAndWait(Ansys.Core.Commands.IProtectedContext context)
        {
            (context as Ansys.Core.Commands.IQueryContext).InvokeAsync(ResetResultsCommandInvoker.Name, _args).Wait();
        }

        public Ansys.Core.Commands.CommandAsyncResult InvokeAsync(Ansys.Core.Commands.IProtectedContext context)
        {
            return (context as Ansys.Core.Commands.IQueryContext).InvokeAsync(ResetResultsCommandInvoker.Name, _args);
        }
    }
}
