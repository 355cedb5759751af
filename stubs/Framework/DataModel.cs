// Stand-in for the host framework's data model: containers, data objects and entities, references
// to them, and property access by name over the [Spec] fields and properties.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using Ansys.Core.Commands;
using Ansys.Core.DataModel.DataObjects;
using Ansys.Core.DataModel.ProjectSystem;
using Ansys.Core.DataSpecs;

namespace Ansys.Core.DataSpecs
{
    /// <summary>
    /// Imitates the host's data model: a DataObject applies the Default of its [Spec] members and
    /// joins the given container when built, and then reads and writes its public fields and
    /// properties by name through reflection. A write first converts the value to the member's type
    /// with PropertyValues.Convert, then raises the container's EntityModified event for that one
    /// property. DynamicDataObject keeps its properties in a dictionary instead, so any name can be
    /// set and an unknown name reads as null. Containers look entities up by type name and name,
    /// and StandardDataObjectReplicator copies public and auto-property fields from one container
    /// into another, reusing a destination entity with the same type and name.
    /// </summary>
    public enum ExposureLevel { Normal, Advanced, Internal, ReadOnly, Private, Public, Hidden, Hide, MediumContext, Other, Show, Suppressed, TechnologyDeveloper, User }
    public enum SpecUsage { Input, Output, Internal, Required }
    public enum SpecAccess { ReadWrite, ReadOnly }

    [AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
    public class SpecAttribute : Attribute
    {
        public ExposureLevel Exposure { get; set; }
        public SpecUsage Usage { get; set; }
        public SpecAccess Access { get; set; }
        public object Default { get; set; }
        public string Group { get; set; }
        public string Label { get; set; }
        public bool IsParameterizable { get; set; }
    }

    /// <summary>What the host shows of a property; the applicability filters change its exposure.</summary>
    public class DataSpec
    {
        public ExposureLevel Exposure { get; set; }
    }
}

namespace Ansys.Core.DataModel
{
    [AttributeUsage(AttributeTargets.Class)]
    public class DataEntityAttribute : Attribute
    {
        public DataEntityAttribute(string name) { Name = name; }
        public string Name { get; }
        public ExposureLevel Exposure { get; set; }
        public SpecUsage Usage { get; set; }
        public string ContainerTypes { get; set; }
    }

    /// <summary>Declares a command as a method of the entity class, reached by InvokeMethodAndWait.</summary>
    [AttributeUsage(AttributeTargets.Class, AllowMultiple = true, Inherited = true)]
    public class DataEntityMethodAttribute : Attribute
    {
        public DataEntityMethodAttribute(string methodName, Type command) { MethodName = methodName; Command = command; }
        public string MethodName { get; }
        public Type Command { get; }
    }

    /// <summary>A reference to one entity of the data model.</summary>
    public class DataReference
    {
        internal DataReference(DataObject target) { Target = target; }
        internal DataObject Target { get; }
        public DataContainerReference Container => Target.Container?.ContainerReference;
        public bool IsAlive => Target.IsAlive;
        public string Type => Target.TypeName;
        public string Name => Target.Name;
        public string BaseName => Target.Name;
        public object DataIdentifier => Type + ":" + Name;
        public T GetProperty<T>(IQueryContext context, string name) => PropertyValues.Convert<T>(Target.GetProperty(name));
        public void SetProperty<T>(IQueryContext context, string name, T value) => Target.SetProperty(name, value);
        public override string ToString() => DataIdentifier.ToString();
    }

    /// <summary>A set of references, as the host hands file lists around.</summary>
    public class TypeNamePair
    {
        public TypeNamePair(string type, string name) { Type = type; Name = name; }
        public string Type { get; }
        public string Name { get; }
    }

    public interface IDataContainer
    {
        IEnumerable<DataReference> GetDataEntitiesByType(string type);
        object GetProperty(TypeNamePair id, string name);
        void SetProperties(TypeNamePair id, Dictionary<string, object> values);
    }

