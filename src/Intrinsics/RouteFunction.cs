namespace Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics
{
    /// <summary>
    /// Selects the switching function of the matrix.
    /// </summary>
    public class RouteFunction : AsciiCommand
    {
        public enum FuctionMode
        {
            DMIO
        }

        public RouteFunction(FuctionMode mode)
            : base(":ROUT:FUNC " + mode)
        {
        }
    }
}
