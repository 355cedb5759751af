using System;
using System.CodeDom.Compiler;
using Ansys.Core.Commands;
using Ansys.Core.ProgressMonitoring;
using System.Collections.Generic;
using Ansys.Core;
using Ansys.Core.SystemFramework;
using Ansys.Core.Locale;
using Ansys.Core.Operations;
using Ansys.Core.Commands.Stubs.DataModelObject;
using Ansys.Core.Commands.Stubs.ExtAPI;
using Ansys.Core.Commands.Stubs.ProjectSchematic;
using Ansys.Core.DataModel.DataObjects;
using Ansys.Core.DataModel.ProjectSystem;
using Ansys.Core.DataSpecs;
using Ansys.Core.ExtensionEngine;
using Ansys.Core.ExtensionEngine.AddOnExtension;
using ACP.DataModel;

namespace ACP.Commands
{
    using System.Diagnostics.CodeAnalysis;
    using Ansys.Addins.Infrastructure.CommandUtilities;
    using Ansys.Core.ProjectSchematic.Common;
    using Ansys.Core.ProjectSchematic.DataTransfer;
    using Ansys.Core.SolverManager.ServerLib;
    using Ansys.Core.ComponentSystem.Interop;
    using Ansys.Core.FileManagement.ServerLibraries;
    using Ansys.Core.ParameterManager;
    using Ansys.Core.DataModel;
    using Ansys.Core.DataModel.Parameters;
    using Ansys.Core.DesignModeler.Common;
    using Ansys.Core.DesignModeler.Modeler;
    using Ansys.Core.EngineeringData;

