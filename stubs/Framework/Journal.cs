// Stand-in for the host framework itself: a project with its commands, loading an add-in as the
// host does, cells created from the add-in's cell templates, and a journal of host verbs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Ansys.Core.Commands;
using Ansys.Core.DataModel.ProjectSystem;
using Ansys.ProjectSchematic.Queries;

namespace Ansys.Core.Addins
{
    using Project = Ansys.Core.DataModel.ProjectSystem.Project;

    /// <summary>The stand-in host: one project, the add-ins loaded into it, and the verbs of a journal.</summary>
    public partial class Host
    {
        public Host(string projectDirectory)
        {
            Project = new Project(projectDirectory);
            Commands = new CommandManager();
            Context = new HostContext(Project, Commands) { Host = this };
            Commands.RegisterAllFromAssembly(typeof(Host).Assembly);
            Commands.RegisterContainerMethod("Upstream:SimulationGeneratedMesh", "GetCADUnitsSystem", typeof(GetCADUnitsSystemCommand));
            CurrentContext.Root = Context;
            Ansys.Addins.Infrastructure.Events.FrameworkEvents.Instance.Reset();
        }

        public Project Project { get; }
        public CommandManager Commands { get; }
        public HostContext Context { get; }
        public AddinLoadContext LoadContext { get; private set; }
        public PersistableAddinBase Addin { get; private set; }
        public GuiDefineContext Gui { get; private set; }
        public Dictionary<string, DataContainerReference> Cells { get; } = new Dictionary<string, DataContainerReference>();

        /// <summary>Loads an add-in as the host does: its Load, then its GUI definition.</summary>
        public void Load(PersistableAddinBase addin)
        {
            Addin = addin;
            LoadContext = new AddinLoadContext(Commands, Project);
            addin.Load(LoadContext);
            foreach (var record in LoadContext.TemplateRepository.ComponentTemplates) new TemplateEntity(record, Project.Schematic);
            if (addin is IDefineGui gui)
            {
                Gui = new GuiDefineContext(addin.GetType().Assembly);
                gui.Load(Gui);
            }
        }

        /// <summary>Creates a cell from a cell template: the template's creating command makes its container,
        /// and the host puts it in a new system of its own.</summary>
        public DataContainerReference CreateCell(string name, string templateName, string componentName, string systemName)
        {
            var template = Project.Schematic.GetDataObjectsByType<TemplateEntity>().FirstOrDefault(t => t.Name == templateName)
                ?? throw new InvalidOperationException("No cell template " + templateName);
            var created = new Output<DataContainerReference>();
            Commands.Invoke(Context, template.Record.Roles["Creating"], new ArgumentDictionary { ["Name"] = name, ["CreatedContainer"] = created });
            return AddSystem(name, template, systemName, componentName, created.Get());
        }

        /// <summary>Puts a cell into a new system of its own, beside an empty Model cell.</summary>
        private DataContainerReference AddSystem(string name, TemplateEntity template, string systemName, string componentName, DataContainerReference cell)
        {
            var count = Project.Schematic.GetDataObjectsByType<SystemEntity>().Count(s => s.Name.StartsWith(systemName));
            var system = new SystemEntity(count == 0 ? systemName : systemName + " " + count, Project.Schematic) { DisplayText = name, UniqueDirectoryName = name };
            system.Properties["SystemName"] = new List<string> { systemName };
            system.Properties["SystemType"] = new List<string> { "ACP" };
            // The system's Model cell stays empty until a mesh is linked to the cell.
            var model = Project.AddContainer(new Ansys.Core.DataModel.DataObjects.DataObjectContainer("Model"), name + " Model", null);
            new ComponentEntity("Model", system, Project.Schematic) { DisplayText = "Model", ContainerReference = model };
            new ComponentEntity(componentName, system, Project.Schematic) { DisplayText = componentName, ContainerReference = cell, Template = template.GetDataReference() };
            return Cells[name] = cell;
        }

