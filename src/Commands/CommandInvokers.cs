using System.Collections.Generic;
using System.CodeDom.Compiler;
using Ansys.Core.DataModel.ProjectSystem;
using Ansys.Core.Commands;
using Ansys.Core;
using Ansys.Core.DataModel;


namespace ACP.Commands
{
	[GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
	public class DuplicateResultsCommandInvoker
	{
		public static Output<DataContainerReference> InvokeAsync(IProtectedContext context, string Name, DataContainerReference Container, Dictionary<string, List<string>> AllSystemProperties, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap)
		{
			DuplicateResultsCommandInvoker invoker = new DuplicateResultsCommandInvoker();
			invoker.SetName(Name);
			invoker.SetContainer(Container);
			invoker.SetAllSystemProperties(AllSystemProperties);
			invoker.SetUpstreamContainerMap(UpstreamContainerMap);
			var CreatedContainer = new Output<DataContainerReference>();
			invoker.SetCreatedContainer(CreatedContainer);
			context.InvokeAsync(DuplicateResultsCommandInvoker.Name, invoker._args);
			return CreatedContainer;
		}

		public static DataContainerReference InvokeAndWait(IProtectedContext context, string Name, DataContainerReference Container, Dictionary<string, List<string>> AllSystemProperties, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap)
		{
			DuplicateResultsCommandInvoker invoker = new DuplicateResultsCommandInvoker();
			invoker.SetName(Name);
			invoker.SetContainer(Container);
			invoker.SetAllSystemProperties(AllSystemProperties);
			invoker.SetUpstreamContainerMap(UpstreamContainerMap);
			var CreatedContainer = new Output<DataContainerReference>();
			invoker.SetCreatedContainer(CreatedContainer);
			context.InvokeAsync(DuplicateResultsCommandInvoker.Name, invoker._args).Wait();
			return CreatedContainer.Get();
		}
		
		public static DuplicateResultsCommandInvoker Create()
		{
			return new DuplicateResultsCommandInvoker();
		}

		public DuplicateResultsCommandInvoker SetName(string Name)
		{
			_args["Name"] = Name;
			return this;
		}
		
		public DuplicateResultsCommandInvoker SetContainer(DataContainerReference Container)
		{
			_args["Container"] = Container;
			return this;
		}
		
		public DuplicateResultsCommandInvoker SetAllSystemProperties(Dictionary<string, List<string>> AllSystemProperties)
		{
			_args["AllSystemProperties"] = AllSystemProperties;
			return this;
		}
		
		public DuplicateResultsCommandInvoker SetUpstreamContainerMap(Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap)
		{
			_args["UpstreamContainerMap"] = UpstreamContainerMap;
			return this;
		}
		
		public DuplicateResultsCommandInvoker SetCreatedContainer(Output<DataContainerReference> CreatedContainer)
		{
			_args["CreatedContainer"] = CreatedContainer;
			return this;
		}
		
		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync(Name, _args).Wait();
		}

		/// <summary>
		/// Executes this command with the given arguments in an asynchronous fashion. Returns a
		/// command result that can be either waited for or that allows callbacks to be attached.
		/// </summary>
		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync(Name, _args);
		}

		private ArgumentDictionary _args = new ArgumentDictionary();
		
