namespace Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics
{
    /// <summary>
    /// Asks whether the operations sent so far are complete.
    /// </summary>
    public class OpcQ : AsciiCommand
    {
        public OpcQ()
            : base("*OPC?")
        {
        }
    }
}
