using Ansys.Core.Commands;
using Ansys.Core.DataModel;
using Ansys.Core.DataModel.ProjectSystem;
using Ansys.ProjectSchematic.Queries;

namespace ACP.Queries
{
    /// <summary>
    /// Interface invoking SetupStatusQuery.
    /// </summary>
    [System.CodeDom.Compiler.GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
    public class SetupStatusInvoker
    {
        public static Output<ComponentState> InvokeAsync(IQueryContext context, DataContainerReference Container, object DefaultState)
        {
            var invoker = new SetupStatusInvoker();
            invoker 
                .SetContainer(Container)
                .SetDefaultState(DefaultState); 

            var State = new Output<ComponentState>();
            invoker.SetState(State); 

            context.InvokeAsync(Name, invoker._args);
            return State;
        }

        public static ComponentState InvokeAndWait(IQueryContext context, DataContainerReference Container, object DefaultState)
        {
            var invoker = new SetupStatusInvoker();
            invoker 
                .SetContainer(Container)
                .SetDefaultState(DefaultState); 

            var State = new Output<ComponentState>();
            invoker.SetState(State); 

            context.InvokeAsync(Name, invoker._args).Wait();
            return State.Get();
        }

        public static SetupStatusInvoker Create()
        {
            return new SetupStatusInvoker();
        }

        private ArgumentDictionary _args = new ArgumentDictionary();
        /// <summary>
        /// Query name for SetupStatusQuery.
        /// </summary>
        public static string Name = "SetupStatus"; 

        public SetupStatusInvoker SetContainer(DataContainerReference Container)
        {
            _args["Container"] = Container;
            return this;
        }

        public SetupStatusInvoker SetDefaultState(object DefaultState)
        {
            _args["DefaultState"] = DefaultState;
            return this;
        }

        public SetupStatusInvoker SetState(object State)
        {
            _args["State"] = State;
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
