/*
 * Closes one input onto a list of outputs, following the sequence rule handled by the base class.
 * The constructor validates the input, then each output and its pairing with that input, so an
 * invalid port throws before any pair is queued. Each pair is then passed to the base class
 * through AddClosingPort.
 */
using Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives
{
    public class SwitchSetupSetup : CloseSetupBase
    {
        private ISwmInputDescriptor input;
        private int[] outputs;

        /// <summary>
        /// Initializes a new instance of the SwitchSetupSetup class.
        /// </summary>
        /// <param name="input"></param>
        /// <param name="outputs"></param>
        public SwitchSetupSetup(IMatrixSetupContext context, ISwmInputDescriptor input, int[] outputs, SequenceRule rule)
            : base(context, rule)
        {
            this.input = Verify.NotNull(input);
            this.outputs = Verify.NotNull(outputs);

            AssertInputPortValidity(input);

            foreach (int port in outputs)
            {
                AssertOutputPortValidity(port);
                AssertInputPortToOutputPortValidity(input, port);
            }

            // Runs only after all checks have passed, so the list holds only validated ports.
            CreateSwitchPairCollection();
        }

        private void CreateSwitchPairCollection()
        {
            foreach (int port in outputs)
            {
                AddClosingPort(new SwitchPair(input, port));
            }
        }
    }
}
