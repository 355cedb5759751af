using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;

using Ansys.UI.Interfaces;

using ACP.DataModel;
using ACP.Migration;
using Ansys.Addins.Infrastructure.DataTransfer;
using Ansys.Addins.Infrastructure.StaticHelpers;
using Ansys.Addins.Infrastructure.Utilities;
using Ansys.Addins.Infrastructure.WorkbenchServices.TransferDataConversion;
using Ansys.Addins.Infrastructure.WorkbenchUtilities;
using Ansys.Addins.Infrastructure.Xml;
using Ansys.Addins.Infrastructure.Xml.TemplatesLoader;
using Ansys.Core.Addins;
using Ansys.Core.Commands;
using Ansys.Core.DataModel;
using Ansys.Core.DataModel.DataObjects;
using Ansys.Core.DataModel.ProjectSystem;
using Ansys.Core.FileManagement;
using Ansys.Core.Locale;
using Ansys.Core.Persistence;
using Ansys.Core.Persistence.Commands;
using Ansys.Core.Utilities;
using Ansys.UI;
using Ansys.Utilities;

using NetMQ;

namespace ACP
{
    /// <summary>
    /// Add-in entry point that registers ACP component templates, file types, migrations and data
    /// transfer with the workbench, and loads and re-keys ACP setup and results containers.
    /// </summary>
    public class Addin : PersistableAddinBase, IDefineGui
    {
        /// <summary>
        /// The container key.
        /// </summary>
        internal static ContainerKey ContainerKey = new ContainerKey();

        /// <summary>
        /// Template handler object.
        /// </summary>
        internal static TemplatesLoader.TemplatesData TemplateHandler;

        /// <summary>
        /// The event handlers
        /// </summary>
        private ACP.Commands.FrameworkEventHandlers eventHandlers;

        /// <summary>
        /// Shared by every container in the process; nothing in this class clears it.
        /// </summary>
        public static List<string> InputParameters = new List<string>();

        public static bool InputParameterChanged = false;

        /// <summary>
        /// Event to detect that update has been completed.
        /// </summary>
        public static ManualResetEvent UpdateCompleteEvent;
    
        /// <summary>
        /// Load the extension.
        /// </summary>
        /// <param name="context">helper class with all params needed in initialization.</param>
        public override void Load(AddinLoadContext context)
        {
            // Registering every command in this assembly before the templates load means the
            // command types those templates refer to already exist.
            context.CommandManager.RegisterAllFromAssembly(Assembly.GetAssembly(typeof(Addin)));

            Ansys.Core.Locale.TranslationFile.LoadTranslation("Addins/ACP");
            LoadTimeInitializer.RegisterCommandsAndQueries(context);

            // Binds the applicability filter to the setup container type name, so the key must
            // match the "ACP.Addin:SetupContainer" string used elsewhere.
            Factory<IApplicabilityEvaluator>.RegisterType(typeof(ACP.DataModel.SetupApplicabilityFilterEvaluator), "ACP.Addin:SetupContainer");

            // Without an existing install directory, no templates, transfer data or file types are
            // registered, but migrations and event handlers still are.
            if (IsACPInstalled(context))
            {
                // load the ACP templates
                TemplateHandler = TemplatesProcessor.LoadAndRegisterTemplatesFromFileWithoutSchemaValidation(context,
                       System.IO.Path.Combine(Ansys.Utilities.ApplicationConfiguration.DefaultConfiguration.GetModuleRoot("Addins/ACP"), "ACPTemplates.xml"),
                       new TemplatesLoader.SystemTemplateRegistrationPredicate(AddinIsRegistered));
            
                // This must run after the templates load, because it looks for the
                // "ACPSetupCellTemplate" record that the load creates.
                this.AddTransferSpecificData(context);
         
                // The three file types differ only by extension: h5, acp and acph5.
                context.FileTypeRepository.RegisterFileTypeTemplate("ACPModelExchangeFile", null, "ACP Model Exchange File", "h5_file", null, new string[] { "h5" } );
                
                context.FileTypeRepository.RegisterFileTypeTemplate("ACPFile", null, "ACP File", "acp_file", null, new string[] { "acp" });
                
                context.FileTypeRepository.RegisterFileTypeTemplate("ACPH5File", null, "ACP H5 File", "acph5_file", null, new string[] { "acph5" });
            }
            this.eventHandlers = new ACP.Commands.FrameworkEventHandlers();

            MigrationHandler_ErrorDetected handlerErrorDetected = new MigrationHandler_ErrorDetected();
            context.MigrationManager.RegisterMigrationHandler(handlerErrorDetected);

            MigrationHandler_ModifyEntityProperties handlerSolidSection = new MigrationHandler_ModifyEntityProperties(
                Owned.By<Addin>("MigrateSetupDataSolidModelRenumberingProperty"),
                PersistenceScope.ActiveProject,
                new Version(2, 0, 1, 0), new Version(16, 0, 20, 0));
            handlerSolidSection.ClassTypes = new string[] { "SetupDataObject", "SolidSectionData" };
            handlerSolidSection.Properties = new string[] { "AllowRenumbering" };
            handlerSolidSection.Values = new object[] { false };
            context.MigrationManager.RegisterMigrationHandler(handlerSolidSection);
        }