        /// <summary>Creates a plain upstream cell that serves a file as data of the given type.</summary>
        public DataContainerReference CreateUpstream(string name, string type, string file, IDictionary<string, object> properties)
        {
            var container = new Ansys.Core.DataModel.DataObjects.DataObjectContainer("Upstream:" + type);
            var reference = Project.AddContainer(container, name, null);
            var entity = new UpstreamEntity(type, name, container);
            var templateName = properties.TryGetValue("Template", out var given) ? (string)given : type + "CellTemplate";
            properties.Remove("Template");
            var template = new TemplateEntity(new ComponentTemplateRecord(templateName), Project.Schematic);
            var transferFile = Project.FileManager.RegisterFile(file, null);
            Project.FileManager.Associate(transferFile, reference);
            entity.SetProperty("TransferFile", transferFile);
            if (type == "Geometry") entity.SetProperty("GeomFileReference", transferFile);
            entity.SetProperty("AuxiliaryFiles", new DataReferenceSet(new[] { transferFile }));
            entity.SetProperty("GeometryImportAnalysisType", Ansys.DesignModeler.Core.DataModel.enumAnalysisType.Threed);
            var system = new SystemEntity(name, Project.Schematic) { DisplayText = name, UniqueDirectoryName = name };
            system.Properties["SystemName"] = new List<string> { type };
            system.Properties["SystemType"] = new List<string> { type };
            if (properties.TryGetValue("AnalysisType", out var analysis)) system.Properties["AnalysisType"] = new List<string> { (string)analysis };
            properties.Remove("AnalysisType");
            foreach (var pair in properties) entity.SetProperty(pair.Key, PropertyValue(pair.Key, pair.Value));
            new ComponentEntity(type, system, Project.Schematic) { DisplayText = type, ContainerReference = reference, TransferType = type, State = Ansys.ProjectSchematic.State.UpToDate, Template = template.GetDataReference() };
            // A solution's system holds the simulation model that its section data links land on.
            if (type == "MechanicalSolution")
                new ComponentEntity("Model", system, Project.Schematic) { DisplayText = "Model", ContainerReference = Project.AddContainer(new Ansys.Core.DataModel.DataObjects.DataObjectContainer("Ansys.Simulation.Core.Addin:SimulationModel"), name + " Model", null) };
            Project.SetContainerSignal(reference, "Updated");
            return Cells[name] = reference;
        }

        /// <summary>Links a source cell to a target cell (under a data type, by default the source's own), and
        /// runs the target's source-list-changed command.</summary>
        public void Connect(DataContainerReference source, DataContainerReference target, string type, bool connect)
        {
            var from = Schematic.ForContainer(Context, source);
            var to = Schematic.ForContainer(Context, target);
            var dataType = type ?? from.TransferType ?? source.Type;
            if (connect && !CanUseTransfer(from, to, dataType)) throw new InvalidOperationException(target.Name + " does not take " + dataType + " from " + source.Name);
            if (connect) Link(source, target, type);
            else Receiver(to, type).Sources.Remove(from);
            SourcesChanged(target);
        }

        /// <summary>Runs a cell's source-list-changed command with its current sources.</summary>
        private void SourcesChanged(DataContainerReference target) =>
            Roles.Run(Context, target, "SourceListChanged", new ArgumentDictionary { ["SourceContainers"] = GetSourcesForContainerQuery.InvokeAndWait(Context, target) });

        /// <summary>Creates a plain downstream cell linked to a source cell, which acquires a data connection
        /// to the source's entity of the given type, as a downstream cell does when it is linked; the data type
        /// it asks for names, for a file entity, the property that receives the file.</summary>
        public DataContainerReference CreateDownstream(string name, DataContainerReference source, string type, string dataType)
        {
            var container = new Ansys.Core.DataModel.DataObjects.DataObjectContainer("Downstream:" + type);
            var reference = Project.AddContainer(container, name, null);
            var system = new SystemEntity(name, Project.Schematic) { DisplayText = name, UniqueDirectoryName = name };
            new ComponentEntity(type, system, Project.Schematic) { DisplayText = type, ContainerReference = reference };
            Link(source, reference, type);
            var entity = Project.GetDataReferencesByType(source, type).First();
            var key = new Output<Guid>();
            Context.InvokeMethodAndWait(entity, "AcquireDataConnection", new ArgumentDictionary { ["DataType"] = dataType, ["ConnectionKey"] = key });
            var consumer = new Ansys.Core.DataModel.DataObjects.DynamicDataObject("DataConsumer", name, container);
            consumer.SetProperty("Entity", entity);
            consumer.SetProperty("ConnectionKey", key.Get());
            return Cells[name] = reference;
        }

