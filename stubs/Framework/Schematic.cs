// Stand-in for the host framework's project schematic: systems, their components (cells) with
// states and transfer links, and the host's queries and commands on them, on files and on
// parameters.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Ansys.Core.Commands;
using Ansys.Core.DataModel;
using Ansys.Core.DataModel.DataObjects;
using Ansys.Core.DataModel.ProjectSystem;
using Ansys.ProjectSchematic;

namespace Ansys.ProjectSchematic
{
    public enum State { UpToDate, NotUpToDate, Unfulfilled, Attention, NeedsUpdate, RefreshRequired, Invalid, NoInput, PossiblyDirty, Refresh, Updated }

    /// <summary>Upstream containers of a container, by the data type they provide.</summary>
    public class SourceContainerDictionary : Dictionary<string, List<DataContainerReference>> { }

    /// <summary>The properties of a system, each a list of values.</summary>
    public class SystemPropertyDictionary : Dictionary<string, List<string>> { }

    /// <summary>The schematic's types; the GUI code names it only through an alias.</summary>
    public static class ProjectSchematic { }
}

namespace Ansys.Core.Commands
{
    /// <summary>The state of a component and the message that explains it.</summary>
    public class ComponentState
    {
        public ComponentState(State state) : this(state, string.Empty) { }
        public ComponentState(State state, string message) { State = state; Message = message; }
        public State State { get; set; }
        public string Message { get; set; }
        public override string ToString() => string.IsNullOrEmpty(Message) ? State.ToString() : State + ": " + Message;
    }

    /// <summary>A system of the schematic: a named group of components.</summary>
    public class SystemEntity : DataObject
    {
        public SystemEntity(string name, DataObjectContainer container) : base(name, container) { }
        public string DisplayText;
        public string UniqueDirectoryName;
        public SystemPropertyDictionary Properties = new SystemPropertyDictionary();
        public bool IsParametric;
        public Dictionary<string, string> Attributes = new Dictionary<string, string>();
        public List<DataReference> Components = new List<DataReference>();
        public IEnumerable<DataContainerReference> ContainsContainers => Components.Select(c => Schematic.Of(c).ContainerReference).Where(c => c != null).ToList();
    }

    /// <summary>A component (cell): its container, its template, its state and the components it takes data from.</summary>
    public class ComponentEntity : DataObject
    {
        public ComponentEntity(string name, SystemEntity system, DataObjectContainer container) : base(name, container) { System = system; system.Components.Add(GetDataReference()); }
        public string DisplayText;
        public SystemEntity System;
        public DataContainerReference ContainerReference;
        public DataContainerReference DataContainer => ContainerReference;
        public DataReference Template;
        public State State = State.Unfulfilled;
        public List<ComponentEntity> Sources = new List<ComponentEntity>();
        /// <summary>The data type a source provides over its link, where the link names one.</summary>
        public Dictionary<ComponentEntity, string> LinkTypes = new Dictionary<ComponentEntity, string>();
        /// <summary>For an upstream component: the data type that it provides.</summary>
        public string TransferType;
    }

    internal static class Schematic
    {
        internal static IEnumerable<ComponentEntity> Components(IQueryContext context) => context.Project.Schematic.GetDataObjectsByType<ComponentEntity>();
        internal static ComponentEntity Of(DataReference reference) => (ComponentEntity)reference.Target;
        internal static ComponentEntity ForContainer(IQueryContext context, DataContainerReference container) => Components(context).FirstOrDefault(c => c.ContainerReference == container);
    }

    public static class RefreshComponentCommand
    {
        /// <summary>Runs the refresh role of the component's container.</summary>
        public static void InvokeAndWait(IProtectedContext context, DataReference component) => Roles.Run(context, Schematic.Of(component).ContainerReference, "Refresh");
    }

