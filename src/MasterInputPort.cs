/*
 * Input port paired with a slave port. The constructor registers this port as the slave's master.
 * Setting Coupled copies the same flag to the slave, which then drops its pending resource and
 * stops taking assignments.
 */
namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives
{
	using Agilent.B1500.DataModels;
	using Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface;
	using Agilent.B1500.InterOpModels;

	public abstract class MasterInputPort : InputPort, IMasterInputPort
	{
		// Required Members
		private readonly SlaveInputPort	slave;

		// Required Members
		private bool coupled;
	
		/// <summary>
		/// Calls slave.Associate before storing the slave, so the slave's Master refers to this
		/// port from construction on.
		/// </summary>
		protected MasterInputPort(int portNumber, AssignmentCoordinator coordinator, SlaveInputPort	slave) : base(portNumber, coordinator)
		{
			this.coupled = false;

			// associate master to slave
			slave.Associate(this);
			this.slave = slave;
		}

		// Required Methods

		public bool Coupled
		{
			get	{ return coupled; }
			set
			{
				coupled = value;
				// This keeps the slave's flag equal to the master's; setting true clears the
				// slave's pending resource.
				slave.Coupled = this.coupled;
			}
		}

		public	SlaveInputPort	Slave
		{ 
			get { return slave; } 
		}
		
	}
}
