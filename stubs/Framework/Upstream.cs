// Stand-in for the host framework's data transfer between cells: the entity methods that acquire,
// retrieve and release a data connection, and one plain upstream cell that serves a file under the
// data type a downstream cell asks for (engineering data, geometry, mesh, solution).
using System;
using System.Collections.Generic;
using System.Linq;
using Ansys.Addins.Infrastructure.DataTransfer;
using Ansys.Core.DataModel;
using Ansys.Core.DataModel.DataObjects;

namespace Ansys.Core.Commands
{
    /// <summary>The upstream entity of a plain upstream cell: its TransferFile and the properties the journal gave it;
    /// beside it, a TransferData entity whose ConnectionKeys are the keys of the connections acquired from it.</summary>
    [DataEntityMethod("AcquireDataConnection", typeof(AcquireDataConnectionCommand))]
    [DataEntityMethod("RetrieveData", typeof(RetrieveDataCommand))]
    [DataEntityMethod("ReleaseDataConnection", typeof(ReleaseDataConnectionCommand))]
    public class UpstreamEntity : DynamicDataObject
    {
        public UpstreamEntity(string type, string name, DataObjectContainer container) : base(type, name, container) => new TransferDataEntity(this, container);

        internal Dictionary<Guid, string> Connections { get; } = new Dictionary<Guid, string>();

        public override void AugmentPersistedData(IDictionary<string, object> dataPairs, IProtectedContext context) => DataConnectionStore.Save(Connections, dataPairs);
        public override void ProcessAugmentedPersistedData(Ansys.Utilities.Collections.ReadOnlyDictionary<string, object> dataPairs, IProtectedContext context) => DataConnectionStore.Load(Connections, dataPairs);
    }

    /// <summary>The TransferData entity of a plain upstream cell: the keys of the connections acquired from its upstream entity.</summary>
    [DataEntity("TransferData")]
    public class TransferDataEntity : DataObject
    {
        private readonly UpstreamEntity upstream;
        public TransferDataEntity(UpstreamEntity upstream, DataObjectContainer container) : base(upstream.Name, container) { this.upstream = upstream; }
        public List<Guid> ConnectionKeys => upstream.Connections.Keys.ToList();
    }

    /// <summary>The data connections of an entity as the project file keeps them: key to data type.</summary>
    internal static class DataConnectionStore
    {
        internal static void Save(Dictionary<Guid, string> connections, IDictionary<string, object> dataPairs) =>
            dataPairs["DataConnections"] = connections.ToDictionary(c => c.Key.ToString(), c => (object)c.Value);

        internal static void Load(Dictionary<Guid, string> connections, IReadOnlyDictionary<string, object> dataPairs)
        {
            if (dataPairs.TryGetValue("DataConnections", out var saved))
                foreach (var pair in (Dictionary<string, object>)saved) connections[Guid.Parse(pair.Key)] = (string)pair.Value;
        }
    }

    public class AcquireDataConnectionCommand : ICommand
    {
        [Parameter] public DataReference Entity;
        [Parameter(IsOptional = true)] public string DataType;
        [Parameter(IsReturnValue = true)] public Output<Guid> ConnectionKey;

        public void Execute(IFullContext context)
        {
            if (Entity.Target is DataTransferProvider provider) { ConnectionKey.Set(provider.Acquire(DataType)); return; }
            var key = Guid.NewGuid();
            ((UpstreamEntity)Entity.Target).Connections[key] = DataType;
            ConnectionKey.Set(key);
        }
    }

    public class RetrieveDataCommand : ICommand
    {
        [Parameter] public DataReference Entity;
        [Parameter] public Guid ConnectionKey;
        [Parameter(IsReturnValue = true)] public Output<DataReference> Data;

        public void Execute(IFullContext context)
        {
            if (Entity.Target is DataTransferProvider provider) Data.Set(provider.Retrieve(ConnectionKey));
            else Data.Set(((UpstreamEntity)Entity.Target).Connections.ContainsKey(ConnectionKey) ? Entity : null);
        }
    }

    public class ReleaseDataConnectionCommand : ICommand
    {
        [Parameter] public DataReference Entity;
        [Parameter] public Guid ConnectionKey;

        public void Execute(IFullContext context)
        {
            if (Entity.Target is DataTransferProvider provider) provider.Release(ConnectionKey);
            else ((UpstreamEntity)Entity.Target).Connections.Remove(ConnectionKey);
        }
    }
}

namespace Ansys.Core.Commands
{
    using Ansys.Core.DataModel.ProjectSystem;

    /// <summary>A model cell's unit system: the UnitSystem of its mesh.</summary>
    public class GetCADUnitsSystemCommand : ICommand
    {
        [Parameter] public DataContainerReference Model;
        [Parameter(IsReturnValue = true)] public Output<string> UnitsSystem;

        public void Execute(IFullContext context) =>
            UnitsSystem.Set((string)context.Project.GetDataReferencesByType(Model, "SimulationGeneratedMesh")[0].Target.GetProperty("UnitSystem"));
    }

    /// <summary>The geometry editor's activation: a plain upstream geometry cell needs no editor, so none is running.</summary>
    [Command("ActivateDM", Namespace = "DesignModeler")]
    public class ActivateGeometryEditorCommand : ICommand
    {
        [Parameter] public DataContainerReference GeometryContainer;
        [Parameter(IsReturnValue = true)] public Output<string> plugInName;
        [Parameter(IsReturnValue = true)] public Output<bool> DMIsRunning;

        public void Execute(IFullContext context)
        {
            plugInName.Set(context.Project.GetDataReferencesByType(GeometryContainer, "Geometry").Count == 0 ? "NoGeometryFound" : "Geometry");
            DMIsRunning.Set(false);
        }
    }

    [Command("DeActivateDM", Namespace = "DesignModeler")]
    public class DeactivateGeometryEditorCommand : ICommand
    {
        [Parameter] public DataContainerReference GeometryContainer;
        public void Execute(IFullContext context) { }
    }

    /// <summary>The geometry editor's update: a plain upstream geometry cell is always up to date.</summary>
    [Command("UpdateGeometry", Namespace = "DesignModeler")]
    public class UpdateGeometryCommand : ICommand
    {
        [Parameter] public DataContainerReference Container;
        [Parameter(IsOptional = true)] public object RemainingDownstreamContainers;
        public void Execute(IFullContext context) { }
    }
}
