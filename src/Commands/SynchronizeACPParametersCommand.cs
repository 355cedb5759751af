/*
 * Removes parameter adapters from a container when their names do not appear in a supplied list of
 * parameter names from the ACP side. Execute collects the container's "ParameterAdapter" data
 * references under a read lock. It then runs the deletions after that lock is disposed, calling
 * DeleteACPParameterInvoker once per unmatched name and waiting on each. Both public fields are
 * command parameters and must be set before Execute runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Ansys.Core.Commands;
using Ansys.Core.DataModel;
using Ansys.Core.DataModel.ProjectSystem;
using Ansys.Addins.Infrastructure.Interfaces;

namespace ACP.Commands
{
	/// <summary>
	/// Represents the synchronize parameters command.
	/// </summary>
	[Ansys.Core.Commands.Command("SynchronizeACPParameters", Namespace = "ACP", Exposure=Ansys.Core.DataSpecs.ExposureLevel.Internal)]
    [Ansys.Core.DataModel.ProjectSystem.DataContainerMethodForJournaling("ACP.Addin:SetupContainer", "SynchronizeACPParameters")]
    [Ansys.Core.DataModel.ProjectSystem.DataContainerMethodForJournaling("ACP.Addin:ResultsContainer", "SynchronizeACPParameters")]
	public class SynchronizeACPParametersCommand : Ansys.Core.Commands.ICommand
	{
	    public void Execute(IFullContext context)
	    {
	        IEnumerable<DataReference> parameters;
	        using (context.ContainerReadLock(Container))
	        {
	            parameters = context.Project.GetDataReferencesByType(Container, "ParameterAdapter");
	        }
	        foreach (DataReference parameter in parameters)
	        {
	            // Matching uses List.Contains, so it is exact and case-sensitive: with adapters P1
	            // and P2 and a list holding only P1, only P2 is deleted. A null list makes this
	            // call throw as soon as any adapter exists.
	            if (!parametersACPSide.Contains(parameter.Name))
	            {
                    DeleteACPParameterInvoker.InvokeAndWait(context, Container, parameter.Name);
	            }
	        }
	    }
	    /// <summary>
	    /// The parent container.
	    /// </summary>
        [Ansys.Core.Commands.Parameter]
	    public DataContainerReference Container;
	
	    /// <summary>
	    /// The names of the parameters on the ACP side.
	    /// </summary>
        [Ansys.Core.Commands.Parameter]
	    public List<string> parametersACPSide;
	}
}
