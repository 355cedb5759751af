using Ansys.Core.Commands;
using Ansys.Core.DataModel.ProjectSystem;

namespace ACP.Commands
{
    [System.CodeDom.Compiler.GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
    public class CleanSetupInvoker
    {
        public static Ansys.Core.Commands.CommandAsyncResult InvokeAsync(Ansys.Core.Commands.IProtectedContext context , Ansys.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var i = new CleanSetupInvoker();
            i.SetContainer(Container);
            return (context as Ansys.Core.Commands.IQueryContext).InvokeAsync(CleanSetupInvoker.Name, i._args);
        }
        public static void InvokeAndWait(Ansys.Core.Commands.IProtectedContext context , Ansys.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            var i = new CleanSetupInvoker();
            i.SetContainer(Container);
            (context as Ansys.Core.Commands.IQueryContext).InvokeAsync(CleanSetupInvoker.Name, i._args).Wait();
        }

        public static CleanSetupInvoker Create()
        {
            return new CleanSetupInvoker();
        }

        public static string Name="CleanSetup";

        private ArgumentDictionary _args = new ArgumentDictionary();
        
        public CleanSetupInvoker SetContainer( Ansys.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args[@"Container"] = Container;
            return this;
        }
       public void InvokeAndWait(Ansys.Core.Commands.IProtectedContext context)
        {
            (context as Ansys.Core.Commands.IQueryContext).InvokeAsync(CleanSetupInvoker.Name, _args).Wait();
        }

        public Ansys.Core.Commands.CommandAsyncResult InvokeAsync(Ansys.Core.Commands.IProtectedContext context)
        {
            return (context as Ansys.Core.Commands.IQueryContext).InvokeAsync(CleanSetupInvoker.Name, _args);
        }
    }
}
