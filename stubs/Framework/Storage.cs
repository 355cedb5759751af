// Stand-in for the host framework's project file: the add-in's cells saved in the host's XML storage
// shape (Containers / Container with "container-type" / Object with "class-type", "sub-name" and
// "member-data"), and opened again through the add-in's migration handlers, CreateContainer and
// OnContainerLoad.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Ansys.Core.Commands;
using Ansys.Core.DataModel;
using Ansys.Core.DataModel.DataObjects;
using Ansys.Core.DataModel.ProjectSystem;
using Ansys.Core.Persistence;
using Ansys.Core.Persistence.Migration;

namespace Ansys.Core.Addins
{
    public partial class Host
    {
        /// <summary>The version of the host that writes project files.</summary>
        public static readonly Version FrameworkVersion = new Version(18, 2, 0, 0);
        private const string ProjectFile = "project.xml";
        private readonly PersistDataHelper helper = new PersistDataHelper();

        /// <summary>Saves the project, to another folder when one is given (its files go along).</summary>
        public string SaveProject(string folder)
        {
            Raise("ProjectAboutToSave", null, ("FilePath", folder));
            // A relative folder is one beside the project's own.
            folder = folder == null ? null : Path.GetFullPath(folder, Path.GetDirectoryName(Path.GetFullPath(Project.ProjectDirectory)));
            if (folder != null && folder != Path.GetFullPath(Project.ProjectDirectory)) MoveProject(folder);
            var containers = new XElement("Containers");
            var cells = Schematic.Components(Context).Where(c => c.Template != null && c.ContainerReference.IsAlive
                && (c.ContainerReference.Type.StartsWith("Upstream:") || ((TemplateEntity)c.Template.Target).Record.Roles.ContainsKey("Creating"))).ToList();
            foreach (var component in cells)
            {
                var container = (DataObjectContainer)component.ContainerReference.ContainerObject;
                containers.Add(new XElement("Container", new XAttribute("container-type", container.ContainerType), new XAttribute("name", component.ContainerReference.Name),
                    new XAttribute("system", component.System.Name), new XAttribute("template", component.Template.Name),
                    component.System.Properties.TryGetValue("AnalysisType", out var analysis) ? new XAttribute("analysis-type", analysis[0]) : null,
                    container.GetAllDataObjects().Select(o => new XElement("Object", new XAttribute("class-type", o.TypeName), new XAttribute("sub-name", o.Name),
                        new XAttribute("member-data", helper.ConvertDictionaryToString(Persisted(o))), Augmented(o)))));
            }
            // A link that landed on a solution's Model cell is kept as a link to the solution, where opening lands it again.
            var links = cells.SelectMany(to => to.System.Components.Select(Schematic.Of).Where(c => c == to || c.Name == "Model").SelectMany(receiver => receiver.Sources.Select(from =>
                new XElement("Link", new XAttribute("source", from.ContainerReference.Name), new XAttribute("target", to.ContainerReference.Name),
                    receiver.LinkTypes.TryGetValue(from, out var type) ? new XAttribute("type", type) : null))));
            var parameters = Project.Schematic.GetDataEntitiesByType("Parameter").Select(p => p.Target).Where(p => p.GetProperty("Entity") is DataReference e && e.IsAlive)
                .Select(p => new XElement("Parameter", new XAttribute("name", p.Name), new XAttribute("display-text", p.GetProperty("DisplayText")), new XAttribute("usage", p.GetProperty("Usage")),
                    new XAttribute("container", ((DataReference)p.GetProperty("Entity")).Container.Name), new XAttribute("entity", ((DataReference)p.GetProperty("Entity")).Name),
                    new XAttribute("property", p.GetProperty("Property"))));
            var path = Path.Combine(Project.ProjectDirectory, ProjectFile);
            new XDocument(new XElement("Project", new XAttribute("framework-version", FrameworkVersion),
                new XAttribute("persistable-model-version", Addin.Version), containers, new XElement("Links", links), new XElement("Parameters", new XAttribute("last-number", Project.LastParameterNumber), parameters))).Save(path);
            Raise("ProjectSaved", null, ("FilePath", path));
            return path;
        }

