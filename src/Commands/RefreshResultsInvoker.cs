using Ansys.Core.Commands;
using Ansys.Core.DataModel.ProjectSystem;

namespace ACP.Commands
{
    [System.CodeDom.Compiler.GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
    public class RefreshResultsInvoker
    {
        public static Ansys.Core.Commands.CommandAsyncResult InvokeAsync(Ansys.Core.Commands.IProtectedContext context , Ansys.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var i = new RefreshResultsInvoker();
            i.SetContainer(Container);
            return (context as Ansys.Core.Commands.IQueryContext).InvokeAsync(RefreshResultsInvoker.Name, i._args);
        }
        public static void InvokeAndWait(Ansys.Core.Commands.IProtectedContext context , Ansys.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var i = new RefreshResultsInvoker();
            i.SetContainer(Container);
            (context as Ansys.Core.Commands.IQueryContext).InvokeAsync(RefreshResultsInvoker.Name, i._args).Wait();
        }

        public static RefreshResultsInvoker Create()
        {
            return new RefreshResultsInvoker();
        }

        public static string Name="RefreshResults";

        private ArgumentDictionary _args = new ArgumentDictionary();
        
        public RefreshResultsInvoker SetContainer( Ansys.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args[@"Container"] = Container;
            return this;
        }
       public void InvokeAndWait(Ansys.Core.Commands.IProtectedContext context)
        {
            (context as Ansys.Core.Commands.IQueryContext).InvokeAsync(RefreshResultsInvoker.Name, _args).Wait();
        }

        public Ansys.Core.Commands.CommandAsyncResult InvokeAsync(Ansys.Core.Commands.IProtectedContext context)
        {
            return (context as Ansys.Core.Commands.IQueryContext).InvokeAsync(RefreshResultsInvoker.Name, _args);
        }
    }
}
