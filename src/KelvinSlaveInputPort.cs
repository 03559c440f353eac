/*
 * A slave input port that adds nothing to SlaveInputPort. InputPortSet tests for this type to hide
 * coupled slaves and to answer IsSlave.
 */
using Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives
{
#pragma warning disable 1591
    public class KelvinSlaveInputPort : SlaveInputPort, IKelvinSlaveInputPort
    {
        public KelvinSlaveInputPort(int portNumber, AssignmentCoordinator coordinator)
            : base(portNumber, coordinator)
        {
        }
    }
#pragma warning restore 1591
}