        /// <summary>
        /// Add specific information to transfer certain types from MELMEDEX to a composite solution.
        /// </summary>
        /// <param name="context">the systemtemplate containing the information.</param>
        private void AddTransferSpecificData(AddinLoadContext context)
        {
            // Only the first template named "ACPSetupCellTemplate" is changed; the loop stops
            // after it.
            foreach (ComponentTemplateRecord ctr in context.TemplateRepository.ComponentTemplates)
            {
                if (ctr.Name == "ACPSetupCellTemplate")
                {
                    ComponentOutputTypeCollection ost = ctr.OutputTypes;
                    foreach (List<string> list in ost.OutputTypes)
                    {
                        // Only output lists whose first entry is "EnhancedModelData" get the shell
                        // data types added; a list holding it at a later position is left as it
                        // is.
                        if (list.IndexOf("EnhancedModelData") == 0)
                        {
                            // adds handling also to support the transfer of shell composite data.
                            list.Add("SimulationEngineeringData");
                            list.Add("SimulationModelGeneratedMesh");
                        }
                    }

                    // The output types are written back to the template after the lists are
                    // changed.
                    ctr.SetOutputTypes(ost.OutputTypes);
                    // The shell transfer component is added here, and "Solid Composite Data"
                    // becomes the default transfer name.
                    ctr.AddTransferComponent("EnhancedModelData", Message.Format("Shell Composite Data"), new string[] {"EnhancedModelData"}, null);
                    ctr.SetDefaultTransferName(Message.Format("Solid Composite Data"));
                    break;
                }
            }
        }

        /// <summary>
        /// Determines whether the ACP validation tool is registered.
        /// This is essential since ACP must not run without specific user entitlements.
        /// </summary>
        /// <param name="system">The system template.</param>
        /// <returns>
        ///   <c>true</c> if the specified system template is valid; otherwise, <c>false</c>.
        /// </returns>
        private bool AddinIsRegistered(TemplatesLoader.SystemClass system)
        {
            // get system property for the addin registry that was checked when loaded and should be consistent with the library name.
            string addinRegistryName = system.Property("AddinRegistryName");

            // A missing or empty registry name rejects the system.
            if (string.IsNullOrEmpty(addinRegistryName))
            {
                return false;
            }
            else if (addinRegistryName == "EMC1") // make the name match ANSYSLM_LIBRARY
            {
                // Only the exact, case-sensitive value "EMC1" accepts the system.
                return true;
            }
            return false;
        }

        /// <summary>
        /// Unload the extension to free up any resources maintained on behalf of the extension.
        /// </summary>
        /// <param name="context">helper class with all params needed in clean up.</param>
        public override void Unload(AddinUnloadContext context)
        {
            context.CommandManager.UnregisterAllFromAssembly(Assembly.GetExecutingAssembly());
        }

        /// <summary>
        /// Load the GUI extension.
        /// </summary>
        /// <param name="context">passed on from addin manager to give access to service needed in Gui definition.</param>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public void Load(GuiDefineContext context)
        {
            context.RegisterAllFromExecutingAssembly();
        }

        /// <summary>
        /// Clear down the persisted state of this add-in.
        /// </summary>
        /// <param name="context">helper class with all params needed in Clear.</param>
        /// <param name="scope">The persistence scope.</param>
        public override void Clear(PersistenceContext context, PersistenceScope scope)
        {
        }

        /// <summary>
        /// Instantiate a data container to hold set up or results data.
        /// </summary>
        /// <param name="containerType">The type name of the ACP setup or results container to create.</param>
        /// <returns>
        /// A new <see cref="IDataContainer"/> that is characteristic of an ACP Setup or Results component.
        /// </returns>
        public override IDataContainer CreateContainer(string containerType)
        {
            DataObjectContainer origContainer = new DataObjectContainer(containerType);
            // Entity types come from the assembly that holds DataTransferProvider, so every
            // container can hold those transfer entities.
            origContainer.AddEntityTypesFromAssembly(Assembly.GetAssembly(typeof(DataTransferProvider)));
            return origContainer;
        }

