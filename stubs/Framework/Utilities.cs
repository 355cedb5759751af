// Stand-in for the host framework's utilities: configuration, collections and extension helpers.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Ansys.Utilities.Collections
{
    public class ReadOnlyDictionary<TKey, TValue> : System.Collections.ObjectModel.ReadOnlyDictionary<TKey, TValue>
    {
        public ReadOnlyDictionary(IDictionary<TKey, TValue> values) : base(values) { }
    }
}

namespace Ansys.Utilities
{
    /// <summary>Where the host and its modules are installed.</summary>
    public class ApplicationConfiguration
    {
        public static ApplicationConfiguration DefaultConfiguration { get; } = new ApplicationConfiguration();

        /// <summary>The host's install root; the folder of the host's own assembly.</summary>
        public string WorkbenchInstallRootDirectoryPath { get; set; } = AppContext.BaseDirectory;

        /// <summary>A module's folder: the folder beside the add-in assembly, where the build puts its files.</summary>
        public string GetModuleRoot(string module) => AppContext.BaseDirectory;
    }
}