    /// <summary>A value with its unit.</summary>
    public class Quantity
    {
        public Quantity(double value, string unit) { Value = value; Unit = unit; }
        public double Value { get; }
        public string Unit { get; }
        public override string ToString() => string.IsNullOrEmpty(Unit) ? Value.ToString(System.Globalization.CultureInfo.InvariantCulture) : Value.ToString(System.Globalization.CultureInfo.InvariantCulture) + " [" + Unit + "]";
    }

    /// <summary>The type of a parameter adapter: its value type and its extra properties.</summary>
    public class ParameterAdapterTypeSpec
    {
        public ParameterAdapterTypeSpec(Type valueType, DataObjectContainer container) { ValueType = valueType; Container = container; }
        public Type ValueType { get; }
        public DataObjectContainer Container { get; }
        internal List<string> Properties { get; } = new List<string> { "Value" };
        public void DefineAdapterProperty(string name, object spec) => Properties.Add(name);
    }

    /// <summary>Reads and converts property values by name.</summary>
    public static class PropertyValues
    {
        public static T Convert<T>(object value) => (T)Convert(value, typeof(T));

        public static object Convert(object value, Type type)
        {
            if (value == null || type.IsInstanceOfType(value)) return value ?? (type.IsValueType ? Activator.CreateInstance(type) : null);
            if (type.IsEnum) return value is string s ? Enum.Parse(type, s) : Enum.ToObject(type, value);
            if (type == typeof(string)) return value.ToString();
            if (type == typeof(List<string>) && value is string list) return list.Split(',').ToList();
            return System.Convert.ChangeType(value, Nullable.GetUnderlyingType(type) ?? type, System.Globalization.CultureInfo.InvariantCulture);
        }

        internal static MemberInfo Member(Type type, string name) =>
            (MemberInfo)type.GetField(name, BindingFlags.Public | BindingFlags.Instance) ?? type.GetProperty(name, BindingFlags.Public | BindingFlags.Instance);

        internal static Type MemberType(MemberInfo m) => m is FieldInfo f ? f.FieldType : ((PropertyInfo)m).PropertyType;
    }
}

namespace Ansys.Core.DataModel.DataObjects
{
    using Ansys.Core.DataModel;

    /// <summary>An entity of a container; its properties are its public fields and properties.</summary>
    public class DataObject : PropertyObject
    {
        private readonly DataReference reference;

        public DataObject(string name, DataObjectContainer container)
        {
            Name = name;
            reference = new DataReference(this);
            ApplySpecDefaults();
            container?.AddDataObject(this);
        }

        public string Name { get; internal set; }
        internal bool IsAlive { get; set; } = true;
        /// <summary>Properties created on this entity beyond the ones its type declares.</summary>
        internal Dictionary<string, object> Created { get; } = new Dictionary<string, object>();
        internal virtual string TypeName => GetType().GetCustomAttribute<DataEntityAttribute>()?.Name ?? GetType().Name;

        public DataReference GetDataReference() => reference;

        public virtual bool HasProperty(string name) => PropertyValues.Member(GetType(), name) != null;

        public override object GetProperty(string name)
        {
            var member = PropertyValues.Member(GetType(), name);
            if (member == null) throw new ArgumentException("No property " + name + " on " + TypeName);
            return member is FieldInfo f ? f.GetValue(this) : ((PropertyInfo)member).GetValue(this);
        }

        public virtual void SetProperty(string name, object value)
        {
            var member = PropertyValues.Member(GetType(), name);
            if (member == null) throw new ArgumentException("No property " + name + " on " + TypeName);
            value = PropertyValues.Convert(value, PropertyValues.MemberType(member));
            if (member is FieldInfo f) f.SetValue(this, value); else ((PropertyInfo)member).SetValue(this, value);
            Container?.OnEntityModified(this, name);
        }

