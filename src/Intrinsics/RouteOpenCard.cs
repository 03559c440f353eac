namespace Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics
{
    /// <summary>
    /// Opens every route of a card, or of all cards.
    /// </summary>
    public class RouteOpenCard : AsciiCommand
    {
        public RouteOpenCard(Card card)
            : base(":ROUT:OPEN:CARD " + card)
        {
        }
    }
}
