namespace Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics
{
    /// <summary>
    /// Asks for the model of the card in a slot.
    /// </summary>
    public class SystemCTypeQ : AsciiCommand
    {
        public SystemCTypeQ(Card card)
            : base(":SYST:CTYP? " + card)
        {
        }
    }
}
