/*
 * Opens every switch on all cards by dispatching a primitive open-all command on the configured
 * control I/O, with no switch list and no port validation.
 */
namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives
{
    public class OpenAllSetup : MatrixSetup
    {
        public OpenAllSetup(IMatrixSetupContext context)
        :base(context)
        {
            /* void. */
        }

        protected override void Invoke()
        {
            new PrimitiveOpenAllSetup(context.Configuration.Mcio).Dispatch();
        }
    }
}
