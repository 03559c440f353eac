/*
 * Returns the matrix to its default state by calling Preset on the control I/O when dispatched.
 */
namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives
{
    public class PrimitiveDefaultSetup : PrimitiveSetup
    {
        public PrimitiveDefaultSetup(IMatrixControlIO io)
            : base(io)
        {
            // void.
        }

        protected override void Invoke()
        {
            io.Preset();
        }
    }
}
