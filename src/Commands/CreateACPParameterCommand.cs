using System;
using System.Diagnostics.CodeAnalysis;

using Ansys.Addins.ACP;
using Ansys.Core.Commands;
using Ansys.Core.Commands.Journaling;
using Ansys.Core.DataModel.DataObjects;
using Ansys.Core.DataModel.ProjectSystem;
using Ansys.Core.DataRetrieval;
using Ansys.Core.DataSpecs;
using Ansys.Core.DataModel;
using Ansys.Core.DataModel.RelationshipModel;
using Ansys.Core.DataModel.CommandIntegration;
using Ansys.Core.Commands.Authoring;
using Ansys.Utilities;
using Ansys.ParameterManager;
using Ansys.ParameterManager.Commands;
using ACP.DataModel;

namespace ACP.Commands
{
    #region Commands

    [Command("CreateACPParameter", Namespace = "ACP", Exposure = ExposureLevel.Private)]
    [DataContainerMethodForJournaling("ACP.Addin:SetupContainer", "CreateACPParameter")]
    [DataContainerMethodForJournaling("ACP.Addin:ResultsContainer", "CreateACPParameter")]
    public partial class CreateACPParameterCommand : ICommand
    {
        [Parameter()]
        public DataContainerReference Container;

        [Parameter()]
        public string Name;

        [Parameter()]
        public bool IsOutput;

        [Parameter()]
        public string Source;
        
        [Parameter()]
        public string TypeName;

        [Parameter()]
        public object Value;

        public void Execute(IFullContext context)
        {
            //Get the parameter group hosted by the specified container
            DataObjectContainer parameterGroup;
            parameterGroup = context.Project.GetContainerObject(Container, Addin.ContainerKey) as DataObjectContainer;

            //Create the data object that represents the parameter using a parameteradaptor
            ParameterAdapterTypeSpec entitySpec;
            // The adaptor is typed from the runtime type of Value, so Value must be non-null or
            // GetType throws before anything is created.
            entitySpec = new ParameterAdapterTypeSpec(this.Value.GetType(), parameterGroup);
            entitySpec.DefineAdapterProperty("Name", new StringSpec());          //name of the parameter
            entitySpec.DefineAdapterProperty("Source", new StringSpec());        //source of the value
            entitySpec.DefineAdapterProperty("Type", new StringSpec());          //type of the parameter value
            entitySpec.DefineAdapterProperty("IsOutput", new BooleanSpec());     //indicates whether the parameter is an output
            entitySpec.DefineAdapterProperty("IsNew", new BooleanSpec());        //indicates whether it's a new parameter

            DataObject createdParameter;

            // Creating the data object in a container requires holding that container's write
            // lock.
            using (context.ContainerWriteLock(this.Container))
            {
                createdParameter = new DynamicDataObject(entitySpec, this.Name);

            }

            // Properties are set under a second write lock; Name is both the object's identifier
            // and its Name property.
            using (context.ContainerWriteLock(this.Container))
            {
                createdParameter.SetProperty("Name", this.Name);
                createdParameter.SetProperty("Source", this.Source);
                createdParameter.SetProperty("Type", this.TypeName);
                createdParameter.SetProperty("IsOutput", this.IsOutput);
                // Every parameter made here starts flagged as new.
                createdParameter.SetProperty("IsNew", true);
                // Value is the adaptor property later handed to the parameter manager, so it must
                // be set before registration.
                createdParameter.SetProperty("Value", this.Value);

            }

            // The object joins the group only after all properties are set, so the group never
            // holds a half-filled parameter; the group changes under the container's write lock.
            using (context.ContainerWriteLock(this.Container))
            {
                parameterGroup.AddDataObject(createdParameter);
            }

            //Register the parameter with the parameter manager
            CreateParameterCommand.InvokeAndWait(context, createdParameter.GetDataReference(),
                "Value", this.IsOutput, this.IsOutput, null, this.Name);
        }
    }

    #endregion
}