        /// <summary>Opens a project file into this (new) project: its folder is copied into the project's,
        /// the add-in's migrations run on an older file, and each container is made and loaded by the add-in.</summary>
        public void OpenProject(string file)
        {
            CopyTree(Path.GetDirectoryName(Path.GetFullPath(file)), Project.ProjectDirectory);
            var root = XDocument.Load(file).Root;
            Migrate(root);
            foreach (var element in root.Element("Containers").Elements("Container"))
            {
                var type = (string)element.Attribute("container-type");
                var name = (string)element.Attribute("name");
                if (type.StartsWith("Upstream:"))
                {
                    OpenUpstream(element, name, type.Substring(9));
                    continue;
                }
                var container = (DataObjectContainer)Addin.CreateContainer(type);
                var reference = Project.AddContainer(container, name, null);
                // What objects added to their persisted form is processed once the whole container is loaded.
                var loaded = element.Elements("Object").Select(item => (item, entity: Load(item, container, reference))).Where(l => l.entity != null).ToList();
                foreach (var (item, entity) in loaded) entity.ProcessAugmentedPersistedData(AugmentedOf(item), Context);
                Addin.OnContainerLoad(container, reference, new PersistenceContext());
                var template = Project.Schematic.GetDataObjectsByType<TemplateEntity>().First(t => t.Record.Roles.TryGetValue("Creating", out var c) && Commands.Creates(c, type));
                AddSystem(name, template, (string)element.Attribute("system") ?? type, type == "ACP.Addin:SetupContainer" ? "Setup" : "Results", reference);
            }
            foreach (var link in root.Element("Links")?.Elements("Link") ?? Enumerable.Empty<XElement>())
                Link(Cells[(string)link.Attribute("source")], Cells[(string)link.Attribute("target")], (string)link.Attribute("type"));
            Project.LastParameterNumber = (int?)root.Element("Parameters")?.Attribute("last-number") ?? 0;
            foreach (var saved in root.Element("Parameters")?.Elements("Parameter") ?? Enumerable.Empty<XElement>())
            {
                var parameter = new DynamicDataObject("Parameter", (string)saved.Attribute("name"), Project.Schematic);
                parameter.SetProperty("DisplayText", (string)saved.Attribute("display-text"));
                parameter.SetProperty("Usage", Enum.Parse(typeof(Ansys.ParameterManager.Data.ParameterUsage), (string)saved.Attribute("usage")));
                parameter.SetProperty("Entity", Project.GetAllDataReferences(Cells[(string)saved.Attribute("container")]).First(r => r.Name == (string)saved.Attribute("entity")));
                parameter.SetProperty("Property", (string)saved.Attribute("property"));
            }
        }

        /// <summary>An upstream cell of the project file, made again from its file and properties.</summary>
        private void OpenUpstream(XElement element, string name, string type)
        {
            var data = helper.ConvertStringToDictionary((string)element.Element("Object").Attribute("member-data"));
            var properties = data.Keys.Cast<string>().Where(k => k != "TransferFile" && k != "GeomFileReference" && k != "AuxiliaryFiles")
                .ToDictionary(k => k, k => FromText((string)data[k], typeof(object), null));
            properties["Template"] = (string)element.Attribute("template");
            if (element.Attribute("analysis-type") != null) properties["AnalysisType"] = (string)element.Attribute("analysis-type");
            var container = CreateUpstream(name, type, Path.Combine(Project.ProjectDirectory, ((string)data["TransferFile"]).Trim('"').Substring(5)), properties);
            Project.GetAllDataReferences(container)[0].Target.ProcessAugmentedPersistedData(AugmentedOf(element.Element("Object")), Context);
        }

        /// <summary>What an object adds to its persisted data, kept beside its members as JSON.</summary>
        private XAttribute Augmented(DataObject item)
        {
            var added = new Dictionary<string, object>();
            item.AugmentPersistedData(added, Context);
            return added.Count == 0 ? null : new XAttribute("augmented-data", System.Text.Json.JsonSerializer.Serialize(added));
        }

        private static Ansys.Utilities.Collections.ReadOnlyDictionary<string, object> AugmentedOf(XElement element)
        {
            var augmented = (string)element.Attribute("augmented-data");
            return new Ansys.Utilities.Collections.ReadOnlyDictionary<string, object>(augmented == null ? new Dictionary<string, object>()
                : (Dictionary<string, object>)FromJson(System.Text.Json.JsonDocument.Parse(augmented).RootElement));
        }

        private static object FromJson(System.Text.Json.JsonElement json)
        {
            switch (json.ValueKind)
            {
                case System.Text.Json.JsonValueKind.Object: return json.EnumerateObject().ToDictionary(p => p.Name, p => FromJson(p.Value));
                case System.Text.Json.JsonValueKind.Number: return json.TryGetInt32(out var number) ? number : (object)json.GetDouble();
                case System.Text.Json.JsonValueKind.True: return true;
                case System.Text.Json.JsonValueKind.False: return false;
                case System.Text.Json.JsonValueKind.String: return json.GetString();
                default: return null;
            }
        }

        private void Migrate(XElement root)
        {
            var model = Version.Parse((string)root.Attribute("persistable-model-version") ?? "0.0");
            var framework = Version.Parse((string)root.Attribute("framework-version") ?? "0.0");
            foreach (var handler in LoadContext.MigrationManager.Handlers.Where(h => model < h.TargetPersistableModelVersion || framework < h.TargetFrameworkVersion))
                Visit(handler, root);
        }

        private static void Visit(MigrationHandlerBase handler, XElement element)
        {
            if (!handler.Visit(new XmlStorageObject(element), new XmlStorageVisitorContext())) return;
            foreach (var child in element.Elements().ToList()) Visit(handler, child);
        }

