using System.Collections.Generic;
using System.Linq;
using Ansys.Core.Commands;
using System.CodeDom.Compiler;
using Ansys.Core;
using Ansys.Core.Locale;
using Ansys.Core.Messaging;
using Ansys.Core.DataModel;
using Ansys.Core.DataModel.ProjectSystem;
using Ansys.Core.DataModel.Serialization;
using Ansys.Core.DataSpecs;
using System.ComponentModel;
using Ansys.Core.Commands.Parameters;
using Message = Ansys.Core.Locale.Message;
using Ansys.Core.ProgressMonitoring;

namespace ACP.Commands
{
    /// <summary>
    /// Implements the CreateOrUpdateACPParameter command.  This command is automatically generated and any changes made to this file will be lost.
    /// </summary>
    [Command("CreateOrUpdateACPParameter", Namespace="ACP", Exposure = ExposureLevel.Internal)]
    [DataContainerMethodForJournaling("ACP.Addin:SetupContainer", "CreateOrUpdateACPParameter")]
    [DataContainerMethodForJournaling("ACP.Addin:ResultsContainer", "CreateOrUpdateACPParameter")]
    public class CreateOrUpdateACPParameterCommand : ICommand
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter]
        public string Name;

        [Parameter]
        public string NewName;

        [Parameter]
        public bool IsOutput;

        [Parameter]
        public string Source;

        [Parameter]
        public string TypeName;

        [Parameter]
        public object Value;

        /// <summary>Permits late bind during argument flow.</summary>
        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        /// <summary>Stores the strings representing the specified arguments.</summary>
        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new List<string>();
                }
                return _argumentsList_;
            }
        }

        /// <summary>Executes the command.</summary>
        public void Execute(IFullContext context)
        {
            IEnumerable<DataReference> drGetParameters;
            using (context.ContainerReadLock(Container))
            {
                drGetParameters = context.Project.GetDataReferencesByType(Container, "ParameterAdapter");
            }
            DataReference drParameter = drGetParameters.FirstOrDefault(tmp => tmp.Name == this.Name);

            if (drParameter == null)
            {
                // Name does not exist so go ahead and create it
                CreateACPParameterInvoker.InvokeAndWait(context, Container, this.Name, this.IsOutput, this.Source, this.TypeName, this.Value);
                return;
            }
            // Else it does exist so we need to check properties.
            Ansys.Core.DataModel.DataReference projectParameter = Ansys.ParameterManager.Queries.GetParametersForEntityPropertyQuery.InvokeAndWait(drParameter, "Value")[0];
            Ansys.ParameterManager.Data.ParameterUsage usage;

            bool hasToReCreateParameter = true;

            if (projectParameter != null)
            {
                using (context.ContainerReadLock(projectParameter.Container))
                {
                    usage = (Ansys.ParameterManager.Data.ParameterUsage)context.Project.GetProperty(projectParameter, "Usage");
                    hasToReCreateParameter = (this.NewName != this.Name) || !(this.IsOutput == (usage == Ansys.ParameterManager.Data.ParameterUsage.Input != true));
                }
            }

            // The name or the usage has changed, so remove the parameter and re-create it
            if (hasToReCreateParameter) // To set Usage, the entity needs its type to be changed. By deleting and re-creating parameter, type can be set during the creation
            {
                DeleteACPParameterInvoker.InvokeAndWait(context, Container, this.Name);
                CreateACPParameterInvoker.InvokeAndWait(context, Container, this.NewName, this.IsOutput, this.Source, this.TypeName, this.Value);
                return;
            }

            // Now check the other properties
            string currentType;
            object currentValue;
            string currentSource;
            using (context.ContainerReadLock(Container))
            {
                currentType = (string)context.Project.GetProperty(drParameter, "Type");
                currentValue = context.Project.GetProperty(drParameter, "Value");
                currentSource = (string)context.Project.GetProperty(drParameter, "Source");
            }

            using (context.ContainerWriteLock(Container))
            {
                if (this.Source != currentSource)
                {
                    context.Project.SetProperty(drParameter, "Source", this.Source);
                }
                if (this.TypeName != currentType)
                {
                    context.Project.SetProperty(drParameter, "Type", this.TypeName);
                }
                if (this.IsOutput && (currentValue != this.Value))
                {
                    context.Project.SetProperty(drParameter, "Value", this.Value);
                }
            }
        }

        /// <summary>Invokes the command. This call is asynchronous.</summary>
        /// <remarks>Command arguments specified in this call may not get serialized into project history (see CommandAttribute.SingleInstanceCommand).</remarks>
        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(
            IProtectedContext context,
            DataContainerReference Container,
            string Name,
            string NewName,
            bool IsOutput,
            string Source,
            string TypeName,
            object Value)
        {
            var command = new CreateOrUpdateACPParameterCommand();

            command.SetContainer(Container);
            command.SetName(Name);
            command.SetNewName(NewName);
            command.SetIsOutput(IsOutput);
            command.SetSource(Source);
            command.SetTypeName(TypeName);
            command.SetValue(Value);

            return context.InvokeAsync(command);
        }

        ///<summary>Invokes the command and waits for it to finish. This call is synchronous.</summary>
        ///<remarks>Command arguments specified in this call may not get serialized into project history (see CommandAttribute.SingleInstanceCommand).</remarks>
        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(
            IProtectedContext context,
            DataContainerReference Container,
            string Name,
            string NewName,
            bool IsOutput,
            string Source,
            string TypeName,
            object Value)
        {
            var command = new CreateOrUpdateACPParameterCommand();

            command.SetContainer(Container);
            command.SetName(Name);
            command.SetNewName(NewName);
            command.SetIsOutput(IsOutput);
            command.SetSource(Source);
            command.SetTypeName(TypeName);
            command.SetValue(Value);

            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;

            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        ///<summary>Invokes the command. This call is asynchronous.</summary>
        ///<remarks>Command arguments specified in this call may not get serialized into project history (see CommandAttribute.SingleInstanceCommand).</remarks>
        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(
            IProtectedContext context,
            IProgressMonitor progressMonitor,
            DataContainerReference Container,
            string Name,
            string NewName,
            bool IsOutput,
            string Source,
            string TypeName,
            object Value)
        {
            var command = new CreateOrUpdateACPParameterCommand();

            command.SetContainer(Container);
            command.SetName(Name);
            command.SetNewName(NewName);
            command.SetIsOutput(IsOutput);
            command.SetSource(Source);
            command.SetTypeName(TypeName);
            command.SetValue(Value);

            return context.InvokeAsync(progressMonitor, command);
        }

        ///<summary>Invokes the command and waits for it to finish. This call is synchronous.</summary>
        ///<remarks>Command arguments specified in this call may not get serialized into project history (see CommandAttribute.SingleInstanceCommand).</remarks>
        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(
            IProtectedContext context,
            IProgressMonitor progressMonitor,
            DataContainerReference Container,
            string Name,
            string NewName,
            bool IsOutput,
            string Source,
            string TypeName,
            object Value)
        {
            var command = new CreateOrUpdateACPParameterCommand();

            command.SetContainer(Container);
            command.SetName(Name);
            command.SetNewName(NewName);
            command.SetIsOutput(IsOutput);
            command.SetSource(Source);
            command.SetTypeName(TypeName);
            command.SetValue(Value);

            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;
            invokeConfiguration.ProgressMonitor = progressMonitor;

            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        ///<summary>Invokes the command using custom configuration. This call is asynchronous.</summary>
        ///<remarks>Command arguments specified in this call may not get serialized into project history (see CommandAttribute.SingleInstanceCommand).</remarks>
        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(
            IProtectedContext context,
            InvokeConfiguration invokeConfiguration,
            DataContainerReference Container,
            string Name,
            string NewName,
            bool IsOutput,
            string Source,
            string TypeName,
            object Value)
        {
            var command = new CreateOrUpdateACPParameterCommand();

            command.SetContainer(Container);
            command.SetName(Name);
            command.SetNewName(NewName);
            command.SetIsOutput(IsOutput);
            command.SetSource(Source);
            command.SetTypeName(TypeName);
            command.SetValue(Value);

            return context.InvokeAsync(invokeConfiguration, command);
        }

        ///<summary>Invokes the command using custom configuration and waits for it to finish. This call is synchronous.</summary>
        ///<remarks>Command arguments specified in this call may not get serialized into project history (see CommandAttribute.SingleInstanceCommand).</remarks>
        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(
            IProtectedContext context,
            InvokeConfiguration invokeConfiguration,
            DataContainerReference Container,
            string Name,
            string NewName,
            bool IsOutput,
            string Source,
            string TypeName,
            object Value)
        {
            var command = new CreateOrUpdateACPParameterCommand();

            command.SetContainer(Container);
            command.SetName(Name);
            command.SetNewName(NewName);
            command.SetIsOutput(IsOutput);
            command.SetSource(Source);
            command.SetTypeName(TypeName);
            command.SetValue(Value);

            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>Invokes the command. This call is asynchronous.</summary>
        /// <remarks>Command arguments specified in this call may not get serialized into project history (see CommandAttribute.SingleInstanceCommand).</remarks>
        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(
            DataContainerReference Container,
            string Name,
            string NewName,
            bool IsOutput,
            string Source,
            string TypeName,
            object Value)
        {
            var command = new CreateOrUpdateACPParameterCommand();

            command.SetContainer(Container);
            command.SetName(Name);
            command.SetNewName(NewName);
            command.SetIsOutput(IsOutput);
            command.SetSource(Source);
            command.SetTypeName(TypeName);
            command.SetValue(Value);

            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        /// <summary>Invokes the command and waits for it to finish. This call is synchronous.</summary>
        /// <remarks>Command arguments specified in this call may not get serialized into project history (see CommandAttribute.SingleInstanceCommand).</remarks>
        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(
            DataContainerReference Container,
            string Name,
            string NewName,
            bool IsOutput,
            string Source,
            string TypeName,
            object Value)
        {
            var command = new CreateOrUpdateACPParameterCommand();

            command.SetContainer(Container);
            command.SetName(Name);
            command.SetNewName(NewName);
            command.SetIsOutput(IsOutput);
            command.SetSource(Source);
            command.SetTypeName(TypeName);
            command.SetValue(Value);

            var invokeConfiguration = new InvokeConfiguration();
            invokeConfiguration.WillBeWaitedFor = true;

            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        /// <summary>Invokes the command using custom configuration. This call is asynchronous.</summary>
        /// <remarks>Command arguments specified in this call may not get serialized into project history (see CommandAttribute.SingleInstanceCommand).</remarks>
        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(
            InvokeConfiguration invokeConfiguration,
            DataContainerReference Container,
            string Name,
            string NewName,
            bool IsOutput,
            string Source,
            string TypeName,
            object Value)
        {
            var command = new CreateOrUpdateACPParameterCommand();

            command.SetContainer(Container);
            command.SetName(Name);
            command.SetNewName(NewName);
            command.SetIsOutput(IsOutput);
            command.SetSource(Source);
            command.SetTypeName(TypeName);
            command.SetValue(Value);

            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        /// <summary>Invokes the command using custom configuration and waits for it to finish. This call is synchronous.</summary>
        /// <remarks>Command arguments specified in this call may not get serialized into project history (see CommandAttribute.SingleInstanceCommand).</remarks>
        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(
            InvokeConfiguration invokeConfiguration,
            DataContainerReference Container,
            string Name,
            string NewName,
            bool IsOutput,
            string Source,
            string TypeName,
            object Value)
        {
            var command = new CreateOrUpdateACPParameterCommand();

            command.SetContainer(Container);
            command.SetName(Name);
            command.SetNewName(NewName);
            command.SetIsOutput(IsOutput);
            command.SetSource(Source);
            command.SetTypeName(TypeName);
            command.SetValue(Value);

            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static CreateOrUpdateACPParameterCommand Create()
        {
            return new CreateOrUpdateACPParameterCommand();
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static CreateOrUpdateACPParameterCommand Create(
            DataContainerReference Container,
            string Name,
            string NewName,
            bool IsOutput,
            string Source,
            string TypeName,
            object Value)
        {
            var command = new CreateOrUpdateACPParameterCommand();
            command.SetContainer(Container);
            command.SetName(Name);
            command.SetNewName(NewName);
            command.SetIsOutput(IsOutput);
            command.SetSource(Source);
            command.SetTypeName(TypeName);
            command.SetValue(Value);
            return command;
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public CreateOrUpdateACPParameterCommand SetContainer(DataContainerReference new_Container)
        {
            this.Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public CreateOrUpdateACPParameterCommand SetName(string new_Name)
        {
            this.Name = new_Name;
            _arguments_.Add("Name");
            return this;
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public CreateOrUpdateACPParameterCommand SetNewName(string new_NewName)
        {
            this.NewName = new_NewName;
            _arguments_.Add("NewName");
            return this;
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public CreateOrUpdateACPParameterCommand SetIsOutput(bool new_IsOutput)
        {
            this.IsOutput = new_IsOutput;
            _arguments_.Add("IsOutput");
            return this;
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public CreateOrUpdateACPParameterCommand SetSource(string new_Source)
        {
            this.Source = new_Source;
            _arguments_.Add("Source");
            return this;
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public CreateOrUpdateACPParameterCommand SetTypeName(string new_TypeName)
        {
            this.TypeName = new_TypeName;
            _arguments_.Add("TypeName");
            return this;
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public CreateOrUpdateACPParameterCommand SetValue(object new_Value)
        {
            this.Value = new_Value;
            _arguments_.Add("Value");
            return this;
        }

        /// <summary>Invokes the command and waits for it to finish. This call is synchronous.</summary>
        /// <remarks>Command arguments specified in this call may not get serialized into project history (see CommandAttribute.SingleInstanceCommand).</remarks>
        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        /// <summary>Invokes the command. This call is asynchronous.</summary>
        /// <remarks>Command arguments specified in this call may not get serialized into project history (see CommandAttribute.SingleInstanceCommand).</remarks>
        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        /// <summary>Invokes the command and waits for it to finish. This call is synchronous.</summary>
        /// <remarks>Command arguments specified in this call may not get serialized into project history (see CommandAttribute.SingleInstanceCommand).</remarks>
        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        /// <summary>Invokes the command. This call is asynchronous.</summary>
        /// <remarks>Command arguments specified in this call may not get serialized into project history (see CommandAttribute.SingleInstanceCommand).</remarks>
        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }

        /// <summary>Provides documentation for the specified parameter.</summary>
        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            return null;
        }
    }
}
