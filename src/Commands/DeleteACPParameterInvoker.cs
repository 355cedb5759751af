using Ansys.Core.Commands;
using Ansys.Core.DataModel.ProjectSystem;

namespace ACP.Commands
{
    [System.CodeDom.Compiler.GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
    public class DeleteACPParameterInvoker
    {
        public static Ansys.Core.Commands.CommandAsyncResult InvokeAsync(Ansys.Core.Commands.IProtectedContext context , Ansys.Core.DataModel.ProjectSystem.DataContainerReference Container, string Name)
        {
            var i = new DeleteACPParameterInvoker();
            i.SetContainer(Container);
            i.SetName(Name);
            return (context as Ansys.Core.Commands.IQueryContext).InvokeAsync(DeleteACPParameterInvoker.Name, i._args);
        }
        public static void InvokeAndWait(Ansys.Core.Commands.IProtectedContext context , Ansys.Core.DataModel.ProjectSystem.DataContainerReference Container, string Name)
        {
            var i = new DeleteACPParameterInvoker();
            i.SetContainer(Container);
            i.SetName(Name);
            (context as Ansys.Core.Commands.IQueryContext).InvokeAsync(DeleteACPParameterInvoker.Name, i._args).Wait();
        }

        public static DeleteACPParameterInvoker Create()
        {
            return new DeleteACPParameterInvoker();
        }

        public static string Name="DeleteACPParameter";

        private ArgumentDictionary _args = new ArgumentDictionary();
        
        public DeleteACPParameterInvoker SetContainer( Ansys.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args[@"Container"] = Container;
            return this;
        }
        public DeleteACPParameterInvoker SetName(string Name)
        {
            _args[@"Name"] = Name;
            return this;
        }
       public void InvokeAndWait(Ansys.Core.Commands.IProtectedContext context)
        {
            (context as Ansys.Core.Commands.IQueryContext).InvokeAsync(DeleteACPParameterInvoker.Name, _args).Wait();
        }

        public Ansys.Core.Commands.CommandAsyncResult InvokeAsync(Ansys.Core.Commands.IProtectedContext context)
        {
            return (context as Ansys.Core.Commands.IQueryContext).InvokeAsync(DeleteACPParameterInvoker.Name, _args);
        }
    }
}
