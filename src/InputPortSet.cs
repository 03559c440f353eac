/*
 * Holds one InputPort object per matrix input port and keeps their resource assignments and
 * coupling consistent through a shared AssignmentCoordinator. The constructor builds the port
 * array once from the traits. Ports named in the traits' Kelvin list, and the CMU port, each
 * become a master/slave pair filling two consecutive slots, and every other port becomes a single
 * port. Setup resets the coordinator, has each port re-apply its assignment, then writes the
 * Kelvin coupling state to the matrix through KelvinPortSetup. The map overload first loads
 * assignments from a MatrixResourceMap, and CreateMatrixResourceMap produces such a map from the
 * current state. Name lookups (Parse, VerifyDescriptor, CurrentDscrs) work on a descriptor list
 * that shows assigned resource names and hides coupled Kelvin slaves.
 */
using System;
using System.Collections;
using System.Diagnostics.CodeAnalysis;

using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics;
using Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives
{
#pragma warning disable 1591
    public class InputPortSet : InterOpModels.AutoMarshalByRefObject, IInputPortSet
    {
        private readonly IMatrixTraits traits;
        /// <summary>
        /// Every port is constructed with this same coordinator instance, so resetting it affects
        /// the assignments of all ports at once.
        /// </summary>
        private readonly AssignmentCoordinator coordinator;

        //--------------------------------------------------------------------------------

        private readonly InputPort[] ports;

        //--------------------------------------------------------------------------------

        public InputPortSet(IMatrixTraits traits)
            : this(traits, new ResourceDescriptorSet())
        {
        }
        
        //--------------------------------------------------------------------------------

        public InputPortSet(IMatrixTraits traits, IResourceDescriptorSet resources)
        {
            this.traits = Verify.NotNull(traits);
            // The coordinator must exist before the ports are built, because every port takes it
            // in its constructor.
            coordinator = new AssignmentCoordinator(traits, Verify.NotNull(resources));
            // Slot i of the array holds port number i + 1, so every lookup by port number below
            // indexes with PortNumber - 1.
            ports = BuildPortsStructure(traits, coordinator);
        }

        //--------------------------------------------------------------------------------

        public int Count
        {
            get { return ports.Length; }
        }

        //--------------------------------------------------------------------------------
        //  IInputPortSet implementation

        IInputPort IInputPortSet.this[int index]
        {
            get { return this[index]; }
        }
        //--------------------------------------------------------------------------------
        
        public InputPort this[int index]
        {
            // The index is zero-based and port numbers start at 1: index 0 is port 1, and an index
            // outside the array throws IndexOutOfRangeException.
            get { return ports[index]; }
        }

        //--------------------------------------------------------------------------------

        public InputPort this[ISwmInputDescriptor port]
        {
            get
            {
                foreach (InputPort p in ports)
                {
                    // Matching uses only the port number, so the descriptor's name plays no part
                    // in the lookup.
                    if (p.Dscr.PortNumber == port.PortNumber)
                    {
                        return p;
                    }
                }

                // Reached only when no port has the requested number.
                throw new ArgumentException();
            }
        }

        //--------------------------------------------------------------------------------

        public int[] KelvinPorts
        {
            // Recomputed on every read from the current Coupled flags, so the result changes when
            // coupling changes.
            get { return CollectKelvinPorts(); }
        }

        //--------------------------------------------------------------------------------

        public SwmInputDescriptorSet CurrentDscrs
        {
            // Rebuilt on every read, so names follow the current resource assignments.
            get { return GetSwmInputDescriptors(); }
        }

        //--------------------------------------------------------------------------------

        public AssignmentCoordinator Coordinator
        {
            get { return coordinator; }
        }

        /// <exclude></exclude>
        public void Setup(IMatrixControlIO mcio)
        {
            Verify.NotNull(mcio);

            try
            {
                // Clearing the coordinator first lets each port re-register its assignment from
                // scratch, in array order.
                coordinator.Reset();

                foreach (InputPort port in ports)
                {
                    port.ApplyAssignment();
                }

                SetupKelvinPorts(mcio);
            }
            catch (MatrixGeneralException)
            {
                // The coordinator is cleared again before the exception is rethrown, so the ports
                // applied before the failure do not stay registered.
                coordinator.Reset();
                throw;
            }
        }

        //--------------------------------------------------------------------------------

        public void Setup(IMatrixControlIO mcio, MatrixResourceMap map)
        {
            Verify.NotNull(mcio);
            Verify.ThrowForNull(map);

            // Assignments and coupling are always cleared first. If the map is rejected, all ports
            // end up unassigned and uncoupled, CollectKelvinPorts returns an empty array, and the
            // Kelvin setup writes the coupling state Off.
            ClearAssignments();

            if (IsCorrespondingToCurrentMatrix(map))
            {
                foreach (InputPortData item in map.Map)
                {
                    if (item is MasterInputPortData)
                    {
                        MasterInputPortData master = item as MasterInputPortData;
                        // The slave's port number and resource come from the map entry itself, not
                        // from the port array's pairing.
                        SlaveInputPortData slave = master.Slave;

                        (ports[master.PortNumber - 1] as MasterInputPort).Coupled = master.Coupled;
                        // The master's Coupled flag is set just before its resource is assigned.
                        ports[master.PortNumber - 1].AssignResource(master.AssignedResource);
                        ports[slave.PortNumber - 1].AssignResource(slave.AssignedResource);
                    }

                    if (item is SingleInputPortData)
                    {
                        SingleInputPortData single = item as SingleInputPortData;
                        ports[single.PortNumber - 1].AssignResource(single.AssignedResource);
                    }
                }

                foreach (InputPort port in ports)
                {
                    // A port whose assignment fails is blanked to an empty resource name instead
                    // of aborting the load, so the remaining ports are still applied.
                    try { port.ApplyAssignment(); }
                    catch (MatrixGeneralException) { port.AssignResource(string.Empty); }
                }

                // Kelvin coupling is written in both branches, so the matrix coupling state always
                // matches the Coupled flags left on the ports.
                SetupKelvinPorts(mcio);
            }
            else
            {
                SetupKelvinPorts(mcio);
            }
        }

        //--------------------------------------------------------------------------------

        public MatrixResourceMap CreateMatrixResourceMap()
        {
            // Produces one entry per master port, with its slave embedded, and one entry per
            // single port. This is the same shape that Setup(mcio, map) reads back.
            MatrixResourceMap map = new MatrixResourceMap();

            foreach (InputPort port in ports)
            {
                if (port is MasterInputPort)
                {
                    MasterInputPort master = (MasterInputPort) port;
                    SlaveInputPort slave = master.Slave;

                    SlaveInputPortData slaveData = new SlaveInputPortData(slave.Dscr.PortNumber, slave.AssignedResource.Name);
                    // An unassigned port contributes its AssignedResource.Name, which is the empty
                    // string used elsewhere to mean no assignment.
                    MasterInputPortData masterData = new MasterInputPortData(master.Dscr.PortNumber, master.AssignedResource.Name, master.Coupled, slaveData);
                    map.Map.Add(masterData);
                }

                if (port is SingleInputPort)
                {
                    SingleInputPort single = (SingleInputPort) port;
                    SingleInputPortData singleData = new SingleInputPortData(single.Dscr.PortNumber, single.AssignedResource.Name);
                    map.Map.Add(singleData);
                }
            }

            return map;
        }

        //--------------------------------------------------------------------------------

        public bool IsValidInput(ISwmInputDescriptor port)
        {
            // Checks only that the number is in range. For example, with an InputPortCount of 12,
            // port numbers 1 to 12 are valid and 0 and 13 are not.
            return 0 < port.PortNumber && port.PortNumber <= traits.InputPortCount;
        }

        //--------------------------------------------------------------------------------

        public bool IsMaster(ISwmInputDescriptor port)
        {
            // Returns true only for a Kelvin master that is currently coupled. A CMU master, or an
            // uncoupled Kelvin master, gives false.
            InputPort p = ports[port.PortNumber - 1];

            if (p is KelvinMasterInputPort && (p as KelvinMasterInputPort).Coupled)
            {
                return true;
            }

            return false;
        }

        //--------------------------------------------------------------------------------

        public bool IsSlave(ISwmInputDescriptor port)
        {
            // Returns true only for a Kelvin slave whose Coupled property is true. Any other port
            // type gives false.
            InputPort p = ports[port.PortNumber - 1];
                
            if (p is KelvinSlaveInputPort && (p as KelvinSlaveInputPort).Coupled)
            {
                return true;
            }

            return false;
        }

        //--------------------------------------------------------------------------------

        public SwmInputDescriptorSet GetSharedPaths(ISwmInputDescriptor dscr)
        {
            // The first SharedInputPath that reports any ports for this number decides the result,
            // and later paths are not consulted.
            foreach (SharedInputPath candidate in traits.SharedPaths)
            {
                int[] sharedPortsNumbers = candidate.GetSharedPaths(dscr.PortNumber);

                if (sharedPortsNumbers.Length != 0)
                {
                    SwmInputDescriptorSet dscrs = new SwmInputDescriptorSet();

                    foreach (int portNumber in sharedPortsNumbers)
                    {
                        // The descriptors are built from port numbers alone, so they carry default
                        // names rather than assigned resource names.
                        dscrs.Add(new SwmInputDescriptor(portNumber));
                    }

                    return dscrs;
                }
            }

            // An empty set means no shared path contains the port.
            return new SwmInputDescriptorSet();
        }

        //--------------------------------------------------------------------------------

        public ResourceDescriptorSet GetResourceDescriptors()
        {
            ResourceDescriptorSet set = new ResourceDescriptorSet();

            foreach (InputPort port in ports)
            {
                try
                {
                    // Ports that are listed neither as triaxial nor as coaxial make
                    // CreateResourceDescriptor throw ArgumentException. They are silently left out
                    // of the set.
                    set.Add(CreateResourceDescriptor(this.traits, port));
                }
                catch (ArgumentException)
                {
                }
            }

            return set;
        }

        //--------------------------------------------------------------------------------

        public IResourceDescriptor GetResourceAssignedToCmuPort()
        {
            foreach (InputPort port in ports)
            {
                // BuildPortsStructure creates at most one CMU master, at the traits' CmuPort
                // number.
                if (port is CmuMasterInputPort)
                {
                    if ((port as CmuMasterInputPort).Coupled == false)
                    {
                        // An uncoupled CMU master ends the search, and the method returns null.
                        break;
                    }

                    try
                    {
                        return Coordinator.SwmToModule(port.Dscr);
                    }
                    catch (SwmToModuleMethodFailException)
                    {
                        // If the coordinator cannot map the port to a module, the search moves on.
                        // With a single CMU master this also leads to null.
                        continue;
                    }
                }
            }

            return null;
        }

        //--------------------------------------------------------------------------------

        public SwmInputDescriptor VerifyDescriptor(ISwmInputDescriptor src)
        {
            // Both the name and the number must match an entry in the current descriptor list. For
            // a port with an assigned resource, its default port name no longer verifies.
            if (src == null) { throw new ArgumentNullException(); }

            SwmInputDescriptorSet swmInputDscrs = GetSwmInputDescriptors();

            for (int i = 0; i < swmInputDscrs.Count; i++) 
            {
                SwmInputDescriptor current = swmInputDscrs[i];

                if (current.Name == src.Name && current.PortNumber == src.PortNumber)
                {
                    // The instance returned comes from the freshly built list, not the caller's
                    // descriptor.
                    return current;
                }
            }

            throw new ArgumentException();
        }

        //--------------------------------------------------------------------------------

        public SwmInputDescriptor Parse(string name)
        {
            // The name must not be empty.
            name = Verify.NotEmptyString(name);

            SwmInputDescriptorSet swmInputDscrs = GetSwmInputDescriptors();

            for (int i = 0; i < swmInputDscrs.Count; i++) 
            {
                SwmInputDescriptor current = swmInputDscrs[i];

                // Current names are tried first, so an assigned resource name resolves to its
                // port.
                if (current.Name == name)
                {
                    return current;
                }
            }

            // Falls back to default port names for every port number. A port's default name still
            // parses after a resource is assigned, and so does the name of a coupled Kelvin slave
            // that is hidden from the current list.
            for (int i = 1; i <= traits.InputPortCount; i++)
            {
                SwmInputDescriptor dscr = new SwmInputDescriptor(i);

                if (dscr.Name == name)
                {
                    return dscr;
                }
            }

            // Thrown when neither current names nor default names match.
            throw new ArgumentException();
        }

        //--------------------------------------------------------------------------------

        private SwmInputDescriptorSet GetSwmInputDescriptors()
        {
            SwmInputDescriptorSet set = new SwmInputDescriptorSet();

            foreach (InputPort port in ports)
            {
                // A coupled Kelvin slave is left out of the list, so the pair is seen through the
                // master's entry only.
                if (port is KelvinSlaveInputPort && (port as KelvinSlaveInputPort).Coupled)
                {
                    continue;
                }

                // An empty resource name means unassigned, so the port's default descriptor name
                // is used instead.
                string portName = (port.AssignedResource.Name == string.Empty) ? port.Dscr.Name : port.AssignedResource.Name;
                set.Add(new SwmInputDescriptor(port.Dscr.PortNumber, portName));
            }

            return set;
        }

        //--------------------------------------------------------------------------------

        private void SetupKelvinPorts(IMatrixControlIO io)
        {
            // A non-empty list makes the setup write the couple-port list and then the state On.
            // An empty list makes it write the state Off.
            KelvinPortSetup setup = new KelvinPortSetup(io, CollectKelvinPorts());
            setup.Dispatch();
        }

        //--------------------------------------------------------------------------------

        private int[] CollectKelvinPorts()
        {
            ArrayList set = new ArrayList();

            foreach (InputPort candidate in ports)
            {
                KelvinMasterInputPort master = candidate as KelvinMasterInputPort;

                if (master == null) { continue; }

                // Only coupled Kelvin masters are collected, in ascending port order. CMU masters
                // are never included.
                if (master.Coupled == true)
                {
                    set.Add(master.Dscr.PortNumber);
                }
            }

            // The ArrayList holds boxed ints, and ToArray with typeof(int) turns them into a plain
            // int array.
            return (int[]) set.ToArray(typeof(int));
        }

        //--------------------------------------------------------------------------------

        private void ClearAssignments()
        {
            // The coordinator is reset before the ports are blanked, so the coordinator and the
            // ports end up both empty.
            coordinator.Reset();

            foreach (InputPort port in ports)
            {
                if (port is MasterInputPort)
                {
                    (port as MasterInputPort).Coupled = false;
                }

                port.AssignResource(string.Empty);
            }
        }

        //--------------------------------------------------------------------------------

        private bool IsCorrespondingToCurrentMatrix(MatrixResourceMap map)
        {
            //  Validate every input port.
            foreach (InputPortData item in map.Map)
            {
                //  Port number filter.
                if (item.PortNumber < 1 || item.PortNumber > traits.InputPortCount)
                {
                    // One out-of-range entry rejects the whole map.
                    return false;
                }

                // An entry's kind must match the port type built at that number. A master entry on
                // a single port, or the reverse, rejects the map.
                if (item is MasterInputPortData && !(ports[item.PortNumber - 1] is MasterInputPort))
                {
                    return false;
                }

                if (item is SingleInputPortData && !(ports[item.PortNumber - 1] is SingleInputPort))
                {
                    return false;
                }
            }

            return true;
        }

        //--------------------------------------------------------------------------------

        private static InputPort[] BuildPortsStructure(IMatrixTraits traits, AssignmentCoordinator coordinator)
        {
            // The array is sized to the traits' input port count, and every slot is filled by the
            // loop below.
            InputPort[] set = new InputPort[traits.InputPortCount];

            for (int i = 0; i < set.Length; i++)
            {
                int portNumber = i + 1;

                // A port listed in the Kelvin list takes its own number as master and the next
                // number as slave. The ++i then skips the slave's slot. For example, with 6 ports,
                // Kelvin ports {1, 3} and CmuPort 5, slots 0 to 5 hold master 1, slave 2, master
                // 3, slave 4, CMU master 5 and CMU slave 6.
                if (Array.IndexOf(traits.KelvinPorts, portNumber) != -1)
                {
                    // The slave is created first because the master's constructor takes it.
                    KelvinSlaveInputPort slave = new KelvinSlaveInputPort(portNumber + 1, coordinator);
                    KelvinMasterInputPort master = new KelvinMasterInputPort(portNumber, coordinator, slave);

                    set[i] = master;
                    set[++i] = master.Slave;
                }
                else if (portNumber == traits.CmuPort)
                {
                    CmuSlaveInputPort slave = new CmuSlaveInputPort(portNumber + 1, coordinator);
                    CmuMasterInputPort master = new CmuMasterInputPort(portNumber, coordinator, slave);

                    set[i] = master;
                    set[++i] = master.Slave;
                }
                else 
                {
                    // Ports outside any pair become single ports.
                    set[i] = new SingleInputPort(portNumber, coordinator);
                }
            }

            return set;
        }

        //--------------------------------------------------------------------------------

        private static ResourceDescriptor CreateResourceDescriptor(IMatrixTraits traits, InputPort port)
        {
            // Resource name should be set in advance
            string resourceName = (port.AssignedResource.Name == string.Empty)
                                      ? port.Dscr.Name
                                      : port.AssignedResource.Name;

            // first check if the port is a triaxial one (needed for single velocity mode)
            if (Array.IndexOf(traits.TriaxialInputPorts, port.Dscr.PortNumber) != -1)
            {
                // The triaxial list is checked before the coaxial one, so a port listed in both
                // gets a triaxial qualifier.
                return new SwmInputResourceDescriptor(new SwmTriaxialInputResourceQualifier(), resourceName);
            }

            // if not, check if that's a coaxial one
            if (Array.IndexOf(traits.CoaxialInputPorts, port.Dscr.PortNumber) != -1)
            {
                return new SwmInputResourceDescriptor(new SwmCoaxialInputResourceQualifier(), resourceName);
            }

            // throw exeption if nothing match.
            throw new ArgumentException();
        }

    }
#pragma warning restore 1591
}
