/*
 * Removes parameter data from a project data container. DeleteACPParameterCommand finds a
 * ParameterAdapter reference by Name in Container. It disassociates and deletes each parameter
 * bound to that adapter's Value property. It then deletes the adapter's data object under a write
 * lock and removes Name from Addin.InputParameters. DeleteCommand is an abstract base whose
 * Execute closes the container through IPC, marks every upstream connection dead, removes all
 * parameters and releases each obsolete data connection on its input reference.
 */
using System.Collections.Generic;
using System.Linq;
using Ansys.Core.DataModel;
using Ansys.Core.DataModel.DataObjects;
using Ansys.Core.DataModel.ProjectSystem;
using Ansys.Core.DataSpecs;
using Ansys.ParameterManager.Commands;
using Ansys.ParameterManager.Queries;
using Ansys.Utilities;
using ACP.DataModel;
using Ansys.Core.Commands;

namespace ACP.Commands
{
    [DataContainerMethodForJournaling("ACP.Addin:ResultsContainer", "DeleteACPParameter")]
    [Command("DeleteACPParameter", Namespace = "ACP", Exposure = ExposureLevel.Public)]
    [DataContainerMethodForJournaling("ACP.Addin:SetupContainer", "DeleteACPParameter")]
    public class DeleteACPParameterCommand : ICommand
    {
        #region Method

        public void Execute(IFullContext context)
        {
            DataObjectContainer dataObjectContainer;
            using (context.ContainerWriteLock(Container))
            {
                dataObjectContainer = context.Project.GetContainerObject(Container, Addin.ContainerKey) as DataObjectContainer;
            }
            IEnumerable<DataReference> paramAdapters;
            using (context.ContainerReadLock(Container))
            {
                paramAdapters = context.Project.GetDataReferencesByType(Container, "ParameterAdapter");
            }
            // Only the first adapter whose Name matches is used. If none matches, the method
            // returns at once and Addin.InputParameters is left unchanged.
            var paramRef = paramAdapters.FirstOrDefault(tmp => tmp.Name == Name);

            if (paramRef == null)
                return;

            var parameters = GetParametersForEntityPropertyQuery.InvokeAndWait(context, paramRef, "Value");

            foreach (var parameter in parameters)
            {
                // Each parameter is disassociated from the adapter's Value property before it is
                // deleted, and each call waits for completion.
                DisassociateParameterCommand.InvokeAndWait(context, parameter, paramRef, "Value");
                DeleteParameterCommand.InvokeAndWait(context, parameter);
            }

            // If binding yields null, no data object is deleted, but Name is still removed from
            // Addin.InputParameters below.
            var dynamicParam = context.Project.Bind<DynamicDataObject>(paramRef);
            if (dynamicParam != null)
            {
                using (context.ContainerWriteLock(Container))
                {
                    dataObjectContainer.DeleteDataObject(dynamicParam);
                    dataObjectContainer.SignalModified();
                }
            }
            Addin.InputParameters.Remove(Name);
        }
        #endregion

        #region Input Parameter

        [Parameter]
        public DataContainerReference Container;

        [Parameter]
        public string Name;

        #endregion
    }
    public abstract class DeleteCommand : ICommand
    {
        public abstract DataContainerReference Container { get; set; }

		#region Method
        public void Execute(IFullContext context)
        {
            // 1. close documents
            IPC.Close(Container, false);

            var upstreamConnectionObject = DataSourcesChangedCommand.GetUpstreamConnections(CurrentContext.AsQueryContext, Container);
            // Flattens the keys of every upstream connection data entry and marks each one dead
            // before the obsolete connections are retrieved.
            foreach (var dataContainerReference in upstreamConnectionObject.GetUpstreamConnectionData().Select(data => data.Value.Keys).SelectMany(keys => keys))
            {
                upstreamConnectionObject.MarkConnectionAsDead(dataContainerReference);
            }

            // The loop below reads these output lists by the same index i, with disconnDataNames
            // setting the count for the others.
            upstreamConnectionObject.RetrieveObsoleteConnections(out var disconnDataNames,
                                                                 out var disConnDataContainerKeys,
                                                                 out var disconnInputRefs,
                                                                 out var disconnInputConns);

            // Remove all parameters
            ParameterUtilities.RemoveAll(context, Container);

            //  Disconnect the related containers:
            for (int i = 0; i < disconnDataNames.Count; i++)
            {
                // A fresh argument dictionary for each call carries the connection key that
                // belongs to input reference i.
                var methodArgumentKeys = new ArgumentDictionary();
                methodArgumentKeys.Add("ConnectionKey", disconnInputConns[i]);
                context.InvokeMethodAndWait(disconnInputRefs[i], "ReleaseDataConnection", methodArgumentKeys);
            }
        }
		#endregion
    }
}
