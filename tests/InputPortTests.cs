/*
 * Checks the input ports of a matrix configured at address 22: coupling a master port, assigning
 * resource names, refusing names that clash or are invalid, finding ports by their current names,
 * listing resource descriptors and the CMU port, and writing a frame configuration to XML. Each
 * test changes the ports and then calls config.Setup, because routes and name lookups follow only
 * what Setup has applied.
 */
using System;
using Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics;
using Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface;
using Xunit;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.Tests
{
    public class InputPortTests
    {
        /// <summary>
        /// Input port 1, given by number alone.
        /// </summary>
        private static readonly SwmInputDescriptor In1 = new SwmInputDescriptor(1);

        [Fact]
        public void CouplingReachesTheMatrix()
        {
            MatrixConfiguration config = TestMatrix.Configure(22);
            MatrixSetupContext context = new MatrixSetupContext(config);

            new SwitchSetupSetup(context, In1, new int[] { 1 }, SequenceRule.BBM).Dispatch();
            // Uncoupled, closing input 1 to output 1 gives a single route.
            Assert.Equal("(@10101)", TestMatrix.Routes(config));

            // Everything is opened first, so the next check sees only the routes of the coupled
            // close.
            new OpenAllSetup(context).Dispatch();
            ((MasterInputPort)config.InputPorts[0]).Coupled = true;
            config.Setup();
            new SwitchSetupSetup(context, In1, new int[] { 1 }, SequenceRule.BBM).Dispatch();
            // After port 1 is coupled and Setup is applied, the same close also adds a second
            // route.
            Assert.Equal("(@10101,10202)", TestMatrix.Routes(config));
        }

        [Fact]
        public void AnAssignedSystemResourceIsThePortsModule()
        {
            MatrixConfiguration config = TestMatrix.Configure(22);
            config.InputPorts[0].AssignResource("SMU1:HR");
            config.Setup();

            // SwmToModule resolves port 1 to its assigned resource; port 9 has nothing assigned,
            // so the lookup throws.
            Assert.Equal("SMU1:HR", config.SwmToModule(1).Name);
            Assert.Throws<SwmToModuleMethodFailException>(() => config.SwmToModule(9));
        }

        [Fact]
        public void NamesThatCannotStandForOnePortAreRefused()
        {
            MatrixConfiguration config = TestMatrix.Configure(22);
            config.InputPorts[0].AssignResource("SMU1:HR");
            config.InputPorts[8].AssignResource("SMU1:HR");
            // The same resource on ports 1 and 9 fails at Setup, and the failed Setup leaves no
            // lookup for port 1.
            Assert.Throws<DuplicateAssignmentException>(() => config.Setup());
            Assert.Throws<SwmToModuleMethodFailException>(() => config.SwmToModule(1));

            config.InputPorts[0].AssignResource(string.Empty);
            // A user name equal to another port's default name, IN3, also counts as a duplicate.
            config.InputPorts[8].AssignResource("IN3");
            Assert.Throws<DuplicateAssignmentException>(() => config.Setup());

            config.InputPorts[8].AssignResource("DUT:Gate");
            // DUT:Gate is refused as a user-defined name, while Gate is accepted and then names
            // port 9.
            Assert.Throws<InvalidNameForUserdefinedResourceException>(() => config.Setup());

            config.InputPorts[8].AssignResource("Gate");
            config.Setup();
            Assert.Equal(9, config.InputPorts.Parse("Gate").PortNumber);
        }

        [Fact]
        public void PortsAreFoundByTheirCurrentNames()
        {
            MatrixConfiguration config = TestMatrix.Configure(22);
            InputPortSet ports = config.InputPorts;
            ports[0].AssignResource("SMU1:HR");
            ((MasterInputPort)ports[0]).Coupled = true;
            config.Setup();

            // Port 1 is found both by its resource and by its default name. With ports 1 and 2
            // coupled, 13 of the 14 descriptors remain current and the second one is port 3.
            Assert.Equal(1, ports.Parse("SMU1:HR").PortNumber);
            Assert.Equal(1, ports.Parse("IN1").PortNumber);
            Assert.Equal(13, ports.CurrentDscrs.Count);
            Assert.Equal(3, ports.CurrentDscrs[1].PortNumber);
            // A descriptor is accepted only under the port's current name; once a resource is
            // assigned, the default IN1 is refused.
            Assert.Equal("SMU1:HR", ports.VerifyDescriptor(new SwmInputDescriptor(1, "SMU1:HR")).Name);
            Assert.Throws<ArgumentException>(() => ports.VerifyDescriptor(new SwmInputDescriptor(1, "IN1")));
            // Port 11 has two shared paths, the second of them port 12; port 1 has none.
            SwmInputDescriptorSet shared = ports.GetSharedPaths(new SwmInputDescriptor(11));
            Assert.Equal(2, shared.Count);
            Assert.Equal(12, shared[1].PortNumber);
            Assert.Equal(0, ports.GetSharedPaths(In1).Count);
        }

        [Fact]
        public void ResourceDescriptorsAndTheCmuPortsResource()
        {
            MatrixConfiguration config = TestMatrix.Configure(22);
            InputPortSet ports = config.InputPorts;
            ResourceDescriptorSet resources = ports.GetResourceDescriptors();
            // All 14 input ports are listed as resources: the first has a triaxial qualifier, the
            // thirteenth a coaxial one.
            Assert.Equal(14, resources.Count);
            Assert.IsType<SwmTriaxialInputResourceQualifier>(((SwmInputResourceDescriptor)resources[0]).Qualifier);
            Assert.IsType<SwmCoaxialInputResourceQualifier>(((SwmInputResourceDescriptor)resources[12]).Qualifier);

            ports[12].AssignResource("CMU1:MF");
            config.Setup();
            // The CMU port's resource stays null until the port is coupled and Setup is applied
            // again.
            Assert.Null(ports.GetResourceAssignedToCmuPort());
            ((MasterInputPort)ports[12]).Coupled = true;
            config.Setup();
            Assert.Equal("CMU1:MF", ports.GetResourceAssignedToCmuPort().Name);
        }

        [Fact]
        public void AFrameConfigurationKeepsItsFrameAndCardsInXml()
        {
            // Slots 2 and 4 are empty; the round trip keeps the same frame instance and the cards
            // in their order.
            Module[] cards = { Module.E5252A, Module.NoModule, Module.E5252A, Module.NoModule };
            MainFrameConfiguration read = TestMatrix.RoundTrip(new MainFrameConfiguration(MainFrame.E5250A, cards));

            Assert.Same(MainFrame.E5250A, read.Frame);
            Assert.Equal(cards, read.Modules);
        }
    }
}