        /// <summary>A downstream cell's retrieve or release of its data connection.</summary>
        private string Transfer(DataContainerReference downstream, string method)
        {
            var consumer = Project.GetDataReferencesByType(downstream, "DataConsumer").Single().Target;
            var data = new Output<Ansys.Core.DataModel.DataReference>();
            var entity = (Ansys.Core.DataModel.DataReference)consumer.GetProperty("Entity");
            Context.InvokeMethodAndWait(entity, method, new ArgumentDictionary { ["ConnectionKey"] = consumer.GetProperty("ConnectionKey"), ["Data"] = data });
            if (method != "RetrieveData") return "released";
            var retrieved = data.Get();
            var file = retrieved == null || retrieved.Type == "FileReference" || !retrieved.Target.HasProperty("TransferFile") ? retrieved : retrieved.Target.GetProperty("TransferFile");
            consumer.SetProperty("Data", file);
            return "retrieved " + Show(file);
        }

        /// <summary>The project's parameters: name, the entity property it stands for, value and usage.</summary>
        public IEnumerable<string> Parameters() =>
            Project.Schematic.GetDataEntitiesByType("Parameter").Select(p =>
            {
                var entity = (Ansys.Core.DataModel.DataReference)p.Target.GetProperty("Entity");
                var property = (string)p.Target.GetProperty("Property");
                var value = entity == null ? null : entity.Target.GetProperty(property);
                return p.Name + " " + p.Target.GetProperty("DisplayText") + " = " + Show(value) + " (" + p.Target.GetProperty("Usage") + ")";
            }).ToList();

        /// <summary>Sets an input parameter's value, as a user does in the project's parameter table.</summary>
        public void SetParameter(string name, string text)
        {
            var parameter = Project.Schematic.GetDataEntitiesByType("Parameter").FirstOrDefault(p => p.Name == name || (string)p.Target.GetProperty("DisplayText") == name)
                ?? throw new ArgumentException("No parameter " + name);
            if ((Ansys.ParameterManager.Data.ParameterUsage)parameter.Target.GetProperty("Usage") != Ansys.ParameterManager.Data.ParameterUsage.Input)
                throw new InvalidOperationException("Parameter " + name + " is an output");
            var entity = (Ansys.Core.DataModel.DataReference)parameter.Target.GetProperty("Entity");
            var property = (string)parameter.Target.GetProperty("Property");
            var current = entity.Target.GetProperty(property);
            entity.Target.SetProperty(property, current is Ansys.Core.DataModel.Quantity quantity
                ? new Ansys.Core.DataModel.Quantity(double.Parse(text, CultureInfo.InvariantCulture), quantity.Unit)
                : Ansys.Core.DataModel.PropertyValues.Convert(text, current?.GetType() ?? typeof(string)));
        }

        /// <summary>Makes the link itself; a model (mesh) linked to a cell is shared into the cell's system as its Model cell.</summary>
        private void Link(DataContainerReference source, DataContainerReference target, string type)
        {
            var from = Schematic.ForContainer(Context, source);
            var to = Receiver(Schematic.ForContainer(Context, target), type);
            if (type != null) to.LinkTypes[from] = type;
            if (!to.Sources.Contains(from)) to.Sources.Add(from);
            var model = to.System.Components.Select(Schematic.Of).FirstOrDefault(c => c.Name == "Model");
            if ((type ?? from.TransferType) == "SimulationGeneratedMesh" && model != null) { model.ContainerReference = source; model.State = from.State; }
        }

        /// <summary>The component a link lands on: section data linked to a solution goes to its system's Model cell.</summary>
        private static ComponentEntity Receiver(ComponentEntity to, string type) =>
            to.TransferType == "MechanicalSolution" && (type == "EnhancedModelData" || type == "SolidSectionData") ? to.System.Components.Select(Schematic.Of).First(c => c.Name == "Model") : to;

        /// <summary>Asks the target's template whether it takes the data type from the source, as the host does before it links them.</summary>
        private bool CanUseTransfer(ComponentEntity from, ComponentEntity to, string dataType)
        {
            if (!(to.Template?.Target is TemplateEntity template) || !template.Record.Roles.TryGetValue("CanUseTransfer", out var query)) return true;
            var canUse = new Output<List<string>>();
            Commands.Invoke(Context, query, new ArgumentDictionary
            {
                ["SourceComponentTemplate"] = from.Template, ["TargetComponentTemplate"] = to.Template, ["TransferName"] = dataType,
                ["SourceSystemProperties"] = from.System.Properties, ["TargetSystemProperties"] = to.System.Properties,
                ["TransferDataTypes"] = new List<string> { dataType }, ["CanUseDataTypes"] = canUse
            });
            return canUse.Get()?.Contains(dataType) == true;
        }

