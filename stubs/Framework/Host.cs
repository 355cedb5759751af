// Stand-in for the rest of the host framework that the add-in uses: data transfer providers,
// applicability filters, persistence and migration over the host's XML project storage, the
// engineering-data MatML reader, the solver's material writer, and small helpers.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Xml.Linq;
using Ansys.Core.Commands;
using Ansys.Core.DataModel;
using Ansys.Core.DataModel.DataObjects;
using Ansys.Core.DataModel.ProjectSystem;
using Ansys.Core.DataSpecs;

namespace Ansys.Addins.Infrastructure.DataTransfer
{
    /// <summary>An entity that hands data to downstream cells over data connections.</summary>
    [DataEntityMethod("AcquireDataConnection", typeof(AcquireDataConnectionCommand))]
    [DataEntityMethod("RetrieveData", typeof(RetrieveDataCommand))]
    [DataEntityMethod("ReleaseDataConnection", typeof(ReleaseDataConnectionCommand))]
    public abstract class DataTransferProvider : DataObject
    {
        protected DataTransferProvider(string name) : base(name, null) { }
        protected DataTransferProvider(string name, DataObjectContainer container) : base(name, container) { }

        /// <summary>The entity handed to a downstream cell when it retrieves the data.</summary>
        public DataReference TransferDataObject;
        public Dictionary<Guid, string> DataConnections = new Dictionary<Guid, string>();

        protected virtual Guid AcquireDataConnection(string transferDataType) => AddDataConnection(transferDataType);

        protected Guid AddDataConnection(string transferDataType)
        {
            var key = Guid.NewGuid();
            DataConnections[key] = transferDataType;
            return key;
        }

        internal Guid Acquire(string transferDataType) => AcquireDataConnection(transferDataType);
        public override void AugmentPersistedData(IDictionary<string, object> dataPairs, IProtectedContext context) => DataConnectionStore.Save(DataConnections, dataPairs);
        public override void ProcessAugmentedPersistedData(Ansys.Utilities.Collections.ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context) => DataConnectionStore.Load(DataConnections, dataPairs);
        internal DataReference Retrieve(Guid key) => DataConnections.ContainsKey(key) ? TransferDataObject : null;
        internal void Release(Guid key) => DataConnections.Remove(key);
    }
}

namespace Ansys.Addins.Infrastructure.Applicability
{
    /// <summary>Changes how properties of an entity are shown when a condition holds.</summary>
    public class ApplicabilityFilter
    {
        public ApplicabilityFilter(string entityType, Func<object, bool> condition, Func<ContainerKey, DataReference, IDictionary<string, object>, object> extract,
            Action<DataSpec> apply, IEnumerable<string> properties, bool enabled)
        {
            EntityType = entityType; Condition = condition; Extract = extract; Apply = apply; Properties = properties.ToList(); Enabled = enabled;
        }

        public string EntityType { get; }
        public Func<object, bool> Condition { get; }
        public Func<ContainerKey, DataReference, IDictionary<string, object>, object> Extract { get; }
        public Action<DataSpec> Apply { get; }
        public List<string> Properties { get; }
        public bool Enabled { get; }
    }

    /// <summary>Applies an add-in's filters to the specs of an entity's properties.</summary>
    public abstract class ApplicabilityFilterEvaluator : IApplicabilityEvaluator
    {
        protected abstract ContainerKey ContainerKey { get; }
        protected abstract IEnumerable<ApplicabilityFilter> RegisterApplicabilityFilters();

        public void Apply(IQueryContext context, DataReference entity, IDictionary<string, DataSpec> specs)
        {
            foreach (var filter in RegisterApplicabilityFilters().Where(f => f.Enabled && f.EntityType == entity.Type))
            {
                if (!filter.Condition(filter.Extract(ContainerKey, entity, null))) continue;
                foreach (var property in filter.Properties)
                    if (specs.TryGetValue(property, out var spec)) filter.Apply(spec);
            }
        }
    }
}

namespace Ansys.Core.Commands
{
    /// <summary>The one shared instance of a host service.</summary>
    public static class Singleton<T> where T : new()
    {
        public static T Instance { get; } = new T();
    }

    /// <summary>Data handed to a downstream cell.</summary>
    public interface ITransferData { }

    public interface ITransferDataArgs
    {
        string DataType { get; }
    }

    /// <summary>Writes a material as the solver's input commands.</summary>
    public class SolverProxy
    {
        /// <summary>Writes MP commands for the material's isotropic constants, numbered by options[0].</summary>
        public string GetMaterialDataRepresentation(Ansys.EngineeringData.Material.IMaterial material, object[] options)
        {
            var number = Convert.ToInt32(options[0], CultureInfo.InvariantCulture);
            var labels = new Dictionary<string, string> { ["Density"] = "DENS", ["Young's Modulus"] = "EX", ["Poisson's Ratio"] = "PRXY" };
            var text = new StringBuilder();
            foreach (var property in material.Properties)
                text.Append(labels.TryGetValue(property.Key, out var label)
                    ? string.Format(CultureInfo.InvariantCulture, "MP,{0},{1},{2}\n", label, number, property.Value)
                    : string.Format(CultureInfo.InvariantCulture, "! {0} = {1}\n", property.Key, property.Value));
            return text.ToString();
        }
    }
}

