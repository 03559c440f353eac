/*
 * Builds a close request that connects one input port to every output from `from` through `to`
 * inclusive, which CloseSetupBase.Invoke carries out on Dispatch. The constructor checks the range
 * and the input, and checks both ends against the input, before it adds one SwitchPair per output.
 */
namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives
{
    using Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface;

    public class CloseRangeSetup : CloseSetupBase
    {
        private ISwmInputDescriptor input;
        private int from;
        private int to;
        
        public CloseRangeSetup(IMatrixSetupContext context, ISwmInputDescriptor input, int from, int to, SequenceRule rule) : base(context, rule)
        {
            this.input = Verify.NotNull(input);
            this.from = from;
            this.to = to;
            AssertOutputPortRangeValidity(from, to);
            AssertInputPortValidity(input);
            AssertInputPortToOutputPortValidity(input, from);
            AssertInputPortToOutputPortValidity(input, to);
            CreateSwitchPairCollection();
        }
        
        private void CreateSwitchPairCollection()
        {
            // AddClosingPort drops pairs that IsValidSwitchPair rejects. For a master input on
            // range 1..5, only outputs 1, 3 and 5 are closed.
            for (int i = from; i <= to; i += 1)
            {
                AddClosingPort(new SwitchPair(input, i));
            }
        }
    }
}
