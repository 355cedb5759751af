using Ansys.Core.Commands;
using Ansys.Core.DataModel.ProjectSystem;

namespace ACP.Commands
{
    [System.CodeDom.Compiler.GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
    public class CreateResultsContainerInvoker
    {
        public static Ansys.Core.Commands.CommandAsyncResult InvokeAsync(Ansys.Core.Commands.IProtectedContext context , string Name, Ansys.Core.Commands.Output<Ansys.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer)
        {
            var i = new CreateResultsContainerInvoker();
            i.SetName(Name);
            i.SetCreatedContainer(CreatedContainer);
            return (context as Ansys.Core.Commands.IQueryContext).InvokeAsync(CreateResultsContainerInvoker.Name, i._args);
        }
        public static void InvokeAndWait(Ansys.Core.Commands.IProtectedContext context , string Name, Ansys.Core.Commands.Output<Ansys.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer)
        {
            var i = new CreateResultsContainerInvoker();
            i.SetName(Name);
            i.SetCreatedContainer(CreatedContainer);
            (context as Ansys.Core.Commands.IQueryContext).InvokeAsync(CreateResultsContainerInvoker.Name, i._args).Wait();
        }

        public static CreateResultsContainerInvoker Create()
        {
            return new CreateResultsContainerInvoker();
        }

        public static string Name="CreateResultsContainer";

        private ArgumentDictionary _args = new ArgumentDictionary();
        
        public CreateResultsContainerInvoker SetName(string Name)
        {
            _args[@"Name"] = Name;
            return this;
        }
        public CreateResultsContainerInvoker SetCreatedContainer(Ansys.Core.Commands.Output<Ansys.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer)
        {
            _args[@"CreatedContainer"] = CreatedContainer;
            return this;
        }
       public void InvokeAndWait(Ansys.Core.Commands.IProtectedContext context)
        {
            (context as Ansys.Core.Commands.IQueryContext).InvokeAsync(CreateResultsContainerInvoker.Name, _args).Wait();
        }

        public Ansys.Core.Commands.CommandAsyncResult InvokeAsync(Ansys.Core.Commands.IProtectedContext context)
        {
            return (context as Ansys.Core.Commands.IQueryContext).InvokeAsync(CreateResultsContainerInvoker.Name, _args);
        }
    }
}