    public static class UpdateComponentCommand
    {
        public static void InvokeAndWait(IProtectedContext context, DataReference component, bool force, bool updateUpstream) => Roles.Run(context, Schematic.Of(component).ContainerReference, "Update");
    }

    public static class AddSourceToComponentCommand
    {
        public static void InvokeAndWait(IProtectedContext context, DataReference source, DataReference target)
        {
            var component = Schematic.Of(target);
            if (!component.Sources.Contains(Schematic.Of(source))) component.Sources.Add(Schematic.Of(source));
        }
    }

    public static class DeleteTransferConnectionCommand
    {
        public static void InvokeAndWait(IProtectedContext context, DataReference source, DataReference target) => Schematic.Of(target).Sources.Remove(Schematic.Of(source));
    }

    public static class CreateParameterCommand
    {
        /// <summary>Creates a project parameter on an entity's property.</summary>
        public static void InvokeAndWait(IProtectedContext context, DataReference entity, string property, bool isOutput, bool isReadOnly, object displayText, string name)
        {
            var parameter = new DynamicDataObject("Parameter", "P" + ++context.Project.LastParameterNumber, context.Project.Schematic);
            parameter.SetProperty("DisplayText", name);
            parameter.SetProperty("Usage", isOutput ? Ansys.ParameterManager.Data.ParameterUsage.Output : Ansys.ParameterManager.Data.ParameterUsage.Input);
            parameter.SetProperty("Entity", entity);
            parameter.SetProperty("Property", property);
        }
    }

    public static class DisassociateParameterCommand
    {
        public static void InvokeAndWait(IProtectedContext context, DataReference parameter, DataReference entity, string property)
        {
            parameter.Target.SetProperty("Entity", null);
            parameter.Target.SetProperty("Property", null);
        }
    }

    public static class DeleteParameterCommand
    {
        public static void InvokeAndWait(IProtectedContext context, DataReference parameter) => context.Project.Schematic.DeleteDataObject(parameter.Target);
    }

    public static class SetEntityPropertiesCommand
    {
        public static void InvokeAndWait(IProtectedContext context, DataReference entity, Dictionary<string, object> values) => context.Project.SetProperties(entity, values);
    }

    public static class GetFileTypeOfFileInvoker
    {
        public static DataReference InvokeAndWait(IQueryContext context, string path) => context.Project.FileManager.GetFileTypeOfFile(path);
    }

    /// <summary>Runs a template role (refresh, update, ...) of a container's component.</summary>
    internal static class Roles
    {
        internal static void Run(IProtectedContext context, DataContainerReference container, string role, ArgumentDictionary arguments = null)
        {
            var component = Schematic.ForContainer(context, container);
            var template = component?.Template?.Target as TemplateEntity;
            if (template == null || !template.Record.Roles.TryGetValue(role, out var command) || command == null) return;
            arguments = arguments ?? new ArgumentDictionary();
            arguments["Container"] = container;
            ((HostContext)context).Commands.Invoke((HostContext)context, command, arguments);
        }
    }

    /// <summary>A component template as an entity of the schematic.</summary>
    public class TemplateEntity : DataObject
    {
        public TemplateEntity(ComponentTemplateRecord record, DataObjectContainer container) : base(record.Name, container) { Record = record; }
        internal ComponentTemplateRecord Record { get; }
        public ComponentOutputTypeCollection OutputTypes => Record.OutputTypes;
    }
}

namespace Ansys.ProjectSchematic.Queries
{
    public static class GetSourcesForContainerQuery
    {
        public static SourceContainerDictionary InvokeAndWait(IQueryContext context, DataContainerReference container)
        {
            var result = new SourceContainerDictionary();
            var component = Schematic.ForContainer(context, container);
            if (component == null) return result;
            foreach (var source in component.Sources.Where(s => s.ContainerReference != null))
            {
                var type = component.LinkTypes.TryGetValue(source, out var linkType) ? linkType : source.TransferType ?? source.ContainerReference.Type;
                if (!result.TryGetValue(type, out var list)) result[type] = list = new List<DataContainerReference>();
                list.Add(source.ContainerReference);
            }
            return result;
        }
    }

