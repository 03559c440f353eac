/*
 * Opens the given output ports by finding, when the setup runs, which input each port is currently
 * connected to. Ports are validated in the constructor. Prepare reads the live status, queues one
 * pair for each connected port, and skips ports that have no connection.
 */
namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives
{
    public class OpenOutputSetup : OpenSetupBase
    {
        private int[] outputs;

        public OpenOutputSetup(IMatrixSetupContext context, int[] outputs)
            : base(context)
        {
            this.outputs = Verify.NotNull(outputs);

            foreach (int port in outputs)
            {
                AssertOutputPortValidity(port);
            }
        }

        protected override void Prepare()
        {
            SwitchPairCollection status = GetCurrentStatus();

            foreach (int port in outputs)
            {
                SwitchPairCollection inputs = status.GetInputs(port);

                if (inputs.Count != 0)
                {
                    // Only the first connected input is checked and queued; any further inputs on
                    // the same output are not added.
                    AssertInputPortToOutputPortValidity(inputs[0].Input, port);

                    Add(new SwitchPair(inputs[0].Input, port));
                }
            }
        }
    }
}