        /// <summary>Duplicates a cell: the host makes the new system, and the cell's duplicate command its container,
        /// which then acquires connections of its own to the same sources.</summary>
        public DataContainerReference Duplicate(DataContainerReference source, string name)
        {
            var component = Schematic.ForContainer(Context, source);
            var template = (TemplateEntity)component.Template.Target;
            var created = new Output<DataContainerReference>();
            var properties = new Dictionary<string, List<string>>(component.System.Properties) { ["UniqueSystemDirectoryName"] = new List<string> { name } };
            Commands.Invoke(Context, template.Record.Roles["Duplicate"], new ArgumentDictionary
            {
                ["Name"] = name, ["Container"] = source, ["AllSystemProperties"] = properties,
                ["UpstreamContainerMap"] = new Dictionary<DataContainerReference, DataContainerReference>(), ["CreatedContainer"] = created
            });
            var system = new SystemEntity(component.System.Name + " Copy", Project.Schematic) { DisplayText = name, UniqueDirectoryName = name };
            foreach (var pair in component.System.Properties) system.Properties[pair.Key] = pair.Value;
            var copy = new ComponentEntity(component.Name, system, Project.Schematic) { DisplayText = component.DisplayText, ContainerReference = created.Get(), Template = component.Template };
            copy.Sources.AddRange(component.Sources);
            foreach (var pair in component.LinkTypes) copy.LinkTypes[pair.Key] = pair.Value;
            SourcesChanged(created.Get());
            return Cells[name] = created.Get();
        }

        /// <summary>Deletes a cell: its delete command runs, then the host removes its system and container.</summary>
        public void Delete(DataContainerReference cell)
        {
            var component = Schematic.ForContainer(Context, cell);
            Roles.Run(Context, cell, "Delete");
            foreach (var other in Schematic.Components(Context)) other.Sources.Remove(component);
            foreach (var part in component.System.Components.ToList()) Project.Schematic.DeleteDataObject(part.Target);
            Project.Schematic.DeleteDataObject(component.System);
            Project.DeleteContainer(cell);
            Cells.Remove(Cells.First(c => c.Value == cell).Key);
        }

        /// <summary>Runs a GUI operation of the add-in on a selected cell, if the operation is enabled for it.</summary>
        public string RunGuiOperation(DataContainerReference cell, string operation)
        {
            var type = Gui.Operations.Values.FirstOrDefault(t => t.Name == operation) ?? throw new ArgumentException("No GUI operation " + operation);
            var view = new Ansys.ProjectSchematic.View.ProjectSchematicView { Selection = cell };
            var instance = Activator.CreateInstance(type);
            var information = new GuiInformationContext(Context, view);
            ((IGuiOperationContainer)instance).GuiItemCallBack(information);
            if (!information.Visible || !information.Enabled) return information.Visible ? "disabled" : "hidden";
            ((IGuiOperation)instance).Invoke(new GuiOperationContext(Context, view));
            return "done";
        }

        /// <summary>Raises a framework event with the data the host gives it.</summary>
        public void Raise(string name, DataContainerReference cell, params (string, object)[] data)
        {
            var values = new Dictionary<string, object> { ["CommandContext"] = Context };
            var component = cell == null ? null : Schematic.ForContainer(Context, cell);
            if (component != null)
            {
                values["System"] = component.System.GetDataReference();
                values["DataContainers"] = component.System.ContainsContainers.ToList().AsReadOnly();
            }
            foreach (var (key, value) in data) values[key] = value;
            var information = name == "SystemFullyCreated" ? new Ansys.Addins.Infrastructure.Events.SystemFullyCreatedEvent(values)
                : name == "EntityModified" ? new Ansys.Addins.Infrastructure.Events.StandardDataEvent(values)
                : new Ansys.Addins.Infrastructure.Events.StandardEvent(values);
            Ansys.Addins.Infrastructure.Events.FrameworkEvents.Instance.Raise(name, Context, information);
        }

        /// <summary>The entity a cell's properties view shows: the answer of its template's PropertyData query, else its upstream entity.</summary>
        private Ansys.Core.DataModel.DataReference PropertiesEntity(DataContainerReference cell)
        {
            var entity = new Output<Ansys.Core.DataModel.DataReference>();
            Roles.Run(Context, cell, "PropertyData", new ArgumentDictionary { ["PropertiesEntity"] = entity });
            return entity.Get() ?? Project.GetAllDataReferences(cell).First(r => r.Target is UpstreamEntity);
        }

