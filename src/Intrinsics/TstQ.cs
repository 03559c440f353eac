namespace Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics
{
    /// <summary>
    /// Runs the self-test and asks for its result.
    /// </summary>
    public class TstQ : AsciiCommand
    {
        public TstQ()
            : base("*TST?")
        {
        }
    }
}
