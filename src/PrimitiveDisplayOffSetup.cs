/*
 * Turns the matrix's LED and LCD displays off, in that order, by writing two display commands to
 * the control I/O when dispatched.
 */
using Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives
{
    public class PrimitiveDisplayOffSetup : PrimitiveSetup
    {
        public PrimitiveDisplayOffSetup(IMatrixControlIO io)
            : base(io)
        {
            // void.
        }

        protected override void Invoke()
        {
            io.Write(new SystemDisplayLed(SystemDisplayLed.States.OFF));
            io.Write(new SystemDisplayLcd(SystemDisplayLcd.States.OFF));
        }
    }
}
