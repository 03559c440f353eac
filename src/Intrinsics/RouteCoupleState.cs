namespace Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics
{
    /// <summary>
    /// Switches the coupling of the listed pairs on or off.
    /// </summary>
    public class RouteCoupleState : AsciiCommand
    {
        public enum States
        {
            On,
            Off
        }

        public RouteCoupleState(Card card, States state)
            : base(":ROUT:COUP " + card + "," + state.ToString().ToUpperInvariant())
        {
        }
    }
}
