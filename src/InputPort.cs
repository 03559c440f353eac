/*
 * Base for input ports that keep a pending resource name and commit it to the shared
 * AssignmentCoordinator. AssignResource only stores the name. ApplyAssignment assigns the name, or
 * releases the port when it is empty, and then reads the resulting name back from the coordinator.
 */
using System;

using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface;
using Agilent.B1500.InterOpModels;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives
{
	public abstract class InputPort : AutoMarshalByRefObject, IInputPort
	{
		// Required Members
		protected string resource;
		
		protected readonly	SwmInputDescriptor port;
		protected readonly AssignmentCoordinator coordinator;


		// Constructor

		public InputPort(int portNumber, AssignmentCoordinator coordinator)
		{
			// An empty string means no resource is pending or assigned.
			this.resource = string.Empty;
			this.port = new SwmInputDescriptor(portNumber);
			this.coordinator = Verify.NotNull(coordinator);
		}

		// IInputPort members

		ISwmInputDescriptor IInputPort.Port	{ get	{ return	port; } }

		public SwmInputDescriptor Dscr { get { return port; } }

		public IDescriptor AssignedResource
		{
			get { return	new Descriptor(resource); }
		}

		public virtual IDescriptorSet ResourceCandidates
		{
			get	{ return coordinator.GetResourceCandidates; }
		}

		public virtual string NameWithAssignedResouce
		{
			get
			{
				// append assigned resource name

				if (resource != string.Empty)
				{
					// For example, a port named "P1" with resource "R" shows as "P1/R".
					return port.Name + "/" + resource;
				}
				return port.Name;
			}
		}

		public void ApplyAssignment()
		{
			if (resource != string.Empty)
			{
				coordinator.Assign(port, resource);
			}
			else
				coordinator.Release(port);

			// The name is reloaded from the coordinator, so the local value matches what the
			// coordinator actually holds after assigning or releasing.
			resource = coordinator.GetAssignedResource(port).Name;
		}

		/// <summary>
		/// Null becomes empty and surrounding white-space is trimmed; nothing reaches the
		/// coordinator until ApplyAssignment.
		/// </summary>
		public virtual void AssignResource(string resource)
		{
			// resource name may have	a white-space (Kelvin_Pin1_OUT	/ Kelvin_Pin1_IN)
			this.resource = ((resource == null) ? string.Empty : resource.Trim());
		}
	}
}
