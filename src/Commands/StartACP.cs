using System;
using System.Linq;
using System.Collections.Generic;
using System.Text;
using System.IO;
using Ansys.Addins.Infrastructure.StaticHelpers;
using Ansys.Core;
using Ansys.Core.Commands;
using Ansys.Core.DataModel;
using Ansys.ProjectSchematic;
using Ansys.ProjectSchematic.Queries;
using Ansys.Core.DataModel.DataObjects;
using Ansys.Core.DataModel.ProjectSystem;
using Ansys.Core.DataSpecs;
using Ansys.Core.ProgressMonitoring;
using Ansys.ParameterManager;
using Ansys.ParameterManager.Queries;
using Ansys.Core.FileManagement;
using Ansys.Core.FileManagement.Queries;
using Ansys.ParameterManager.Data;
using Ansys.Core.FileManagement.Commands;
using ACP.DataModel;
using Ansys.Core.Locale;
using System.Diagnostics;
using Ansys.UI;
using Ansys.Utilities;
using System.CodeDom.Compiler;

namespace ACP.Commands
{
    [DataContainerMethodForJournaling("ACP.Addin:SetupContainer", "StartACP")]
    [Command("StartACP", Namespace = "ACP", Exposure = ExposureLevel.Public)]
    [DataContainerMethodForJournaling("ACP.Addin:ResultsContainer", "StartACP")]
    public class StartACP : ICommand
    {
        [Parameter]
        public DataContainerReference Container;

        [Parameter(Default = false)]
        public bool BatchMode;

        [Parameter]
        public string ACPMode;

        [Parameter(Default = "", IsOptional = true)]
        public string AppendToRunScript;

        /// <summary>
        /// Executes the command.
        /// </summary>
        /// <param name="context">The current context.</param>
        /// <exception cref="UserReadableFailureException"></exception>
        /// <exception cref="IOException"></exception>
        public void Execute(IFullContext context)
        {
            DataObjectContainer container = context.Project.GetContainerObject(Container, Addin.ContainerKey) as DataObjectContainer;

            // The ACP process is already running for this container, just activate the window
            if (IPC.Connections.ContainsKey(Container))
            {
                IPC.Notify(Container, "focus");
                return;
            }

            // Get the associated setup or results data object
            DataObject dataObject = null;
            String ContainerType;
            if ((ContainerType = context.Project.GetContainerType(Container)) != null)
            {
                switch (ContainerType)
                {
                    case "ACP.Addin:SetupContainer":
                        dataObject = Utilities.GetSetupDataObjectFromContainerRef(context, Container);
                        break;
                    case "ACP.Addin:ResultsContainer":
                        dataObject = Utilities.GetResultsDataObjectFromContainerRef(context, Container);
                        break;
                }
            }

            if (dataObject == null)
                throw new UserReadableFailureException("Failed to start ACP, unable to access upstream data.").SetIncludeCallStack(false);

            ErrorState errorState = DataModelHelper.GetProperty<ErrorState>(context, dataObject.GetDataReference(), "ErrorDetected");

            if (errorState != ErrorState.NoError)
            {
                using (context.ContainerWriteLock(Container))
                {
                    dataObject.SetProperty("ErrorDetected", ErrorState.NoError);
                    dataObject.SetProperty("StartACPExecuted", false);
                    if (container != null) container.SignalModified();
                }
            }

            string ACPFilePath = this.PrepareInputs(context, dataObject);

            // Register ACP file resource in the file manager system, and associate it with the
            // container that it belongs to.
            DataReference ACPFileRef = GetRegisteredFileQuery.InvokeAndWait(context, ACPFilePath);
            if (ACPFileRef == null || !ACPFileRef.IsAlive)
            {
                DataReference ACPFileType = GetFileTypeOfFileInvoker.InvokeAndWait(context, ACPFilePath);
                ACPFileRef = RegisterFileCommand.InvokeAndWait(context, ACPFilePath, null, ACPFileType);
                AssociateFileWithContainerCommand.InvokeAndWait(context, ACPFileRef, Container);
            }

            var ACPInstallDirectory = Addin.ACPInstallDirectory;
            var ACPExecutable = System.IO.Path.Combine(ACPInstallDirectory, "ACP.exe");
            if (!System.IO.File.Exists(ACPExecutable))
            {
                ACPExecutable = System.IO.Path.Combine(ACPInstallDirectory, "ACP.sh");
            }
            if (!System.IO.File.Exists(ACPExecutable))
            {
                ACPExecutable = System.IO.Path.Combine(ACPInstallDirectory, "ACP.py");
            }
            if (!System.IO.File.Exists(ACPExecutable))
                throw new UserReadableFailureException(
                    String.Format(
                        "Failed to start ACP, one of the executables {0} must exist in the directory {1}",
                        "ACP.exe., ACP.sh or ACP.py",
                        ACPInstallDirectory))
                    .SetIncludeCallStack(false);

            var args = "";
            if (this.BatchMode) {
                args += "--batch=2 ";
            }
            var port = IPC.NextPort(47475);
            args += String.Format("--mode={0} --port={1} --workbench \"{2}\"", this._acpSubMode, port, ACPFilePath);
            System.Diagnostics.Trace.WriteLine(String.Format("Starting new ACP process with cmd: {0} {1}", ACPExecutable, args), "ACP");
            Process ACPProcess = new Process
            {
                StartInfo =
                {
                    FileName = ACPExecutable,
                    Arguments = args
                }
            };
            ACPProcess.Start();

            using (context.ContainerWriteLock(Container))
            {
                dataObject.SetProperty("StartACPExecuted", true);
            }
            // Register the process and shut down ACP when the project is closed
            try
            {
                IPC.Connect(port, Container, context.RootContext, ACPProcess, (int)dataObject.GetProperty("StartupTimeout"));
                Singleton<Ansys.UI.ProcessMonitor>.Instance.RegisterExternalProcess(ACPProcess);
                System.Diagnostics.Trace.WriteLine("ACP started", "ACP");
            }
            catch (ProcessException ex)
            {
                IPC.Disconnect(Container, false);
                throw new UserReadableFailureException(ex.Message);
            }
        }

