//------------------------------------------------------------
// This file was generated partially by Ansys.Core.CodeGeneration
// You may make added to this file, but be careful with your changes
// since they may be overwritten if the command or any of its
// parameters changes
//------------------------------------------------------------
using System.Collections.Generic;
using Ansys.Core.Commands;
using Ansys.Core.ProgressMonitoring;
using Ansys.Core.DataModel.ProjectSystem;

#pragma warning disable 105
using System.Collections.Generic;
using System.IO.Compression;
using System.Runtime.Remoting;
using Ansys.Core;
using Ansys.Core.Commands;
using Ansys.Core.DataModel.DataObjects;
using Ansys.Core.DataModel.ParameterSystem;
using Ansys.Core.DataModel.ProjectSystem;
using Ansys.Core.Commands;
using Ansys.Core.DataModel;
using Ansys.EngineeringData;
using Ansys.EngineeringData.Units;
using ACP;
using ACP.DataModel;
using System.CodeDom.Compiler;
using Ansys.Core.DataModel.DataObjects;
using Ansys.Core.ProgressMonitoring;
using System.Runtime.CompilerServices;
using Ansys.Utility.Diagnostics;
#pragma warning restore 105

namespace ACP.Commands
{
    /// <summary>
    /// This command can update the selected Composite Modeler.
    /// </summary>
    [Command("UpdateResultsCommand"), DataContainerMethodForJournaling("ResultsDataObject", "Update")]
    public class UpdateResultsCommand : UpdateCommand
    {
        //------------------------------------------------------------
        // Generated Parameter Declarations
        //------------------------------------------------------------
        
        /// <summary>
        /// Specifies the data container on which the method is being invoked
        /// </summary>
        [Parameter]
        public override Ansys.Core.DataModel.ProjectSystem.DataContainerReference Container
        {
            get;
            set;
        }

        //------------------------------------------------------------
        // User-defined method, not generated.

        public DataObject GetDataObject(IFullContext context)
        {
            return Utilities.GetResultsDataObjectFromContainerRef(context, Container);
        }

        //------------------------------------------------------------
        // Execute Method Override, not generated.

        public override void Execute(IFullContext context)
        {
            DataObject _dataObject = GetDataObject(context);
            using (context.ContainerWriteLock(Container))
            {
                _dataObject.SetProperty("ErrorDetected", ErrorState.NoError);
            }

            // We want this update to happen every time...
            var refreshCommand = new RefreshResultsCommand()
            {
                Container = Container
            };
            refreshCommand.Execute(context);

            UpdateACP("post", _dataObject, context);

            // Cast the created DataObject into a dataObjectContainer
            var dataObjectContainer = context.Project.GetContainerObject(Container, Addin.ContainerKey) as DataObjectContainer;
            // Set Container properties such as Dirty, Stale.... etc
            using (context.ContainerWriteLock(Container))
            { 
                if (dataObjectContainer != null)
                {
                    dataObjectContainer.SignalUpdated();
                }
            }
        }

        //------------------------------------------------------------
        // Generated Invocation Methods
        //------------------------------------------------------------

        /// <summary>
        /// Invoke the command asynchronously
        /// </summary>
        /// <param name="Container">Specifies the data container on which the method is being invoked</param>
        /// <param name="context"> The protected context  </param>
        /// <returns> A command result that can be waited for if needed  </returns>
        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, Ansys.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            UpdateResultsCommand _command = new UpdateResultsCommand();
            _command.SetContainer(Container);
            return context.InvokeAsync(_command);
        }

