/*
 * Turns the matrix's LED and LCD displays on, in that order, by writing two display commands to
 * the control I/O when dispatched.
 */
using Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives
{
    public class PrimitiveDisplayOnSetup : PrimitiveSetup
    {
        public PrimitiveDisplayOnSetup(IMatrixControlIO io)
            : base(io)
        {
            // void.
        }

        protected override void Invoke()
        {
            io.Write(new SystemDisplayLed(SystemDisplayLed.States.ON));
            io.Write(new SystemDisplayLcd(SystemDisplayLcd.States.ON));
        }
    }
}
