/*
 * Builds an open list that pairs one input with every output port of the configured matrix, after
 * validating the input. Each pair passes through the base class's Add, which drops pairs the base
 * rejects. The list is sent when the setup is invoked.
 */
using Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives
{
    public class OpenInputSetup : OpenSetupBase
    {
        private ISwmInputDescriptor input;

        public OpenInputSetup(IMatrixSetupContext context, ISwmInputDescriptor input)
            : base(context)
        {
            this.input = Verify.NotNull(input);

            AssertInputPortValidity(input);

            CreateSwitchPairCollection();
        }

        private void CreateSwitchPairCollection()
        {
            // Outputs are numbered from 1 up to the configured count, inclusive.
            for (int port = 1; port <= context.Configuration.OutputPorts.Count; ++port)
            {
                Add(new SwitchPair(input, port));
            }
        }
    }
}
