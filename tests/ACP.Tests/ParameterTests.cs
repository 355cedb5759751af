/*
 * Checks how "notify parameter" lines from the ACP process become host parameters, and how a
 * changed input value flows back to the process. Parameters are numbered P1, P2 and so on in
 * creation order. Each is shown with its group name, value, unit in brackets, and direction.
 */
using System.IO;
using System.Linq;
using Ansys.Addins.Infrastructure.StaticHelpers;
using Xunit;

namespace ACP.Tests
{
    public class ParameterTests
    {
        [Fact]
        public void NotificationsCreateTypedParametersAndDeleteThem()
        {
            using (var test = new TestHost())
            {
                var cell = test.Setup();
                // Five notifications with types double, int, bool, string and matrix. Only the
                // first four are expected to become parameters. The matrix one sets the cell to
                // Error and logs an unknown-type message.
                test.Invoke("StartACP", ("Container", cell), ("ACPMode", "pre"), ("AppendToRunScript",
                    "notify parameter updated t1 Thickness 1.5 mm input double Layup\nnotify parameter updated n1 Count 3 - output int Counts\n" +
                    "notify parameter updated f1 Flag 1 - input bool Flags\nnotify parameter updated s1 Label abc - input string Labels\n" +
                    "notify parameter updated x1 X 1 - input matrix Xs\n"));
                TestHost.Eventually(() => test.Host.Parameters().Count() == 4 && test.SetupData(cell).ErrorDetected == DataModel.ErrorState.Error);
                // The bool value 1 shows as True, and a "-" unit shows no bracketed unit.
                Assert.Equal(new[] { "P1 Layup = 1.5 [mm] (Input)", "P2 Counts = 3 (Output)", "P3 Flags = True (Input)", "P4 Labels = abc (Input)" }, test.Host.Parameters());
                Assert.Contains("Error: Unknown parameter type: matrix", ErrorHelper.Messages);

                // Sends a script straight to the running process over IPC. Deleting Counts and
                // adding Gs keeps the count at four, and the new parameter is P5 because P2 is not
                // reused.
                IPC.Invoke<object>(cell, "runscript", TestHost.WriteScript("notify parameter deleted Counts\nnotify parameter updated g1 G 2 - input int Gs\n"));
                TestHost.Eventually(() => test.Host.Parameters().Contains("P5 Gs = 2 (Input)") && test.Host.Parameters().Count() == 4);
                // Synchronizing with the name list "Layup,Labels" keeps only the adapters with
                // those names and removes the host parameters of the rest.
                test.Invoke("SynchronizeACPParameters", ("Container", cell), ("parametersACPSide", "Layup,Labels"));
                Assert.Equal(new[] { "Layup", "Labels" }, test.Host.Project.GetDataReferencesByType(cell, "ParameterAdapter").Select(p => p.Name));
                Assert.Equal(2, test.Host.Parameters().Count());
            }
        }

        [Fact]
        public void ChangedInputValueReachesTheProcessOnTheNextRefresh()
        {
            using (var test = new TestHost())
            {
                var cell = UpstreamTests.FedSetup(test);
                test.Invoke("RefreshSetup", ("Container", cell));
                test.Invoke("StartACP", ("Container", cell), ("ACPMode", "pre"), ("AppendToRunScript",
                    "parameter t1 Thickness 1.5 mm input double Layup\nnotify parameter updated t1 Thickness 1.5 mm input double Layup\n"));
                TestHost.Eventually(() => test.Host.Parameters().Any());
                // The static flag is shared across tests, so it is reset before the value changes
                // are observed.
                Addin.InputParameterChanged = false;
                // Setting Layup to 2.0 leaves the flag false, and 2.5 is expected to set it.
                test.Host.SetParameter("Layup", "2.0");
                Assert.False(Addin.InputParameterChanged);
                test.Host.SetParameter("Layup", "2.5");
                Assert.True(Addin.InputParameterChanged);
                // A changed input parameter puts the setup in the Refresh state.
                Assert.Equal("Refresh", test.Host.RunLine("state Setup1"));

                // Refresh clears the flag and writes the new value into the parameters entry of
                // runACP.py beside the ACP file. Saving on exit then stores 2.5 in the ACP file's
                // parameter line.
                test.Invoke("RefreshSetup", ("Container", cell));
                Assert.False(Addin.InputParameterChanged);
                var acpFile = test.SetupData(cell).ACPFileReference.GetProperty<string>(test.Host.Context, "Location");
                Assert.Contains("'parameters':{'Layup':'2.5', }", File.ReadAllText(Path.Combine(Path.GetDirectoryName(acpFile), "runACP.py")));
                test.Invoke("ExitACP", ("Container", cell), ("Save", true));
                Assert.Contains("parameter t1 Thickness 2.5 mm input double Layup", File.ReadAllLines(acpFile));
            }
        }
    }
}
