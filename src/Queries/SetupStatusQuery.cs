using ACP.DataModel;
using Ansys.Core.Commands;
using Ansys.Core.DataModel;
using Ansys.Core.DataModel.ProjectSystem;
using Ansys.Core.ProgressMonitoring;
using Ansys.ProjectSchematic.Queries;
using System.CodeDom.Compiler;
using System.Collections.Generic;

namespace ACP.Queries
{
	/// <summary>
	/// This query informs, upon invocation, the current status (i.e., state), for the component. Typically, all components will provide a "Status" query.
	/// </summary>
	[Query("SetupStatus")]
	public class SetupStatusQuery : IQuery
	{
		[Parameter]
		public DataContainerReference Container;

		[Parameter(IsOptional = true)]
		public ComponentState DefaultState;

		[Parameter(IsOptional = true, IsReturnValue = true)]
		public Output<ComponentState> State;

		[GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_;

		[GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		private List<string> _argumentsList_;

		public void Execute(IQueryContext context)
		{
			ComponentState cellValue = new ComponentState(DefaultState.State, string.Empty);

			if (context.Project.GetContainerType(Container) == "ACP.Addin:SetupContainer") // Check container is Setup
			{
				SetupDataObject setupData = Utilities.GetSetupDataObjectFromContainerRef(context, Container);

				if (setupData != null)
				{
					if (setupData.GeometryIs2D)
					{
						cellValue.State = Ansys.ProjectSchematic.State.Unfulfilled;
					}
					else 
					{
						var modelEnhancementData = setupData.GetProperty("ModelEnhancementData") as DataReference;
						var modelDataTransfer = setupData.GetProperty("ModelDataTransfer") as DataReference;

						if(modelDataTransfer != null)
						{
							if (modelEnhancementData == null)
							{
								if (setupData.StartACPExecuted == true)
								{
									// Setup has been executed but no solid
									cellValue.State = Ansys.ProjectSchematic.State.Attention;
								}
								else
								{
									// Setup has never been executed and now has no solid
									cellValue.State = Ansys.ProjectSchematic.State.NeedsUpdate;
								}
							}
							else
							{
								switch (setupData.ErrorDetected)
								{
									case ErrorState.Error:
										cellValue.State = Ansys.ProjectSchematic.State.NeedsUpdate;
										break;
									case ErrorState.Maybe:
										cellValue.State = Ansys.ProjectSchematic.State.Attention;
										break;
									default:
										cellValue.State = Ansys.ProjectSchematic.State.UpToDate;

										if (setupData.OutputsGenerated == false)
										{
											cellValue.State = Ansys.ProjectSchematic.State.Attention;
										}

										break;
								}
							}
							
							if (Addin.InputParameterChanged == true && IPC.Connections.ContainsKey(this.Container))
							{
								cellValue.State = Ansys.ProjectSchematic.State.Refresh;
							}
						}
					}
				}
			}

			Output.SetIfNotNull(State, cellValue);
		}

		[GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		public static Output<ComponentState> InvokeAsync(IQueryContext context, DataContainerReference Container, ComponentState DefaultState)
		{
			SetupStatusQuery query = Create(Container, DefaultState);
			context.InvokeAsync(query);
			return query.State;
		}

		[GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		public static ComponentState InvokeAndWait(IQueryContext context, DataContainerReference Container, ComponentState DefaultState)
		{
			SetupStatusQuery query = Create(Container, DefaultState);
			InvokeConfiguration configuration = new InvokeConfiguration();
			configuration.WillBeWaitedFor = true;
			context.InvokeAsync(configuration, query).Wait();
			return query.State.Get();
		}

		[GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		public static Output<ComponentState> InvokeAsync(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container, ComponentState DefaultState)
		{
			SetupStatusQuery query = Create(Container, DefaultState);
			context.InvokeAsync(progressMonitor, query);
			return query.State;
		}

		[GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		public static ComponentState InvokeAndWait(IQueryContext context, IProgressMonitor progressMonitor, DataContainerReference Container, ComponentState DefaultState)
		{
			SetupStatusQuery query = Create(Container, DefaultState);
			InvokeConfiguration configuration = new InvokeConfiguration();
			configuration.WillBeWaitedFor = true;
			configuration.ProgressMonitor = progressMonitor;
			context.InvokeAsync(configuration, query).Wait();
			return query.State.Get();
		}

		[GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		public static Output<ComponentState> InvokeAsync(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, ComponentState DefaultState)
		{
			SetupStatusQuery query = Create(Container, DefaultState);
			context.InvokeAsync(invokeConfiguration, query);
			return query.State;
		}

		[GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		public static ComponentState InvokeAndWait(IQueryContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, ComponentState DefaultState)
		{
			SetupStatusQuery query = Create(Container, DefaultState);
			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, query).Wait();
			return query.State.Get();
		}

		[GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		public static Output<ComponentState> InvokeAsync(DataContainerReference Container, ComponentState DefaultState)
		{
			return InvokeAsync(CurrentContext.AsQueryContext, Container, DefaultState);
		}

		[GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		public static ComponentState InvokeAndWait(DataContainerReference Container, ComponentState DefaultState)
		{
			return InvokeAndWait(CurrentContext.AsQueryContext, Container, DefaultState);
		}

		[GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		public static Output<ComponentState> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, ComponentState DefaultState)
		{
			return InvokeAsync(CurrentContext.AsQueryContext, invokeConfiguration, Container, DefaultState);
		}

		[GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		public static ComponentState InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, ComponentState DefaultState)
		{
			return InvokeAndWait(CurrentContext.AsQueryContext, invokeConfiguration, Container, DefaultState);
		}

		[GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		public static SetupStatusQuery Create()
		{
			return new SetupStatusQuery();
		}

		[GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		public static SetupStatusQuery Create(DataContainerReference Container)
		{
			return new SetupStatusQuery().SetContainer(Container);
		}

		[GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		public static SetupStatusQuery Create(DataContainerReference Container, ComponentState DefaultState)
		{
			return new SetupStatusQuery()
				.SetContainer(Container)
				.SetDefaultState(DefaultState)
				.SetState(new Output<ComponentState>());
		}

		[GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		public SetupStatusQuery SetContainer(DataContainerReference new_Container)
		{
			Container = new_Container;
			_arguments_.Add("Container");
			return this;
		}

		[GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		public SetupStatusQuery SetDefaultState(ComponentState new_DefaultState)
		{
			DefaultState = new_DefaultState;
			_arguments_.Add("DefaultState");
			return this;
		}

		[GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		public SetupStatusQuery SetState(Output<ComponentState> new_State)
		{
			State = new_State;
			_arguments_.Add("State");
			return this;
		}

		[GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		public ComponentState InvokeAndWait(IQueryContext context)
		{
			if (State == null)
				SetState(new Output<ComponentState>());

			context.InvokeAsync(this).Wait();
			return State.Get();
		}

		[GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		public Output<ComponentState> InvokeAsync(IQueryContext context)
		{
			if (State == null)
				SetState(new Output<ComponentState>());

			context.InvokeAsync(this);
			return State;
		}

		[GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		public ComponentState InvokeAndWait(IProgressMonitor progressMonitor, IQueryContext context)
		{
			if (State == null)
				SetState(new Output<ComponentState>());

			context.InvokeAsync(progressMonitor, this).Wait();
			return State.Get();
		}

		[GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		public Output<ComponentState> InvokeAsync(IProgressMonitor progressMonitor, IQueryContext context)
		{
			if (State == null)
				SetState(new Output<ComponentState>());

			context.InvokeAsync(progressMonitor, this);
			return State;
		}

		[GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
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

		[GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		public static string _GetDocumentation_(string paramName)
		{
			if (paramName.Length == 0)
				return "<summary>\r\n This query informs, upon invocation, the current status (i.e., state), for the component.\r\n Typically, all components will provide a \"Status\" query.\r\n </summary>";

			return null;
		}

		[GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		private List<string> _arguments_
		{
			get
			{
				if (_argumentsList_ == null)
					_argumentsList_ = new List<string>();

				return _argumentsList_;
			}
		}
	}
}