        internal bool SaveDatabase = false;
        internal bool CloseDatabase = false;

        private string _acpSubMode;

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public bool _IsArgListProcessed_;

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        private List<string> _argumentsList_;

        /// <summary>
        /// Generate all input parameters for the ACP command and return the path to the generated
        /// input file.
        /// </summary>
        /// <param name="context">The current context.</param>
        /// <param name="dataObject">The data object to start ACP from.</param>
        /// <returns>The path to the generated ACP input file.</returns>
        /// <exception cref="UserReadableFailureException"></exception>
        public String PrepareInputs(IFullContext context, DataObject dataObject)
        {
            // Determine the ACP submode that should be started
            _acpSubMode = ACPMode;
            if (ACPMode == "pre" && DataModelHelper.GetProperty<ACP.DataModel.ACPMode>(context, dataObject.GetDataReference(), "ACPMode") == ACP.DataModel.ACPMode.Shared)
                _acpSubMode = "shared";

            // Prepare the file transfer inputs that exist upstream of the Setup cell
            DataReference modelTransferRef = dataObject.GetProperty("ModelDataTransfer") as DataReference;
            String modelFileLocation = null;
            if (modelTransferRef != null)
            {
                using (context.ContainerReadLock(modelTransferRef.Container))
                {
                    modelFileLocation = (String)context.Project.GetProperty(modelTransferRef, "Location");
                }
            }
            Trace.WriteLine(String.Format("Model file path: {0} ", modelFileLocation), "ACP");

            DataReference materialTransferRef = dataObject.GetProperty("EngineeringDataTransfer") as DataReference;
            String materialFileLocation = null;
            String materialApdlFileLocation = null;
            if (materialTransferRef != null)
            {
                using (context.ContainerReadLock(materialTransferRef.Container))
                {
                    materialFileLocation = (String)context.Project.GetProperty(materialTransferRef, "Location");
                }
                if (!string.IsNullOrEmpty(materialFileLocation))
                {
                    materialApdlFileLocation = System.IO.Path.ChangeExtension(materialFileLocation, "apdl");
                }
                // If the MatML file exists, but the APDL file does not, refresh the material to create everything
                if (dataObject is SetupDataObject && !System.IO.File.Exists(materialApdlFileLocation))
                {
                    RefreshSetupCommand.RefreshMaterialAPDLData(context, dataObject);
                }
            }
            Trace.WriteLine(String.Format("EngineeringData file path: {0} ", materialFileLocation), "ACP");

            List<DataReference> gbXMLTransferRefs= dataObject.GetProperty("GeometryDataTransfers") as List<DataReference>;
            List<String> gbXMLFilePaths = new List<string>();
            if (gbXMLTransferRefs != null && gbXMLTransferRefs.Count > 0)
            {
                foreach (DataReference gbXMLTransferRef in gbXMLTransferRefs.Where(dataRef => dataRef != null)) {
                    using (context.ContainerReadLock(gbXMLTransferRef.Container))
                    {
                        gbXMLFilePaths.Add((String) context.Project.GetProperty(gbXMLTransferRef, "Location"));
                    }
                }
                Trace.WriteLine(String.Format("{0} geometry files found:", gbXMLFilePaths.Count), "ACP");
                Trace.Indent();
                foreach (var filePath in gbXMLFilePaths)
                {
                    Trace.WriteLine(filePath, "ACP");
                }
                Trace.Unindent();
            }
            var uniqueContainerName = GetUniqueSystemDirectoryNameForContainerQuery.InvokeAndWait(context, Container);
            var acpDirectory = context.Project.FileManager.GetActiveAddinDirectoryPath(uniqueContainerName, "ACP");

            var ACPPath = GetACPFile(context, dataObject, "ACPFileReference", this.ACPMode, acpDirectory, true);
            Trace.WriteLine(String.Format("ACP file location: {0} ", ACPPath), "ACP");
            var ACPPrePath = GetACPFile(context, dataObject, "ACPPreFileReference", this.ACPMode, acpDirectory, false);
            if (String.IsNullOrEmpty(ACPPrePath))
            {
                if (dataObject is ResultsDataObject)
                {
                    var errorMessage = (GetComponentStateQuery.InvokeAndWait(GetMasterComponentForContainerQuery.InvokeAndWait(dataObject.Container.ContainerReference)).State == State.PossiblyDirty) ?
                        "ACP-Post requires input from one or more sources. Please update all upstream components and refresh ACP-Post." :
                        "ACP-Post requires access to data from ACP-Pre which can not be found.";
                    throw new UserReadableFailureException(Message.Format(errorMessage)).SetIncludeCallStack(false);
                }
            }
            else
                Trace.WriteLine(String.Format("ACP Pre file location: {0} ", ACPPrePath), "ACP");
            var resultFilePaths = EvalResultFileLocations(context, dataObject);
            Trace.WriteLine(String.Format("{0} result files found:", resultFilePaths.Count), "ACP");
            Trace.Indent();
            foreach (var fileLocations in resultFilePaths)
            {
                Trace.WriteLine(fileLocations.ResultLocation, "ACP");
            }
            Trace.Unindent();

            // Collect all project input parameters
            String acpInputParameters = "";
            IEnumerable<DataReference> paramAdapterRefs;
            using (context.ContainerReadLock(Container))
            {
                paramAdapterRefs = context.Project.GetDataReferencesByType(Container, "ParameterAdapter");
            }
            foreach (DataReference paramAdapterRef in paramAdapterRefs)
            {
                DataReference paramRef = GetParametersForEntityPropertyQuery.InvokeAndWait(paramAdapterRef, "Value")[0];
                if (paramRef == null)
                    continue;
                Boolean isInput;
                using (context.ContainerReadLock(paramRef.Container))
                {
                    isInput = (ParameterUsage)context.Project.GetProperty(paramRef, "Usage") == ParameterUsage.Input;
                }
                if (!isInput)
                    continue;
                String paramRefValue;
                using (context.ContainerReadLock(Container))
                {
                    paramRefValue = context.Project.GetProperty(paramAdapterRef, "Value").ToString();
                }
                if (paramRefValue.IndexOf('[') > 0)
                    paramRefValue = paramRefValue.Substring(0, paramRefValue.IndexOf('[') - 1);

                acpInputParameters += "'" + paramAdapterRef.Name + "':'" + paramRefValue.Replace("\\", "\\\\").Replace("'", "\\'") + "', ";
            }

            Trace.WriteLine(String.Format("Collecting input parameters: {0}", acpInputParameters), "ACP");

            var pythonPath = WriteACPScript(acpDirectory, ACPPath, modelFileLocation, materialFileLocation, gbXMLFilePaths,
                ACPPrePath, resultFilePaths, materialApdlFileLocation, acpInputParameters);

            return pythonPath;
        }