        /// <summary>A property value as the journal gives it; an analysis type names its enum value.</summary>
        private static object PropertyValue(string name, object value) =>
            name == "GeometryImportAnalysisType" ? Enum.Parse(typeof(Ansys.DesignModeler.Core.DataModel.enumAnalysisType), (string)value) : value;

        /// <summary>Sets properties of a cell's entity, as a user does in its properties view, and raises EntityModified.</summary>
        public void Modify(DataContainerReference cell, IDictionary<string, object> values)
        {
            var entity = PropertiesEntity(cell);
            foreach (var pair in values) entity.Target.SetProperty(pair.Key, PropertyValue(pair.Key, pair.Value));
            Raise("EntityModified", null, ("Container", cell), ("Entity", entity), ("Properties", values.Keys.ToList().AsReadOnly()));
        }

        /// <summary>The properties of a cell's entity that its applicability filters leave visible.</summary>
        public IEnumerable<string> VisibleProperties(DataContainerReference cell)
        {
            var entity = PropertiesEntity(cell);
            var specs = entity.Target.GetType().GetFields().Where(f => f.GetCustomAttributes(typeof(Ansys.Core.DataSpecs.SpecAttribute), true).Length > 0)
                .ToDictionary(f => f.Name, f => new Ansys.Core.DataSpecs.DataSpec { Exposure = ((Ansys.Core.DataSpecs.SpecAttribute)f.GetCustomAttributes(typeof(Ansys.Core.DataSpecs.SpecAttribute), true)[0]).Exposure });
            Factory<IApplicabilityEvaluator>.Create(cell.Type)?.Apply(Context, entity, specs);
            return specs.Where(s => s.Value.Exposure != Ansys.Core.DataSpecs.ExposureLevel.Hide).Select(s => s.Key).ToList();
        }

        /// <summary>Runs a journal: one verb a line, with Key=Value arguments; prints what each line returned.</summary>
        public void RunJournal(string path, TextWriter output)
        {
            // This journal is plain text with one verb a line and Key=Value words, unlike the
            // host's own journals, which are Python scripts run by its scripting engine.
            var folder = Path.GetDirectoryName(Path.GetFullPath(path));
            foreach (var raw in File.ReadAllLines(path))
            {
                var line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                output.WriteLine("> " + line);
                try { output.WriteLine(RunLine(line, folder)); }
                catch (Exception e)
                {
                    while (e is System.Reflection.TargetInvocationException && e.InnerException != null) e = e.InnerException;
                    output.WriteLine("failed: " + e.Message);
                }
            }
        }

