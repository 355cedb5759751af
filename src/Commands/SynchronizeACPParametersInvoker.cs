using System.Collections.Generic;
using System.CodeDom.Compiler;
using System.ComponentModel;

using Ansys.Core.Analysis;
using Ansys.Core.DataModel;
using Ansys.Core.Commands;
using Ansys.Core.ComponentSystem;
using Ansys.Core.ComponentSystem.Implementation;
using Ansys.Core.DataModel.ProjectSystem;
using Ansys.Core.EngineeringData;
using Ansys.Core.Geometry;
using Ansys.Core.Mesh;
using Ansys.Core.PostProcessing;
using Ansys.Core.Simulation;
using Ansys.Core.SimulationSetup;
using Ansys.Core.Statistics;
using Ansys.Core.DataModel.Metadata;

namespace ACP.Commands
{
	[GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
	public class SynchronizeACPParametersInvoker
	{
		/// <summary>
		/// The command name: "SynchronizeACPParameters".
		/// </summary>
		public static string Name = "SynchronizeACPParameters";
		private ArgumentDictionary _args = new ArgumentDictionary();

		/// <summary>
		/// Invokes the server command asynchronously. For remote execution, the query manager
		/// is used to find an available instance of Ans.Project and send the execution request.
		/// </summary>
		/// <returns>An async result reference that can be waited on for a response.</returns>
		public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, List<string> parametersACPSide)
		{
			//Set the arguments
			var invoker = new SynchronizeACPParametersInvoker();
			
			invoker.SetContainer(Container);
			invoker.SetparametersACPSide(parametersACPSide);

			//Invoke the command
			return ((IQueryContext)context).InvokeAsync(SynchronizeACPParametersInvoker.Name, invoker._args);
		}

		/// <summary>
		/// Invokes the server command synchronously. For remote execution, the query manager
		/// is used to find an available instance of Ans.Project and send the execution request.
		/// </summary>
		public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, List<string> parametersACPSide)
		{
			//Set arguments
			SynchronizeACPParametersInvoker invoker = new SynchronizeACPParametersInvoker();
			
			invoker.SetContainer(Container);
			invoker.SetparametersACPSide(parametersACPSide);

			//Invoke the command
			((IQueryContext)context).InvokeAsync(SynchronizeACPParametersInvoker.Name, invoker._args).Wait();
		}

		/// <summary>
		/// Creates an instance of the command invoker.
		/// </summary>
		public static SynchronizeACPParametersInvoker Create()
		{
			return new SynchronizeACPParametersInvoker();
		}

		/// <summary>
		/// Assigns the value to the "Container" input argument.
		/// </summary>
		public SynchronizeACPParametersInvoker SetContainer(DataContainerReference Container)
		{
			_args["Container"] = Container;
			return this;
		}
	
		/// <summary>
		/// Assigns the value to the "parametersACPSide" input argument.
		/// </summary>
		public SynchronizeACPParametersInvoker SetparametersACPSide(List<string> parametersACPSide)
		{
			_args["parametersACPSide"] = parametersACPSide;
			return this;
		}
	
		/// <summary>
		/// Invokes the server command. For remote execution, the query manager
		/// is used to find an available instance of Ans.Project and send the execution request.
		/// </summary>
		public void InvokeAndWait(IProtectedContext context)
		{
			((IQueryContext)context).InvokeAsync(Name, _args).Wait();
		}

		/// <summary>
		/// Invokes the server command. For remote execution, the query manager
		/// is used to find an available instance of Ans.Project and send the execution request.
		/// </summary>
		/// <returns>An async result reference that can be waited on for a response.</returns>
		public CommandAsyncResult InvokeAsync(IProtectedContext context)
		{
			return ((IQueryContext)context).InvokeAsync(Name, _args);
		}
	}
}
