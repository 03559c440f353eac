/*
 * Sends one route-open command for a collection of switch pairs, formatted as the collection's
 * sorted code list. Pairs can be supplied up front or added one at a time. An empty collection
 * sends nothing.
 */
using Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives
{
    public class PrimitiveOpenSetup : PrimitiveSetup
    {
        private SwitchPairCollection pairs;

        public PrimitiveOpenSetup(IMatrixControlIO io)
            : base(io)
        {
            pairs = new SwitchPairCollection();
        }

        public PrimitiveOpenSetup(IMatrixControlIO io, SwitchPairCollection pairs)
            : base(io)
        {
            // The caller's collection is kept by reference, so later changes by the caller appear
            // in the command. A null collection makes Invoke throw.
            this.pairs = pairs;
        }

        public void Add(SwitchPair pair)
        {
            pairs.Add(pair);
        }

        public SwitchPairCollection Pairs
        {
            get { return pairs; }
        }

        protected override void Invoke()
        {
            if (pairs.Count != 0)
            {
                io.Write(new RouteOpen(pairs.ToString()));
            }
        }
    }
}
