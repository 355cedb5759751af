using System.CodeDom.Compiler;
using Ansys.Core.Commands;
using Ansys.Core.DataModel.ProjectSystem;

namespace ACP.Commands
{
	[GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
	public class CreateACPParameterInvoker
	{
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, string Name, bool IsOutput, string Source, string TypeName, object Value)
		{
			CreateACPParameterInvoker invoker = new CreateACPParameterInvoker();
			invoker.SetContainer(Container);
			invoker.SetName(Name);
			invoker.SetIsOutput(IsOutput);
			invoker.SetSource(Source);
			invoker.SetTypeName(TypeName);
			invoker.SetValue(Value);
			return ((IQueryContext)context).InvokeAsync(CreateACPParameterInvoker.Name, invoker._args);
		}

		public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, string Name, bool IsOutput, string Source, string TypeName, object Value)
		{
			CreateACPParameterInvoker invoker = new CreateACPParameterInvoker();
			invoker.SetContainer(Container);
			invoker.SetName(Name);
			invoker.SetIsOutput(IsOutput);
			invoker.SetSource(Source);
			invoker.SetTypeName(TypeName);
			invoker.SetValue(Value);
			((IQueryContext)context).InvokeAsync(CreateACPParameterInvoker.Name, invoker._args).Wait();
		}

		public static CreateACPParameterInvoker Create()
		{
			return new CreateACPParameterInvoker();
		}

		public CreateACPParameterInvoker SetContainer(DataContainerReference Container)
		{
			this._args[@"Container"] = Container;
			return this;
		}

		public CreateACPParameterInvoker SetName(string Name)
		{
			this._args[@"Name"] = Name;
			return this;
		}

		public CreateACPParameterInvoker SetIsOutput(bool IsOutput)
		{
			this._args[@"IsOutput"] = IsOutput;
			return this;
		}

		public CreateACPParameterInvoker SetSource(string Source)
		{
			this._args[@"Source"] = Source;
			return this;
		}

		public CreateACPParameterInvoker SetTypeName(string TypeName)
		{
			this._args[@"TypeName"] = TypeName;
			return this;
		}

		public CreateACPParameterInvoker SetValue(object Value)
		{
			this._args[@"Value"] = Value;
			return this;
		}

		public void InvokeAndWait(IProtectedContext context)
		{
			((IQueryContext)context).InvokeAsync(Name, _args).Wait();
		}

		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return ((IQueryContext)context).InvokeAsync(Name, _args);
		}

		private ArgumentDictionary _args = new ArgumentDictionary();

		public static string Name = "CreateACPParameter";
	}
}