    public static class GetMasterComponentForContainerQuery
    {
        public static DataReference InvokeAndWait(IQueryContext context, DataContainerReference container) => Schematic.ForContainer(context, container)?.GetDataReference();
        public static DataReference InvokeAndWait(DataContainerReference container) => InvokeAndWait(CurrentContext.AsQueryContext, container);
    }

    public static class GetComponentsForContainerQuery
    {
        public static IList<DataReference> InvokeAndWait(IQueryContext context, DataContainerReference container, bool includeAll) =>
            Schematic.Components(context).Where(c => c.ContainerReference == container).Select(c => c.GetDataReference()).ToList();
    }

    public static class GetSystemForComponentQuery
    {
        public static DataReference InvokeAndWait(IQueryContext context, DataReference component) => Schematic.Of(component).System.GetDataReference();
    }

    public static class GetContainerForComponentQuery
    {
        public static DataContainerReference InvokeAndWait(IQueryContext context, DataReference component) => Schematic.Of(component).ContainerReference;
    }

    public static class GetComponentQuery
    {
        public static DataReference InvokeAndWait(IQueryContext context, DataReference system, string name) =>
            ((SystemEntity)system.Target).Components.FirstOrDefault(c => c.Name == name);
    }

    public static class GetContainerForSystemComponentQuery
    {
        public static DataContainerReference InvokeAndWait(IQueryContext context, DataReference system, string name) =>
            ((SystemEntity)system.Target).Components.Where(c => c.Name == name).Select(c => Schematic.Of(c).ContainerReference).FirstOrDefault();
    }

    public static class GetComponentStateQuery
    {
        /// <summary>The component's state: its status query's answer where its template names one.</summary>
        public static ComponentState InvokeAndWait(IQueryContext context, DataReference component)
        {
            var entity = Schematic.Of(component);
            var state = new ComponentState(entity.State);
            if (entity.Template?.Target is TemplateEntity template && template.Record.Roles.TryGetValue("Status", out var query) && query != null && entity.ContainerReference != null)
            {
                state.State = HostState(context, entity, template.Record);
                var output = new Output<ComponentState>();
                context.InvokeAsync(query, new ArgumentDictionary { ["Container"] = entity.ContainerReference, ["DefaultState"] = state, ["State"] = output });
                return output.Get() ?? state;
            }
            return state;
        }

        public static ComponentState InvokeAndWait(DataReference component) => InvokeAndWait(CurrentContext.AsQueryContext, component);

        /// <summary>What the host itself knows of a cell: inputs missing, updated since its last change, refreshed, or neither.</summary>
        private static State HostState(IQueryContext context, ComponentEntity entity, ComponentTemplateRecord template)
        {
            var project = context.Project;
            var container = entity.ContainerReference;
            var sources = GetSourcesForContainerQuery.InvokeAndWait(context, container);
            if (sources.Count == 0 || template.RequiredInputs.Any(type => !sources.ContainsKey(type))) return State.Unfulfilled;
            if (project.HasSignal(container, "Updated") || project.HasSignal(container, "OutputsGenerated")) return State.UpToDate;
            return project.HasSignal(container, "Refreshed") ? State.NeedsUpdate : State.RefreshRequired;
        }
    }

    public static class GetUniqueSystemDirectoryNameForContainerQuery
    {
        public static string InvokeAndWait(IQueryContext context, DataContainerReference container) =>
            Schematic.ForContainer(context, container)?.System.UniqueDirectoryName ?? container.Name;
    }
}

namespace Ansys.Core.DataModel.ProjectSystem.Queries
{
    public static class GetSystemQuery
    {
        public static DataReference InvokeAndWait(IQueryContext context, string name) =>
            context.Project.Schematic.GetDataObjectsByType<SystemEntity>().FirstOrDefault(s => s.Name == name)?.GetDataReference();
    }
}

