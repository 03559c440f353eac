/*
 * Matrix setup step that dispatches the primitive display-on setup on the Mcio, and only when the
 * configuration traits report display capability.
 */
namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives
{
	public class DisplayOnSetup : MatrixSetup
	{
		public DisplayOnSetup(IMatrixSetupContext	context)	: base(context)
		{
		}

		protected override void Invoke()
		{
			if (context.Configuration.Traits.DisplayCapability)
			{
				new	PrimitiveDisplayOnSetup(context.Configuration.Mcio).Dispatch();
			}
		}
	}
}
