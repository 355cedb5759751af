/*
 * Reports the schematic state of a results container, starting from the caller's default state and
 * overriding it. A 2D geometry marks the container Invalid. Otherwise, a changed input parameter
 * on a container listed in the connections map marks it as needing an update. Other container
 * types and containers without result data keep the default.
 */
using System;
using Ansys.ProjectSchematic.Queries;
using Ansys.Core.Commands;
using ProjectSchematicState = Ansys.ProjectSchematic.State;

namespace ACP.Queries 
{
    [Ansys.Core.Commands.Query("ResultsStatusQuery")]
    public class ResultsStatusQuery : IQuery
    {
        [Parameter]
         public Ansys.Core.DataModel.ProjectSystem.DataContainerReference Container;
        
        [Parameter(IsOptional = true)]
         public ComponentState DefaultState;
        
        [Parameter(IsOptional=true, IsReturnValue=true)]
         public Output<ComponentState> State;

        public void Execute(IQueryContext context)
        {
			ComponentState result = new ComponentState (DefaultState.State, String.Empty);
			
			//check inputs         
			if (context.Project.GetContainerType(Container) == "ACP.Addin:ResultsContainer")
			{
                var resultsData = DataModel.Utilities.GetResultsDataObjectFromContainerRef(context, Container);
                if (resultsData != null)
                {
                    // The 2D check comes first, so a 2D result stays Invalid even when a parameter
                    // change is pending.
                    if (resultsData.GeometryIs2D)
                    {
                        result.State = ProjectSchematicState.Invalid;
                    }
                    else if (Addin.InputParameterChanged && IPC.Connections.ContainsKey(Container))
					{
                        result.State = ProjectSchematicState.NeedsUpdate;
					}
			   }
			}
			
			Output.SetIfNotNull(State,result); 
        }
    }
    

}
