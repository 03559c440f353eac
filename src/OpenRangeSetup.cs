/*
 * Opens every connected output in an inclusive port range, using the status read when the setup
 * runs. The range is validated on construction. For each port, the first connected input is
 * queued, and unconnected ports are skipped.
 */
namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives
{
    public class OpenRangeSetup : OpenSetupBase
    {
        private int from;
        private int to;

        /// <summary>
        /// Initializes a new instance of the OpenRangeSetup class.
        /// </summary>
        /// <param name="from"></param>
        /// <param name="to"></param>
        public OpenRangeSetup(IMatrixSetupContext context, int from, int to)
            : base(context)
        {
            this.from = from;
            this.to = to;

            AssertOutputPortRangeValidity(from, to);
        }

        protected override void Prepare()
        {
            SwitchPairCollection status = GetCurrentStatus();

            for (int port = from; port <= to; ++port)
            {
                SwitchPairCollection inputs = status.GetInputs(port);

                if (inputs.Count != 0)
                {
                    SwitchPair pair = inputs[0];

                    // The input-to-output check runs only when the range's first port is
                    // connected. For example, with from = 5 and to = 8 and port 5 unconnected, no
                    // port is checked at all.
                    if (port == from)
                    {
                        AssertInputPortToOutputPortValidity(pair.Input, port);
                    }

                    // Queues the pair exactly as parsed from the status reply, including its input
                    // descriptor.
                    Add(pair);
                }
            }
        }
    }
}
