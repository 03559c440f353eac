namespace Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics
{
    /// <summary>
    /// Opens the routes of a channel list such as (@10101,20305).
    /// </summary>
    public class RouteOpen : AsciiCommand
    {
        public RouteOpen(string channelList)
            : base(":ROUT:OPEN " + channelList)
        {
        }
    }
}
