/*
 * Refreshes a composite setup container and rebuilds its registered output files. It clears the
 * setup's error and output flags, unregisters and backs up the previous definitions file and CDB
 * transfer files, then registers a new definitions file beside the model transfer file. After
 * running UpdateACP with "pre", it links the container's providers to the current transfer files
 * and registers any .cdb files, with matching .h5 files, found in the system's ACP directory. A
 * downstream SolidSectionData connection requires at least one recorded .cdb transfer. The updated
 * and outputs-generated signals are raised last, under a write lock.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ansys.Core.DataModel.ProjectSystem;
using Ansys.Core.Commands;
using Ansys.Core.DataModel;
using Ansys.Core.DataModel.DataObjects;
using Ansys.Core.ProgressMonitoring;
using Ansys.ProjectSchematic.Queries;
using Ansys.Core.FileManagement.Commands;
using Ansys.Core.FileManagement.Queries;
using Ansys.Core.FileManagement;
using ACP.DataModel;
using Ansys.Addins.Infrastructure.StaticHelpers;
using Ansys.Core.Locale;
using Ansys.Utilities;

namespace ACP.Commands
{
    /// <summary>
    /// Invokes a process to manage generation of outputs for the Composite PrePost setup container,
    /// including creating an input file for the solver to execute and a valid project file for the tool.
    /// </summary>
    [DataContainerMethodForJournaling("SetupDataObject", "Update")]
    [Command("UpdateSetupCommand", Exposure=Ansys.Core.DataSpecs.ExposureLevel.MediumContext)]
    public partial class UpdateSetupCommand : UpdateCommand
    {
        /// <summary>
        /// The reference to the container to operate on.
        /// </summary>
        [Parameter]
        public override DataContainerReference Container
        {
            get;
            set;
        }

        /// <summary>
        /// The refresh runs and finishes before anything else. If the container has no setup data
        /// object, only the downstream check and the final signals run.
        /// </summary>
        public override void Execute(IFullContext context)
        {
            // The `as` cast yields null when the container object is not a DataObjectContainer.
            // Provider linking and the final signals are then skipped.
            DataObjectContainer container = context.Project.GetContainerObject( Container, Addin.ContainerKey ) as DataObjectContainer;
            ACP.Commands.RefreshSetupInvoker.InvokeAndWait( context, Container );

            // This stays null when there is no setup object, so a SolidSectionData downstream
            // connection makes the update fail below.
            List<DataReference> cdbTransfers = null;

            SetupDataObject setupObj = DataModel.Utilities.GetSetupDataObjectFromContainerRef( context, Container );
            if( setupObj != null )
            {
                using( context.ContainerWriteLock( Container ) )
                {
                    // OutputsGenerated is read back at the end to decide whether
                    // SignalOutputsGenerated fires. Nothing in Execute sets it true again, so it
                    // stays false unless UpdateACP sets it.
                    setupObj.SetProperty( "ErrorDetected", ErrorState.NoError );
                    setupObj.SetProperty( "OutputsGenerated", false );
                }

                DataReference dataModelFile = setupObj.GetProperty( "ModelEnhancementData" ) as DataReference;
                // The old definitions file is backed up and the property cleared first. A later
                // failure, such as a missing model file, therefore leaves ModelEnhancementData
                // null rather than pointing at stale output.
                DataModel.Utilities.UnregisterAndBackupFile( context, dataModelFile, Container, null );
                using( context.ContainerWriteLock( setupObj.Container.ContainerReference ) )
                {
                    setupObj.SetProperty( "ModelEnhancementData", null );
                }

                // The ".h5" argument is passed for transfer files but not for the definitions file
                // above. The list is cleared in place and stored back, so the property then holds
                // an empty list, not null.
                cdbTransfers = setupObj.GetProperty( "CDBTransfers" ) as List<DataReference>;
                if( cdbTransfers != null )
                {
                    foreach( var transferFileRef in cdbTransfers )
                    {
                        DataModel.Utilities.UnregisterAndBackupFile( context, transferFileRef, Container, new string[] { ".h5" } );
                    }
                    cdbTransfers.Clear();
                    using( context.ContainerWriteLock( setupObj.Container.ContainerReference ) )
                    {
                        setupObj.SetProperty( "CDBTransfers", cdbTransfers );
                    }
                }

                // Unlike the `as` casts elsewhere, this direct cast throws if the property holds
                // something other than a DataReference.
                DataReference dmTransfer = ( DataReference )setupObj.GetProperty( "ModelDataTransfer" );
                string modelTransferFile = context.GetProperty<string>( dmTransfer, "Location" );
                // A missing model file aborts the whole update here, after the previous outputs
                // have already been unregistered.
                if( !File.Exists( modelTransferFile ) )
                {
                    throw new UserReadableFailureException( Message.Format( "Update failed because model file {0} is missing." , modelTransferFile ) ).SetIncludeCallStack( false );
                }

                // For example, a model transfer file at "work/SYS/model.dat" gives "work/SYS" plus
                // the separator plus "ACPCompositeDefinitions.h5". The path is registered without
                // checking that the file exists.
                string newDataModelFile = Path.GetDirectoryName( modelTransferFile ) + Path.DirectorySeparatorChar + "ACPCompositeDefinitions.h5";
                DataReference fileType = GetFileTypeQuery.InvokeAndWait( context, "ACPModelExchangeFile" );
                dataModelFile = RegisterFileCommand.InvokeAndWait( context, newDataModelFile, null, fileType );
                AssociateFileWithContainerCommand.InvokeAndWait( context, dataModelFile, Container );
                using( context.ContainerWriteLock( Container ) )
                {
                    setupObj.SetProperty( "ModelEnhancementData", dataModelFile );
                }

                // Create pre file to handle unit conversions
                UpdateACP( "pre", setupObj, context );

                // link transfers from containers
                if( container != null )
                {
                    EnhancedModelData enhancedModelData = container.GetDataObjectsByType<EnhancedModelData>().TryFirst();
                    if( enhancedModelData != null )
                    {
                        enhancedModelData.TransferDataObject = dataModelFile;
                    }

                    CompositeEngineeringDataProvider engineeringDataProvider = container.GetDataObjectsByType<CompositeEngineeringDataProvider>().TryFirst();
                    if( engineeringDataProvider != null )
                    {
                        engineeringDataProvider.TransferFile = setupObj.GetProperty( "EngineeringDataTransfer" ) as DataReference;
                    }

                    ACPSetupDataProvider setup = container.GetDataObjectsByType<ACPSetupDataProvider>().TryFirst();
                    if( setup != null )
                    {
                        // The pre file reference is preferred. ACPFileReference is used only when
                        // ACPPreFileReference is null or not a DataReference.
                        DataReference acpFile = setupObj.GetProperty( "ACPPreFileReference" ) as DataReference;
                        if( acpFile == null )
                        {
                            acpFile = setupObj.GetProperty( "ACPFileReference" ) as DataReference;
                        }
                        setup.TransferFile = acpFile;
                    }
                }

                //create models from CDB files
                cdbTransfers = new List<DataReference>();
                // Any empty lookup result skips scanning and leaves the new list unstored. The
                // local list is still empty, so a SolidSectionData connection fails below.
                string uniqueSysDirName = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait( context, Container );
                if( uniqueSysDirName != string.Empty )
                {
                    string systemDir = context.Project.FileManager.GetActiveAddinDirectoryPath( uniqueSysDirName, "ACP" );
                    if( systemDir != string.Empty )
                    {
                        string[] files = Directory.GetFiles( systemDir, "*.cdb", SearchOption.TopDirectoryOnly );
                        if( files.GetLength( 0 ) > 0 )
                        {
                            // The query is lazy. Each file's type lookup and registration happen
                            // only as the foreach below enumerates it, once per file, in the order
                            // Directory.GetFiles returned them.
                            var cdbs = files.Select( ( cdbFile ) => new { cdbFile, fileTypeRef = GetFileTypeOfFileQuery.InvokeAndWait( context, cdbFile ) } )
                                            .Select( ( e ) => RegisterFileCommand.InvokeAndWait( context, e.cdbFile, null, e.fileTypeRef ) );

                            foreach( var cdbFileRef in cdbs )
                            {
                                AssociateFileWithContainerCommand.InvokeAndWait( context, cdbFileRef, Container );
                                cdbTransfers.Add( cdbFileRef );
                            }

                            // also register any corresponding transfer files
                            DataReference transferFileType = GetFileTypeQuery.InvokeAndWait( context, "ACPModelExchangeFile" );
                            // Each .cdb path gets its extension swapped, so "layup.cdb" becomes
                            // "layup.h5". A matching file is registered and associated but not
                            // added to cdbTransfers, so only .cdb references are recorded.
                            foreach( var cdbFile in files )
                            {
                                var transferFile = Path.ChangeExtension( cdbFile, ".h5" );
                                if( File.Exists( transferFile ) )
                                {
                                    var transferFileRef = RegisterFileCommand.InvokeAndWait( context, transferFile, null, transferFileType );
                                    AssociateFileWithContainerCommand.InvokeAndWait( context, transferFileRef, Container );
                                }
                            }
                        }

                        // Even if the above generated .cdb files, cdbTransfers list will exist, but could be empty. Don't just check whether it's null.
                        using( context.ContainerWriteLock( setupObj.Container.ContainerReference ) )
                        {
                            setupObj.SetProperty( "CDBTransfers", cdbTransfers );
                        }
                    }
                }

                // Clear any modify state we may have declared upon downstream connection...
                using( context.ContainerWriteLock( Container ) )
                {
                    setupObj.SetProperty( "ModifyStateOnDownstreamConnection", false );
                }
            }

            // downstream connections
            DownstreamConnectionsObject connections = DataSourcesChangedCommand.GetDownstreamConnections( context, Container );
            // This check runs even when no setup object was found. A null or empty transfer list
            // both count as no solid models.
            if( connections != null && connections.ContainsConnectionOfDataType( "SolidSectionData" ) )
            {
                if( cdbTransfers == null || cdbTransfers.Count <= 0 )
                {
                    string message = Message.Format( "Solid models not generated for downstream systems. Please verify that solid models are defined in {0} and update again.", DataModel.Utilities.BuildNameWithCoordinate( Container ) );
                    throw new UserReadableFailureException( message ).SetIncludeCallStack( false );
                }
            }

            // do this at the end or systems become confused
            using( context.ContainerWriteLock( Container ) )
            {
                // SignalUpdated fires for any non-null container, even when no setup object was
                // found.
                if( container != null )
                {
                    container.SignalUpdated();
                    // The unboxing cast throws if OutputsGenerated is null or not a bool. The
                    // property was set to false above, so this relies on it holding a bool.
                    if( setupObj != null && ( bool )setupObj.GetProperty( "OutputsGenerated" ) )
                    {
                        container.SignalOutputsGenerated();
                    }
                }
            }
        }
    }
}
