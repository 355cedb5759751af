using System.CodeDom.Compiler;
using System.Collections.Generic;
using Ansys.Core.Util;
using Ansys.Core.ProgressMonitoring;
using Ansys.Core.Addins;
using Ansys.Core.Commands;
using Ansys.Core.DataModel;
using Ansys.Core.DataModel.ProjectSystem;
using Ansys.Core.Units;
using Ansys.Core.Graphics;
namespace ACP.Commands
{
    [CommandAttribute("DeleteSetupCommand")]
    public class DeleteSetupCommand : DeleteCommand
    {
        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        [Parameter()]
        public override DataContainerReference Container
        {
            get; set;
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container)
        {
            DeleteSetupCommand command = new DeleteSetupCommand();
            command.SetContainer(Container);
            return context.InvokeAsync((ICommandBase)command);
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container)
        {
            DeleteSetupCommand command = new DeleteSetupCommand();
            command.SetContainer(Container);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            DeleteSetupCommand command = new DeleteSetupCommand();
            command.SetContainer(Container);
            return context.InvokeAsync(progressMonitor, (ICommandBase)command);
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container)
        {
            DeleteSetupCommand command = new DeleteSetupCommand();
            command.SetContainer(Container);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            DeleteSetupCommand command = new DeleteSetupCommand();
            command.SetContainer(Container);
            return context.InvokeAsync(invokeConfiguration, (ICommandBase)command);
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            DeleteSetupCommand command = new DeleteSetupCommand();
            command.SetContainer(Container);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container)
        {
            DeleteSetupCommand command = new DeleteSetupCommand();
            command.SetContainer(Container);
            return CurrentContext.AsCommandContext.InvokeAsync((ICommandBase)command);
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container)
        {
            DeleteSetupCommand command = new DeleteSetupCommand();
            command.SetContainer(Container);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            DeleteSetupCommand command = new DeleteSetupCommand();
            command.SetContainer(Container);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, (ICommandBase)command);
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container)
        {
            DeleteSetupCommand command = new DeleteSetupCommand();
            command.SetContainer(Container);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, (ICommandBase)command).Wait();
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static DeleteSetupCommand Create()
        {
            return new DeleteSetupCommand();
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static DeleteSetupCommand Create(DataContainerReference Container)
        {
            DeleteSetupCommand command = new DeleteSetupCommand();
            command.SetContainer(Container);
            return command;
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public DeleteSetupCommand SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync((ICommandBase)this).Wait();
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync((ICommandBase)this);
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, (ICommandBase)this).Wait();
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, (ICommandBase)this);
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
            return null;
        }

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

        public DeleteSetupCommand()
        {
        }
    }
}
