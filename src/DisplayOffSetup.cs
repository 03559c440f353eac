/*
 * Matrix setup step that dispatches the primitive display-off setup on the Mcio, and only when the
 * configuration traits report display capability.
 */
namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives
{
	public class DisplayOffSetup : MatrixSetup
	{
		public DisplayOffSetup(IMatrixSetupContext	context)	: base(context)
		{
		}

		protected override void Invoke()
		{
			if (context.Configuration.Traits.DisplayCapability)
			{
				new	PrimitiveDisplayOffSetup(context.Configuration.Mcio).Dispatch();
			}
		}
	}
}
