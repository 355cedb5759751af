using System;
using System.CodeDom.Compiler;
using Ansys.Core.Commands;
using Ansys.Core.DataModel.DataObjects;
using Ansys.Core.DataModel.ProjectSystem;
using Ansys.Core.ProgressMonitoring;
using ACP.DataModel;

namespace ACP.Commands
{
    /// \if UNDOC
    [Command("CreateSetupContainer")]
    public class CreateSetupContainerCommand : CreateContainerCommand
    {
        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _argumentsList_;

        [Ansys.Core.Commands.ParameterAttribute]
        public override string Name { get; set; }

        [Ansys.Core.Commands.ParameterAttribute]
        public override Ansys.Core.Commands.Output<Ansys.Core.DataModel.ProjectSystem.DataContainerReference> CreatedContainer { get; set; }

        public override string ContainerType
        {
            get
            {
                return "ACP.Addin:SetupContainer";
            }
        }

        protected override DataObject CreateDataObject(IFullContext context, DataObjectContainer containerObject)
        {
            using (context.ContainerWriteLock(containerObject.ContainerReference))
            {
                new DownstreamConnectionsObject("ACPDownstreamConnectionsObject", containerObject);
                new ACPCDBEntity("ACPCDBEntity", containerObject);
                new EnhancedModelData("EnhancedModelData", containerObject);
                new CompositeEngineeringDataProvider("CompositeEngineeringDataProvider", containerObject);
                new ACPSetupDataProvider("ACPSetupDataProvider", containerObject);
                return new SetupDataObject("SetupReference", containerObject) {ModifyStateOnDownstreamConnection = false};
            }
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, System.String @Name, Output<DataContainerReference> @CreatedContainer)
        {
            var _command_ = new CreateSetupContainerCommand();
            _command_.SetName(@Name);
            _command_.SetCreatedContainer(@CreatedContainer);
            return context.InvokeAsync(_command_);
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, System.String @Name, Output<DataContainerReference> @CreatedContainer)
        {
            var _command_ = new CreateSetupContainerCommand();
            _command_.SetName(@Name);
            _command_.SetCreatedContainer(@CreatedContainer);
            InvokeConfiguration _invokeConfiguration_ = new InvokeConfiguration();
            _invokeConfiguration_.WillBeWaitedFor = true;
            context.InvokeAsync(_invokeConfiguration_, _command_).Wait();
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, System.String @Name, Output<DataContainerReference> @CreatedContainer)
        {
            var _command_ = new CreateSetupContainerCommand();
            _command_.SetName(@Name);
            _command_.SetCreatedContainer(@CreatedContainer);
            return context.InvokeAsync(progressMonitor, _command_);
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, System.String @Name, Output<DataContainerReference> @CreatedContainer)
        {
            var _command_ = new CreateSetupContainerCommand();
            _command_.SetName(@Name);
            _command_.SetCreatedContainer(@CreatedContainer);
            InvokeConfiguration _invokeConfiguration_ = new InvokeConfiguration();
            _invokeConfiguration_.WillBeWaitedFor = true;
            _invokeConfiguration_.ProgressMonitor = progressMonitor;
            context.InvokeAsync(_invokeConfiguration_, _command_).Wait();
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, System.String @Name, Output<DataContainerReference> @CreatedContainer)
        {
            var _command_ = new CreateSetupContainerCommand();
            _command_.SetName(@Name);
            _command_.SetCreatedContainer(@CreatedContainer);
            return context.InvokeAsync(invokeConfiguration, _command_);
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, System.String @Name, Output<DataContainerReference> @CreatedContainer)
        {
            var _command_ = new CreateSetupContainerCommand();
            _command_.SetName(@Name);
            _command_.SetCreatedContainer(@CreatedContainer);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, _command_).Wait();
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(System.String @Name, Output<DataContainerReference> @CreatedContainer)
        {
            var _command_ = new CreateSetupContainerCommand();
            _command_.SetName(@Name);
            _command_.SetCreatedContainer(@CreatedContainer);
            return CurrentContext.AsCommandContext.InvokeAsync(_command_);
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(System.String @Name, Output<DataContainerReference> @CreatedContainer)
        {
            var _command_ = new CreateSetupContainerCommand();
            _command_.SetName(@Name);
            _command_.SetCreatedContainer(@CreatedContainer);
            InvokeConfiguration _invokeConfiguration_ = new InvokeConfiguration();
            _invokeConfiguration_.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(_invokeConfiguration_, _command_).Wait();
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, System.String @Name, Output<DataContainerReference> @CreatedContainer)
        {
            var _command_ = new CreateSetupContainerCommand();
            _command_.SetName(@Name);
            _command_.SetCreatedContainer(@CreatedContainer);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, _command_);
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, System.String @Name, Output<DataContainerReference> @CreatedContainer)
        {
            var _command_ = new CreateSetupContainerCommand();
            _command_.SetName(@Name);
            _command_.SetCreatedContainer(@CreatedContainer);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, _command_).Wait();
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static CreateSetupContainerCommand Create()
        {
            return new CreateSetupContainerCommand();
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static CreateSetupContainerCommand Create(System.String @Name, Output<DataContainerReference> @CreatedContainer)
        {
            var _command_ = new CreateSetupContainerCommand();
            _command_.SetName(@Name);
            _command_.SetCreatedContainer(@CreatedContainer);
            return _command_;
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public CreateSetupContainerCommand SetName(System.String new_Name)
        {
            this.Name = new_Name;
            _arguments_.Add("Name");
            return this;
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public CreateSetupContainerCommand SetCreatedContainer(Output<DataContainerReference> new_CreatedContainer)
        {
            this.CreatedContainer = new_CreatedContainer;
            _arguments_.Add("CreatedContainer");
            return this;
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public System.Collections.Generic.IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new System.Collections.Generic.List<string>(value); }
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            return null;
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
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
    }

    /// \endif
}
