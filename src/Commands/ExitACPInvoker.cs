using Ansys.Core.Commands;
using Ansys.Core.DataModel.ProjectSystem;

namespace ACP.Commands
{
    [System.CodeDom.Compiler.GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
    public class ExitACPInvoker
    {
        public static Ansys.Core.Commands.CommandAsyncResult InvokeAsync(Ansys.Core.Commands.IProtectedContext context , Ansys.Core.DataModel.ProjectSystem.DataContainerReference Container, bool Save)
        {
            var i = new ExitACPInvoker();
            i.SetContainer(Container);
            i.SetSave(Save);
            return (context as Ansys.Core.Commands.IQueryContext).InvokeAsync(ExitACPInvoker.Name, i._args);
        }
        public static void InvokeAndWait(Ansys.Core.Commands.IProtectedContext context , Ansys.Core.DataModel.ProjectSystem.DataContainerReference Container, bool Save)
        {
            var i = new ExitACPInvoker();
            i.SetContainer(Container);
            i.SetSave(Save);
            (context as Ansys.Core.Commands.IQueryContext).InvokeAsync(ExitACPInvoker.Name, i._args).Wait();
        }

        public static ExitACPInvoker Create()
        {
            return new ExitACPInvoker();
        }

        public static string Name="ExitACP";

        private ArgumentDictionary _args = new ArgumentDictionary();
        
        public ExitACPInvoker SetContainer( Ansys.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args[@"Container"] = Container;
            return this;
        }
        public ExitACPInvoker SetSave(bool Save)
        {
            _args[@"Save"] = Save;
            return this;
        }
       public void InvokeAndWait(Ansys.Core.Commands.IProtectedContext context)
        {
            (context as Ansys.Core.Commands.IQueryContext).InvokeAsync(ExitACPInvoker.Name, _args).Wait();
        }

        public Ansys.Core.Commands.CommandAsyncResult InvokeAsync(Ansys.Core.Commands.IProtectedContext context)
        {
            return (context as Ansys.Core.Commands.IQueryContext).InvokeAsync(ExitACPInvoker.Name, _args);
        }
    }
}
