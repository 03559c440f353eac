namespace Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics
{
    /// <summary>
    /// Closes the routes of a channel list such as (@10101,20305).
    /// </summary>
    public class RouteClose : AsciiCommand
    {
        public RouteClose(string channelList)
            : base(":ROUT:CLOS " + channelList)
        {
        }
    }
}
