// Stand-in for the host framework's add-in loading: the load contexts, the add-in base class, the
// component templates and their loader, file types, migrations, messages and framework events.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Xml.Linq;
using Ansys.Core.Commands;
using Ansys.Core.DataModel;
using Ansys.Core.DataModel.ProjectSystem;
using Ansys.Core.Persistence;
using Ansys.Core.Persistence.Migration;

namespace Ansys.Core.Addins
{
    using Project = Ansys.Core.DataModel.ProjectSystem.Project;

    /// <summary>What the host hands an add-in when it loads it.</summary>
    public class AddinLoadContext
    {
        public AddinLoadContext(CommandManager commandManager, Project project)
        {
            CommandManager = commandManager;
            FileTypeRepository = new FileTypeRepository(project);
        }

        public CommandManager CommandManager { get; }
        public TemplateRepository TemplateRepository { get; } = new TemplateRepository();
        public FileTypeRepository FileTypeRepository { get; }
        public MigrationManager MigrationManager { get; } = new MigrationManager();
    }

    public class AddinUnloadContext
    {
        public CommandManager CommandManager { get; }
    }

    /// <summary>The base of an add-in whose containers the host persists.</summary>
    public abstract class PersistableAddinBase
    {
        protected LoadTimeInitializer LoadTimeInitializer { get; } = new LoadTimeInitializer();
        protected TemplatesLoader TemplatesProcessor { get; } = new TemplatesLoader();
        protected OwnerName Owned { get; } = new OwnerName();

        public abstract void Load(AddinLoadContext context);
        public abstract void Unload(AddinUnloadContext context);
        public abstract void Clear(PersistenceContext context, PersistenceScope scope);
        public abstract IDataContainer CreateContainer(string containerType);
        public abstract PersistenceScope GetContainerPersistenceScope(string containerType);
        public abstract IEnumerable<string> GetFilesToSkipForDesignPointDuplication(IQueryContext scope, string sourceRootDirectory);
        public abstract IEnumerable<string> GetFilesToSkipForProjectArchive(IQueryContext scope, FileCategory fileKind, string sourceRootDirectory);
        public abstract void Load(IStorageObjectReader storage, PersistenceContext context, PersistenceScope scope);
        public abstract void OnContainerLoad(IDataContainer container, DataContainerReference reference, PersistenceContext context);
        public abstract void Save(IStorageObjectWriter storage, PersistenceContext context, PersistenceScope scope);
        public abstract Version Version { get; }
    }

    public class LoadTimeInitializer
    {
        /// <summary>The host registers the add-in's commands and queries; the add-in has already done so.</summary>
        public void RegisterCommandsAndQueries(AddinLoadContext context) { }
    }

    /// <summary>Names things as owned by an add-in: "&lt;add-in type&gt;:&lt;name&gt;".</summary>
    public class OwnerName
    {
        public string By<T>(string name) => typeof(T).FullName + ":" + name;
    }
}

namespace Ansys.Core.Commands
{
    using Ansys.Core.DataModel.ProjectSystem;
    using Project = Ansys.Core.DataModel.ProjectSystem.Project;

    public class FileCategory { }

    /// <summary>One required input of a component template: a data type and how many.</summary>
    public class RequiredInput
    {
        public RequiredInput(string type, int count) { Type = type; Count = count; }
        public string Type { get; }
        public int Count { get; }
    }

    public class ComponentOutputTypeCollection
    {
        public ComponentOutputTypeCollection(IEnumerable<List<string>> outputTypes) { OutputTypes = outputTypes.ToList(); }
        public IEnumerable<List<string>> OutputTypes { get; }
        public List<string> All() => OutputTypes.SelectMany(l => l).ToList();
    }

    /// <summary>A component (cell) template: its role commands and queries and its output types.</summary>
    public class ComponentTemplateRecord
    {
        private List<List<string>> outputTypes = new List<List<string>>();

        public ComponentTemplateRecord(string name) { Name = name; }