namespace Ansys.Core.FileManagement.Queries
{
    public static class GetRegisteredFileQuery
    {
        public static DataReference InvokeAndWait(IQueryContext context, string path) => context.Project.FileManager.GetRegisteredFile(path);
    }

    public static class GetFileTypeQuery
    {
        public static DataReference InvokeAndWait(IQueryContext context, string name) => context.Project.FileManager.GetFileType(name);
    }

    public static class GetFileTypeOfFileQuery
    {
        public static DataReference InvokeAndWait(IQueryContext context, string path) => context.Project.FileManager.GetFileTypeOfFile(path);
    }

    public static class GetSystemPropertiesForContainerQuery
    {
        public static SystemPropertyDictionary InvokeAndWait(IQueryContext context, DataContainerReference container) =>
            Schematic.ForContainer(context, container)?.System.Properties ?? new SystemPropertyDictionary();
    }

    public static class GetEntityPropertiesQuery
    {
        public static IReadOnlyDictionary<string, object> InvokeAndWait(IQueryContext context, DataReference entity) => context.Project.GetProperties(entity);
    }

    /// <summary>The file that stands for a file of the project in another design point's folder (dp0, dp1, ...):
    /// the host copies it there and registers it.</summary>
    public static class GetDesignPointFileQuery
    {
        public static DataReference InvokeAndWait(IQueryContext context, DataReference file, string designPointDirectoryName)
        {
            var fileManager = context.Project.FileManager;
            var location = (string)file.Target.GetProperty("Location");
            var parts = Path.GetRelativePath(context.Project.ProjectDirectory, location).Split(new[] { Path.DirectorySeparatorChar }, 2);
            if (designPointDirectoryName == null || parts.Length < 2 || !parts[0].StartsWith("dp")) return file;
            var target = Path.Combine(context.Project.ProjectDirectory, designPointDirectoryName, parts[1]);
            if (!File.Exists(target) && File.Exists(location))
            {
                Directory.CreateDirectory(Path.GetDirectoryName(target));
                File.Copy(location, target);
            }
            return fileManager.GetRegisteredFile(target) ?? fileManager.RegisterFile(target, (DataReference)file.Target.GetProperty("FileType"));
        }
    }
}

namespace Ansys.Core.FileManagement.Commands
{
    public static class RegisterFileCommand
    {
        public static DataReference InvokeAndWait(IProtectedContext context, string path, object displayName, DataReference fileType) => context.Project.FileManager.RegisterFile(path, fileType);
    }

    public static class AssociateFileWithContainerCommand
    {
        public static void InvokeAndWait(IProtectedContext context, DataReference file, DataContainerReference container) => context.Project.FileManager.Associate(file, container);
    }

    public static class DisassociateFileWithContainerCommand
    {
        public static void InvokeAndWait(IProtectedContext context, DataReference file, DataContainerReference container) => context.Project.FileManager.Disassociate(file, container);
    }

    public static class UnregisterFileCommand
    {
        public static void InvokeAndWait(IProtectedContext context, DataReference file, bool removeFromProject, bool force) => context.Project.FileManager.Unregister(file);
    }
}

namespace Ansys.ParameterManager.Data
{
    public enum ParameterUsage { Input, Output }
}

namespace Ansys.ParameterManager.Queries
{
    public static class GetParametersForEntityPropertyQuery
    {
        public static IList<DataReference> InvokeAndWait(IQueryContext context, DataReference entity, string property) =>
            context.Project.Schematic.GetDataEntitiesByType("Parameter")
                .Where(p => p.Target.GetProperty("Entity") == entity && (string)p.Target.GetProperty("Property") == property).ToList();

        public static IList<DataReference> InvokeAndWait(DataReference entity, string property) => InvokeAndWait(CurrentContext.AsQueryContext, entity, property);
    }
}