        /// <summary>Adds entries to what the host persists of this object.</summary>
        public virtual void AugmentPersistedData(IDictionary<string, object> dataPairs, IProtectedContext context) { }

        /// <summary>Reads back the entries added by AugmentPersistedData.</summary>
        public virtual void ProcessAugmentedPersistedData(Ansys.Utilities.Collections.ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context) { }

        private void ApplySpecDefaults()
        {
            foreach (var member in GetType().GetMembers(BindingFlags.Public | BindingFlags.Instance))
            {
                var spec = member.GetCustomAttribute<SpecAttribute>();
                if (spec?.Default == null) continue;
                var value = PropertyValues.Convert(spec.Default, PropertyValues.MemberType(member));
                if (member is FieldInfo f) f.SetValue(this, value);
                else if (member is PropertyInfo p && p.CanWrite) p.SetValue(this, value);
            }
        }
    }

    /// <summary>An entity whose properties are given by a type spec, such as a parameter adapter.</summary>
    public class DynamicDataObject : DataObject
    {
        private readonly Dictionary<string, object> values = new Dictionary<string, object>();
        private readonly string typeName;

        /// <summary>A parameter adapter; it joins its container when the container adds it.</summary>
        public DynamicDataObject(ParameterAdapterTypeSpec spec, string name) : this("ParameterAdapter", name, null)
        {
            foreach (var property in spec.Properties) values[property] = null;
        }

        public DynamicDataObject(string typeName, string name, DataObjectContainer container) : base(name, null)
        {
            this.typeName = typeName;
            container?.AddDataObject(this);
        }

        internal override string TypeName => typeName;
        internal IEnumerable<string> PropertyNames => values.Keys;
        public override bool HasProperty(string name) => values.ContainsKey(name);
        public override object GetProperty(string name) => values.TryGetValue(name, out var v) ? v : null;

        public override void SetProperty(string name, object value)
        {
            values[name] = value;
            Container?.OnEntityModified(this, name);
        }
    }

    /// <summary>A container of data objects, keyed by its reference in the project.</summary>
    public class DataObjectContainer : DataContainerObject, IDataContainer
    {
        private readonly List<DataObject> objects = new List<DataObject>();

        public DataObjectContainer(string containerType) { ContainerType = containerType; }

        public string ContainerType { get; }
        public DataContainerReference ContainerReference { get; internal set; }
        public string Name => ContainerReference?.Name;

        public event EntityModifiedHandler EntityModified;

        public void AddEntityTypesFromAssembly(Assembly assembly) { }

        public void AddDataObject(DataObject dataObject)
        {
            dataObject.Container = this;
            dataObject.IsAlive = true;
            objects.Add(dataObject);
        }

        public void DeleteDataObject(DataObject dataObject)
        {
            objects.Remove(dataObject);
            dataObject.IsAlive = false;
        }

        public IList<T> GetDataObjectsByType<T>() => objects.OfType<T>().ToList();
        public IEnumerable<DataObject> GetAllDataObjects() => objects.ToList();
        public IEnumerable<DataReference> GetDataEntitiesByType(string type) => objects.Where(o => o.TypeName == type).Select(o => o.GetDataReference()).ToList();

        internal DataObject Find(TypeNamePair id) => objects.FirstOrDefault(o => o.TypeName == id.Type && o.Name == id.Name);
        public object GetProperty(TypeNamePair id, string name) => Find(id).GetProperty(name);

        public void SetProperties(TypeNamePair id, Dictionary<string, object> values)
        {
            foreach (var pair in values) Find(id).SetProperty(pair.Key, pair.Value);
        }

        public IDisposable LockForWrites(object key) => new Lock();

        public void SignalModified() => ContainerReference?.Project.SignalModified(ContainerReference);
        public void SignalUpdated() => ContainerReference?.Project.SetContainerSignal(ContainerReference, "Updated");
        public void SignalOutputsGenerated() => ContainerReference?.Project.SetContainerSignal(ContainerReference, "OutputsGenerated");
        public void SignalRefreshed() => ContainerReference?.Project.SetContainerSignal(ContainerReference, "Refreshed");