        public string Name { get; }
        public Dictionary<string, string> Roles { get; } = new Dictionary<string, string>();
        public List<string> TransferComponents { get; } = new List<string>();
        public string DefaultTransferName { get; private set; }
        public ComponentOutputTypeCollection OutputTypes => new ComponentOutputTypeCollection(outputTypes.Select(l => l));

        public void SetOutputTypes(IEnumerable<List<string>> types) => outputTypes = types.ToList();
        public void AddTransferComponent(string name, string displayName, string[] types, object options) => TransferComponents.Add(name);
        public void SetDefaultTransferName(string name) => DefaultTransferName = name;

        private ComponentTemplateRecord Role(string role, object value) { Roles[role] = value is Type t ? t.Name : value?.ToString(); return this; }
        public ComponentTemplateRecord SetComponentTypeAbbreviation(string value) => Role("Abbreviation", value);
        public ComponentTemplateRecord SetCreatingCommand(Type command) => Role("Creating", command);
        public ComponentTemplateRecord SetUpdateCommand(Type command) => Role("Update", command);
        public ComponentTemplateRecord SetComponentStatusQuery(Type query) => Role("Status", query);
        public ComponentTemplateRecord SetDuplicateContainerCommand(Type command) => Role("Duplicate", command);
        public ComponentTemplateRecord SetDeletingCommand(Type command) => Role("Delete", command);
        public ComponentTemplateRecord SetCanUseTransferDataQuery(Type query) => Role("CanUseTransfer", query);
        public ComponentTemplateRecord SetDataSourceListChangedCommand(Type command) => Role("SourceListChanged", command);
        public ComponentTemplateRecord SetComponentPropertyDataQuery(Type query) => Role("PropertyData", query);
        public ComponentTemplateRecord SetRefreshCommand(Type command) => Role("Refresh", command);
        public ComponentTemplateRecord SetComponentImageName(string name) => Role("Image", name);
        /// <summary>The data types a cell needs from its sources before it can be used.</summary>
        public List<string> RequiredInputs { get; } = new List<string>();
        public void SetRequiredInputTypes(IEnumerable<IEnumerable<RequiredInput>> inputs) => RequiredInputs.AddRange(inputs.First().Select(i => i.Type));
    }

    public class TemplateRepository
    {
        private readonly List<ComponentTemplateRecord> templates = new List<ComponentTemplateRecord>();
        public IEnumerable<ComponentTemplateRecord> ComponentTemplates => templates;
        public List<string> SystemTemplates { get; } = new List<string>();

        public ComponentTemplateRecord AddComponentTemplate(string name)
        {
            var record = new ComponentTemplateRecord(name);
            templates.Add(record);
            return record;
        }

        public ComponentTemplateRecord Get(string name) => templates.FirstOrDefault(t => t.Name == name);
    }

    /// <summary>Reads a templates file: component templates with their roles, and system templates
    /// that are registered only when the predicate accepts them.</summary>
    public class TemplatesLoader
    {
        public delegate bool SystemTemplateRegistrationPredicate(SystemClass system);

        public TemplatesData LoadAndRegisterTemplatesFromFileWithoutSchemaValidation(Ansys.Core.Addins.AddinLoadContext context, string path, SystemTemplateRegistrationPredicate predicate)
        {
            var data = new TemplatesData();
            var root = XDocument.Load(path).Root;
            foreach (var element in root.Descendants("ComponentTemplate"))
            {
                var record = context.TemplateRepository.AddComponentTemplate((string)element.Attribute("name"));
                foreach (var role in element.Elements("Role")) record.Roles[(string)role.Attribute("name")] = (string)role.Attribute("value");
                record.SetOutputTypes(element.Elements("OutputTypes").Select(o => o.Elements("Type").Select(t => t.Value).ToList()));
                record.RequiredInputs.AddRange(element.Elements("RequiredInputs").Elements("Type").Select(t => t.Value));
            }
            foreach (var element in root.Descendants("SystemTemplate"))
            {
                var system = new SystemClass(element);
                if (predicate == null || predicate(system))
                {
                    data.Systems.Add(system);
                    context.TemplateRepository.SystemTemplates.Add(system.Name);
                }
            }
            return data;
        }

