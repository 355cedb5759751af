namespace ACP.Queries
{
    using System.Collections.Generic;
    using Ansys.Core.Commands;
    using Ansys.Core.DataModel;
    
    [System.CodeDom.Compiler.GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
    public class CanResultsUseDataTransferQueryInvoker
    {
        public static string Name = "CanResultsUseDataTransferQuery";

        private ArgumentDictionary _args = new ArgumentDictionary();

        public static Output<System.Collections.Generic.List<string>> InvokeAsync(IQueryContext context, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, object SourceSystemProperties, object TargetSystemProperties, object TransferDataTypes)
        {
            CanResultsUseDataTransferQueryInvoker invoker = new CanResultsUseDataTransferQueryInvoker();
            invoker.SetSourceComponentTemplate(SourceComponentTemplate);
            invoker.SetTargetComponentTemplate(TargetComponentTemplate);
            invoker.SetTransferName(TransferName);
            invoker.SetSourceSystemProperties(SourceSystemProperties);
            invoker.SetTargetSystemProperties(TargetSystemProperties);
            invoker.SetTransferDataTypes(TransferDataTypes);
            Output<System.Collections.Generic.List<string>> CanUseDataTypes = new Output<System.Collections.Generic.List<string>>();
            invoker.SetCanUseDataTypes(CanUseDataTypes);
            Ansys.Core.Commands.CommandAsyncResult result = context.InvokeAsync(CanResultsUseDataTransferQueryInvoker.Name, invoker._args);
            return CanUseDataTypes;
        }
        
        public static System.Collections.Generic.List<string> InvokeAndWait(IQueryContext context, DataReference SourceComponentTemplate, DataReference TargetComponentTemplate, string TransferName, object SourceSystemProperties, object TargetSystemProperties, object TransferDataTypes)
        {
            CanResultsUseDataTransferQueryInvoker invoker = new CanResultsUseDataTransferQueryInvoker();
            invoker.SetSourceComponentTemplate(SourceComponentTemplate);
            invoker.SetTargetComponentTemplate(TargetComponentTemplate);
            invoker.SetTransferName(TransferName);
            invoker.SetSourceSystemProperties(SourceSystemProperties);
            invoker.SetTargetSystemProperties(TargetSystemProperties);
            invoker.SetTransferDataTypes(TransferDataTypes);
            Output<System.Collections.Generic.List<string>> CanUseDataTypes = new Output<System.Collections.Generic.List<string>>();
            invoker.SetCanUseDataTypes(CanUseDataTypes);
            Ansys.Core.Commands.CommandAsyncResult result = context.InvokeAsync(CanResultsUseDataTransferQueryInvoker.Name, invoker._args);
            result.Wait();
            return CanUseDataTypes.Get();
        }
        
        public static CanResultsUseDataTransferQueryInvoker Create()
        {
            return new CanResultsUseDataTransferQueryInvoker();
        }
        
        public CanResultsUseDataTransferQueryInvoker SetSourceComponentTemplate(DataReference SourceComponentTemplate)
        {
            this._args["SourceComponentTemplate"] = SourceComponentTemplate;
            return this;
        }
        
        public CanResultsUseDataTransferQueryInvoker SetTargetComponentTemplate(DataReference TargetComponentTemplate)
        {
            this._args["TargetComponentTemplate"] = TargetComponentTemplate;
            return this;
        }
        
        public CanResultsUseDataTransferQueryInvoker SetTransferName(string TransferName)
        {
            this._args["TransferName"] = TransferName;
            return this;
        }
        
        public CanResultsUseDataTransferQueryInvoker SetSourceSystemProperties(object SourceSystemProperties)
        {
            this._args["SourceSystemProperties"] = SourceSystemProperties;
            return this;
        }
        
        public CanResultsUseDataTransferQueryInvoker SetTargetSystemProperties(object TargetSystemProperties)
        {
            this._args["TargetSystemProperties"] = TargetSystemProperties;
            return this;
        }
        
        public CanResultsUseDataTransferQueryInvoker SetTransferDataTypes(object TransferDataTypes)
        {
            this._args["TransferDataTypes"] = TransferDataTypes;
            return this;
        }
        
        public CanResultsUseDataTransferQueryInvoker SetCanUseDataTypes(Output<System.Collections.Generic.List<string>> CanUseDataTypes)
        {
            this._args["CanUseDataTypes"] = CanUseDataTypes;
            return this;
        }
        
        public void InvokeAndWait(IQueryContext context)
        {
            Ansys.Core.Commands.CommandAsyncResult result = context.InvokeAsync(CanResultsUseDataTransferQueryInvoker.Name, this._args);
            result.Wait();
        }
        
        public Ansys.Core.Commands.CommandAsyncResult InvokeAsync(IQueryContext context)
        {
            return context.InvokeAsync(CanResultsUseDataTransferQueryInvoker.Name, this._args);
        }
    }
}
