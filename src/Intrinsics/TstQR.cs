namespace Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics
{
    /// <summary>
    /// The reply to TstQ: 0 means that the self-test passed.
    /// </summary>
    public class TstQR
    {
        private readonly bool passed;

        private TstQR(bool passed)
        {
            this.passed = passed;
        }

        public bool Passed
        {
            get { return passed; }
        }

        public static TstQR Parse(string reply)
        {
            return new TstQR(reply.Trim() == "0");
        }
    }
}
