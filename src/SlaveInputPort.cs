/*
 * Input port that can be coupled to a master port. While coupled, it clears its pending resource,
 * offers no resource candidates, shows its name with " (Coupled)" and ignores AssignResource. The
 * master link is set through Associate, which the MasterInputPort constructor calls.
 */
namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives
{
	using Agilent.B1500.DataModels;
	using Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface;
	using Agilent.B1500.InterOpModels;

	public abstract class SlaveInputPort :	InputPort, ISlaveInputPort
	{
		// Required Members
		private bool coupled;
		private	MasterInputPort	master;
	
		protected SlaveInputPort(int portNumber, AssignmentCoordinator coordinator)	: base(portNumber, coordinator)
		{
			this.coupled = false;
			this.master	= null;
		}

		// Required Methods

		public bool	Coupled
		{
			get	{ return coupled; }
			set
			{
				this.coupled = value;
				// Coupling clears the pending resource, so a later ApplyAssignment releases this
				// port. Uncoupling does not restore the old name.
				if (this.coupled)
				{
					this.resource =	string.Empty;
				}
			}
		}

		public override IDescriptorSet	ResourceCandidates
		{
			get
			{ 
				if (coupled)
				{
					// A coupled slave offers an empty candidate set instead of the coordinator's
					// candidates.
					return new DescriptorSet();
				}
				return	base.ResourceCandidates; 
			}
		}

		public override string NameWithAssignedResouce
		{
			get
			{
				if (coupled)
				{
					return this.port.Name	+ " (Coupled)";
				}
				return base.NameWithAssignedResouce;
			}
		}

		public	MasterInputPort	Master
		{ 
			get { return master; } 
		}


		public override void AssignResource(string resource)
		{
			// While coupled, assignments are ignored, so the resource stays empty.
			if (!coupled)
			{
				base.AssignResource(resource);
			}
		}

		public void Associate(MasterInputPort master)
		{
			this.master	= master;
		}

	}
}