        /// <summary>
        /// Writes the ACP script to the given file location.
        /// </summary>
        /// <param name="cwd">Current working directory (for the ACP script).</param>
        /// <param name="acpFilePath">File location of associated ACP file.</param>
        /// <param name="modelFileLocation">File location of Model input data.</param>
        /// <param name="materialFileLocation">File location of engineering data (MatML) input.</param>
        /// <param name="geometryFileLocations">List of file locations of geometry inputs.</param>
        /// <param name="acpPreFilePath">File location of associated ACP PRE file if any.</param>
        /// <param name="resultFileLocations">List of file locations of result inputs.</param>
        /// <param name="materialApdlFileLocation">File location of material information file.</param>
        /// <param name="acpInputParameters">A string representation of a JSon List of Parameters</param>
        /// <returns>The file location of the associated ACP Workbench script.</returns>
        public String WriteACPScript(String cwd, String acpFilePath, String modelFileLocation, String materialFileLocation,
            List<String> geometryFileLocations,
            String acpPreFilePath,
            List<ResultFileLocations> resultFileLocations,
            String materialApdlFileLocation, String acpInputParameters)
        {
            var fpath = System.IO.Path.Combine(cwd, "runACP.py");
            using (FileStream fs = new System.IO.FileStream(fpath, System.IO.FileMode.Create))
            using (StreamWriter streamWriter = new System.IO.StreamWriter(fs, Encoding.UTF8))
            {
                streamWriter.WriteLine("# -*- coding: utf-8 -*-");
                streamWriter.WriteLine("import compolyx");
                streamWriter.WriteLine("db = compolyx.DB()");
                if (this.SaveDatabase)
                {
                    streamWriter.WriteLine("db.save()");
                }
                if (this.CloseDatabase)
                {
                    streamWriter.WriteLine("db.close()");
                    streamWriter.WriteLine("compolyx.application.mode = '{0}'", this._acpSubMode);
                }
                streamWriter.Write("db.open( path=u'{0}', replace_workbench_inputs={{", acpFilePath.Replace("\\", "\\\\"));

                if (!String.IsNullOrEmpty(acpPreFilePath))
                {
                    streamWriter.Write("'open':{{'path':u'{0}'}}, ", acpPreFilePath.Replace("\\", "\\\\"));
                }
                if (!String.IsNullOrEmpty(modelFileLocation))
                {
                    streamWriter.Write("'import_model':{{'path':u'{0}'}}, ", modelFileLocation.Replace("\\", "\\\\"));
                }
                if (!String.IsNullOrEmpty(materialFileLocation))
                {
                    streamWriter.Write("'import_matml':{{'path':u'{0}', 'material_apdl_path':u'{1}'}}, ",
                        materialFileLocation.Replace("\\", "\\\\"),
                        materialApdlFileLocation.Replace("\\", "\\\\"));
                }
                if (geometryFileLocations != null && geometryFileLocations.Count > 0)
                {
                    streamWriter.Write("'create_cad_geometries':[");
                    foreach (var geometryFile in geometryFileLocations)
                    {
                        var geometryName = System.IO.Path.GetFileName(geometryFile);
                        streamWriter.Write("{{'name':'{0}', 'path':u'{1}', 'locked':True}}, ",
                            geometryName,
                            geometryFile.Replace("\\", "\\\\"));
                    }
                    streamWriter.Write("], ");
                }
                if (resultFileLocations != null && resultFileLocations.Count > 0)
                {
                    streamWriter.Write("'add_solutions':[");
                    var count = 1;
                    foreach (var resultLocation in resultFileLocations)
                    {
                        var resultName = string.Format("Solution {0}", count);
                        count++;
                        streamWriter.Write("{{'name':'{0}', 'ext_id':'{1}'", resultName, resultLocation.ComponentId);
                        if (!String.IsNullOrEmpty(resultLocation.ResultLocation))
                        {
                            streamWriter.Write(", 'path':u'{0}'", resultLocation.ResultLocation.Replace("\\", "\\\\"));
                        }
                        if (resultLocation.MappingFileLocations != null && resultLocation.MappingFileLocations.Count > 0)
                        {
                            streamWriter.Write(", 'renumbering_mapping_paths':[{0}]",
                                String.Join(",", resultLocation.MappingFileLocations.Select(mappingLoc => String.Format("u'{0}'", mappingLoc.Replace("\\", "\\\\")))));
                        }
                        streamWriter.Write("},");
                    }
                    streamWriter.Write("], ");
                }
                if (!String.IsNullOrEmpty(acpInputParameters))
                {
                    streamWriter.Write("'parameters':{");
                    streamWriter.Write(acpInputParameters);
                    streamWriter.Write("}, ");
                }
                streamWriter.Write("})\n");
                streamWriter.Write(this.AppendToRunScript);
            }
            return fpath;
        }

