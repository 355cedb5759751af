#pragma warning disable 1591

namespace ACP.Queries.Setup
{
    /// <summary>
    /// Gets Units system for Model data
    /// </summary>
    [Ansys.Core.Commands.QueryAttribute(
        "GetUnitsSystem",
        Exposure = Ansys.Core.DataSpecs.ExposureLevel.Other)]
    [Ansys.Core.DataModel.ProjectSystem.DataContainerMethodForJournaling(
        "ACP.Addin:SetupContainer", 
        nameof(ACP.Queries.Setup.GetUnitsSystem))]
	public class GetUnitsSystem : Ansys.Core.Commands.IQuery
    {

		#region Execute Method

		/// <summary>
		/// Executes the command.
		/// </summary>
		/// <param name="context">Execution context for invoking the command.</param>
		public void Execute(Ansys.Core.Commands.IQueryContext context)
		{
			if (this.Setup == null)
			{
				throw new System.ArgumentNullException(nameof(Setup), "The Setup Container cannot be null");
			}
			if (this.Setup.Type != "ACP.Addin:SetupContainer")
			{
				throw new System.InvalidOperationException(@"The container type does not match the required container type : " + "ACP.Addin:SetupContainer");
			}

			var setupDataObject = ACP.DataModel.Utilities.GetSetupDataObjectFromContainerRef(context, Setup);
            if(!string.IsNullOrEmpty(setupDataObject.ModelDataUnitSystem))
            {
                Ansys.Core.Commands.Output.SetIfNotNull(UnitsSystem, setupDataObject.ModelDataUnitSystem);
                return;
            }
			var helper = new ACP.Commands.DataSourceHelper(context);
			var mechTargetRef = helper.GetSourceEntity(Setup, "SimulationGeneratedMesh");
			if (mechTargetRef == null)
			{
				throw new System.InvalidOperationException("ACP-Setup is not connected to mechanical model cell to provide units information");
			}

            var currentSystem = new Ansys.Core.Commands.Output<string>();
            var args = new Ansys.Core.Commands.ArgumentDictionary { { "Model", mechTargetRef.Container }, { "UnitsSystem", currentSystem } };
            context.InvokeMethodAndWait(mechTargetRef.Container, "GetCADUnitsSystem", args);

			Ansys.Core.Commands.Output.SetIfNotNull(UnitsSystem, currentSystem.Get());
		}

		#endregion

		#region Execution methods --> with DataContainerReference

