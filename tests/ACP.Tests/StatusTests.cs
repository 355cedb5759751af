/*
 * Checks the schematic state reported for a setup cell as its process, update, input-parameter
 * flag, error state and 2D flag change. StateOf asks for the master component of the cell's
 * container and then for that component's state.
 */
using Ansys.Core.DataModel.ProjectSystem;
using Ansys.ProjectSchematic;
using Ansys.ProjectSchematic.Queries;
using Xunit;

namespace ACP.Tests
{
    public class StatusTests
    {
        private static State StateOf(TestHost test, DataContainerReference cell) =>
            GetComponentStateQuery.InvokeAndWait(test.Host.Context, GetMasterComponentForContainerQuery.InvokeAndWait(test.Host.Context, cell)).State;

        [Fact]
        public void SetupStateFollowsItsModelItsProcessAndItsErrors()
        {
            using (var test = new TestHost())
            {
                var cell = UpstreamTests.FedSetup(test);
                var setup = test.SetupData(cell);
                test.Invoke("RefreshSetup", ("Container", cell));
                Assert.Equal(State.NeedsUpdate, StateOf(test, cell));

                test.Invoke("StartACP", ("Container", cell), ("ACPMode", "pre"));
                // A started but not yet updated process reports Attention.
                Assert.Equal(State.Attention, StateOf(test, cell));
                test.Invoke("UpdateSetupCommand", ("Container", cell));
                Assert.Equal(State.UpToDate, StateOf(test, cell));

                Addin.InputParameterChanged = true;
                // The static flag is restored in finally so that a failing assertion cannot leave
                // other tests seeing Refresh.
                try { Assert.Equal(State.Refresh, StateOf(test, cell)); }
                finally { Addin.InputParameterChanged = false; }

                // These flags are set directly on the data object with no command. Error maps to
                // NeedsUpdate, Maybe to Attention, and a 2D geometry to Unfulfilled.
                setup.ErrorDetected = DataModel.ErrorState.Error;
                Assert.Equal(State.NeedsUpdate, StateOf(test, cell));
                setup.ErrorDetected = DataModel.ErrorState.Maybe;
                Assert.Equal(State.Attention, StateOf(test, cell));
                setup.GeometryIs2D = true;
                Assert.Equal(State.Unfulfilled, StateOf(test, cell));
            }
        }
    }
}
