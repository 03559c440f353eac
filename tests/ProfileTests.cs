/*
 * Checks where resource maps are saved and how a saved map is restored. Outside a workspace,
 * Setup, Poll and StoreAsHwProfile each call the machine hook; inside one, Setup and Poll call the
 * private hook while StoreAsHwProfile still calls the machine hook. A map from the query hook is
 * restored by Configure, Mockup and EnterWorkspace, and entries that do not fit the ports are
 * cleared.
 */
using Agilent.B1500.Instrumentation.Bus;
using Xunit;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.Tests
{
    public class ProfileTests
    {
        [Fact]
        public void ProfilesGoToTheMachineHookOrInsideAWorkspaceToThePrivateOne()
        {
            MatrixConfiguration config = TestMatrix.Configure(22);
            int machine = 0, workspace = 0;
            config.SetSaveAsMachineProfile((map, cmu) => { Assert.NotNull(map); Assert.NotNull(cmu); machine++; });
            config.SetSaveAsPrivateProfile((map, cmu) => workspace++);

            config.Setup();
            config.Poll();
            config.StoreAsHwProfile();
            // Setup, Poll and StoreAsHwProfile give three machine saves.
            Assert.Equal(3, machine);

            config.EnterWorkspace();
            config.Setup();
            config.Poll();
            // Inside the workspace, Setup and Poll count as private saves, and machine stays at 3
            // until StoreAsHwProfile raises it to 4.
            Assert.Equal(2, workspace);
            config.StoreAsHwProfile();
            Assert.Equal(4, machine);

            config.ExitWorkspace();
            config.Setup();
            // After ExitWorkspace, Setup counts as a machine save again.
            Assert.Equal(5, machine);
        }

        [Fact]
        public void ASavedMapRestoresAssignmentsAndCoupling()
        {
            MatrixConfiguration source = TestMatrix.Configure(22);
            source.InputPorts[0].AssignResource("SMU1:HR");
            ((MasterInputPort)source.InputPorts[0]).Coupled = true;
            source.InputPorts[8].AssignResource("Gate");
            MatrixResourceMap saved = null;
            // The saved map passes through XML, so every restore below works from a read copy.
            source.SetSaveAsMachineProfile((map, cmu) => saved = TestMatrix.RoundTrip(map));
            source.Setup();

            MatrixConfiguration configured = TestMatrix.WithResources(new MatrixConfiguration());
            // Configure takes the map and the address from these query hooks.
            configured.SetQueryResourceMap(() => saved);
            configured.SetQueryGpibAddress(() => 22);
            configured.Configure(new BusConfiguration(), TestMatrix.Folders());
            AssertRestored(configured);

            MatrixConfiguration mockup = TestMatrix.WithResources(new MatrixConfiguration());
            mockup.SetQueryResourceMap(() => saved);
            mockup.Mockup(TestMatrix.Folders());
            AssertRestored(mockup);

            MatrixConfiguration workspace = TestMatrix.Configure(22);
            workspace.SetQueryResourceMap(() => saved);
            workspace.EnterWorkspace();
            AssertRestored(workspace);
            // The restored coupling also governs routing: closing SMU1:HR to output 1 gives the
            // pair of routes of a coupled port.
            Assert.Equal("(@10101,10202)", CloseIn1ToOutput1(workspace));
        }

        [Fact]
        public void AMapThatDoesNotFitClearsWhatItCannotApply()
        {
            MatrixConfiguration config = TestMatrix.Configure(22);
            config.InputPorts[8].AssignResource("Gate");
            config.Setup();

            MatrixResourceMap otherLayout = new MatrixResourceMap();
            otherLayout.Map.Add(new SingleInputPortData(1, "SMU1:HR"));
            config.SetQueryResourceMap(() => otherLayout);
            // Entering the workspace with a map that holds only port 1 clears Gate from port 9 and
            // does not apply SMU1:HR to port 1 either.
            config.EnterWorkspace();
            Assert.Equal(string.Empty, config.InputPorts[8].AssignedResource.Name);
            Assert.Equal(string.Empty, config.InputPorts[0].AssignedResource.Name);

            MatrixResourceMap stale = new MatrixResourceMap();
            stale.Map.Add(new SingleInputPortData(9, "SMU3:HR"));
            stale.Map.Add(new SingleInputPortData(10, "Drain"));
            config.SetQueryResourceMap(() => stale);
            // On ExitWorkspace, SMU3:HR for port 9 is cleared while Drain for port 10 is applied.
            config.ExitWorkspace();
            Assert.Equal(string.Empty, config.InputPorts[8].AssignedResource.Name);
            Assert.Equal("Drain", config.InputPorts[9].AssignedResource.Name);
        }

        /// <summary>
        /// The three settings that each restore in ASavedMapRestoresAssignmentsAndCoupling must
        /// bring back.
        /// </summary>
        private static void AssertRestored(MatrixConfiguration config)
        {
            Assert.Equal("SMU1:HR", config.InputPorts[0].AssignedResource.Name);
            Assert.True(((MasterInputPort)config.InputPorts[0]).Coupled);
            Assert.Equal("Gate", config.InputPorts[8].AssignedResource.Name);
        }

        private static string CloseIn1ToOutput1(MatrixConfiguration config)
        {
            // Looks the input up by its resource name, so the route depends on the restored
            // assignment.
            new SwitchSetupSetup(new MatrixSetupContext(config), config.InputPorts.Parse("SMU1:HR"), new int[] { 1 }, ServiceInterface.SequenceRule.BBM).Dispatch();
            return TestMatrix.Routes(config);
        }
    }
}