namespace Ansys.SolverManager.ServerLib
{
    using Ansys.Core.Commands;

    public interface ISolverManager { SolverInventory Inventory { get; } }

    public class SolverInventory
    {
        private readonly Dictionary<string, SolverProxy> proxies = new Dictionary<string, SolverProxy> { ["ANSYS2"] = new SolverProxy() };
        public void TryGetProxy(string name, out SolverProxy proxy) => proxies.TryGetValue(name, out proxy);
    }

    public class SolverManagerClient : ISolverManager
    {
        public static ISolverManager Instance { get; } = new SolverManagerClient();
        public SolverInventory Inventory { get; } = new SolverInventory();
    }
}

namespace Ansys.DesignModeler.Core.DataModel
{
    public enum enumAnalysisType { Threed, Twod, e2DPlanar }
}

namespace Ansys.EngineeringData.Material
{
    public interface IMaterial
    {
        string DataTransferID { get; }
        object DisplayName { get; }
        Dictionary<string, string> Properties { get; }
        int GetPreviousTransferIDsCount();
        string GetPreviousTransferID(int index);
    }

    public interface IMaterialColl : IEnumerable
    {
        void Add(IMaterial material);
    }

    public class MaterialClass : IMaterial
    {
        public string DataTransferID { get; set; }
        public object DisplayName { get; set; }
        public Dictionary<string, string> Properties { get; } = new Dictionary<string, string>();
        public List<string> PreviousTransferIDs { get; } = new List<string>();
        public int GetPreviousTransferIDsCount() => PreviousTransferIDs.Count;
        public string GetPreviousTransferID(int index) => PreviousTransferIDs[index];
    }

    public class MaterialCollClass : IMaterialColl
    {
        private readonly List<IMaterial> materials = new List<IMaterial>();
        public void Add(IMaterial material) => materials.Add(material);
        public IEnumerator GetEnumerator() => materials.GetEnumerator();
    }
}

namespace Ansys.EngineeringData
{
    using Ansys.EngineeringData.Material;

    public static class Core
    {
        public interface IReaderWriterItf
        {
            void Load(string path, IMaterialColl materials, object options, bool merge, IMaterial template);
        }

        /// <summary>Reads the materials of a MatML file: names, transfer IDs and property values.</summary>
        public class MatMLReaderWriterClass : IReaderWriterItf
        {
            public void Load(string path, IMaterialColl materials, object options, bool merge, IMaterial template)
            {
                var document = XDocument.Load(path);
                var names = document.Descendants().Where(e => e.Name.LocalName == "PropertyDetails" || e.Name.LocalName == "ParameterDetails")
                    .ToDictionary(e => (string)e.Attribute("id"), e => e.Elements().FirstOrDefault(n => n.Name.LocalName == "Name")?.Value);
                foreach (var element in document.Descendants().Where(e => e.Name.LocalName == "Material"))
                {
                    var bulk = element.Elements().FirstOrDefault(e => e.Name.LocalName == "BulkDetails");
                    if (bulk == null) continue;
                    var material = new MaterialClass { DisplayName = bulk.Elements().FirstOrDefault(e => e.Name.LocalName == "Name")?.Value };
                    foreach (var data in bulk.Elements().Where(e => e.Name.LocalName == "PropertyData"))
                    {
                        var property = names.TryGetValue((string)data.Attribute("property") ?? "", out var n) ? n : (string)data.Attribute("property");
                        foreach (var parameter in data.Elements().Where(e => e.Name.LocalName == "ParameterValue"))
                        {
                            var parameterName = names.TryGetValue((string)parameter.Attribute("parameter") ?? "", out var p) ? p : property;
                            var parameterValue = parameter.Elements().FirstOrDefault(e => e.Name.LocalName == "Data")?.Value;
                            if (parameterName == "Material Unique Id") material.DataTransferID = parameterValue;
                            else if (parameterValue != null) material.Properties[parameterName] = parameterValue.Split(',')[0].Trim();
                        }
                    }
                    materials.Add(material);
                }
            }
        }
    }
}

namespace Ansys.Utilities
{
    public static class HostExtensions
    {
        public static T TryFirst<T>(this IEnumerable<T> items) => items == null ? default(T) : items.FirstOrDefault();
        public static bool IsEmpty<T>(this IEnumerable<T> items) => items == null || !items.Any();
        public static Exception SetMessageType(this Exception exception, Ansys.Core.Messaging.MessageType type) => exception;
    }
}

