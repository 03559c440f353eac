namespace Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics
{
    /// <summary>
    /// Resets the matrix.
    /// </summary>
    public class Rst : AsciiCommand
    {
        public Rst()
            : base("*RST")
        {
        }
    }
}
