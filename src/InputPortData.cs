/*
 * Mutable holder of a port number and an assigned resource name. The parameterless constructor
 * gives port 0 and an empty name, and the one-argument constructor also uses an empty name. The
 * setters store any value, including null.
 */
namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives
{
	using Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface;
	
	public abstract class InputPortData
	{		
		// required fields
		protected int portNumber;
		protected string assignedResource;

		// constructor
		public InputPortData()
		{
			this.portNumber = 0;
			this.assignedResource = string.Empty;
		}

		public InputPortData(int portNumber) : this(portNumber, string.Empty) { }

		public InputPortData(int portNumber, string assignedResource)
		{
			this.portNumber = portNumber;
			this.assignedResource = assignedResource;
		}

		// properties
		public int PortNumber { get { return portNumber; } set { portNumber = value; } }
		public string AssignedResource { get { return assignedResource; } set { assignedResource = value; } }
	}
}