        /// <summary>
        /// Searches for the specifed ACP file, and creates a new ACP file if required.
        /// </summary>
        /// <param name="context">The current context.</param>
        /// <param name="dataObject">The owner data object.</param>
        /// <param name="fileType">Type of the file.</param>
        /// <param name="acpMode">The acp mode.</param>
        /// <param name="cwd">The current working directory.</param>
        /// <param name="create">if set to <c>true</c> [create].</param>
        /// <returns>The path to the ACP file, null if no file was provided and create == false.</returns>
        private static String GetACPFile(IFullContext context, DataObject dataObject, String fileType, String acpMode, String cwd, Boolean create)
        {
            String ACPPath = null;

            DataReference ACPFile = dataObject.GetProperty(fileType) as DataReference;
            if (ACPFile == null)
            {
                if (create)
                {
                    // Create a default ACP file if one does not already exist
                    var functionality = char.ToUpper(acpMode[0]) + acpMode.Substring(1);
                    ACPPath = System.IO.Path.Combine(cwd, string.Format("ACP-{0}.acp", functionality));
                    WriteACPHeader(ACPPath);
                    var fileTypeRef = GetFileTypeQuery.InvokeAndWait(context, "ACPFile");
                    ACPFile = RegisterFileCommand.InvokeAndWait(context, ACPPath, null, fileTypeRef);
                    AssociateFileWithContainerCommand.InvokeAndWait(context, ACPFile, dataObject.Container.ContainerReference);
                    DataModelHelper.SetProperty<DataReference>(context, dataObject.GetDataReference(), fileType, ACPFile);
                }
            }
            else
            {
                ACPPath = DataModelHelper.GetProperty<string>(context, ACPFile, "Location");
            }
            Utilities.BackupFile(context, ACPPath, false);
            DataModelHelper.SetProperty<bool>(context, dataObject.GetDataReference(), "ShouldBackup", false);
            return ACPPath;
        }

