    /*
     * Duplicates an ACP results container by overriding DuplicateCommand hooks. The source data
     * object is found from the Container parameter, and a new ResultsDataObject with the given
     * Name is created under a write lock on the new container. Copying carries the boolean
     * IsCoupled property over, then schedules a file operation. That operation copies the source
     * system's ACP-Pre.acp file into the destination system's ACP directory and registers the
     * copy.
     */
    using Ansys.Core.Commands;
    using Ansys.Core.DataModel.ProjectSystem;
    using Ansys.ProjectSchematic;
    using Ansys.Utilities;
    using System.Collections.Generic;
    using System.IO;

    namespace ACP.Commands
    {
        [Command("DuplicateResultsCommand", Namespace = "ACP")]
        public partial class DuplicateResultsCommand : DuplicateCommand
        {
            [Parameter]
            public override string Name { get; set; }

            [Parameter]
            public override DataContainerReference Container { get; set; }

            /// <summary>
            /// Keyed by property name; only the first value of its "UniqueSystemDirectoryName"
            /// entry is read, as the destination system's directory name.
            /// </summary>
            [Parameter]
            public override Dictionary<string, List<string>> AllSystemProperties { get; set; }

            [Parameter]
            public override Dictionary<DataContainerReference, DataContainerReference> UpstreamContainerMap { get; set; }

            [Parameter(IsReturnValue = true)]
            public override Output<DataContainerReference> CreatedContainer { get; set; }

            public override Ansys.Core.DataModel.DataObjects.DataObject GetDataObject(IFullContext context)
            {
                // Resolves the source results object from the container reference passed in as the
                // Container parameter.
                return ACP.DataModel.Utilities.GetResultsDataObjectFromContainerRef(context, this.Container);
            }

            public override string ContainerType
            {
                // Type identifier returned for containers made by this command.
                get { return "ACP.Addin:ResultsContainer"; }
            }

            protected override Ansys.Core.DataModel.DataObjects.DataObject CreateDataObject(IFullContext context, Ansys.Core.DataModel.DataObjects.DataObjectContainer containerObject)
            {
                // The lock is held only while the new object is constructed. Disposal releases it
                // even if the constructor throws.
                using (context.ContainerWriteLock(containerObject.ContainerReference))
                {
                    // Create the new data object
                    var newDataObject = new ACP.DataModel.ResultsDataObject(this.Name, containerObject);
                    return newDataObject;
                }
            }

            protected override void CopyDataObject(
                IFullContext context,
                Ansys.Core.DataModel.DataObjects.DataObject source,
                Ansys.Core.DataModel.ProjectSystem.DataContainerReference srcContRef,
                Ansys.Core.DataModel.DataObjects.DataObject dest,
                Ansys.Core.DataModel.ProjectSystem.DataContainerReference destContRef)
            {
                // If either object is missing, nothing is copied: neither the property nor the
                // file.
                if (source == null || dest == null)
                {
                    return;
                }

                var sourceRef = source.GetDataReference();
                var destinationRef = dest.GetDataReference();

                // Transfer the IsCoupled property
                var isCoupled = Ansys.Addins.Infrastructure.StaticHelpers.DataModelHelper.GetProperty<bool>(context, sourceRef, "IsCoupled");
                // Set synchronously, before the asynchronous file copy below is even queued.
                Ansys.Addins.Infrastructure.StaticHelpers.DataModelHelper.SetProperty(context, destinationRef, "IsCoupled", isCoupled);

                // Copying files has to happen through a file operation
                context.InvokeOperationAsync(
                    "CopyACPFile",
                    () => {
                        // Construct path from uniquesystem property, not to use AllSystemProperties for new list generation purpose.
                        string sSourceACPProjectID = Ansys.ProjectSchematic.Queries.GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, srcContRef);
                        // The source folder is built from the source container's own unique
                        // directory name, looked up from srcContRef, under the "ACP" addin
                        // directory.
                        string sSourceACPFolderPath = context.Project.FileManager.GetActiveAddinDirectoryPath(sSourceACPProjectID, "ACP");
                        string sourceACPFilePath = Path.Combine(sSourceACPFolderPath, "ACP-Pre.acp");

                        // With no source project file, the operation ends without copying or
                        // registering anything.
                        if (File.Exists(sourceACPFilePath))
                        {
                            string sDestinationProjectID = ListOperations.First(AllSystemProperties["UniqueSystemDirectoryName"]);
                            string sDestinationACPFolderPath = context.Project.FileManager.GetActiveAddinDirectoryPath(sDestinationProjectID, "ACP");
                            string destinationACPFilePath = Path.Combine(sDestinationACPFolderPath, "ACP-Pre.acp");

                            // Overwrite is enabled, so an existing ACP-Pre.acp at the destination
                            // is replaced.
                            File.Copy(sourceACPFilePath, destinationACPFilePath, true);

                            // Register the destination file as an output of the duplicate command
                            var dr = Ansys.Core.FileManagement.Queries.GetFileTypeOfFileQuery.InvokeAndWait(context, sourceACPFilePath);
                            // The copy is registered with the file type detected for the source
                            // file, so both share one type.
                            Ansys.Core.FileManagement.Commands.RegisterFileCommand.InvokeAndWait(context, destinationACPFilePath, null, dr);
                        }
                    });
            }
        }
    }
