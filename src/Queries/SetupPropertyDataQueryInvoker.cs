using Ansys.Core.Commands;
using Ansys.Core.DataModel;
using Ansys.Core.DataModel.ProjectSystem;

namespace ACP.Queries
{
    /// <summary>
    /// Interface invoking SetupPropertyDataQuery.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
    public class SetupPropertyDataQueryInvoker
    {
        public static Output<DataReference> InvokeAsync(IQueryContext context, DataContainerReference Container)
        {
            var invoker = new SetupPropertyDataQueryInvoker();
            invoker 
                .SetContainer(Container); 

            var PropertiesEntity = new Output<DataReference>();
            invoker.SetPropertiesEntity(PropertiesEntity); 

            context.InvokeAsync(Name, invoker._args);
            return PropertiesEntity;
        }

        public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference Container)
        {
            var invoker = new SetupPropertyDataQueryInvoker();
            invoker 
                .SetContainer(Container); 

            var PropertiesEntity = new Output<DataReference>();
            invoker.SetPropertiesEntity(PropertiesEntity); 

            context.InvokeAsync(Name, invoker._args).Wait();
            return PropertiesEntity.Get();
        }

        public static SetupPropertyDataQueryInvoker Create()
        {
            return new SetupPropertyDataQueryInvoker();
        }

        private ArgumentDictionary _args = new ArgumentDictionary();
        /// <summary>
        /// Query name for SetupPropertyDataQuery.
        /// </summary>
        public static string Name = "SetupPropertyDataQuery"; 

        public SetupPropertyDataQueryInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public SetupPropertyDataQueryInvoker SetPropertiesEntity(Output<DataReference> PropertiesEntity)
        {
            _args["PropertiesEntity"] = PropertiesEntity;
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