        /// <summary>
        /// Writes a new ACP database header to the given file location.
        /// </summary>
        /// <param name="ACPFilePath">The file location to store the header at.</param>
        private static void WriteACPHeader(string ACPFilePath)
        {
            System.IO.StreamWriter streamWriter = new System.IO.StreamWriter(ACPFilePath);
            streamWriter.WriteLine("#");
            streamWriter.WriteLine("# ACP Database File");
            streamWriter.WriteLine("#");
            streamWriter.WriteLine("# (c) 2005 - 2014 by");
            streamWriter.WriteLine("# Example Vendor Ltd");
            streamWriter.WriteLine("#");
            streamWriter.WriteLine("# Product: Composite PrepPost");
            streamWriter.WriteLine("# Version: {0}", Constants.ACPVersion);
            streamWriter.WriteLine("# Revision: {0}", Constants.ACPRevision);
            streamWriter.WriteLine("# Written: {0}",
                System.DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"));
            streamWriter.WriteLine("#");
            streamWriter.WriteLine("import compolyx");
            streamWriter.WriteLine("db = compolyx.DB()");
            streamWriter.WriteLine("db.file_revision = {0}", Constants.ACPRevision);
            streamWriter.Close();
        }

        /// <summary>
        /// Processes the results data and returns a list of result files and their associated
        /// mapping files.
        /// </summary>
        /// <param name="context">The Ansys current context.</param>
        /// <param name="dataObject">The owner data object.</param>
        /// <returns>List of ResultFileLocations (empty if no results data is available).</returns>
        public List<ResultFileLocations> EvalResultFileLocations(IFullContext context, DataObject dataObject)
        {
            var resultFilePaths = new List<ResultFileLocations>();
            if (dataObject is ResultsDataObject)
            {
                var acpRenumberingInformation = dataObject.GetProperty("AcpRenumberingInformation") as List<List<DataReference>>;
                var resultsTransferDataReferences = dataObject.GetProperty("ResultsDataTransfers") as List<DataReference>;
                var resultsContainerNames = dataObject.GetProperty("ResultContainerNames") as List<string>;
                if (resultsTransferDataReferences != null) 
                {
                    if (resultsTransferDataReferences.Count > 0)
                    {
                        using (var mappingEnumerator = acpRenumberingInformation.GetEnumerator())
                        using (var containerNameEnumerator = resultsContainerNames.GetEnumerator())
                        {
                            foreach (var resultsTransferRef in resultsTransferDataReferences)
                            {
                                String resultLocation = null;
                                if (resultsTransferRef != null)
                                {
                                    resultLocation = DataModelHelper.GetProperty<string>(context, resultsTransferRef, "Location");
                                }
                                var mappingTransferDataReferences = mappingEnumerator.MoveNext() ? mappingEnumerator.Current : null;
                                var resultContainerName = containerNameEnumerator.MoveNext() ? containerNameEnumerator.Current : "";
                                var resultFile = new ResultFileLocations { ResultLocation = resultLocation, ComponentId = resultContainerName };
                                List<string> mappingFileLocations = null;
                                if (mappingTransferDataReferences != null)
                                {
                                    mappingFileLocations = new List<string>();
                                    foreach (var mappingTransferDataReference in mappingTransferDataReferences.Where(dataRef => dataRef != null))
                                    {
                                        using (context.ContainerReadLock(mappingTransferDataReference.Container))
                                        {
                                            mappingFileLocations.Add((String) context.Project.GetProperty(mappingTransferDataReference, "Location"));
                                        }
                                    }
                                }
                                resultFile.MappingFileLocations = mappingFileLocations;
                                resultFilePaths.Add(resultFile);
                            }
                        }
                        Trace.WriteLine(String.Format("{0} result files found:", resultFilePaths.Count), "ACP");
                        Trace.Indent();
                        foreach (var resultFile in resultFilePaths)
                        {
                            Trace.WriteLine(resultFile.ResultLocation);
                            if (resultFile.MappingFileLocations != null)
                            {
                                Trace.WriteLine(String.Format("{0} mapping files found:", resultFile.MappingFileLocations.Count), "ACP");
                                Trace.Indent();
                                foreach (var mappingLocation in resultFile.MappingFileLocations)
                                {
                                    Trace.WriteLine(mappingLocation);
                                }
                                Trace.Unindent();
                            }
                        }
                        Trace.Unindent();
                    }
                }
            }
            return resultFilePaths;
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, DataContainerReference Container, bool BatchMode, string ACPMode, string AppendToRunScript)
        {
            StartACP command = Create(Container, BatchMode, ACPMode, AppendToRunScript);
            return context.InvokeAsync(command);
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, DataContainerReference Container, bool BatchMode, string ACPMode, string AppendToRunScript)
        {
            StartACP command = Create(Container, BatchMode, ACPMode, AppendToRunScript);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, bool BatchMode, string ACPMode, string AppendToRunScript)
        {
            StartACP command = Create(Container, BatchMode, ACPMode, AppendToRunScript);
            return context.InvokeAsync(progressMonitor, command);
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, IProgressMonitor progressMonitor, DataContainerReference Container, bool BatchMode, string ACPMode, string AppendToRunScript)
        {
            StartACP command = Create(Container, BatchMode, ACPMode, AppendToRunScript);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            configuration.ProgressMonitor = progressMonitor;
            context.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, bool BatchMode, string ACPMode, string AppendToRunScript)
        {
            StartACP command = Create(Container, BatchMode, ACPMode, AppendToRunScript);
            return context.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(IProtectedContext context, InvokeConfiguration invokeConfiguration, DataContainerReference Container, bool BatchMode, string ACPMode, string AppendToRunScript)
        {
            StartACP command = Create(Container, BatchMode, ACPMode, AppendToRunScript);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            context.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(DataContainerReference Container, bool BatchMode, string ACPMode, string AppendToRunScript)
        {
            StartACP command = Create(Container, BatchMode, ACPMode, AppendToRunScript);
            return CurrentContext.AsCommandContext.InvokeAsync(command);
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(DataContainerReference Container, bool BatchMode, string ACPMode, string AppendToRunScript)
        {
            StartACP command = Create(Container, BatchMode, ACPMode, AppendToRunScript);
            InvokeConfiguration configuration = new InvokeConfiguration();
            configuration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(configuration, command).Wait();
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static CommandAsyncResult InvokeAsync(InvokeConfiguration invokeConfiguration, DataContainerReference Container, bool BatchMode, string ACPMode, string AppendToRunScript)
        {
            StartACP command = Create(Container, BatchMode, ACPMode, AppendToRunScript);
            return CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command);
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static void InvokeAndWait(InvokeConfiguration invokeConfiguration, DataContainerReference Container, bool BatchMode, string ACPMode, string AppendToRunScript)
        {
            StartACP command = Create(Container, BatchMode, ACPMode, AppendToRunScript);
            invokeConfiguration = invokeConfiguration.Clone();
            invokeConfiguration.WillBeWaitedFor = true;
            CurrentContext.AsCommandContext.InvokeAsync(invokeConfiguration, command).Wait();
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static StartACP Create()
        {
            return new StartACP();
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static StartACP Create(DataContainerReference Container, bool BatchMode, string ACPMode)
        {
            StartACP command = new StartACP();
            command.SetContainer(Container);
            command.SetBatchMode(BatchMode);
            command.SetACPMode(ACPMode);
            return command;
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static StartACP Create(DataContainerReference Container, bool BatchMode, string ACPMode, string AppendToRunScript)
        {
            StartACP command = Create(Container, BatchMode, ACPMode);
            command.SetAppendToRunScript(AppendToRunScript);
            return command;
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public StartACP SetContainer(DataContainerReference new_Container)
        {
            Container = new_Container;
            _arguments_.Add("Container");
            return this;
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public StartACP SetBatchMode(bool new_BatchMode)
        {
            BatchMode = new_BatchMode;
            _arguments_.Add("BatchMode");
            return this;
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public StartACP SetACPMode(string new_ACPMode)
        {
            ACPMode = new_ACPMode;
            _arguments_.Add("ACPMode");
            return this;
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public StartACP SetAppendToRunScript(string new_AppendToRunScript)
        {
            AppendToRunScript = new_AppendToRunScript;
            _arguments_.Add("AppendToRunScript");
            return this;
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProtectedContext context)
        {
            context.InvokeAsync(this).Wait();
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProtectedContext context)
        {
            return context.InvokeAsync(this);
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public void InvokeAndWait(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            context.InvokeAsync(progressMonitor, this).Wait();
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public CommandAsyncResult InvokeAsync(IProgressMonitor progressMonitor, IProtectedContext context)
        {
            return context.InvokeAsync(progressMonitor, this);
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public IEnumerable<string> _SpecifiedArguments_
        {
            get { return _argumentsList_; }
            set { _argumentsList_ = new List<string>(value); }
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        public static string _GetDocumentation_(string paramName)
        {
            return null;
        }

        [GeneratedCode("Ansys.Core.CodeGeneration", "0.0")]
        private List<string> _arguments_
        {
            get
            {
                if (_argumentsList_ == null)
                {
                    _argumentsList_ = new List<string>();
                }
                return _argumentsList_;
            }
        }

        /// <summary>
        /// Represents an object for storing renumbering information of a result file.
        /// </summary>
        public struct ResultFileLocations
        {
            /// <summary>
            /// The name of the result (actually the name of the container it lives in).
            /// </summary>
            public string ComponentId;
            /// <summary>
            /// The file location of the result.
            /// </summary>
            public string ResultLocation;
            /// <summary>
            /// List of file locations of renumbering mapping files associated with the result.
            /// </summary>
            public List<string> MappingFileLocations;
        } 
    }
}
