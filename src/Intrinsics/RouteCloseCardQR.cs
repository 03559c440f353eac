namespace Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics
{
    /// <summary>
    /// The reply to RouteCloseCardQ. Closed is the channel list without its parentheses, such as
    /// @10101,10203, or an empty string when no route is closed.
    /// </summary>
    public class RouteCloseCardQR
    {
        private readonly string closed;

        private RouteCloseCardQR(string closed)
        {
            this.closed = closed;
        }

        public string Closed
        {
            get { return closed; }
        }

        public static RouteCloseCardQR Parse(string reply)
        {
            string list = reply.Trim();
            if (list.StartsWith("(") && list.EndsWith(")"))
            {
                list = list.Substring(1, list.Length - 2).Trim();
            }
            return new RouteCloseCardQR((list == "@") ? string.Empty : list);
        }
    }
}