        /// <summary>
        /// Gets the persistence scope of the containers of interest to this addin.
        /// </summary>
        /// <param name="containerType"><see cref="CreateContainer(string)"/></param>
        /// <returns>always the active project scope.</returns>
        public override PersistenceScope GetContainerPersistenceScope(string containerType)
        {
            // The same scope is returned for every container type.
            return PersistenceScope.ActiveProject;
        }

        /// <summary>
        /// Define files to skip during design point duplication.
        /// </summary>
        /// <param name="scope">Query Context</param>
        /// <param name="sourceRootDirectory">Directory</param>
        /// 
        public override IEnumerable<string> GetFilesToSkipForDesignPointDuplication(IQueryContext scope, string sourceRootDirectory)
        {
            // No files are skipped.
            return new List<string>();
        }

        /// <summary>
        /// Define files to skip during project archive.
        /// </summary>
        /// <param name="scope">Query Context</param>
        /// <param name="fileKind">File category</param>
        /// <param name="sourceRootDirectory">Directory</param>
        /// 
        public override IEnumerable<string> GetFilesToSkipForProjectArchive(IQueryContext scope, FileCategory fileKind, string sourceRootDirectory)
        {
            // No files are skipped.
            return new List<string>();
        }

        /// <summary>
        /// Load the add-in's persisted state.
        /// </summary>
        /// <param name="storage">interface to read from storage.</param>
        /// <param name="context"><see cref="PersistenceContext">The PersistenceContext</see></param>
        /// <param name="scope">The persistence scope.</param>
        public override void Load(IStorageObjectReader storage, PersistenceContext context, PersistenceScope scope )
        {
        }

        /// <summary>
        /// Complete a loaded ACP container with missing data entities and re-key it as part of the general
        /// project load process.
        /// </summary>
        /// <param name="container">an ACP setup or results container.</param>
        /// <param name="reference">the container reference of the loaded container.</param>
        /// <param name="context"><see cref="PersistenceContext">The PersistenceContext</see></param>
        public override void OnContainerLoad(IDataContainer container, DataContainerReference reference, PersistenceContext context)
        {
            // Older projects can lack these entities, so each one is created only when none of
            // that type exists, which avoids duplicates.
            if (ListOperations.IsEmpty(container.GetDataEntitiesByType("EnhancedModelData")))
            {
                new ACP.DataModel.EnhancedModelData("EnhancedModelData", (DataObjectContainer)container);
            }

            if (reference.Type == "ACP.Addin:SetupContainer")
            {
                if (ListOperations.IsEmpty(container.GetDataEntitiesByType("CompositeEngineeringData")))
                {
                    // This expects the setup container to hold at least one SetupDataObject;
                    // First() throws when there is none.
                    DataReference engData = ((DataObjectContainer)container).GetDataObjectsByType<SetupDataObject>().First().EngineeringDataTransfer;
                    CompositeEngineeringDataProvider provider = new CompositeEngineeringDataProvider("CompositeEngineeringDataProvider", (DataObjectContainer)container);
                    provider.TransferFile = engData;
                }

                if (ListOperations.IsEmpty(container.GetDataEntitiesByType("ACPSetupData")))
                {
                    // The provider is pointed at the ACP file reference of the first
                    // SetupDataObject.
                    DataReference acpFileRef = ((DataObjectContainer)container).GetDataObjectsByType<SetupDataObject>().First().ACPFileReference;
                    ACPSetupDataProvider provider = new ACPSetupDataProvider("ACPSetupDataProvider", (DataObjectContainer)container);
                    provider.TransferFile = acpFileRef;
                }
            }

            ((DataObjectContainer)container).EntityModified += new EntityModifiedHandler(ACPParameterUtilities.EntityInContainerModified);

            // Re-keying with the shared ContainerKey lets GetContainerObject(container,
            // Addin.ContainerKey) find this container later.
            context.ReKeyContainer(reference, ContainerKey);
        }

        /// <summary>
        /// Save the add-in's persisted state.
        /// </summary>
        /// <param name="storage">interface to write to storage.</param>
        /// <param name="context">the PersistenceContex.</param>
        /// <param name="scope">The persistence scope.</param>
        public override void Save(IStorageObjectWriter storage, PersistenceContext context, PersistenceScope scope)
        {
        }

        /// <summary>
        /// This is the current build version of the addin, to be used for document version management.
        /// </summary>
        public override Version Version
        {
            get
            {
                // Builds a new Version from the data model version fields, so every read returns a
                // separate instance.
                return new Version(DataModelVersion.Version.Major, DataModelVersion.Version.Minor, DataModelVersion.Version.Build, DataModelVersion.Version.Revision);
            }
        }

