// Stand-in for the host framework's project: its containers, its directory on disk with the file
// manager, and the schematic of systems and components that own the containers.
using System;
using System.Collections.Generic;
using ReadOnlyCollection = System.Collections.ObjectModel.ReadOnlyCollection<Ansys.Core.DataModel.DataReference>;
using System.IO;
using System.Linq;
using Ansys.Core.Commands;
using Ansys.Core.DataModel;
using Ansys.Core.DataModel.DataObjects;
using Ansys.Utilities.Collections;

namespace Ansys.Core.DataModel.ProjectSystem
{
    public interface IReadDataModel
    {
        object GetProperty(DataReference reference, string name);
    }

    /// <summary>The reference to one container of the project.</summary>
    public class DataContainerReference
    {
        internal DataContainerReference(Project project, string type, string name, DataContainerObject containerObject)
        {
            Project = project; Type = type; Name = name; ContainerObject = containerObject;
        }

        internal Project Project { get; }
        internal DataContainerObject ContainerObject { get; set; }
        internal bool Deleted { get; set; }
        public string Name { get; }
        public string Type { get; }
        public string BaseName => Name;
        public bool IsAlive => !Deleted;
        public override string ToString() => Name;
    }

    /// <summary>Makes a container command reachable from a journal as a method of the container.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
    public class DataContainerMethodForJournalingAttribute : Attribute
    {
        public DataContainerMethodForJournalingAttribute(string containerType, string methodName) { ContainerType = containerType; MethodName = methodName; }
        public string ContainerType { get; }
        public string MethodName { get; }
    }

    /// <summary>The data model of one project: containers keyed by reference, and its files.</summary>
    public class Project : IReadDataModel
    {
        private readonly List<DataContainerReference> containers = new List<DataContainerReference>();
        private readonly Dictionary<DataContainerReference, HashSet<string>> signals = new Dictionary<DataContainerReference, HashSet<string>>();

        public Project(string directory)
        {
            Directory.CreateDirectory(directory);
            ProjectDirectory = directory;
            FileManager = new FileManager(this);
            Schematic = (DataObjectContainer)AddContainer(new DataObjectContainer("Schematic"), "Schematic", null).ContainerObject;
        }

        public string ProjectDirectory { get; internal set; }
        /// <summary>The host's context of this project.</summary>
        public object Context { get; set; }
        public FileManager FileManager { get; }
        internal DataObjectContainer Schematic { get; }
        internal IEnumerable<DataContainerReference> Containers => containers.Where(c => c.IsAlive);
        /// <summary>The number of the last parameter made (P1, P2, ...): no number is handed out twice.</summary>
        internal int LastParameterNumber { get; set; }

        public DataContainerReference AddContainer(DataContainerObject containerObject, string name, ContainerKey key)
        {
            var type = (containerObject as DataObjectContainer)?.ContainerType ?? name;
            var reference = new DataContainerReference(this, type, name, containerObject);
            if (containerObject is DataObjectContainer doc) doc.ContainerReference = reference;
            containers.Add(reference);
            return reference;
        }

        internal void DeleteContainer(DataContainerReference container) => container.Deleted = true;

        public string GetContainerType(DataContainerReference container) => container.Type;
        public IEnumerable<DataContainerReference> GetContainersByType(string type) => Containers.Where(c => c.Type == type).ToList();
        public DataContainerObject GetContainerObject(DataContainerReference container, ContainerKey key) => container.ContainerObject;

        public ReadOnlyCollection GetAllDataReferences(DataContainerReference container) =>
            ((container.ContainerObject as DataObjectContainer)?.GetAllDataObjects().Select(o => o.GetDataReference()).ToList() ?? new List<DataReference>()).AsReadOnly();

        public ReadOnlyCollection GetDataReferencesByType(DataContainerReference container, string type) =>
            GetAllDataReferences(container).Where(r => r.Type == type).ToList().AsReadOnly();

        public object GetProperty(DataReference reference, string name) => reference.Target.GetProperty(name);
        public void SetProperty(DataReference reference, string name, object value) => reference.Target.SetProperty(name, value);

        public ReadOnlyDictionary<string, object> GetProperties(DataReference reference)
        {
            var values = new Dictionary<string, object>();
            var target = reference.Target;
            if (target is DynamicDataObject dynamic)
                foreach (var name in dynamic.PropertyNames) values[name] = dynamic.GetProperty(name);
            else
                foreach (var member in target.GetType().GetFields().Cast<System.Reflection.MemberInfo>().Concat(target.GetType().GetProperties()))
                    if (member.DeclaringType != typeof(DataObject) && member.DeclaringType != typeof(PropertyObject)
                        && (member is System.Reflection.FieldInfo || ((System.Reflection.PropertyInfo)member).GetIndexParameters().Length == 0))
                        values[member.Name] = target.GetProperty(member.Name);
            return new ReadOnlyDictionary<string, object>(values);
        }

        public void SetProperties(DataReference reference, IDictionary<string, object> values)
        {
            foreach (var pair in values) reference.Target.SetProperty(pair.Key, pair.Value);
        }

        public T Bind<T>(DataReference reference) where T : class => reference?.Target as T;
        public bool Implements<T>(DataReference reference) => reference?.Target is T;

        public void SignalModified(DataContainerReference container) => SetContainerSignal(container, "Modified");
        public void SignalRefreshed(DataContainerReference container) => SetContainerSignal(container, "Refreshed");
        public void SetContainsSignificantData(DataContainerReference container) => SetContainerSignal(container, "SignificantData");
        public void SignalOutputsPartiallyGenerated(DataContainerReference container, IEnumerable<string> outputs) => SetContainerSignal(container, "OutputsPartiallyGenerated");

