namespace Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics
{
    /// <summary>
    /// Takes the oldest entry of the error queue.
    /// </summary>
    public class SystemErrorQ : AsciiCommand
    {
        public SystemErrorQ()
            : base(":SYST:ERR?")
        {
        }
    }
}