    /// \if UNDOC
    /// <summary>
    ///  This is the generic function that is called from Mechanical to send the FileReference fo the 
    ///  enhanced model data.
    /// This function MUST be implemented by composite clients using the EXACT SAME NAME.
    /// </summary>
    [Command("GenerateData", Namespace="ACP", Exposure=ExposureLevel.Private)]
    [DataContainerMethodForJournaling("ACP.Addin:SetupContainer", "GenerateData")]
    public class GenerateData : CommandHelper
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter(IsOptional = true, IsReturnValue = true)]
        public Output<DataReference> OutputFile;

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        private System.Collections.Generic.List<string> _argumentsList_;

        public override void ExecuteCommand(IFullContext context)
        {
            var updateSetupCommand = new UpdateSetupCommand() {Container = Container};
            updateSetupCommand.Execute(context);

            var setupDataObject = Utilities.GetSetupDataObjectFromContainerRef(context, Container);
            var enhancedModelData = (DataReference) setupDataObject.GetProperty("ModelEnhancementData");

            Output.SetIfNotNull(OutputFile, enhancedModelData);
        }

        public override void ValidateArguments(IFullContext context)
        {
            if (context.Project.GetContainerType(Container) != "ACP.Addin:SetupContainer")
            {
                throw new ArgumentException(Message.Format("The Container parameter must be of type {0}. It is of type {1}",
                    "ACP.Addin:SetupContainer", context.Project.GetContainerType(Container)));
            }
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IProtectedContext context, DataContainerReference @Container)
        {
            var _command_ = new GenerateData();
            _command_.SetContainer(@Container);
            var _OutputFile_ = new Output<DataReference>();
            _command_.SetOutputFile(_OutputFile_);
            context.InvokeAsync(_command_);
            return _OutputFile_;
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static Ansys.Core.DataModel.DataReference InvokeAndWait(IProtectedContext context, DataContainerReference @Container)
        {
            var _command_ = new GenerateData();
            _command_.SetContainer(@Container);
            var _OutputFile_ = new Output<DataReference>();
            _command_.SetOutputFile(_OutputFile_);
            InvokeConfiguration _invokeConfiguration_ = new InvokeConfiguration();
            _invokeConfiguration_.WillBeWaitedFor = true;
            context.InvokeAsync(_invokeConfiguration_, _command_).Wait();
            return _OutputFile_.Get();
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference @Container)
        {
            var _command_ = new GenerateData();
            _command_.SetContainer(@Container);
            var _OutputFile_ = new Output<DataReference>();
            _command_.SetOutputFile(_OutputFile_);
            context.InvokeAsync(progressMonitor, _command_);
            return _OutputFile_;
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static Ansys.Core.DataModel.DataReference InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference @Container)
        {
            var _command_ = new GenerateData();
            _command_.SetContainer(@Container);
            var _OutputFile_ = new Output<DataReference>();
            _command_.SetOutputFile(_OutputFile_);
            InvokeConfiguration _invokeConfiguration_ = new InvokeConfiguration();
            _invokeConfiguration_.WillBeWaitedFor = true;
            _invokeConfiguration_.ProgressMonitor = progressMonitor;
            context.InvokeAsync(_invokeConfiguration_, _command_).Wait();
            return _OutputFile_.Get();
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference @Container)
        {
            var _command_ = new GenerateData();
            _command_.SetContainer(@Container);
            var _OutputFile_ = new Output<DataReference>();
            _command_.SetOutputFile(_OutputFile_);
            context.InvokeAsync(invokeConfiguration, _command_);
            return _OutputFile_;
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static Ansys.Core.DataModel.DataReference InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference @Container)
        {
            var _command_ = new GenerateData();
            _command_.SetContainer(@Container);
            var _OutputFile_ = new Output<DataReference>();
            _command_.SetOutputFile(_OutputFile_);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, _command_).Wait();
            return _OutputFile_.Get();
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(DataContainerReference @Container)
        {
            var _command_ = new GenerateData();
            _command_.SetContainer(@Container);
            var _OutputFile_ = new Output<DataReference>();
            _command_.SetOutputFile(_OutputFile_);
            CurrentContext.AsCommandContext.InvokeAsync(_command_);
            return _OutputFile_;
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static Ansys.Core.DataModel.DataReference InvokeAndWait(DataContainerReference @Container)
        {
            var _command_ = new GenerateData();
            _command_.SetContainer(@Container);
            var _OutputFile_ = new Output<DataReference>();
            _command_.SetOutputFile(_OutputFile_);
            InvokeConfiguration _invokeConfiguration_ = new InvokeConfiguration();
            _invokeConfiguration_.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(_invokeConfiguration_, _command_).Wait();
            return _OutputFile_.Get();
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static Output<DataReference> InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference @Container)
        {
            var _command_ = new GenerateData();
            _command_.SetContainer(@Container);
            var _OutputFile_ = new Output<DataReference>();
            _command_.SetOutputFile(_OutputFile_);
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, _command_);
            return _OutputFile_;
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static Ansys.Core.DataModel.DataReference InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference @Container)
        {
            var _command_ = new GenerateData();
            _command_.SetContainer(@Container);
            var _OutputFile_ = new Output<DataReference>();
            _command_.SetOutputFile(_OutputFile_);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, _command_).Wait();
            return _OutputFile_.Get();
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static GenerateData Create()
        {
            return new GenerateData();
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static GenerateData Create(DataContainerReference @Container)
        {
            var _command_ = new GenerateData();
            _command_.SetContainer(@Container);
            return _command_;
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public GenerateData SetContainer(DataContainerReference new_Container)
        {
            this.Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public GenerateData SetOutputFile(Output<DataReference> new_OutputFile)
        {
            this.OutputFile = new_OutputFile;
            _arguments_.Add("OutputFile");
            return this;
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public Ansys.Core.DataModel.DataReference InvokeAndWait(IProtectedContext context)
        {
            if (this.OutputFile == null)
            {
                SetOutputFile(new Output<DataReference>());
            }

            context.InvokeAsync(this).Wait();
            return this.OutputFile.Get();
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(IProtectedContext context)
        {
            if (this.OutputFile == null)
            {
                SetOutputFile(new Output<DataReference>());
            }

            context.InvokeAsync(this);
            return this.OutputFile;
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public Ansys.Core.DataModel.DataReference InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            if (this.OutputFile == null)
            {
                SetOutputFile(new Output<DataReference>());
            }

            context.InvokeAsync(progressMonitor, this).Wait();
            return this.OutputFile.Get();
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public Output<DataReference> InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            if (this.OutputFile == null)
            {
                SetOutputFile(new Output<DataReference>());
            }

            context.InvokeAsync(progressMonitor, this);
            return this.OutputFile;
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
            if (paramName.Length == 0)
            {
                return "<summary>\r\n This is the generic function that is called from Mechanical to send the FileReference fo the \r\n enhanced model data.\r\n This function MUST be implemented by composite clients using the EXACT SAME NAME.\r\n </summary>";
            }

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