namespace Ansys.Core.Commands
{
    public static class HostExtensions
    {
        /// <summary>The message type the user sees; the stand-in reports every failure the same way.</summary>
        public static Exception OverrideVisibility(this Exception exception, Ansys.Core.Messaging.MessageType type) => exception;
    }
}

namespace Ansys.Core.Persistence
{
    public enum PersistenceScope { ActiveProject, Container }

    /// <summary>What the host hands an add-in while it loads a project.</summary>
    public class PersistenceContext
    {
        public Dictionary<DataContainerReference, ContainerKey> Keys { get; } = new Dictionary<DataContainerReference, ContainerKey>();
        public void ReKeyContainer(DataContainerReference container, ContainerKey key) => Keys[container] = key;
    }

    public interface IStorageObjectReader { }

    public class ReadResult
    {
        public bool Success { get; set; }
        public string ResultObject { get; set; }
    }

    /// <summary>One object of the project file: an element, its values as attributes, its sub-objects as children.</summary>
    public interface IStorageObjectWriter : IStorageObjectReader
    {
        string Name { get; }
        string SubName { get; }
        IEnumerable<IStorageObjectWriter> Objects { get; }
        ReadResult TryReadString(string name);
        void WriteString(string name, string value);
        void DeleteValue(string name);
        void DeleteSubObject(string kind, string subName);
        void InsertSubObject(IStorageObjectWriter child);
    }

    public class XmlStorageObject : IStorageObjectWriter
    {
        public XmlStorageObject(XElement element) { Element = element; }
        public XElement Element { get; }
        public string Name => Element.Name.LocalName;
        public string SubName => (string)Element.Attribute("sub-name") ?? string.Empty;
        public IEnumerable<IStorageObjectWriter> Objects => Element.Elements().Select(e => new XmlStorageObject(e)).ToList();

        public ReadResult TryReadString(string name)
        {
            var attribute = Element.Attribute(name);
            return new ReadResult { Success = attribute != null, ResultObject = attribute?.Value };
        }

        public void WriteString(string name, string value) => Element.SetAttributeValue(name, value);
        public void DeleteValue(string name) => Element.Attribute(name)?.Remove();

        public void DeleteSubObject(string kind, string subName) =>
            Element.Elements(kind).Where(e => (string)e.Attribute("sub-name") == subName).ToList().ForEach(e => e.Remove());

        public void InsertSubObject(IStorageObjectWriter child)
        {
            var element = ((XmlStorageObject)child).Element;
            Element.Add(element.Parent == null ? element : new XElement(element));
        }
    }

    public class XmlStorageVisitorContext { }
}

namespace Ansys.Core.Persistence.Migration
{
    /// <summary>A step that rewrites a project file older than its target versions.</summary>
    public abstract class MigrationHandlerBase
    {
        protected MigrationHandlerBase(string name) : this(name, PersistenceScope.ActiveProject) { }
        protected MigrationHandlerBase(string name, PersistenceScope scope) { Name = name; PersistenceScope = scope; }

        public string Name { get; }
        public PersistenceScope PersistenceScope { get; set; }
        public Version TargetPersistableModelVersion { get; set; }
        public Version TargetFrameworkVersion { get; set; }
        public string Description { get; set; }
        protected PersistDataHelper ProjectPersistDataHelper { get; } = new PersistDataHelper();

        /// <summary>Visits one object; true goes on into its sub-objects.</summary>
        public virtual bool Visit(IStorageObjectWriter storage, XmlStorageVisitorContext context) => true;
    }

    /// <summary>Reads and writes the "member-data" text of an object: {"Name": value, ...}.</summary>
    public class PersistDataHelper
    {
        public IOrderedDictionary ConvertStringToDictionary(string text)
        {
            var result = new OrderedDictionary();
            foreach (var pair in text.Trim().TrimStart('{').TrimEnd('}').Split(',').Where(p => p.Contains(':')))
            {
                var index = pair.IndexOf(':');
                result[pair.Substring(0, index).Trim().Trim('"')] = pair.Substring(index + 1).Trim();
            }
            return result;
        }

        public string ConvertObjectToString(object value) =>
            value is string s ? "\"" + s + "\"" : Convert.ToString(value, CultureInfo.InvariantCulture);

        public string ConvertDictionaryToString(IOrderedDictionary dictionary) =>
            "{" + string.Join(", ", dictionary.Keys.Cast<object>().Select(k => "\"" + k + "\": " + dictionary[k])) + "}";
    }
}

namespace Ansys.Core.Persistence.Commands
{
    /// <summary>Saves the project as the journal's save does: the project file, between the save events.</summary>
    public static class SaveCommand
    {
        public static void InvokeAsync(IProtectedContext context, string path, bool overwrite)
        {
            var host = ((HostContext)context.Project.Context).Host;
            // The overwrite argument is ignored, so an existing file at the path is always
            // replaced; with Overwrite set to false, the Workbench Save command instead fails when
            // the project file already exists.
            host.Context.Dispatch(() => host.SaveProject(path));
        }
    }
}