        /// <summary>An object's persisted values: its properties, then what it adds itself.</summary>
        private System.Collections.Specialized.OrderedDictionary Persisted(DataObject item)
        {
            var values = new System.Collections.Specialized.OrderedDictionary();
            foreach (var pair in Project.GetProperties(item.GetDataReference()))
            {
                var text = ToText(pair.Value);
                if (text != null) values[pair.Key] = text;
            }
            return values;
        }

        private DataObject Load(XElement element, DataObjectContainer container, DataContainerReference reference)
        {
            var type = (string)element.Attribute("class-type");
            var name = (string)element.Attribute("sub-name");
            var entityType = Addin.GetType().Assembly.GetTypes().FirstOrDefault(t => typeof(DataObject).IsAssignableFrom(t) && !t.IsAbstract
                && (t.GetCustomAttribute<DataEntityAttribute>()?.Name ?? t.Name) == type && t.GetConstructor(new[] { typeof(string), typeof(DataObjectContainer) }) != null);
            var item = entityType != null ? (DataObject)Activator.CreateInstance(entityType, name, container)
                : type == "ParameterAdapter" ? new DynamicDataObject(type, name, container) : null;
            if (item == null) return null;
            var data = helper.ConvertStringToDictionary((string)element.Attribute("member-data") ?? "{}");
            foreach (DictionaryEntry pair in data)
            {
                var key = (string)pair.Key;
                var member = PropertyValues.Member(item.GetType(), key);
                if ((member != null && !(member is PropertyInfo property && !property.CanWrite)) || item is DynamicDataObject)
                    item.SetProperty(key, FromText((string)pair.Value, member == null ? typeof(object) : PropertyValues.MemberType(member), reference));
            }
            return item;
        }

        /// <summary>A value as the project file writes it; null for what it does not keep.</summary>
        private string ToText(object value)
        {
            switch (value)
            {
                case null: return "None";
                case bool flag: return flag ? "True" : "False";
                case string text: return "\"" + text + "\"";
                case Enum named: return "\"" + named + "\"";
                case Quantity quantity: return "\"" + quantity + "\"";
                case DataReference file when file.Type == "FileReference":
                    return "\"file:" + Path.GetRelativePath(Project.ProjectDirectory, (string)file.Target.GetProperty("Location")) + "\"";
                case DataReference _: return null;
                case IFormattable number: return number.ToString(null, CultureInfo.InvariantCulture);
                case IEnumerable list when value is List<string> || value is List<DataReference>:
                    var items = list.Cast<object>().Select(ToText).ToList();
                    return items.Contains(null) ? null : "[" + string.Join("; ", items) + "]";
                default: return null;
            }
        }

        private object FromText(string text, Type type, DataContainerReference container)
        {
            text = text.Trim();
            if (text == "None") return null;
            if (text.StartsWith("["))
            {
                var items = text.Trim('[', ']').Split(';').Select(t => t.Trim()).Where(t => t.Length > 0);
                if (type == typeof(List<string>)) return items.Select(t => (string)FromText(t, typeof(string), container)).ToList();
                var references = items.Select(t => FromText(t, typeof(DataReference), container)).OfType<DataReference>().ToList();
                return type == typeof(DataReferenceSet) ? new DataReferenceSet(references) : references;
            }
            if (text.StartsWith("\"")) text = text.Trim('"');
            if (text.StartsWith("file:"))
            {
                var file = Project.FileManager.RegisterFile(Path.Combine(Project.ProjectDirectory, text.Substring(5)), null);
                if (container != null) Project.FileManager.Associate(file, container);
                return file;
            }
            var quantity = System.Text.RegularExpressions.Regex.Match(text, @"^(\S+) \[(.*)\]$");
            if (type == typeof(object) && quantity.Success) return new Quantity(double.Parse(quantity.Groups[1].Value, CultureInfo.InvariantCulture), quantity.Groups[2].Value);
            if (type == typeof(object)) return bool.TryParse(text, out var flag) ? flag : (object)text;
            return PropertyValues.Convert(text == "True" || text == "False" ? (object)(text == "True") : text, type);
        }

        /// <summary>A save to another folder: the project's files go along and its file references follow them.</summary>
        private void MoveProject(string folder)
        {
            var old = Path.GetFullPath(Project.ProjectDirectory);
            CopyTree(old, folder);
            foreach (var file in Project.FileManager.CurrentFiles)
            {
                var location = (string)file.Target.GetProperty("Location");
                if (location.StartsWith(old + Path.DirectorySeparatorChar)) file.Target.SetProperty("Location", Path.Combine(folder, location.Substring(old.Length + 1)));
            }
            Project.ProjectDirectory = folder;
        }

        private static void CopyTree(string from, string to)
        {
            if (Path.GetFullPath(from) == Path.GetFullPath(to)) return;
            foreach (var file in Directory.GetFiles(from, "*", SearchOption.AllDirectories))
            {
                var target = Path.Combine(to, Path.GetRelativePath(from, file));
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(file, target, true);
            }
        }
    }
}