        public class SystemClass
        {
            private readonly XElement element;
            internal SystemClass(XElement element)
            {
                this.element = element;
                foreach (var input in element.Elements("AdditionalInput"))
                {
                    var key = (string)input.Attribute("component");
                    if (!AdditionalInputs.TryGetValue(key, out var list)) AdditionalInputs[key] = list = new List<ComponentInput>();
                    list.Add(new ComponentInput((string)input.Attribute("type")));
                }
            }

            public string Name => (string)element.Attribute("name");
            public Dictionary<string, List<ComponentInput>> AdditionalInputs { get; } = new Dictionary<string, List<ComponentInput>>();
            public string Property(string name) => (string)element.Elements("Property").FirstOrDefault(p => (string)p.Attribute("name") == name)?.Attribute("value");
        }

        public class ComponentInput
        {
            public ComponentInput(string transferType) { TransferType = transferType; }
            public string TransferType { get; }
        }

        public class TemplatesData
        {
            internal List<SystemClass> Systems { get; } = new List<SystemClass>();
            public SystemClass GetSystem(string name) => Systems.FirstOrDefault(s => s.Name == name);
        }
    }

    /// <summary>The file types the add-ins declare, by name and extension.</summary>
    public class FileTypeRepository
    {
        private readonly Project project;
        public FileTypeRepository(Project project) { this.project = project; }

        public void RegisterFileTypeTemplate(string name, string parent, string displayName, string image, object options, string[] extensions) =>
            project.FileManager.RegisterFileType(name, extensions);
    }

    /// <summary>The migration handlers the host runs over an older project file.</summary>
    public class MigrationManager
    {
        public List<MigrationHandlerBase> Handlers { get; } = new List<MigrationHandlerBase>();
        public void RegisterMigrationHandler(MigrationHandlerBase handler) => Handlers.Add(handler);
    }

    /// <summary>The host's factory of implementations, by the key they are registered under.</summary>
    public static class Factory<T>
    {
        private static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
        public static void RegisterType(Type type, string key) => types[key] = type;
        public static T Create(string key) => types.TryGetValue(key, out var type) ? (T)Activator.CreateInstance(type) : default(T);
    }

    public interface IApplicabilityEvaluator
    {
        void Apply(IQueryContext context, DataReference entity, IDictionary<string, Ansys.Core.DataSpecs.DataSpec> specs);
    }

    public interface IDefineGui
    {
        void Load(GuiDefineContext context);
    }
}

namespace Ansys.Core.Locale
{
    /// <summary>The host's message catalogue; with no translation loaded, messages stay as written.</summary>
    public static class Message
    {
        public static string Format(string format, params object[] args) => args == null || args.Length == 0 ? format : string.Format(format, args);
    }

    public static class TranslationFile
    {
        public static void LoadTranslation(string module) { }
    }
}

namespace Ansys.Addins.Infrastructure.Events
{
    public class FrameworkEventArgs : EventArgs
    {
        public FrameworkEventArgs(IFullContext context, object eventInformation) { Context = context; EventInformation = eventInformation; }
        public IFullContext Context { get; }
        public object EventInformation { get; }
    }

    /// <summary>The data of a framework event, by name.</summary>
    public class StandardEvent
    {
        private readonly Dictionary<string, object> data;
        public StandardEvent(Dictionary<string, object> data) { this.data = data; }
        public object GetData(string name) => data.TryGetValue(name, out var value) ? value : null;
    }

    public class StandardDataEvent : StandardEvent
    {
        public StandardDataEvent(Dictionary<string, object> data) : base(data) { }
    }

    public class SystemFullyCreatedEvent : StandardEvent
    {
        public SystemFullyCreatedEvent(Dictionary<string, object> data) : base(data) { }
    }

