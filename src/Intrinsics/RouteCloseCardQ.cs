namespace Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics
{
    /// <summary>
    /// Asks for the closed routes of a card, or of all cards.
    /// </summary>
    public class RouteCloseCardQ : AsciiCommand
    {
        public RouteCloseCardQ(Card card)
            : base(":ROUT:CLOS:CARD? " + card)
        {
        }
    }
}
