using Ansys.Core.Commands;
using Ansys.Core.DataModel.ProjectSystem;

namespace ACP.Commands
{
    [System.CodeDom.Compiler.GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
    public class CreateOrUpdateACPParameterInvoker
    {
        public static Ansys.Core.Commands.CommandAsyncResult InvokeAsync(Ansys.Core.Commands.IProtectedContext context , Ansys.Core.DataModel.ProjectSystem.DataContainerReference Container, string Name, string NewName, bool IsOutput, string Source, string TypeName, object Value)
        {
            var i = new CreateOrUpdateACPParameterInvoker();
            i.SetContainer(Container);
            i.SetName(Name);
            i.SetNewName(NewName);
            i.SetIsOutput(IsOutput);
            i.SetSource(Source);
            i.SetTypeName(TypeName);
            i.SetValue(Value);
            return (context as Ansys.Core.Commands.IQueryContext).InvokeAsync(CreateOrUpdateACPParameterInvoker.Name, i._args);
        }
        public static void InvokeAndWait(Ansys.Core.Commands.IProtectedContext context , Ansys.Core.DataModel.ProjectSystem.DataContainerReference Container, string Name, string NewName, bool IsOutput, string Source, string TypeName, object Value)
        {
            var i = new CreateOrUpdateACPParameterInvoker();
            i.SetContainer(Container);
            i.SetName(Name);
            i.SetNewName(NewName);
            i.SetIsOutput(IsOutput);
            i.SetSource(Source);
            i.SetTypeName(TypeName);
            i.SetValue(Value);
            (context as Ansys.Core.Commands.IQueryContext).InvokeAsync(CreateOrUpdateACPParameterInvoker.Name, i._args).Wait();
        }

        public static CreateOrUpdateACPParameterInvoker Create()
        {
            return new CreateOrUpdateACPParameterInvoker();
        }

        public static string Name="CreateOrUpdateACPParameter";

        private ArgumentDictionary _args = new ArgumentDictionary();
        
        public CreateOrUpdateACPParameterInvoker SetContainer( Ansys.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            _args[@"Container"] = Container;
            return this;
        }
        public CreateOrUpdateACPParameterInvoker SetName(string Name)
        {
            _args[@"Name"] = Name;
            return this;
        }
        public CreateOrUpdateACPParameterInvoker SetNewName(string NewName)
        {
            _args[@"NewName"] = NewName;
            return this;
        }
        public CreateOrUpdateACPParameterInvoker SetIsOutput(bool IsOutput)
        {
            _args[@"IsOutput"] = IsOutput;
            return this;
        }
        public CreateOrUpdateACPParameterInvoker SetSource(string Source)
        {
            _args[@"Source"] = Source;
            return this;
        }
        public CreateOrUpdateACPParameterInvoker SetTypeName(string TypeName)
        {
            _args[@"TypeName"] = TypeName;
            return this;
        }
        public CreateOrUpdateACPParameterInvoker SetValue(object Value)
        {
            _args[@"Value"] = Value;
            return this;
        }
       public void InvokeAndWait(Ansys.Core.Commands.IProtectedContext context)
        {
            (context as Ansys.Core.Commands.IQueryContext).InvokeAsync(CreateOrUpdateACPParameterInvoker.Name, _args).Wait();
        }

        public Ansys.Core.Commands.CommandAsyncResult InvokeAsync(Ansys.Core.Commands.IProtectedContext context)
        {
            return (context as Ansys.Core.Commands.IQueryContext).InvokeAsync(CreateOrUpdateACPParameterInvoker.Name, _args);
        }
    }
}