        /// <summary>Records what a container signalled; a modification clears its updated state.</summary>
        internal void SetContainerSignal(DataContainerReference container, string signal)
        {
            if (signal != "Refreshed") versions[container] = Version(container) + 1;
            if (!signals.TryGetValue(container, out var set)) signals[container] = set = new HashSet<string>();
            if (signal == "Modified") { set.Remove("Updated"); set.Remove("OutputsGenerated"); }
            if (signal == "Updated" || signal == "OutputsGenerated") set.Remove("Modified");
            set.Add(signal);
        }

        private readonly Dictionary<DataContainerReference, int> versions = new Dictionary<DataContainerReference, int>();
        private readonly Dictionary<(DataContainerReference, DataContainerReference), int> seen = new Dictionary<(DataContainerReference, DataContainerReference), int>();

        /// <summary>How often a container has changed.</summary>
        public int Version(DataContainerReference container) => versions.TryGetValue(container, out var v) ? v : 0;

        /// <summary>Whether the source changed since the container last took its data, and notes that it now has.</summary>
        public bool TakeChange(DataContainerReference container, DataContainerReference source)
        {
            var changed = !seen.TryGetValue((container, source), out var v) || v != Version(source);
            seen[(container, source)] = Version(source);
            return changed;
        }

        public bool HasSignal(DataContainerReference container, string signal) => signals.TryGetValue(container, out var set) && set.Contains(signal);
    }

    /// <summary>The project's files: registered file references, their types and the container associations.</summary>
    public class FileManager
    {
        private readonly Project project;
        private readonly DataObjectContainer files;
        private readonly Dictionary<string, string[]> fileTypes = new Dictionary<string, string[]>();

        internal FileManager(Project project)
        {
            this.project = project;
            files = new DataObjectContainer("FileManager");
            ContainerReference = project.AddContainer(files, "FileManager", null);
        }

        public DataContainerReference ContainerReference { get; }
        public string DesignPointWorkDirectoryName { get; set; } = "dp0";
        public List<DataReference> CurrentFiles => files.GetDataEntitiesByType("FileReference").ToList();

        /// <summary>The add-in's folder for one system: dp0/&lt;system&gt;/&lt;addin&gt;.</summary>
        public string GetActiveAddinDirectoryPath(string systemDirectoryName, string addinName)
        {
            var path = Path.Combine(project.ProjectDirectory, DesignPointWorkDirectoryName, systemDirectoryName, addinName);
            Directory.CreateDirectory(path);
            return path;
        }

        public void RegisterFileType(string name, string[] extensions) => fileTypes[name] = extensions ?? new string[0];

        internal DataReference GetFileType(string name)
        {
            var existing = files.GetDataEntitiesByType("FileType").FirstOrDefault(r => r.Name == name);
            if (existing != null) return existing;
            var type = new DynamicDataObject("FileType", name, files);
            type.SetProperty("Extensions", fileTypes.TryGetValue(name, out var ext) ? ext : new string[0]);
            return type.GetDataReference();
        }

        internal DataReference GetFileTypeOfFile(string path)
        {
            var extension = Path.GetExtension(path).TrimStart('.').ToLowerInvariant();
            var name = fileTypes.FirstOrDefault(t => t.Value.Contains(extension)).Key ?? "AnyFile";
            return GetFileType(name);
        }

        internal DataReference GetRegisteredFile(string path) =>
            CurrentFiles.FirstOrDefault(r => string.Equals(Path.GetFullPath((string)r.Target.GetProperty("Location")), Path.GetFullPath(path), StringComparison.Ordinal));

        internal DataReference RegisterFile(string path, DataReference fileType)
        {
            var existing = GetRegisteredFile(path);
            if (existing != null) return existing;
            var file = new DynamicDataObject("FileReference", Path.GetFileName(path) + "#" + files.GetAllDataObjects().Count(), files);
            file.SetProperty("Location", Path.GetFullPath(path));
            file.SetProperty("FileType", fileType ?? GetFileTypeOfFile(path));
            file.SetProperty("Containers", new List<DataContainerReference>());
            return file.GetDataReference();
        }

        internal void Associate(DataReference file, DataContainerReference container)
        {
            var list = (List<DataContainerReference>)file.Target.GetProperty("Containers");
            if (!list.Contains(container)) list.Add(container);
        }

        internal void Disassociate(DataReference file, DataContainerReference container) =>
            ((List<DataContainerReference>)file.Target.GetProperty("Containers")).Remove(container);

        /// <summary>Drops a file from the project; the file stays on disk for the caller to back up.</summary>
        internal void Unregister(DataReference file) => files.DeleteDataObject(file.Target);

        /// <summary>Copies a file into the project's backup folder.</summary>
        public void BackupFile(string path)
        {
            if (!File.Exists(path)) return;
            File.Copy(path, BackupPath(path), true);
        }

        /// <summary>Moves a file into the project's backup folder.</summary>
        public void MoveFileToBackup(string path)
        {
            if (!File.Exists(path)) return;
            var target = BackupPath(path);
            if (File.Exists(target)) File.Delete(target);
            File.Move(path, target);
        }

        private string BackupPath(string path)
        {
            var directory = Path.Combine(project.ProjectDirectory, "backup");
            Directory.CreateDirectory(directory);
            return Path.Combine(directory, Path.GetFileName(path));
        }
    }
}

namespace Ansys.Core.FileManagement
{
    using Ansys.Core.DataModel.ProjectSystem;

    public static class FileReferenceEntityReader
    {
        public static List<DataContainerReference> GetContainerAssociations(DataReference file, IReadDataModel project) =>
            new List<DataContainerReference>((List<DataContainerReference>)file.Target.GetProperty("Containers"));

        public static long GetReferenceCount(DataReference file, IReadDataModel project) => GetContainerAssociations(file, project).Count;
    }
}
