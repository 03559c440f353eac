/*
 * CMU slave input port whose constructor only passes its port number and coordinator to
 * SlaveInputPort.
 */
namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives
{
	using Agilent.B1500.DataModels;
	using Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface;

	public class CmuSlaveInputPort : SlaveInputPort, ICmuSlaveInputPort
	{
		public	CmuSlaveInputPort(int portNumber, AssignmentCoordinator coordinator) : base(portNumber, coordinator)
		{ 
			
		}
	}
}
