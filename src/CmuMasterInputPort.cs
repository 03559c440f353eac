/*
 * CMU master input port whose constructor only passes its arguments to MasterInputPort, which
 * links the given CMU slave port back to this port.
 */
namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives
{
	using Agilent.B1500.DataModels;
	using Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface;

	public class	CmuMasterInputPort : MasterInputPort, ICmuMasterInputPort
	{
		public	CmuMasterInputPort(int portNumber, AssignmentCoordinator coordinator, CmuSlaveInputPort slave) : base(portNumber, coordinator, slave)
		{
		
		}
	}
}
