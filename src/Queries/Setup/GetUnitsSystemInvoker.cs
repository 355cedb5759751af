using System;
using Ansys.Core.Units;
using Ansys.Core.Commands;
using Ansys.Core.DataModel;
using Ansys.Core.DataModel.ProjectSystem;
using Ansys.Core.DataModel.ProjectSystem.Experimental;
using Ansys.ProjectSchematic.Queries;

namespace ACP.Queries.Setup
{
    /// <summary>
    /// Interface invoking GetUnitsSystemQuery.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
    public class GetUnitsSystemInvoker
    {
        public static Output<String> InvokeAsync(IQueryContext context, DataContainerReference Setup)
        {
            var invoker = new GetUnitsSystemInvoker();
            invoker 
                .SetSetup(Setup); 

            var UnitsSystem = new Output<String>();
            invoker.SetUnitsSystem(UnitsSystem); 

            context.InvokeAsync(Name, invoker._args);
            return UnitsSystem;
        }

        public static String InvokeAndWait(IQueryContext context, DataContainerReference Setup)
        {
            var invoker = new GetUnitsSystemInvoker();
            invoker 
                .SetSetup(Setup); 

            var UnitsSystem = new Output<String>();
            invoker.SetUnitsSystem(UnitsSystem); 

            context.InvokeAsync(Name, invoker._args).Wait();
            return UnitsSystem.Get();
        }

        public static GetUnitsSystemInvoker Create()
        {
            return new GetUnitsSystemInvoker();
        }

        private ArgumentDictionary _args = new ArgumentDictionary();
        /// <summary>
        /// Query name for GetUnitsSystemQuery.
        /// </summary>
        public static string Name = "GetUnitsSystem"; 

        public GetUnitsSystemInvoker SetSetup(DataContainerReference Setup)
        {
            _args["Setup"] = Setup;
            return this;
        }

        public GetUnitsSystemInvoker SetUnitsSystem(Output<String> UnitsSystem)
        {
            _args["UnitsSystem"] = UnitsSystem;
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
