/*
 * Changes switch connections by opening one set of pairs and closing another, in an order set by
 * the sequence rule. Under BBM the open command goes first and the close second; under MBBR the
 * order is reversed. Each step is a primitive setup, and a step with an empty set sends nothing.
 */
using System;
using Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives
{
    public class PrimitiveSequencialCloseSetup : PrimitiveSetup
    {
        private SequenceRule rule;
        private SwitchPairCollection open;
        private SwitchPairCollection close;

        public PrimitiveSequencialCloseSetup(IMatrixControlIO io)
            : this(io, SequenceRule.BBM) { /* void. */ }

        public PrimitiveSequencialCloseSetup(IMatrixControlIO io, SequenceRule rule)
            : this(io, rule, new SwitchPairCollection(), new SwitchPairCollection())
        {
            /* void. */
        }

        public PrimitiveSequencialCloseSetup(IMatrixControlIO io, SequenceRule rule, SwitchPairCollection open, SwitchPairCollection close)
            : base(io)
        {
            this.rule = rule;
            this.open = open;
            // Collections passed here are stored as given, with no null replacement; only the
            // property setters substitute an empty collection.
            this.close = close;
        }

        public SwitchPairCollection OpenPairs
        {
            get { return open; }
            // A null value is replaced by an empty collection, so a set assigned through this
            // property is never null in Invoke.
            set { open = (value == null) ? new SwitchPairCollection() : value; }
        }

        public SwitchPairCollection ClosePairs
        {
            get { return close; }
            set { close = (value == null) ? new SwitchPairCollection() : value; }
        }

        public SequenceRule Rule
        {
            get { return rule; }
            set { rule = value; }
        }

        protected override void Invoke()
        {
            // Any rule other than BBM or MBBR throws ArgumentException, and it does so before
            // anything is sent.
            if (rule.Equals(SequenceRule.BBM))
            {
                // The open set goes first, so the pairs being released are disconnected before any
                // new pair closes.
                new PrimitiveOpenSetup(io, open).Dispatch();
                new PrimitiveCloseSetup(io, close).Dispatch();                
            }
            else if (rule.Equals(SequenceRule.MBBR))
            {
                // The new pairs close while the old ones are still connected, and only then are
                // the old ones opened.
                new PrimitiveCloseSetup(io, close).Dispatch();
                new PrimitiveOpenSetup(io, open).Dispatch();                
            }
            else
            {
                throw new ArgumentException();
            }
        }
    }
}