		public static string Name = "DuplicateResultsCommand";
	}
	
	[GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
	public class ResultsDataSourcesChangedCommandInvoker
	{
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, object SourceContainers)
		{
			ResultsDataSourcesChangedCommandInvoker invoker = new ResultsDataSourcesChangedCommandInvoker();
			invoker.SetContainer(Container);
			invoker.SetSourceContainers(SourceContainers);
			return context.InvokeAsync(Name, invoker._args);
		}

		public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, object SourceContainers)
		{
			ResultsDataSourcesChangedCommandInvoker invoker = new ResultsDataSourcesChangedCommandInvoker();
			invoker.SetContainer(Container);
			invoker.SetSourceContainers(SourceContainers);
			context.InvokeAsync(Name, invoker._args).Wait();
		}
		
		public static ResultsDataSourcesChangedCommandInvoker Create()
		{
			return new ResultsDataSourcesChangedCommandInvoker();
		}

		public ResultsDataSourcesChangedCommandInvoker SetContainer(DataContainerReference Container)
		{
			_args["Container"] = Container;
			return this;
		}
		
		public ResultsDataSourcesChangedCommandInvoker SetSourceContainers(object SourceContainers)
		{
			_args["SourceContainers"] = SourceContainers;
			return this;
		}
		
		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync(Name, _args).Wait();
		}

		/// <summary>
		/// Executes this command with the given arguments in an asynchronous fashion. Returns a
		/// command result that can be either waited for or that allows callbacks to be attached.
		/// </summary>
		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync(Name, _args);
		}

		private ArgumentDictionary _args = new ArgumentDictionary();
		
		public static string Name = "ResultsDataSourcesChangedCommand";
	}
	
	[GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
	public class UpdateResultsCommandInvoker
	{
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
		{
			UpdateResultsCommandInvoker invoker = new UpdateResultsCommandInvoker();
			invoker.SetContainer(Container);
			return context.InvokeAsync(Name, invoker._args);
		}

		public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
		{
			UpdateResultsCommandInvoker invoker = new UpdateResultsCommandInvoker();
			invoker.SetContainer(Container);
			context.InvokeAsync(Name, invoker._args).Wait();
		}
		
		public static UpdateResultsCommandInvoker Create()
		{
			return new UpdateResultsCommandInvoker();
		}

		public UpdateResultsCommandInvoker SetContainer(DataContainerReference Container)
		{
			_args["Container"] = Container;
			return this;
		}
		
		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync(Name, _args).Wait();
		}

		/// <summary>
		/// Executes this command with the given arguments in an asynchronous fashion. Returns a
		/// command result that can be either waited for or that allows callbacks to be attached.
		/// </summary>
		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync(Name, _args);
		}

		private ArgumentDictionary _args = new ArgumentDictionary();
		
		public static string Name = "UpdateResultsCommand";
	}
	
	[GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
	public class DeleteSetupCommandInvoker
	{
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
		{
			DeleteSetupCommandInvoker invoker = new DeleteSetupCommandInvoker();
			invoker.SetContainer(Container);
			return context.InvokeAsync(Name, invoker._args);
		}

		public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
		{
			DeleteSetupCommandInvoker invoker = new DeleteSetupCommandInvoker();
			invoker.SetContainer(Container);
			context.InvokeAsync(Name, invoker._args).Wait();
		}
		
		public static DeleteSetupCommandInvoker Create()
		{
			return new DeleteSetupCommandInvoker();
		}

		public DeleteSetupCommandInvoker SetContainer(DataContainerReference Container)
		{
			_args["Container"] = Container;
			return this;
		}
		
		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync(Name, _args).Wait();
		}

		/// <summary>
		/// Executes this command with the given arguments in an asynchronous fashion. Returns a
		/// command result that can be either waited for or that allows callbacks to be attached.
		/// </summary>
		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync(Name, _args);
		}

		private ArgumentDictionary _args = new ArgumentDictionary();
		
		public static string Name = "DeleteSetupCommand";
	}
	
	[GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
	public class DuplicateSetupCommandInvoker
	{
		public static Output<DataContainerReference> InvokeAsync(IProtectedContext context, string Name, DataContainerReference Container, Dictionary<string, List<string>> AllSystemProperties, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap)
		{
			DuplicateSetupCommandInvoker invoker = new DuplicateSetupCommandInvoker();
			invoker.SetName(Name);
			invoker.SetContainer(Container);
			invoker.SetAllSystemProperties(AllSystemProperties);
			invoker.SetUpstreamContainerMap(UpstreamContainerMap);
			var CreatedContainer = new Output<DataContainerReference>();
			invoker.SetCreatedContainer(CreatedContainer);
			context.InvokeAsync(DuplicateSetupCommandInvoker.Name, invoker._args);
			return CreatedContainer;
		}

		public static DataContainerReference InvokeAndWait(IProtectedContext context, string Name, DataContainerReference Container, Dictionary<string, List<string>> AllSystemProperties, Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap)
		{
			DuplicateSetupCommandInvoker invoker = new DuplicateSetupCommandInvoker();
			invoker.SetName(Name);
			invoker.SetContainer(Container);
			invoker.SetAllSystemProperties(AllSystemProperties);
			invoker.SetUpstreamContainerMap(UpstreamContainerMap);
			var CreatedContainer = new Output<DataContainerReference>();
			invoker.SetCreatedContainer(CreatedContainer);
			context.InvokeAsync(DuplicateSetupCommandInvoker.Name, invoker._args).Wait();
			return CreatedContainer.Get();
		}
		
		public static DuplicateSetupCommandInvoker Create()
		{
			return new DuplicateSetupCommandInvoker();
		}

		public DuplicateSetupCommandInvoker SetName(string Name)
		{
			_args["Name"] = Name;
			return this;
		}
		
		public DuplicateSetupCommandInvoker SetContainer(DataContainerReference Container)
		{
			_args["Container"] = Container;
			return this;
		}
		
		public DuplicateSetupCommandInvoker SetAllSystemProperties(Dictionary<string, List<string>> AllSystemProperties)
		{
			_args["AllSystemProperties"] = AllSystemProperties;
			return this;
		}
		
		public DuplicateSetupCommandInvoker SetUpstreamContainerMap(Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap)
		{
			_args["UpstreamContainerMap"] = UpstreamContainerMap;
			return this;
		}
		
		public DuplicateSetupCommandInvoker SetCreatedContainer(Output<DataContainerReference> CreatedContainer)
		{
			_args["CreatedContainer"] = CreatedContainer;
			return this;
		}
		
		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync(Name, _args).Wait();
		}

		/// <summary>
		/// Executes this command with the given arguments in an asynchronous fashion. Returns a
		/// command result that can be either waited for or that allows callbacks to be attached.
		/// </summary>
		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync(Name, _args);
		}

		private ArgumentDictionary _args = new ArgumentDictionary();
		
		public static string Name = "DuplicateSetupCommand";
	}
	
	[GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
	public class RefreshSetupInvoker
	{
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
		{
			RefreshSetupInvoker invoker = new RefreshSetupInvoker();
			invoker.SetContainer(Container);
			return context.InvokeAsync(Name, invoker._args);
		}

		public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
		{
			RefreshSetupInvoker invoker = new RefreshSetupInvoker();
			invoker.SetContainer(Container);
			context.InvokeAsync(Name, invoker._args).Wait();
		}
		
		public static RefreshSetupInvoker Create()
		{
			return new RefreshSetupInvoker();
		}

		public RefreshSetupInvoker SetContainer(DataContainerReference Container)
		{
			_args["Container"] = Container;
			return this;
		}
		
		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync(Name, _args).Wait();
		}

		/// <summary>
		/// Executes this command with the given arguments in an asynchronous fashion. Returns a
		/// command result that can be either waited for or that allows callbacks to be attached.
		/// </summary>
		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync(Name, _args);
		}

		private ArgumentDictionary _args = new ArgumentDictionary();
		
		public static string Name = "RefreshSetup";
	}
	
	[GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
	public class ReleaseSetupDataConnectionCommandInvoker
	{
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataReference Entity, object ConnectionKey)
		{
			ReleaseSetupDataConnectionCommandInvoker invoker = new ReleaseSetupDataConnectionCommandInvoker();
			invoker.SetEntity(Entity);
			invoker.SetConnectionKey(ConnectionKey);
			return context.InvokeAsync(Name, invoker._args);
		}

		public static void InvokeAndWait(IProtectedContext context, DataReference Entity, object ConnectionKey)
		{
			ReleaseSetupDataConnectionCommandInvoker invoker = new ReleaseSetupDataConnectionCommandInvoker();
			invoker.SetEntity(Entity);
			invoker.SetConnectionKey(ConnectionKey);
			context.InvokeAsync(Name, invoker._args).Wait();
		}
		
		public static ReleaseSetupDataConnectionCommandInvoker Create()
		{
			return new ReleaseSetupDataConnectionCommandInvoker();
		}

		public ReleaseSetupDataConnectionCommandInvoker SetEntity(DataReference Entity)
		{
			_args["Entity"] = Entity;
			return this;
		}
		
		public ReleaseSetupDataConnectionCommandInvoker SetConnectionKey(object ConnectionKey)
		{
			_args["ConnectionKey"] = ConnectionKey;
			return this;
		}
		
		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync(Name, _args).Wait();
		}

		/// <summary>
		/// Executes this command with the given arguments in an asynchronous fashion. Returns a
		/// command result that can be either waited for or that allows callbacks to be attached.
		/// </summary>
		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync(Name, _args);
		}

		private ArgumentDictionary _args = new ArgumentDictionary();
		
		public static string Name = "ReleaseSetupDataConnectionCommand";
	}
	
	[GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
	public class ResetSetupCommandInvoker
	{
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
		{
			ResetSetupCommandInvoker invoker = new ResetSetupCommandInvoker();
			invoker.SetContainer(Container);
			return context.InvokeAsync(Name, invoker._args);
		}

		public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
		{
			ResetSetupCommandInvoker invoker = new ResetSetupCommandInvoker();
			invoker.SetContainer(Container);
			context.InvokeAsync(Name, invoker._args).Wait();
		}
		
		public static ResetSetupCommandInvoker Create()
		{
			return new ResetSetupCommandInvoker();
		}

		public ResetSetupCommandInvoker SetContainer(DataContainerReference Container)
		{
			_args["Container"] = Container;
			return this;
		}
		
		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync(Name, _args).Wait();
		}

		/// <summary>
		/// Executes this command with the given arguments in an asynchronous fashion. Returns a
		/// command result that can be either waited for or that allows callbacks to be attached.
		/// </summary>
		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync(Name, _args);
		}

		private ArgumentDictionary _args = new ArgumentDictionary();
		
		public static string Name = "ResetSetupCommand";
	}
	
	[GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
	public class RetrieveSetupDataCommandInvoker
	{
		public static Output<DataReference> InvokeAsync(IProtectedContext context, DataReference Entity, object ConnectionKey)
		{
			RetrieveSetupDataCommandInvoker invoker = new RetrieveSetupDataCommandInvoker();
			invoker.SetEntity(Entity);
			invoker.SetConnectionKey(ConnectionKey);
			var Data = new Output<DataReference>();
			invoker.SetData(Data);
			context.InvokeAsync(Name, invoker._args);
			return Data;
		}

		public static DataReference InvokeAndWait(IProtectedContext context, DataReference Entity, object ConnectionKey)
		{
			RetrieveSetupDataCommandInvoker invoker = new RetrieveSetupDataCommandInvoker();
			invoker.SetEntity(Entity);
			invoker.SetConnectionKey(ConnectionKey);
			var Data = new Output<DataReference>();
			invoker.SetData(Data);
			context.InvokeAsync(Name, invoker._args).Wait();
			return Data.Get();
		}
		
		public static RetrieveSetupDataCommandInvoker Create()
		{
			return new RetrieveSetupDataCommandInvoker();
		}

		public RetrieveSetupDataCommandInvoker SetEntity(DataReference Entity)
		{
			_args["Entity"] = Entity;
			return this;
		}
		
		public RetrieveSetupDataCommandInvoker SetConnectionKey(object ConnectionKey)
		{
			_args["ConnectionKey"] = ConnectionKey;
			return this;
		}
		
		public RetrieveSetupDataCommandInvoker SetData(Output<DataReference> Data)
		{
			_args["Data"] = Data;
			return this;
		}
		
		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync(Name, _args).Wait();
		}

		/// <summary>
		/// Executes this command with the given arguments in an asynchronous fashion. Returns a
		/// command result that can be either waited for or that allows callbacks to be attached.
		/// </summary>
		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync(Name, _args);
		}

		private ArgumentDictionary _args = new ArgumentDictionary();
		
		public static string Name = "RetrieveSetupDataCommand";
	}
	
	[GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
	public class SetupDataSourcesChangedCommandInvoker
	{
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, object SourceContainers)
		{
			SetupDataSourcesChangedCommandInvoker invoker = new SetupDataSourcesChangedCommandInvoker();
			invoker.SetContainer(Container);
			invoker.SetSourceContainers(SourceContainers);
			return context.InvokeAsync(Name, invoker._args);
		}

		public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, object SourceContainers)
		{
			SetupDataSourcesChangedCommandInvoker invoker = new SetupDataSourcesChangedCommandInvoker();
			invoker.SetContainer(Container);
			invoker.SetSourceContainers(SourceContainers);
			context.InvokeAsync(Name, invoker._args).Wait();
		}
		
		public static SetupDataSourcesChangedCommandInvoker Create()
		{
			return new SetupDataSourcesChangedCommandInvoker();
		}

		public SetupDataSourcesChangedCommandInvoker SetContainer(DataContainerReference Container)
		{
			_args["Container"] = Container;
			return this;
		}
		
		public SetupDataSourcesChangedCommandInvoker SetSourceContainers(object SourceContainers)
		{
			_args["SourceContainers"] = SourceContainers;
			return this;
		}
		
		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync(Name, _args).Wait();
		}

		/// <summary>
		/// Executes this command with the given arguments in an asynchronous fashion. Returns a
		/// command result that can be either waited for or that allows callbacks to be attached.
		/// </summary>
		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync(Name, _args);
		}

		private ArgumentDictionary _args = new ArgumentDictionary();
		
		public static string Name = "SetupDataSourcesChangedCommand";
	}
	
	[GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
	public class UpdateSetupCommandInvoker
	{
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
		{
			UpdateSetupCommandInvoker invoker = new UpdateSetupCommandInvoker();
			invoker.SetContainer(Container);
			return context.InvokeAsync(Name, invoker._args);
		}

		public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
		{
			UpdateSetupCommandInvoker invoker = new UpdateSetupCommandInvoker();
			invoker.SetContainer(Container);
			context.InvokeAsync(Name, invoker._args).Wait();
		}
		
		public static UpdateSetupCommandInvoker Create()
		{
			return new UpdateSetupCommandInvoker();
		}

		public UpdateSetupCommandInvoker SetContainer(DataContainerReference Container)
		{
			_args["Container"] = Container;
			return this;
		}
		
		public void InvokeAndWait(IProtectedContext context)
		{
			context.InvokeAsync(Name, _args).Wait();
		}

		/// <summary>
		/// Executes this command with the given arguments in an asynchronous fashion. Returns a
		/// command result that can be either waited for or that allows callbacks to be attached.
		/// </summary>
		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return context.InvokeAsync(Name, _args);
		}

		private ArgumentDictionary _args = new ArgumentDictionary();
		
		public static string Name = "UpdateSetupCommand";
	}
}
