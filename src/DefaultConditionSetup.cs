/*
 * Matrix setup step that dispatches the primitive default setup on the Mcio, then the Kelvin port
 * setup for the configured Kelvin input ports, in that order.
 */
namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives
{
	public class DefaultConditionSetup : MatrixSetup
	{
		public DefaultConditionSetup(IMatrixSetupContext	context)	: base(context)
		{
		}

		protected override void Invoke()
		{
			new	PrimitiveDefaultSetup(context.Configuration.Mcio).Dispatch();

			new KelvinPortSetup(context.Configuration.Mcio,context.Configuration.InputPorts.KelvinPorts).Dispatch();
		}
	}
}
