using System;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics
{
    /// <summary>
    /// Lists the master ports of the pairs that coupling joins.
    /// </summary>
    public class RouteCouplePort : AsciiCommand
    {
        public RouteCouplePort(Card card, int[] masterPorts)
            : base(String.Format(":ROUT:COUP:PORT {0},'{1}'", card, String.Join(",", Array.ConvertAll(masterPorts, port => port.ToString()))))
        {
        }
    }
}
