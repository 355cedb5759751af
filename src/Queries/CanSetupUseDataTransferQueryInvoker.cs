using System;
using System.Collections.Generic;
using Ansys.Core.Units;
using Ansys.Core.Commands;
using Ansys.Core.DataModel;
using Ansys.Core.DataModel.ProjectSystem;
using Ansys.Core.DataModel.ProjectSystem.Experimental;
using Ansys.ProjectSchematic.Queries;

namespace ACP.Queries
{
    /// <summary>
    /// Interface invoking CanSetupUseDataTransferQuery.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
    public class CanSetupUseDataTransferQueryInvoker
    {
        public static Output<List<String>> InvokeAsync(IQueryContext context, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate,
            string TransferName, object SourceSystemProperties, object TargetSystemProperties, object TransferDataTypes)
        {
            var invoker = new CanSetupUseDataTransferQueryInvoker();
            invoker
                .SetSourceComponentTemplate(SourceComponentTemplate)
                .SetTargetComponentTemplate(TargetComponentTemplate)
                .SetTransferName(TransferName)
                .SetSourceSystemProperties(SourceSystemProperties)
                .SetTargetSystemProperties(TargetSystemProperties)
                .SetTransferDataTypes(TransferDataTypes);

            var CanUseDataTypes = new Output<List<String>>();
            invoker.SetCanUseDataTypes(CanUseDataTypes); 

            context.InvokeAsync(Name, invoker._args);
            return CanUseDataTypes;
        }

        public static List<String> InvokeAndWait(IQueryContext context, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate,
            string TransferName, object SourceSystemProperties, object TargetSystemProperties, object TransferDataTypes)
        {
            var invoker = new CanSetupUseDataTransferQueryInvoker();
            invoker
                .SetSourceComponentTemplate(SourceComponentTemplate)
                .SetTargetComponentTemplate(TargetComponentTemplate)
                .SetTransferName(TransferName)
                .SetSourceSystemProperties(SourceSystemProperties)
                .SetTargetSystemProperties(TargetSystemProperties)
                .SetTransferDataTypes(TransferDataTypes);

            var CanUseDataTypes = new Output<List<String>>();
            invoker.SetCanUseDataTypes(CanUseDataTypes); 

            context.InvokeAsync(Name, invoker._args).Wait();
            return CanUseDataTypes.Get();
        }

        public static CanSetupUseDataTransferQueryInvoker Create()
        {
            return new CanSetupUseDataTransferQueryInvoker();
        }

        private ArgumentDictionary _args = new ArgumentDictionary();
        /// <summary>
        /// Query name for CanSetupUseDataTransferQuery.
        /// </summary>
        public static string Name = "CanSetupUseDataTransferQuery"; 

        public CanSetupUseDataTransferQueryInvoker SetSourceComponentTemplate(DataReference SourceComponentTemplate)
        {
            _args["SourceComponentTemplate"] = SourceComponentTemplate;
            return this;
        }

        public CanSetupUseDataTransferQueryInvoker SetTargetComponentTemplate(DataReference TargetComponentTemplate)
        {
            _args["TargetComponentTemplate"] = TargetComponentTemplate;
            return this;
        }

        public CanSetupUseDataTransferQueryInvoker SetTransferName(string TransferName)
        {
            _args["TransferName"] = TransferName;
            return this;
        }

        public CanSetupUseDataTransferQueryInvoker SetSourceSystemProperties(object SourceSystemProperties)
        {
            _args["SourceSystemProperties"] = SourceSystemProperties;
            return this;
        }

        public CanSetupUseDataTransferQueryInvoker SetTargetSystemProperties(object TargetSystemProperties)
        {
            _args["TargetSystemProperties"] = TargetSystemProperties;
            return this;
        }

        public CanSetupUseDataTransferQueryInvoker SetTransferDataTypes(object TransferDataTypes)
        {
            _args["TransferDataTypes"] = TransferDataTypes;
            return this;
        }

        public CanSetupUseDataTransferQueryInvoker SetCanUseDataTypes(Output<List<String>> CanUseDataTypes)
        {
            _args["CanUseDataTypes"] = CanUseDataTypes;
            return this;
        }

        /// <summary>
        /// All outputs are set to their values by the time this method returns.
        /// Invokes the query on the query context.
        /// </summary>
        /// <param name="context"></param>
        public void InvokeAndWait(IQueryContext context)
        {
            context.InvokeAsync(Name, _args).Wait();
        }

        /// <summary>
        /// All outputs are set to their values after calling Wait() on the returned object.
        /// Invokes the query on the query context.
        /// </summary>
        /// <param name="context"></param>
        /// <returns>CommandAsyncResult</returns>
        public CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(Name, _args);
        }
    }
}
