// Stand-in for the host's structured-storage (HDF5) access: groups, datasets with their
// dimensions and string attributes, handing the reading on to PureHDF.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using PureHDF;

namespace Ans.StructuredStorage
{
    public enum _ANSSTGAP { ANSSTG_FWD, ANSSTG_READ }

    public interface IStgFileCpp
    {
        void Open(string path, _ANSSTGAP access);
        bool IsStorageFile(string path);
        IStgGroupCpp GetGroup(string path);
        void Close();
    }

    public interface IStgAttributesCpp { IStgAttributeListCpp GetAttributeList(); }

    public interface IStgGroupCpp
    {
        IStgGroupCpp GetGroup(string name);
        IStgDatasetCpp GetDataset(string name);
        IStgGroupListCpp GetSubgroupList();
        IStgDatasetListCpp GetDatasetList();
        void Close();
    }

    public interface IStgDatasetCpp
    {
        /// <summary>The dimensions, as 64-bit integers in memory that stays valid until Close.</summary>
        IntPtr GetDimensions();
        void Close();
    }

    public interface IStgGroupListCpp { int Length { get; } IStgGroupCpp GetItem(uint index); }
    public interface IStgDatasetListCpp { int Length { get; } IStgDatasetCpp GetItem(uint index); }
    public interface IStgAttributeListCpp { uint Length { get; } IStgAttrCpp GetItem(uint index); }

    public interface IStgAttrCpp
    {
        string GetName();
        /// <summary>Writes a pointer to the attribute's ANSI string into the slot the pointer names.</summary>
        void Read(IntPtr slot);
    }

    public class StgFileCppImpl : IStgFileCpp
    {
        private IDisposable file;
        private IH5Group root;

        public void Open(string path, _ANSSTGAP access)
        {
            try
            {
                var native = H5File.OpenRead(path);
                file = native;
                root = native;
            }
            catch (Exception) { root = null; }
        }

        public bool IsStorageFile(string path) => root != null;
        public IStgGroupCpp GetGroup(string path) => path == "/" ? new Group(root) : new Group(root).GetGroup(path.Trim('/'));
        public void Close() => file?.Dispose();

        private sealed class Group : IStgGroupCpp, IStgAttributesCpp
        {
            private readonly IH5Group group;
            public Group(IH5Group group) { this.group = group; }

            public IStgGroupCpp GetGroup(string name) => group.LinkExists(name) && group.Get(name) is IH5Group g ? new Group(g) : null;
            public IStgDatasetCpp GetDataset(string name) => group.LinkExists(name) && group.Get(name) is IH5Dataset d ? new Dataset(d) : null;
            public IStgGroupListCpp GetSubgroupList() => new List<IStgGroupCpp>(group.Children().OfType<IH5Group>().Select(g => new Group(g)));
            public IStgDatasetListCpp GetDatasetList() => new List<IStgDatasetCpp>(group.Children().OfType<IH5Dataset>().Select(d => new Dataset(d)));
            public IStgAttributeListCpp GetAttributeList() => new AttributeList(group.Attributes().Select(a => (IStgAttrCpp)new Attribute(a)).ToList());
            public void Close() { }
        }

        private sealed class Dataset : IStgDatasetCpp
        {
            private readonly IH5Dataset dataset;
            private IntPtr dimensions;
            public Dataset(IH5Dataset dataset) { this.dataset = dataset; }

            public IntPtr GetDimensions()
            {
                var dims = dataset.Space.Dimensions.Select(d => (long)d).ToArray();
                if (dimensions == IntPtr.Zero) dimensions = Marshal.AllocHGlobal(Math.Max(1, dims.Length) * sizeof(long));
                Marshal.Copy(dims.Length == 0 ? new long[] { 1 } : dims, 0, dimensions, Math.Max(1, dims.Length));
                return dimensions;
            }

            public void Close()
            {
                if (dimensions != IntPtr.Zero) Marshal.FreeHGlobal(dimensions);
                dimensions = IntPtr.Zero;
            }
        }

        private sealed class Attribute : IStgAttrCpp
        {
            private readonly IH5Attribute attribute;
            public Attribute(IH5Attribute attribute) { this.attribute = attribute; }
            public string GetName() => attribute.Name;

            public void Read(IntPtr slot)
            {
                var value = attribute.Space.Dimensions.Length == 0 ? attribute.Read<string>() : attribute.Read<string[]>().FirstOrDefault();
                Marshal.WriteIntPtr(slot, Marshal.StringToHGlobalAnsi(value ?? string.Empty));
            }
        }

        private sealed class List<T> : IStgGroupListCpp, IStgDatasetListCpp
        {
            private readonly T[] items;
            public List(IEnumerable<T> items) { this.items = items.ToArray(); }
            public int Length => items.Length;
            IStgGroupCpp IStgGroupListCpp.GetItem(uint index) => (IStgGroupCpp)items[index];
            IStgDatasetCpp IStgDatasetListCpp.GetItem(uint index) => (IStgDatasetCpp)items[index];
        }

        private sealed class AttributeList : IStgAttributeListCpp
        {
            private readonly System.Collections.Generic.List<IStgAttrCpp> items;
            public AttributeList(System.Collections.Generic.List<IStgAttrCpp> items) { this.items = items; }
            public uint Length => (uint)items.Count;
            public IStgAttrCpp GetItem(uint index) => items[(int)index];
        }
    }
}
