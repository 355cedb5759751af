#pragma warning disable 1591

namespace ACP.Queries
{

    [Ansys.Core.Commands.QueryAttribute(
        "SetupPropertyDataQuery")]
	public class SetupPropertyDataQuery : Ansys.Core.Commands.IQuery
    {

		#region Execute Method

		/// <summary>
		/// Executes the command.
		/// </summary>
		/// <param name="context">Execution context for invoking the command.</param>
		public void Execute(Ansys.Core.Commands.IQueryContext context)
		{

#region QueryCustomWriter

            var _dataTargetContainerObj_ =
                (Ansys.Core.DataModel.DataObjects.DataObjectContainer)context.Project
                .GetContainerObject(Container, ACP.Addin.ContainerKey);
            if (_dataTargetContainerObj_ == null)
                return;
            var targetDataObject = _dataTargetContainerObj_.GetDataObjectsByType<ACP.DataModel.SetupDataObject>()[0];
            var targetDataReference = targetDataObject.GetDataReference();
            Ansys.Core.Commands.Output.SetIfNotNull(PropertiesEntity, targetDataReference);
        #endregion
		}

		#endregion

		#region Execution methods --> with DataContainerReference

		/// <summary>
		/// Executes the command asynchronously using the provided context.
		/// </summary>
		/// <param name="context">Execution context for invoking the command.</param>
		/// <param name="Container">The Workbench reference to the container who's
		///  properties are required.</param>
		/// <returns>An output object that is populated when the command's Execute method is called.</returns>
		[System.CodeDom.Compiler.GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		public static Ansys.Core.Commands.Output<Ansys.Core.DataModel.DataReference>
			InvokeAsync(Ansys.Core.Commands.IQueryContext context, Ansys.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var command = new SetupPropertyDataQuery();
			command.SetContainer(Container);
			var PropertiesEntity = new Ansys.Core.Commands.Output<Ansys.Core.DataModel.DataReference>();
			command.SetPropertiesEntity(PropertiesEntity);

			context.InvokeAsync(command);
			return PropertiesEntity;
		}

		/// <summary>
		/// Executes the command synchronously using the provided context, and returns the value of the specified output.
		/// </summary>
		/// <param name="context">Execution context for invoking the command.</param>
		/// <param name="Container">The Workbench reference to the container who's
		///  properties are required.</param>
		/// <returns>The value of the output as computed by the called command.</returns>
		[System.CodeDom.Compiler.GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		public static Ansys.Core.DataModel.DataReference
			InvokeAndWait(Ansys.Core.Commands.IQueryContext context, Ansys.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var command = new SetupPropertyDataQuery();
			command.SetContainer(Container);
			var PropertiesEntity = new Ansys.Core.Commands.Output<Ansys.Core.DataModel.DataReference>();
			command.SetPropertiesEntity(PropertiesEntity);

			var invokeConfiguration = new Ansys.Core.Commands.InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;

			context.InvokeAsync(invokeConfiguration, command).Wait();
			return PropertiesEntity.Get();
		}

		#endregion
		#region Execution methods --> With IProgressMonitor 

		/// <summary>
		/// Executes the command asynchronously using the provided context.
		/// </summary>
		/// <param name="context">Execution context for invoking the command.</param>
		/// <param name="progressMonitor">Progress monitor to enable cancelling.</param>
		/// <param name="Container">The Workbench reference to the container who's
		///  properties are required.</param>
		/// <returns>An output object that is populated when the command's Execute method is called.</returns>
		[System.CodeDom.Compiler.GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		public static Ansys.Core.Commands.Output<Ansys.Core.DataModel.DataReference>
			InvokeAsync(Ansys.Core.Commands.IQueryContext context, Ansys.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Ansys.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var command = new SetupPropertyDataQuery();
			command.SetContainer(Container);
			var PropertiesEntity = new Ansys.Core.Commands.Output<Ansys.Core.DataModel.DataReference>();
			command.SetPropertiesEntity(PropertiesEntity);

			context.InvokeAsync(progressMonitor, command);
			return PropertiesEntity;
		}

		/// <summary>
		/// Executes the command synchronously using the provided context, and returns the value of the specified output.
		/// </summary>
		/// <param name="context">Execution context for invoking the command.</param>
		/// <param name="progressMonitor">Progress monitor to enable cancelling.</param>
		/// <param name="Container">The Workbench reference to the container who's
		///  properties are required.</param>
		/// <returns>The value of the output as computed by the called command.</returns>
		[System.CodeDom.Compiler.GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		public static Ansys.Core.DataModel.DataReference
			InvokeAndWait(Ansys.Core.Commands.IQueryContext context, Ansys.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Ansys.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var command = new SetupPropertyDataQuery();
			command.SetContainer(Container);
			var PropertiesEntity = new Ansys.Core.Commands.Output<Ansys.Core.DataModel.DataReference>();
			command.SetPropertiesEntity(PropertiesEntity);

			var invokeConfiguration = new Ansys.Core.Commands.InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;

			context.InvokeAsync(invokeConfiguration, command).Wait();
			return PropertiesEntity.Get();
		}

		#endregion
		#region Execution methods --> with InvokeConfiguration

		/// <summary>
		/// Executes the command asynchronously using the provided context.
		/// </summary>
		/// <param name="context">Execution context for invoking the command.</param>
		/// <param name="invokeConfiguration">Configuration to specify how to run the command.</param>
		/// <param name="Container">The Workbench reference to the container who's
		///  properties are required.</param>
		/// <returns>An output object that is populated when the command's Execute method is called.</returns>
		[System.CodeDom.Compiler.GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		public static Ansys.Core.Commands.Output<Ansys.Core.DataModel.DataReference>
			InvokeAsync(Ansys.Core.Commands.IQueryContext context, Ansys.Core.Commands.InvokeConfiguration invokeConfiguration, Ansys.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var command = new SetupPropertyDataQuery();
			command.SetContainer(Container);
			var PropertiesEntity = new Ansys.Core.Commands.Output<Ansys.Core.DataModel.DataReference>();
			command.SetPropertiesEntity(PropertiesEntity);

			context.InvokeAsync(invokeConfiguration, command);
			return PropertiesEntity;
		}

		/// <summary>
		/// Executes the command synchronously using the provided context, and returns the value of the specified output.
		/// </summary>
		/// <param name="context">Execution context for invoking the command.</param>
		/// <param name="invokeConfiguration">Configuration to specify how to run the command.</param>
		/// <param name="Container">The Workbench reference to the container who's
		///  properties are required.</param>
		/// <returns>The value of the output as computed by the called command.</returns>
		[System.CodeDom.Compiler.GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		public static Ansys.Core.DataModel.DataReference
			InvokeAndWait(Ansys.Core.Commands.IQueryContext context, Ansys.Core.Commands.InvokeConfiguration invokeConfiguration, Ansys.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var command = new SetupPropertyDataQuery();
			command.SetContainer(Container);
			var PropertiesEntity = new Ansys.Core.Commands.Output<Ansys.Core.DataModel.DataReference>();
			command.SetPropertiesEntity(PropertiesEntity);

			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			context.InvokeAsync(invokeConfiguration, command).Wait();
			return PropertiesEntity.Get();
		}

		#endregion
		#region Execution methods --> with default Context

		/// <summary>
		/// Executes the command asynchronously using the default context (available through static property Ansys.Core.Commands.CurrentContext.AsQueryContext).
		/// </summary>
		/// <param name="Container">The Workbench reference to the container who's
		///  properties are required.</param>
		/// <returns>An output object that is populated when the command's Execute method is called.</returns>
		[System.CodeDom.Compiler.GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		public static Ansys.Core.Commands.Output<Ansys.Core.DataModel.DataReference>
			InvokeAsync(Ansys.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var command = new SetupPropertyDataQuery();
			command.SetContainer(Container);
			var PropertiesEntity = new Ansys.Core.Commands.Output<Ansys.Core.DataModel.DataReference>();
			command.SetPropertiesEntity(PropertiesEntity);

			Ansys.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(command);
			return PropertiesEntity;
		}

		/// <summary>
		/// Executes the command synchronously using the default context (available through static property Ansys.Core.Commands.CurrentContext.AsQueryContext),
		/// and returns the value of the specified output.
		/// </summary>
		/// <param name="Container">The Workbench reference to the container who's
		///  properties are required.</param>
		/// <returns>The value of the output as computed by the called command.</returns>
		[System.CodeDom.Compiler.GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		public static Ansys.Core.DataModel.DataReference
			InvokeAndWait(Ansys.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var command = new SetupPropertyDataQuery();
			command.SetContainer(Container);
			var PropertiesEntity = new Ansys.Core.Commands.Output<Ansys.Core.DataModel.DataReference>();
			command.SetPropertiesEntity(PropertiesEntity);

			var invokeConfiguration = new Ansys.Core.Commands.InvokeConfiguration();
			invokeConfiguration.WillBeWaitedFor = true;

			Ansys.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, command).Wait();
			return PropertiesEntity.Get();
		}

		/// <summary>
		/// Executes the command asynchronously using the default context (available through static property Ansys.Core.Commands.CurrentContext.AsQueryContext).
		/// </summary>
		/// <param name="invokeConfiguration">Configuration to specify how to run the command.</param>
		/// <param name="Container">The Workbench reference to the container who's
		///  properties are required.</param>
		/// <returns>An output object that is populated when the command's Execute method is called.</returns>
		[System.CodeDom.Compiler.GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		public static Ansys.Core.Commands.Output<Ansys.Core.DataModel.DataReference>
			InvokeAsync(Ansys.Core.Commands.InvokeConfiguration invokeConfiguration, Ansys.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var command = new SetupPropertyDataQuery();
			command.SetContainer(Container);
			var PropertiesEntity = new Ansys.Core.Commands.Output<Ansys.Core.DataModel.DataReference>();
			command.SetPropertiesEntity(PropertiesEntity);

			Ansys.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, command);
			return PropertiesEntity;
		}

		/// <summary>
		/// Executes the command synchronously using the default context (available through static property Ansys.Core.Commands.CurrentContext.AsQueryContext),
		/// and returns the value of the specified output.
		/// </summary>
		/// <param name="invokeConfiguration">Configuration to specify how to run the command.</param>
		/// <param name="Container">The Workbench reference to the container who's
		///  properties are required.</param>
		/// <returns>The value of the output as computed by the called command.</returns>
		[System.CodeDom.Compiler.GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		public static Ansys.Core.DataModel.DataReference
			InvokeAndWait(Ansys.Core.Commands.InvokeConfiguration invokeConfiguration, Ansys.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var command = new SetupPropertyDataQuery();
			command.SetContainer(Container);
			var PropertiesEntity = new Ansys.Core.Commands.Output<Ansys.Core.DataModel.DataReference>();
			command.SetPropertiesEntity(PropertiesEntity);

			invokeConfiguration = invokeConfiguration.Clone();
			invokeConfiguration.WillBeWaitedFor = true;
			Ansys.Core.Commands.CurrentContext.AsQueryContext.InvokeAsync(invokeConfiguration, command).Wait();
			return PropertiesEntity.Get();
		}

		#endregion

		#region Private Members

		[System.CodeDom.Compiler.GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		public static SetupPropertyDataQuery Create()
		{
			return new SetupPropertyDataQuery();
		}

		[System.CodeDom.Compiler.GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		public static SetupPropertyDataQuery Create(Ansys.Core.DataModel.ProjectSystem.DataContainerReference Container)
		{
			var command = new SetupPropertyDataQuery();
			command.SetContainer(Container);
			return command;
		}

		[System.CodeDom.Compiler.GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		public SetupPropertyDataQuery SetContainer(Ansys.Core.DataModel.ProjectSystem.DataContainerReference new_Container)
		{
			Container = new_Container;
			this._arguments_.Add("Container");
			return this;
		}

		[System.CodeDom.Compiler.GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		public SetupPropertyDataQuery SetPropertiesEntity(Ansys.Core.Commands.Output<Ansys.Core.DataModel.DataReference> new_PropertiesEntity)
		{
			PropertiesEntity = new_PropertiesEntity;
			this._arguments_.Add("PropertiesEntity");
			return this;
		}

		[System.CodeDom.Compiler.GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		public Ansys.Core.DataModel.DataReference InvokeAndWait(Ansys.Core.Commands.IQueryContext context)
		{
			if (this.PropertiesEntity == null)
			{
				this.SetPropertiesEntity(new Ansys.Core.Commands.Output<Ansys.Core.DataModel.DataReference>());
			}
			context.InvokeAsync(this).Wait();
			return PropertiesEntity.Get();
		}

		[System.CodeDom.Compiler.GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		public Ansys.Core.Commands.Output<Ansys.Core.DataModel.DataReference> InvokeAsync(Ansys.Core.Commands.IQueryContext context)
		{
			if (this.PropertiesEntity == null)
			{
				this.SetPropertiesEntity(new Ansys.Core.Commands.Output<Ansys.Core.DataModel.DataReference>());
			}
			context.InvokeAsync(this);
			return PropertiesEntity;
		}

		[System.CodeDom.Compiler.GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		public Ansys.Core.DataModel.DataReference InvokeAndWait(Ansys.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Ansys.Core.Commands.IQueryContext context)
		{
			if (this.PropertiesEntity == null)
			{
				this.SetPropertiesEntity(new Ansys.Core.Commands.Output<Ansys.Core.DataModel.DataReference>());
			}
			context.InvokeAsync(progressMonitor, this).Wait();
			return PropertiesEntity.Get();
		}

		[System.CodeDom.Compiler.GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
		public Ansys.Core.Commands.Output<Ansys.Core.DataModel.DataReference> InvokeAsync(Ansys.Core.ProgressMonitoring.IProgressMonitor progressMonitor, Ansys.Core.Commands.IQueryContext context)
		{
			if (this.PropertiesEntity == null)
			{
				this.SetPropertiesEntity(new Ansys.Core.Commands.Output<Ansys.Core.DataModel.DataReference>());
			}
			context.InvokeAsync(progressMonitor, this);
			return PropertiesEntity;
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
			if (paramName == "Container")
			{
				return @"The Workbench reference to the container who's
 properties are required.";
			}
			if (paramName == "PropertiesEntity")
			{
				return @"The Workbench reference for the properties.";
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
		/// The Workbench reference to the container who's
		///  properties are required.
		/// </summary>
		[Ansys.Core.Commands.ParameterAttribute]
		public Ansys.Core.DataModel.ProjectSystem.DataContainerReference Container;

		/// <summary>
		/// The Workbench reference for the properties.
		/// </summary>
		[Ansys.Core.Commands.ParameterAttribute(IsOptional = true, IsReturnValue = true)]
		public Ansys.Core.Commands.Output<Ansys.Core.DataModel.DataReference> PropertiesEntity;

		#endregion
    }
}
#pragma warning restore 1591
