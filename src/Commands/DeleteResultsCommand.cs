using System.Collections.Generic;


namespace ACP.Commands
{
	[Ansys.Core.Commands.Command("DeleteResultsCommand")]
	public class DeleteResultsCommand : ACP.Commands.DeleteCommand
	{

		[Ansys.Core.Commands.Parameter]
		public override Ansys.Core.DataModel.ProjectSystem.DataContainerReference Container
		{
			[System.Diagnostics.DebuggerStepThrough]
			get;
			[System.Diagnostics.DebuggerStepThrough]
			set;
		}

		[System.Diagnostics.DebuggerStepThrough]
		public static Ansys.Core.Commands.CommandAsyncResult InvokeAsync(Ansys.Core.Commands.IProtectedContext context, Ansys.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var command = new DeleteResultsCommand();
			command.SetContainer(Container);
			return context.InvokeAsync(command);
		}

		[System.Diagnostics.DebuggerStepThrough]
		public static void InvokeAndWait(Ansys.Core.Commands.IProtectedContext context, Ansys.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var command = new DeleteResultsCommand();
			command.SetContainer(Container);
			context.InvokeAsync(new Ansys.Core.Commands.InvokeConfiguration { WillBeWaitedFor = true }, command).Wait();
		}

		[System.Diagnostics.DebuggerStepThrough]
		public static Ansys.Core.Commands.CommandAsyncResult InvokeAsync(Ansys.Core.Commands.IProtectedContext context, Ansys.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Ansys.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var command = new DeleteResultsCommand();
			command.SetContainer(Container);
			return context.InvokeAsync(progressMonitor, command);
		}

		[System.Diagnostics.DebuggerStepThrough]
		public static void InvokeAndWait(Ansys.Core.Commands.IProtectedContext context, Ansys.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Ansys.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var command = new DeleteResultsCommand();
			command.SetContainer(Container);
			context.InvokeAsync(new Ansys.Core.Commands.InvokeConfiguration { WillBeWaitedFor = true, ProgressMonitor = progressMonitor }, command).Wait();
		}

		[System.Diagnostics.DebuggerStepThrough]
		public static Ansys.Core.Commands.CommandAsyncResult InvokeAsync(Ansys.Core.Commands.IProtectedContext context, Ansys.Core.Commands.InvokeConfiguration invokeConfiguration, Ansys.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var command = new DeleteResultsCommand();
			command.SetContainer(Container);
			return context.InvokeAsync(invokeConfiguration, command);
		}

		[System.Diagnostics.DebuggerStepThrough]
		public static void InvokeAndWait(Ansys.Core.Commands.IProtectedContext context, Ansys.Core.Commands.InvokeConfiguration invokeConfiguration, Ansys.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var command = new DeleteResultsCommand();
			command.SetContainer(Container);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, command).Wait();
		}

		[System.Diagnostics.DebuggerStepThrough]
		public static Ansys.Core.Commands.CommandAsyncResult InvokeAsync(Ansys.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var command = new DeleteResultsCommand();
			command.SetContainer(Container);
			return Ansys.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(command);
		}

		[System.Diagnostics.DebuggerStepThrough]
		public static void InvokeAndWait(Ansys.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var command = new DeleteResultsCommand();
			command.SetContainer(Container);
			Ansys.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(new Ansys.Core.Commands.InvokeConfiguration { WillBeWaitedFor = true }, command).Wait();
		}

		[System.Diagnostics.DebuggerStepThrough]
		public static Ansys.Core.Commands.CommandAsyncResult InvokeAsync(Ansys.Core.Commands.InvokeConfiguration invokeConfiguration, Ansys.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var command = new DeleteResultsCommand();
			command.SetContainer(Container);
			return Ansys.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
		}

		[System.Diagnostics.DebuggerStepThrough]
		public static void InvokeAndWait(Ansys.Core.Commands.InvokeConfiguration invokeConfiguration, Ansys.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var command = new DeleteResultsCommand();
			command.SetContainer(Container);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			Ansys.Core.Commands.CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
		}

		[System.Diagnostics.DebuggerStepThrough]
		public static DeleteResultsCommand Create()
		{
			return new DeleteResultsCommand();
		}

		[System.Diagnostics.DebuggerStepThrough]
		public static DeleteResultsCommand Create(Ansys.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var command = new DeleteResultsCommand();
			command.SetContainer(Container);
			return command;
		}

		[System.Diagnostics.DebuggerStepThrough]
		public DeleteResultsCommand SetContainer(Ansys.Core.DataModel.ProjectSystem.DataContainerReference new_Container)
		{
			Container = new_Container;
			this._arguments_.Add("Container");
			return this;
		}

		[System.Diagnostics.DebuggerStepThrough]
		public void InvokeAndWait(Ansys.Core.Commands.IProtectedContext context)
		{
			context.InvokeAsync(this).Wait();
		}

		[System.Diagnostics.DebuggerStepThrough]
		public Ansys.Core.Commands.CommandAsyncResult InvokeAsync(Ansys.Core.Commands.IProtectedContext context)
		{
			return context.InvokeAsync(this);
		}

		[System.Diagnostics.DebuggerStepThrough]
		public void InvokeAndWait(Ansys.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Ansys.Core.Commands.IProtectedContext context)
		{
			context.InvokeAsync(progressMonitor, this).Wait();
		}

		[System.Diagnostics.DebuggerStepThrough]
		public Ansys.Core.Commands.CommandAsyncResult InvokeAsync(Ansys.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Ansys.Core.Commands.IProtectedContext context)
		{
			return context.InvokeAsync(progressMonitor, this);
		}

		[System.CodeDom.Compiler.GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		public IEnumerable<string> _SpecifiedArguments_
		{
			get
			{
				return _argumentsList_;
			}
			set
			{
				_argumentsList_ = new List<string>(value);
			}
		}

		[System.Diagnostics.DebuggerStepThrough]
		public static string _GetDocumentation_(string paramName)
		{
			return null;
		}

		[System.CodeDom.Compiler.GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		private System.Collections.Generic.List<string> _arguments_
		{
			get
			{
				if (_argumentsList_ == null)
				{
					_argumentsList_ = new System.Collections.Generic.List<string>();
				}
				return _argumentsList_;
			}
		}
		public bool _IsArgListProcessed_ = false;
		private System.Collections.Generic.List<string> _argumentsList_;
	}
}