        internal void OnEntityModified(DataObject entity, string property) =>
            EntityModified?.Invoke(this, new TypeNamePair(entity.TypeName, entity.Name), new[] { property }, new string[0],
                new Dictionary<string, SpecUsage>(), new Dictionary<string, SpecUsage>(), true);
    }

    /// <summary>Copies the data objects of one container into another, as the host's duplicate does.</summary>
    public class StandardDataObjectReplicator
    {
        private readonly DataObjectContainer source;
        private readonly DataObjectContainer destination;

        public StandardDataObjectReplicator(DataObjectContainer source, DataObjectContainer destination, Ansys.Core.DataModel.ProjectSystem.Project project)
        {
            this.source = source;
            this.destination = destination;
        }

        public void LockAndReplicateAll(IFullContext context, object options)
        {
            foreach (var original in source.GetAllDataObjects())
            {
                var existing = destination.GetAllDataObjects().FirstOrDefault(o => o.TypeName == original.TypeName && o.Name == original.Name);
                var copy = existing ?? (DataObject)System.Runtime.CompilerServices.RuntimeHelpers.GetUninitializedObject(original.GetType());
                foreach (var field in AllFields(original.GetType()).Where(f => f.DeclaringType != typeof(DataObject) && f.DeclaringType != typeof(PropertyObject) && IsProperty(f)))
                    field.SetValue(copy, Copy(field.GetValue(original)));
                if (existing != null) continue;
                typeof(DataObject).GetField("reference", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(copy, new DataReference(copy));
                copy.Name = original.Name;
                destination.AddDataObject(copy);
            }
        }

        /// <summary>The host copies an entity's properties (public fields, fields behind properties, a dynamic entity's values), not its private state.</summary>
        private static bool IsProperty(FieldInfo field) => field.IsPublic || field.Name.EndsWith("k__BackingField") || field.DeclaringType == typeof(DynamicDataObject);

        private static object Copy(object value) =>
            value is IList list && value.GetType().IsGenericType ? Activator.CreateInstance(value.GetType(), list) :
            value is IDictionary dictionary && value.GetType().IsGenericType ? Activator.CreateInstance(value.GetType(), dictionary) : value;

        private static IEnumerable<FieldInfo> AllFields(Type type)
        {
            for (; type != null; type = type.BaseType)
                foreach (var field in type.GetFields(BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.DeclaredOnly))
                    yield return field;
        }
    }

    internal sealed class Lock : IDisposable
    {
        public void Dispose() { }
    }
}

namespace Ansys.Core.Commands
{
    using Ansys.Core.DataModel;

    /// <summary>Something with properties readable by name.</summary>
    public abstract class PropertyObject
    {
        public DataObjectContainer Container { get; internal set; }
        public abstract object GetProperty(string name);
    }

    /// <summary>What the project holds for one container.</summary>
    public class DataContainerObject
    {
    }

    public delegate void EntityModifiedHandler(IDataContainer sender, TypeNamePair id, string[] propertyNames, string[] memberPaths,
        Dictionary<string, SpecUsage> propChangeUsages, Dictionary<string, SpecUsage> memberPathChangeUsages, bool isUnderlyingDataModified);

    /// <summary>The key under which an add-in finds its container objects.</summary>
    public class ContainerKey
    {
    }

    /// <summary>A set of data references.</summary>
    public class DataReferenceSet : List<DataReference>
    {
        public DataReferenceSet() { }
        public DataReferenceSet(IEnumerable<DataReference> references) : base(references ?? new DataReference[0]) { }
    }

    public class Set<T> : List<T>
    {
        public void AddMany(IEnumerable<T> items) => AddRange(items);
    }

    public class StringSpec { }
    public class BooleanSpec { }
}