        /// <summary>
        /// Invoke the command synchronously
        /// </summary>
        /// <param name="Container">Specifies the data container on which the method is being invoked</param>
        /// <param name="context"> The protected context  </param>
        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, Ansys.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            UpdateResultsCommand _command = new UpdateResultsCommand();
            _command.SetContainer(Container);
            var _invokeConfig = new Ansys.Core.Commands.InvokeConfiguration();
            _invokeConfig.WillBeWaitedFor = true;
            context.InvokeAsync(_invokeConfig, _command).Wait();
            return;
        }

        /// <summary>
        /// Invoke the command asynchronously
        /// </summary>
        /// <param name="Container">Specifies the data container on which the method is being invoked</param>
        /// <param name="context"> The protected context  </param>
        /// <param name="progressMonitor"> A progress monitor to be notified of command progress  </param>
        /// <returns> A command result that can be waited for if needed  </returns>
        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, Ansys.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            UpdateResultsCommand _command = new UpdateResultsCommand();
            _command.SetContainer(Container);
            return context.InvokeAsync(progressMonitor, _command);
        }

        /// <summary>
        /// Invoke the command synchronously
        /// </summary>
        /// <param name="Container">Specifies the data container on which the method is being invoked</param>
        /// <param name="context"> The protected context  </param>
        /// <param name="progressMonitor"> A progress monitor to be notified of command progress  </param>
        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, Ansys.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            UpdateResultsCommand _command = new UpdateResultsCommand();
            _command.SetContainer(Container);
            var _invokeConfig = new Ansys.Core.Commands.InvokeConfiguration();
            _invokeConfig.WillBeWaitedFor = true;
            _invokeConfig.ProgressMonitor = progressMonitor;
            context.InvokeAsync(_invokeConfig, _command).Wait();
            return;
        }

        /// <summary>
        /// Invoke the command asynchronously
        /// </summary>
        /// <param name="Container">Specifies the data container on which the method is being invoked</param>
        /// <param name="context"> The protected context  </param>
        /// <param name="invokeConfiguration"> The invocation configuration for this command  </param>
        /// <returns> A command result that can be waited for if needed  </returns>
        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, Ansys.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            UpdateResultsCommand _command = new UpdateResultsCommand();
            _command.SetContainer(Container);
            return context.InvokeAsync(invokeConfiguration, _command);
        }

        /// <summary>
        /// Invoke the command synchronously
        /// </summary>
        /// <param name="Container">Specifies the data container on which the method is being invoked</param>
        /// <param name="context"> The protected context  </param>
        /// <param name="invokeConfiguration"> The invocation configuration for this command  </param>
        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, Ansys.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            UpdateResultsCommand _command = new UpdateResultsCommand();
            _command.SetContainer(Container);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, _command).Wait();
            return;
        }

        /// <summary>
        /// Invoke the command asynchronously using the context provided by calling CurrentContext.AsCommandContext
        /// </summary>
        /// <param name="Container">Specifies the data container on which the method is being invoked</param>
        /// <returns> A command result that can be waited for if needed  </returns>
        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(Ansys.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            UpdateResultsCommand _command = new UpdateResultsCommand();
            _command.SetContainer(Container);
            return CurrentContext.AsCommandContext.InvokeAsync(_command);
        }

        /// <summary>
        /// Invoke the command synchronously using the context provided by calling CurrentContext.AsCommandContext
        /// </summary>
        /// <param name="Container">Specifies the data container on which the method is being invoked</param>
        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(Ansys.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            UpdateResultsCommand _command = new UpdateResultsCommand();
            _command.SetContainer(Container);
            var _invokeConfig = new Ansys.Core.Commands.InvokeConfiguration();
            _invokeConfig.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(_invokeConfig,_command).Wait();
            return;
        }

        /// <summary>
        /// Invoke the command asynchronously using the context provided by calling CurrentContext.AsCommandContext
        /// </summary>
        /// <param name="invokeConfiguration"> The invocation configuration for this command  </param>
        /// <param name="Container">Specifies the data container on which the method is being invoked</param>
        /// <returns> A command result that can be waited for if needed  </returns>
        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, Ansys.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            UpdateResultsCommand _command = new UpdateResultsCommand();
            _command.SetContainer(Container);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, _command);
        }

        /// <summary>
        /// Invoke the command synchronously using the context provided by calling CurrentContext.AsCommandContext
        /// </summary>
        /// <param name="invokeConfiguration"> The invocation configuration for this command  </param>
        /// <param name="Container">Specifies the data container on which the method is being invoked</param>
        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, Ansys.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            UpdateResultsCommand _command = new UpdateResultsCommand();
            _command.SetContainer(Container);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, _command).Wait();
            return;
        }


        //--------------------------------------------------
        // Generated Create
        //--------------------------------------------------

        /// <summary>
        /// Creates an instance of UpdateResultsCommand
        /// </summary>
        /// <returns> A new instance of the UpdateResultsCommand  </returns>
        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static UpdateResultsCommand Create()
        {
            return new UpdateResultsCommand();
        }


        /// <summary>
        /// Creates and initializes and instance of UpdateResultsCommand
        /// </summary>
        /// <param name="Container">Specifies the data container on which the method is being invoked</param>
        /// <returns> A new instance of the UpdateResultsCommand  initialized with the supplied values</returns>
        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static UpdateResultsCommand Create(Ansys.Core.DataModel.ProjectSystem.DataContainerReference Container)
        {
            UpdateResultsCommand _command = new UpdateResultsCommand();
            _command.SetContainer(Container);
            return _command;
        }


        //------------------------------------------------------------
        // Generated Parameter Setter Methods
        //------------------------------------------------------------

        /// <summary>
        /// This method sets the value of Container to new_Container
        /// </summary>
        /// <param name="new_Container"> New value to assign to Container  </param>
        /// <returns> This same command instance (so you can chain the calls together)</returns>
        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public UpdateResultsCommand SetContainer(Ansys.Core.DataModel.ProjectSystem.DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }


        //--------------------------------------------------
        // Generated Invoke Methods
        //------------------------------------------------------------

        /// <summary>
        /// Invoke the command synchronously
        /// </summary>
        /// <param name="context"> The protected context  </param>
        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
            return;
        }

        /// <summary>
        /// Invoke the command asynchronously
        /// </summary>
        /// <param name="context"> The protected context  </param>
        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }


        /// <summary>
        /// Invoke the command synchronously
        /// </summary>
        /// <param name="progressMonitor"> A progress monitor to be notified of command progress  </param>
        /// <param name="context"> The protected context  </param>
        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
            return;
        }

        /// <summary>
        /// Invoke the command asynchronously
        /// </summary>
        /// <param name="progressMonitor"> A progress monitor to be notified of command progress  </param>
        /// <param name="context"> The protected context  </param>
        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        //------------------------------------------------------------
        // Command Access methods

        /// <summary>
        /// Gets the names of the arguments specified on this object.
        /// This is different than looking at the values of each property because
        /// with optional arguments you can specify the defaults, or specify no value at all.
        /// This lists the ones you explicitly have specified through calls to object.SetValue(s).
        /// </summary>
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

        /// <summary>
        /// Gets the documentation for the supplied parameter. No parameter
        /// documentation is recorded, so this always returns null.
        /// </summary>
        /// <param name="paramName">Name of the parameter to retrieve a description for</param>
        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            return null;
        }


        #region Private Generated Members - DO NOT MODIFY AS THIS SECTION IS REGENERATED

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
        #endregion


        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_ = false;

        #region Private Generated Members

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;
        #endregion
    }

    #pragma warning restore 109,114,219,612,618
}