        /// <summary>
        /// Both templates use the same input lists: the first set needs one EngineeringData, one
        /// Geometry and one SimulationGeneratedMesh, and the second set needs no inputs.
        /// </summary>
        private void CreateTemplates(AddinLoadContext context)
        {
            List<RequiredInput> noInputs = new List<RequiredInput>();
            List<RequiredInput> requiredInputs = new List<RequiredInput>()
            {
                new RequiredInput("EngineeringData", 1),
                new RequiredInput("Geometry", 1),
                new RequiredInput("SimulationGeneratedMesh", 1)
            };

            context.TemplateRepository.AddComponentTemplate("ACPSetupCellTemplate")
                .SetComponentTypeAbbreviation("ACP")
                .SetCreatingCommand(typeof(ACP.Commands.CreateSetupContainerCommand))
                .SetUpdateCommand(typeof(ACP.Commands.UpdateSetupCommand))
                .SetComponentStatusQuery(typeof(ACP.Queries.SetupStatusQuery))
                .SetDuplicateContainerCommand(typeof(ACP.Commands.DuplicateSetupCommand))
                .SetDeletingCommand(typeof(ACP.Commands.DeleteSetupCommand))
                .SetCanUseTransferDataQuery(typeof(ACP.Queries.CanSetupUseDataTransferQuery))
                .SetDataSourceListChangedCommand(typeof(ACP.Commands.SetupDataSourcesChangedCommand))
                .SetComponentPropertyDataQuery(typeof(ACP.Queries.SetupPropertyDataQuery))
                .SetRefreshCommand(typeof(ACP.Commands.RefreshSetupCommand))
                .SetComponentImageName("acp_pre")
                .SetRequiredInputTypes(new IEnumerable<RequiredInput>[] { requiredInputs, noInputs });

            context.TemplateRepository.AddComponentTemplate("ACPResultsCellTemplate")
                .SetComponentTypeAbbreviation("ACP")
                .SetCreatingCommand(typeof(ACP.Commands.CreateResultsContainerCommand))
                .SetUpdateCommand(typeof(ACP.Commands.UpdateResultsCommand))
                .SetComponentStatusQuery(typeof(ACP.Queries.ResultsStatusQuery))
                .SetDuplicateContainerCommand(typeof(ACP.Commands.DuplicateResultsCommand))
                .SetDeletingCommand(typeof(ACP.Commands.DeleteResultsCommand))
                .SetCanUseTransferDataQuery(typeof(ACP.Queries.CanResultsUseDataTransferQuery))
                .SetDataSourceListChangedCommand(typeof(ACP.Commands.ResultsDataSourcesChangedCommand))
                .SetComponentPropertyDataQuery(typeof(ACP.Queries.ResultsPropertyDataQuery))
                .SetRefreshCommand(typeof(ACP.Commands.RefreshResultsCommand))
                .SetComponentImageName("acp_post")
                .SetRequiredInputTypes(new IEnumerable<RequiredInput>[] { requiredInputs, noInputs });
        }

        /// <summary>
        /// Gets the ACP install directory.
        /// </summary>
        /// <exception cref="UserReadableFailureException"></exception>
        internal static string ACPInstallDirectory
        {
            get
            {
                // ACP182_DIR, when it is set to a non-empty value, overrides the default "ACP"
                // folder under the workbench install root.
                string acpRoot = System.Environment.GetEnvironmentVariable("ACP182_DIR");
                if (!string.IsNullOrEmpty(acpRoot))
                {
                    // A variable that is set but points to a missing directory throws instead of
                    // falling back to the default, and the message leaves out the call stack.
                    if (!System.IO.Directory.Exists(acpRoot))
                    {
                        throw new UserReadableFailureException(string.Format("Directory {0} defined in environment variable ACP182_DIR does not exists. Remove the ACP182_DIR environment variable or set it to existing directory.", acpRoot)).SetIncludeCallStack(false);                        
                    }
                }
                else
                {
                    string installRoot = ApplicationConfiguration.DefaultConfiguration.WorkbenchInstallRootDirectoryPath;
                    acpRoot = Path.Combine(installRoot, "ACP");
                }
                return acpRoot;
            }
        }

        /// <summary>
        /// Determines whether the ACP software is installed.
        /// </summary>
        /// <param name="context">the AddinLoadContext.</param>
        /// <returns>
        ///   <c>true</c> if ACP is installed; otherwise, <c>false</c>.
        /// </returns>
        private bool IsACPInstalled(AddinLoadContext context)
        {
            string acpRoot = Addin.ACPInstallDirectory;
            // Reading ACPInstallDirectory can throw UserReadableFailureException here when
            // ACP182_DIR names a missing directory.
            return Directory.Exists(acpRoot);
        }
    }
}