        /// <summary>Runs one line of a journal (paths relative to the folder) and says what it returned.</summary>
        public string RunLine(string line, string folder = ".")
        {
            var words = Words(line);
            var cell = words.Length > 1 && Cells.TryGetValue(words[1], out var c) ? c : null;
            switch (words[0])
            {
                case "setup":
                    return "created " + CreateCell(words[1], "ACPSetupCellTemplate", "Setup", "ACP-Pre").Name;
                case "results":
                    return "created " + CreateCell(words[1], "ACPResultsCellTemplate", "Results", "ACP-Post").Name;
                case "upstream":
                    return "created " + CreateUpstream(words[1], words[2], (string)Parse(words[3], folder),
                        words.Skip(4).ToDictionary(w => w.Substring(0, w.IndexOf('=')), w => Parse(w.Substring(w.IndexOf('=') + 1), folder))).Name;
                case "connect":
                case "disconnect":
                    Connect(Cell(cell, words), Cell(Cells.TryGetValue(words[2], out var target) ? target : null, words.Skip(1).ToArray()), words.Length > 3 ? words[3] : null, words[0] == "connect");
                    return words[0] + "ed";
                case "downstream":
                    return "acquired " + CreateDownstream(words[1], Cell(Cells.TryGetValue(words[2], out var upstream) ? upstream : null, words.Skip(1).ToArray()), words[3], words.Length > 4 ? words[4] : words[3]).Name;
                case "retrieve":
                    return Transfer(Cell(cell, words), "RetrieveData");
                case "release":
                    return Transfer(Cell(cell, words), "ReleaseDataConnection");
                case "parameters":
                    return string.Join(Environment.NewLine, Parameters());
                case "set":
                    SetParameter(words[1], words[2]);
                    return "set";
                case "duplicate":
                    return "created " + Duplicate(Cell(cell, words), words[2]).Name;
                case "delete":
                    Delete(Cell(cell, words));
                    return "deleted";
                case "gui":
                    return RunGuiOperation(Cell(cell, words), words[2]);
                case "answer":
                    if (words[1] == "refresh") Ansys.UI.UIHelpers.RefreshAnswer = words[2] == "yes";
                    else FileDialog.Answer = words[2] == "cancel" ? null : (string)Parse(words[2], folder);
                    return "answer set";
                case "event":
                    if (words[1] == "DesignPointChanged") Project.FileManager.DesignPointWorkDirectoryName = words[2];
                    Raise(words[1], words.Length > 2 && Cells.TryGetValue(words[2], out var eventCell) ? eventCell : null);
                    return "raised";
                case "modify":
                    Modify(Cell(cell, words), words.Skip(2).ToDictionary(w => w.Substring(0, w.IndexOf('=')), w => Parse(w.Substring(w.IndexOf('=') + 1), folder)));
                    return "modified";
                case "properties":
                    return string.Join(" ", VisibleProperties(Cell(cell, words)));
                case "save":
                    return "saved " + SaveProject(words.Length > 1 ? words[1] : null);
                case "open":
                    OpenProject((string)Parse(words[1], folder));
                    return "opened " + string.Join(" ", Cells.Keys);
                case "state":
                    return GetComponentStateQuery.InvokeAndWait(Context, GetMasterComponentForContainerQuery.InvokeAndWait(Context, Cell(cell, words))).ToString();
                case "print":
                    return string.Join(Environment.NewLine, Project.GetAllDataReferences(Cell(cell, words)).Select(r =>
                        r.Name + ": " + string.Join(", ", Project.GetProperties(r).Select(p => p.Key + "=" + Show(p.Value)))));
                case "wait":
                    System.Threading.Thread.Sleep(int.Parse(words[1], CultureInfo.InvariantCulture));
                    return "waited";
                default:
                    var arguments = new ArgumentDictionary();
                    foreach (var word in words.Skip(1))
                    {
                        var index = word.IndexOf('=');
                        if (index < 0) throw new ArgumentException("Expected Key=Value: " + word);
                        arguments[word.Substring(0, index)] = Parse(word.Substring(index + 1), folder);
                    }
                    Commands.Invoke(Context, words[0], arguments);
                    var results = arguments.Where(a => a.Value != null && a.Value.GetType().IsGenericType && a.Value.GetType().GetGenericTypeDefinition() == typeof(Output<>))
                        .Select(a => a.Key + "=" + Show(a.Value.GetType().GetMethod("Get").Invoke(a.Value, null))).ToList();
                    return results.Count == 0 ? "done" : string.Join(", ", results);
            }
        }

        /// <summary>The words of a line; a double-quoted part is one word, in which \n stands for a new line.</summary>
        private static string[] Words(string line) =>
            System.Text.RegularExpressions.Regex.Matches(line, "(?:\"[^\"]*\"|[^ \"])+").Select(m => m.Value.Replace("\"", "").Replace("\\n", "\n")).ToArray();

        private static DataContainerReference Cell(DataContainerReference cell, string[] words) =>
            cell ?? throw new ArgumentException("No cell named " + (words.Length > 1 ? words[1] : "(none)"));

        private object Parse(string value, string folder)
        {
            if (Cells.TryGetValue(value, out var cell)) return cell;
            if (bool.TryParse(value, out var flag)) return flag;
            if (int.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var number)) return number;
            if (double.TryParse(value, NumberStyles.Float, CultureInfo.InvariantCulture, out var real)) return real;
            var file = Path.Combine(folder, value);
            return File.Exists(file) ? file : value;
        }

        private static string Show(object value)
        {
            switch (value)
            {
                case null: return "null";
                case string s: return s;
                case Ansys.Core.DataModel.DataReference r: return r.Type == "FileReference" ? Path.GetFileName((string)r.Target.GetProperty("Location")) : r.Name;
                case System.Collections.IEnumerable list: return "[" + string.Join(" ", list.Cast<object>().Select(Show)) + "]";
                default: return Convert.ToString(value, CultureInfo.InvariantCulture);
            }
        }
    }
}
