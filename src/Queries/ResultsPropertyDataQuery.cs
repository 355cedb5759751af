using Ansys.Core.Commands;
using Ansys.Core.DataModel.DataObjects;
using Ansys.Core.DataModel;
using Ansys.Core.DataModel.ProjectSystem;

namespace ACP.Queries
{
    /// <summary>
    /// This query extracts the DataReference for the ResultsData object and sets the output parameter PropertiesEntity value with with this reference/
    /// </summary>
    [QueryAttribute("ResultsPropertyDataQuery")]
    public class ResultsPropertyDataQuery : IQuery
    { 
        /// <summary>
        /// The Workbench reference to the container who's
        ///  properties are required.
        /// </summary>
        [ParameterAttribute]
        public DataContainerReference Container; 
        /// <summary>
        /// The Workbench reference for the properties.
        /// </summary>
        [ParameterAttribute(IsOptional=true, IsReturnValue=true)]
        public Output<DataReference> PropertiesEntity;
 
        /// <summary>
        /// This method makes use of a reference to the ResultsData object to retireve the properties reference that is then set in the PropertiesEntity output parameter.
        /// </summary>
        /// <param name="context">Context for the query execution.</param>
        public void Execute(IQueryContext context)
        {
            // The cast assumes the object stored under Addin.ContainerKey is a
            // DataObjectContainer; any other type throws here instead of reaching the null check.
            var container = (DataObjectContainer)context.Project.GetContainerObject(Container, Addin.ContainerKey);
            if (container == null)
            {
                // With no container object, PropertiesEntity is left unset and the query returns
                // nothing.
                return;
            }

            // Only the first ResultsDataObject is used; an empty list throws here rather than
            // returning nothing.
            var results = container.GetDataObjectsByType<DataModel.ResultsDataObject>()[0];
            DataReference dataReference = results.GetDataReference();

            // A null reference leaves the optional output unset.
            Output.SetIfNotNull(PropertiesEntity, dataReference);
        } 
    }
}
