namespace Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics
{
    /// <summary>
    /// Asks the matrix to identify itself.
    /// </summary>
    public class IdnQ : AsciiCommand
    {
        public IdnQ()
            : base("*IDN?")
        {
        }
    }
}
