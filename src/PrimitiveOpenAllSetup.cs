/*
 * Writes a single route-open command addressed to all cards, which opens every switch on the
 * matrix in one step.
 */
using Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives
{
    public class PrimitiveOpenAllSetup : PrimitiveSetup
    {
        public PrimitiveOpenAllSetup(IMatrixControlIO io)
            : base(io) { /* void. */ }

        protected override void Invoke()
        {
            io.Write(new RouteOpenCard(Card.All));
        }
    }
}
