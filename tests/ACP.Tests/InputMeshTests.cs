/*
 * Checks input-mesh validation against small HDF5 files written with PureHDF. A file whose
 * node-label and node-location counts agree is accepted. A file where they differ is rejected with
 * a readable message. Each validation call gets its own host context over a new project in a
 * random temp folder.
 */
using System.IO;
using Ansys.Core.Commands;
using Ansys.Core.DataModel.ProjectSystem;
using PureHDF;
using Xunit;

namespace ACP.Tests
{
    public class InputMeshTests
    {
        /// <summary>
        /// Builds a composite_cae layout with empty Boundaries, Contacts and Groups groups and one
        /// mesh, M1. Here labels sets the length of Node_Labels and locations sets the row count of
        /// the locations-by-3 coordinate array, while the two element arrays stay fixed. Returns
        /// the temp path, and the file is left on disk.
        /// </summary>
        private static string WriteMesh(int labels, int locations)
        {
            var path = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName() + ".h5");
            var file = new H5File
            {
                ["composite_cae"] = new H5Group
                {
                    ["Boundaries"] = new H5Group(),
                    ["Contacts"] = new H5Group(),
                    ["Groups"] = new H5Group(),
                    ["Meshes"] = new H5Group
                    {
                        ["M1"] = new H5Group
                        {
                            ["Node_Labels"] = new int[labels],
                            ["Node_Locations"] = new double[locations, 3],
                            ["Element_Labels"] = new int[] { 1, 2 },
                            ["Element_Nodes"] = new int[2, 4],
                        }
                    }
                }
            };
            file.Write(path);
            return path;
        }

        private static IProtectedContext Context() =>
            new HostContext(new Project(Path.Combine(Path.GetTempPath(), Path.GetRandomFileName())), new CommandManager());

        [Fact]
        public void ValidMeshIsAcceptedAndCountMismatchIsReported()
        {
            // WriteMesh(4, 4) gives four labels and four coordinate rows, so the returned pair's
            // Key is true.
            Assert.True(DataModel.Utilities.ValidateInputMesh(Context(), WriteMesh(4, 4)).Key);

            // WriteMesh(4, 3) gives four labels against three coordinate rows, so Key is false and
            // Value holds the mismatch text.
            var mismatch = DataModel.Utilities.ValidateInputMesh(Context(), WriteMesh(4, 3));
            Assert.False(mismatch.Key);
            Assert.Contains("The number of node labels and node locations are not the same.", mismatch.Value);
        }
    }
}