		/// <summary>
		/// Executes the command asynchronously using the provided context.
		/// </summary>
		/// <param name="context">Execution context for invoking the command.</param>
		/// <param name="Setup">The container where units are required for interpreting data.</param>
		/// <returns>An output object that is populated when the command's Execute method is called.</returns>
		[System.CodeDom.Compiler.GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		public static Ansys.Core.Commands.Output<string>
			InvokeAsync(Ansys.Core.Commands.IQueryContext context, Ansys.Core.DataModel.ProjectSystem.DataContainerReference Setup)
		{
			var command = new GetUnitsSystem();
			command.SetSetup(Setup);
			var UnitsSystem = new Ansys.Core.Commands.Output<string>();
			command.SetUnitsSystem(UnitsSystem);

			context.InvokeAsync(command);
			return UnitsSystem;
		}

		/// <summary>
		/// Executes the command synchronously using the provided context, and returns the value of the specified output.
		/// </summary>
		/// <param name="context">Execution context for invoking the command.</param>
		/// <param name="Setup">The container where units are required for interpreting data.</param>
		/// <returns>The value of the output as computed by the called command.</returns>
		[System.CodeDom.Compiler.GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		public static string
			InvokeAndWait(Ansys.Core.Commands.IQueryContext context, Ansys.Core.DataModel.ProjectSystem.DataContainerReference Setup)
		{
			var command = new GetUnitsSystem();
			command.SetSetup(Setup);
			var UnitsSystem = new Ansys.Core.Commands.Output<string>();
			command.SetUnitsSystem(UnitsSystem);

			var invokeConfiguration = new Ansys.Core.Commands.InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;

			context.InvokeAsync(invokeConfiguration, command).Wait();
			return UnitsSystem.Get();
		}

		#endregion
		#region Execution methods --> With IProgressMonitor 

		/// <summary>
		/// Executes the command asynchronously using the provided context.
		/// </summary>
		/// <param name="context">Execution context for invoking the command.</param>
		/// <param name="progressMonitor">Progress monitor to enable cancelling.</param>
		/// <param name="Setup">The container where units are required for interpreting data.</param>
		/// <returns>An output object that is populated when the command's Execute method is called.</returns>
		[System.CodeDom.Compiler.GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		public static Ansys.Core.Commands.Output<string>
			InvokeAsync(Ansys.Core.Commands.IQueryContext context, Ansys.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Ansys.Core.DataModel.ProjectSystem.DataContainerReference Setup)
		{
			var command = new GetUnitsSystem();
			command.SetSetup(Setup);
			var UnitsSystem = new Ansys.Core.Commands.Output<string>();
			command.SetUnitsSystem(UnitsSystem);

			context.InvokeAsync(progressMonitor, command);
			return UnitsSystem;
		}

		/// <summary>
		/// Executes the command synchronously using the provided context, and returns the value of the specified output.
		/// </summary>
		/// <param name="context">Execution context for invoking the command.</param>
		/// <param name="progressMonitor">Progress monitor to enable cancelling.</param>
		/// <param name="Setup">The container where units are required for interpreting data.</param>
		/// <returns>The value of the output as computed by the called command.</returns>
		[System.CodeDom.Compiler.GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		public static string
			InvokeAndWait(Ansys.Core.Commands.IQueryContext context, Ansys.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Ansys.Core.DataModel.ProjectSystem.DataContainerReference Setup)
		{
			var command = new GetUnitsSystem();
			command.SetSetup(Setup);
			var UnitsSystem = new Ansys.Core.Commands.Output<string>();
			command.SetUnitsSystem(UnitsSystem);

			var invokeConfiguration = new Ansys.Core.Commands.InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;

			context.InvokeAsync(invokeConfiguration, command).Wait();
			return UnitsSystem.Get();
		}

		#endregion
		#region Execution methods --> with InvokeConfiguration

		/// <summary>
		/// Executes the command asynchronously using the provided context.
		/// </summary>
		/// <param name="context">Execution context for invoking the command.</param>
		/// <param name="invokeConfiguration">Configuration to specify how to run the command.</param>
		/// <param name="Setup">The container where units are required for interpreting data.</param>
		/// <returns>An output object that is populated when the command's Execute method is called.</returns>
		[System.CodeDom.Compiler.GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		public static Ansys.Core.Commands.Output<string>
			InvokeAsync(Ansys.Core.Commands.IQueryContext context, Ansys.Core.Commands.InvokeConfiguration invokeConfiguration, Ansys.Core.DataModel.ProjectSystem.DataContainerReference Setup)
		{
			var command = new GetUnitsSystem();
			command.SetSetup(Setup);
			var UnitsSystem = new Ansys.Core.Commands.Output<string>();
			command.SetUnitsSystem(UnitsSystem);

			context.InvokeAsync(invokeConfiguration, command);
			return UnitsSystem;
		}

		/// <summary>
		/// Executes the command synchronously using the provided context, and returns the value of the specified output.
		/// </summary>
		/// <param name="context">Execution context for invoking the command.</param>
		/// <param name="invokeConfiguration">Configuration to specify how to run the command.</param>
		/// <param name="Setup">The container where units are required for interpreting data.</param>
		/// <returns>The value of the output as computed by the called command.</returns>
		[System.CodeDom.Compiler.GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		public static string
			InvokeAndWait(Ansys.Core.Commands.IQueryContext context, Ansys.Core.Commands.InvokeConfiguration invokeConfiguration, Ansys.Core.DataModel.ProjectSystem.DataContainerReference Setup)
		{
			var command = new GetUnitsSystem();
			command.SetSetup(Setup);
			var UnitsSystem = new Ansys.Core.Commands.Output<string>();
			command.SetUnitsSystem(UnitsSystem);

			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, command).Wait();
			return UnitsSystem.Get();
		}

		#endregion
		#region Execution methods --> with default Context

		/// <summary>
		/// Executes the command asynchronously using the default context (available through static property Ansys.Core.Commands.CurrentContext.AsQueryContext).
		/// </summary>
		/// <param name="Setup">The container where units are required for interpreting data.</param>
		/// <returns>An output object that is populated when the command's Execute method is called.</returns>
		[System.CodeDom.Compiler.GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		public static Ansys.Core.Commands.Output<string>
			InvokeAsync(Ansys.Core.DataModel.ProjectSystem.DataContainerReference Setup)
		{
			var command = new GetUnitsSystem();
			command.SetSetup(Setup);
			var UnitsSystem = new Ansys.Core.Commands.Output<string>();
			command.SetUnitsSystem(UnitsSystem);

			Ansys.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(command);
			return UnitsSystem;
		}

		/// <summary>
		/// Executes the command synchronously using the default context (available through static property Ansys.Core.Commands.CurrentContext.AsQueryContext),
		/// and returns the value of the specified output.
		/// </summary>
		/// <param name="Setup">The container where units are required for interpreting data.</param>
		/// <returns>The value of the output as computed by the called command.</returns>
		[System.CodeDom.Compiler.GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		public static string
			InvokeAndWait(Ansys.Core.DataModel.ProjectSystem.DataContainerReference Setup)
		{
			var command = new GetUnitsSystem();
			command.SetSetup(Setup);
			var UnitsSystem = new Ansys.Core.Commands.Output<string>();
			command.SetUnitsSystem(UnitsSystem);

			var invokeConfiguration = new Ansys.Core.Commands.InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;

			Ansys.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, command).Wait();
			return UnitsSystem.Get();
		}

		/// <summary>
		/// Executes the command asynchronously using the default context (available through static property Ansys.Core.Commands.CurrentContext.AsQueryContext).
		/// </summary>
		/// <param name="invokeConfiguration">Configuration to specify how to run the command.</param>
		/// <param name="Setup">The container where units are required for interpreting data.</param>
		/// <returns>An output object that is populated when the command's Execute method is called.</returns>
		[System.CodeDom.Compiler.GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		public static Ansys.Core.Commands.Output<string>
			InvokeAsync(Ansys.Core.Commands.InvokeConfiguration invokeConfiguration, Ansys.Core.DataModel.ProjectSystem.DataContainerReference Setup)
		{
			var command = new GetUnitsSystem();
			command.SetSetup(Setup);
			var UnitsSystem = new Ansys.Core.Commands.Output<string>();
			command.SetUnitsSystem(UnitsSystem);

			Ansys.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, command);
			return UnitsSystem;
		}

		/// <summary>
		/// Executes the command synchronously using the default context (available through static property Ansys.Core.Commands.CurrentContext.AsQueryContext),
		/// and returns the value of the specified output.
		/// </summary>
		/// <param name="invokeConfiguration">Configuration to specify how to run the command.</param>
		/// <param name="Setup">The container where units are required for interpreting data.</param>
		/// <returns>The value of the output as computed by the called command.</returns>
		[System.CodeDom.Compiler.GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		public static string
			InvokeAndWait(Ansys.Core.Commands.InvokeConfiguration invokeConfiguration, Ansys.Core.DataModel.ProjectSystem.DataContainerReference Setup)
		{
			var command = new GetUnitsSystem();
			command.SetSetup(Setup);
			var UnitsSystem = new Ansys.Core.Commands.Output<string>();
			command.SetUnitsSystem(UnitsSystem);

			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			Ansys.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, command).Wait();
			return UnitsSystem.Get();
		}

		#endregion

		#region Private Members

		[System.CodeDom.Compiler.GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		public static GetUnitsSystem Create()
		{
			return new GetUnitsSystem();
		}

		[System.CodeDom.Compiler.GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		public static GetUnitsSystem Create(Ansys.Core.DataModel.ProjectSystem.DataContainerReference Setup)
		{
			var command = new GetUnitsSystem();
			command.SetSetup(Setup);
			var UnitsSystem = new Ansys.Core.Commands.Output<string>();
			command.SetUnitsSystem(UnitsSystem);
			return command;
		}

		[System.CodeDom.Compiler.GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		public GetUnitsSystem SetSetup(Ansys.Core.DataModel.ProjectSystem.DataContainerReference new_Setup)
		{
			Setup = new_Setup;
			this._arguments_.Add("Setup");
			return this;
		}

		[System.CodeDom.Compiler.GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		public GetUnitsSystem SetUnitsSystem(Ansys.Core.Commands.Output<string> new_UnitsSystem)
		{
			UnitsSystem = new_UnitsSystem;
			this._arguments_.Add("UnitsSystem");
			return this;
		}

		[System.CodeDom.Compiler.GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		public string InvokeAndWait(Ansys.Core.Commands.IQueryContext context)
		{
			if (this.UnitsSystem == null)
			{
				this.SetUnitsSystem(new Ansys.Core.Commands.Output<string>());
			}
			context.InvokeAsync(this).Wait();
			return UnitsSystem.Get();
		}

		[System.CodeDom.Compiler.GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		public Ansys.Core.Commands.Output<string> InvokeAsync(Ansys.Core.Commands.IQueryContext context)
		{
			if (this.UnitsSystem == null)
			{
				this.SetUnitsSystem(new Ansys.Core.Commands.Output<string>());
			}
			context.InvokeAsync(this);
			return UnitsSystem;
		}

		[System.CodeDom.Compiler.GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		public string InvokeAndWait(Ansys.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Ansys.Core.Commands.IQueryContext context)
		{
			if (this.UnitsSystem == null)
			{
				this.SetUnitsSystem(new Ansys.Core.Commands.Output<string>());
			}
			context.InvokeAsync(progressMonitor, this).Wait();
			return UnitsSystem.Get();
		}

		[System.CodeDom.Compiler.GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		public Ansys.Core.Commands.Output<string> InvokeAsync(Ansys.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Ansys.Core.Commands.IQueryContext context)
		{
			if (this.UnitsSystem == null)
			{
				this.SetUnitsSystem(new Ansys.Core.Commands.Output<string>());
			}
			context.InvokeAsync(progressMonitor, this);
			return UnitsSystem;
		}

		[System.CodeDom.Compiler.GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		public bool _IsArgListProcessed_;
		[System.CodeDom.Compiler.GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
		{
			get { return _argumentsList_; }
			set { _argumentsList_ = new System.Collections.Generic.List<string>(value); }
		}
		[System.CodeDom.Compiler.GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		private System.Collections.Generic.List<string> _argumentsList_;
		[System.CodeDom.Compiler.GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		public static string _GetDocumentation_(string paramName)
		{
			if (paramName.Length == 0)
			{
				return @"<summary>
 
 </summary>";
			}
			return null;
		}
		[System.CodeDom.Compiler.GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		private System.Collections.Generic.List<string> _arguments_
		{
			get { return _argumentsList_ ?? (_argumentsList_ = new System.Collections.Generic.List<string>()); }
		}

		#endregion

		#region Command Properties

		/// <summary>
		/// The container where units are required for interpreting data.
		/// </summary>
		[Ansys.Core.Commands.ParameterAttribute]
		public Ansys.Core.DataModel.ProjectSystem.DataContainerReference Setup { get; set; }

		/// <summary>
		/// Current unit system for CAD model. 
		/// </summary>
		[Ansys.Core.Commands.ParameterAttribute(IsReturnValue = true)]
		public Ansys.Core.Commands.Output<string> UnitsSystem { get; set; }

		#endregion
    }
}
#pragma warning restore 1591