    /// <summary>The host's project events.</summary>
    public class FrameworkEvents
    {
        public static FrameworkEvents Instance { get; } = new FrameworkEvents();

        public event Action<object, FrameworkEventArgs> ProjectAboutToSave;
        public event Action<object, FrameworkEventArgs> ProjectAboutToReplace;
        public event Action<object, FrameworkEventArgs> ProjectAboutToRevert;
        public event Action<object, FrameworkEventArgs> ProjectSaved;
        public event Action<object, FrameworkEventArgs> AboutToUpdateProject;
        public event Action<object, FrameworkEventArgs> ContainerOutputsGenerated;
        public event Action<object, FrameworkEventArgs> ContainerUpdated;
        public event Action<object, FrameworkEventArgs> ContainerReverted;
        public event Action<object, FrameworkEventArgs> ContainerModified;
        public event Action<object, FrameworkEventArgs> ContainerDeleted;
        public event Action<object, FrameworkEventArgs> SystemAboutToDelete;
        public event Action<object, FrameworkEventArgs> SessionExiting;
        public event Action<object, FrameworkEventArgs> ProjectRecovered;
        public event Action<object, FrameworkEventArgs> EntityModified;
        public event Action<object, FrameworkEventArgs> SystemFullyCreated;
        public event Action<object, FrameworkEventArgs> DesignPointChanged;

        /// <summary>Drops every handler: a new host starts with none.</summary>
        public void Reset()
        {
            foreach (var field in GetType().GetFields(BindingFlags.NonPublic | BindingFlags.Instance).Where(f => f.FieldType == typeof(Action<object, FrameworkEventArgs>)))
                field.SetValue(this, null);
        }

        /// <summary>Raises the event of that name with the given data.</summary>
        public void Raise(string name, IFullContext context, StandardEvent information)
        {
            var field = GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance)
                ?? throw new ArgumentException("No framework event " + name);
            ((Action<object, FrameworkEventArgs>)field.GetValue(this))?.Invoke(this, new FrameworkEventArgs(context, information));
        }
    }
}

namespace Ansys.Addins.Infrastructure.StaticHelpers
{
    using Ansys.Core.DataModel;

    public static class ErrorHelper
    {
        /// <summary>Messages published to the user, in order.</summary>
        public static System.Collections.Concurrent.ConcurrentQueue<string> Messages { get; } = new System.Collections.Concurrent.ConcurrentQueue<string>();

        public static void PublishErrorMessage(string message) { Messages.Enqueue("Error: " + message); Console.WriteLine("Error: " + message); }
        public static void PublishInfoMessage(string message) { Messages.Enqueue("Info: " + message); Console.WriteLine("Info: " + message); }
    }

    public static class DataModelHelper
    {
        /// <summary>A property the entity does not have reads as its type's default.</summary>
        public static T GetProperty<T>(IQueryContext context, DataReference reference, string name) =>
            Declared(reference, name) ? reference.GetProperty<T>(context, name) : PropertyValues.Convert<T>(reference.Target.Created.TryGetValue(name, out var value) ? value : null);

        /// <summary>Sets a property, creating it when the entity does not have it.</summary>
        public static void SetProperty<T>(IQueryContext context, DataReference reference, string name, T value)
        {
            if (Declared(reference, name)) reference.SetProperty(context, name, value);
            else reference.Target.Created[name] = value;
        }

        private static bool Declared(DataReference reference, string name) => reference.Target is Ansys.Core.DataModel.DataObjects.DynamicDataObject || reference.Target.HasProperty(name);
        public static T TryBind<T>(IQueryContext context, DataReference reference) where T : class => context.Project.Bind<T>(reference);
    }

    public static class ProjectSchematicHelper
    {
        public static IEnumerable<DataReference> GetDataReferencesByType(IQueryContext context, DataContainerReference container, string type) =>
            context.Project.GetDataReferencesByType(container, type);
    }
}
