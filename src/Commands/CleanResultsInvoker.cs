using Ansys.Core.Commands;
using Ansys.Core.DataModel.ProjectSystem;

namespace ACP.Commands
{
    [System.CodeDom.Compiler.GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
    public class CleanResultsInvoker
    {
        public static Ansys.Core.Commands.CommandAsyncResult InvokeAsync(Ansys.Core.Commands.IProtectedContext context , Ansys.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var i = new CleanResultsInvoker();
            i.SetContainer(Container);
            return (context as Ansys.Core.Commands.IQueryContext).InvokeAsync(CleanResultsInvoker.Name, i._args);
        }
        public static void InvokeAndWait(Ansys.Core.Commands.IProtectedContext context , Ansys.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var i = new CleanResultsInvoker();
            i.SetContainer(Container);
            (context as Ansys.Core.Commands.IQueryContext).InvokeAsync(CleanResultsInvoker.Name, i._args).Wait();
        }

        public static CleanResultsInvoker Create()
        {
            return new CleanResultsInvoker();
        }

        public static string Name="CleanResults";

        private ArgumentDictionary _args = new ArgumentDictionary();
        
        public CleanResultsInvoker SetContainer( Ansys.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args[@"Container"] = Container;
            return this;
        }
       public void InvokeAndWait(Ansys.Core.Commands.IProtectedContext context)
        {
            (context as Ansys.Core.Commands.IQueryContext).InvokeAsync(CleanResultsInvoker.Name, _args).Wait();
        }

        public Ansys.Core.Commands.CommandAsyncResult InvokeAsync(Ansys.Core.Commands.IProtectedContext context)
        {
            return (context as Ansys.Core.Commands.IQueryContext).InvokeAsync(CleanResultsInvoker.Name, _args);
        }
    }
}
