/*
 * Base for setups that close switch pairs. Subclasses fill the closing list through
 * AddClosingPort. Invoke, run by Dispatch, reads the current matrix status and finds the existing
 * connections on the requested outputs that have to be opened. It then hands the opening list, the
 * closing list and the SequenceRule to PrimitiveSequencialCloseSetup.
 */
namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives
{
    using Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface;

    public abstract class CloseSetupBase : MatrixSetup
    {
        private SwitchPairCollection closing;
        /// <summary>
        /// Filled only by Invoke, from the status read at its start.
        /// </summary>
        private SwitchPairCollection opening;
        private SequenceRule rule;
        protected CloseSetupBase(IMatrixSetupContext context, SequenceRule rule) : base(context)
        {
            Verify.NotNull(rule);
            this.rule = rule;
            closing = new SwitchPairCollection();
            opening = new SwitchPairCollection();
        }
        
        protected override void Invoke()
        {
            // The status is read once before the loop. Pairs listed earlier in closing therefore
            // do not change what is found for later outputs.
            SwitchPairCollection current = GetCurrentStatus();
            for (int i = 0; i < closing.Count; i += 1)
            {
                SwitchPair pair = closing[i];
                SwitchPair will = RetrieveWillOpenedSwitchPair(pair.Output, current);
                if (will != null)
                {
                    // A connection identical to the requested pair is not added to opening, so it
                    // is left closed rather than reopened.
                    if (!(will.Equals(pair)))
                    {
                        opening.Add(will);
                    }
                }
                // A master input's pair also checks output + 1 and opens whatever occupies it. For
                // example, a master pair on output 3 checks outputs 3 and 4.
                if (context.Configuration.InputPorts.IsMaster(pair.Input))
                {
                    will = RetrieveWillOpenedSwitchPair(pair.Output + 1, current);
                    if (will != null)
                    {
                        if (!(will.Equals(pair)))
                        {
                            opening.Add(will);
                        }
                    }
                }
            }
            new PrimitiveSequencialCloseSetup(context.Configuration.Mcio, rule, opening, closing).Dispatch();
        }

        /// <summary>added to closing if valid</summary>
        protected void AddClosingPort(SwitchPair pair)
        {
            if (IsValidSwitchPair(pair))
            {
                closing.Add(pair);
            }
        }
        /// <summary>
        /// Nothing calls it.
        /// </summary>
        private void AssertSingleConnectRule(ISwmInputDescriptorSet inputs)
        {
            if (inputs.Count > 1)
            {
                throw new System.ArgumentException();
            }
        }

        /// <summary>retrieve the switch-pair to be opened if the pair were closed</summary>
        private SwitchPair RetrieveWillOpenedSwitchPair(int output, SwitchPairCollection current)
        {
            // Only the first input found on the output is used. If that input is a slave, the
            // connection is reported through the pair on output - 1 instead. For example, a slave
            // found on output 4 yields the first pair on output 3.
            SwitchPairCollection inputs = current.GetInputs(output);
            if (inputs.Count == 0)
            {
                return null;
            }
            SwitchPair pair = inputs[0];
            if (context.Configuration.InputPorts.IsSlave(pair.Input))
            {
                inputs = current.GetInputs(output - 1);
                pair = inputs[0];
            }
            return pair;
        }
    }
}
