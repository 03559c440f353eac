/*
 * A master input port that adds nothing to MasterInputPort. InputPortSet tests for this type to
 * find Kelvin pairs for coupling, for IsMaster and for KelvinPorts.
 */
using Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics;
using Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives
{
#pragma warning disable 1591
    public class KelvinMasterInputPort : MasterInputPort, IKelvinMasterInputPort
    {
        public KelvinMasterInputPort(int portNumber, AssignmentCoordinator coordinator, KelvinSlaveInputPort slave)
            : base(portNumber, coordinator, slave)
        {
        }
    }
#pragma warning restore 1591
}
