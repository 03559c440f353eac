namespace Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics
{
    /// <summary>
    /// A card slot of the main frame, or all of them; its text in a command is the slot number or
    /// ALL.
    /// </summary>
    public class Card
    {
        public static readonly Card All = new Card("ALL");
        public static readonly Card[] AllCards = { new Card("1"), new Card("2"), new Card("3"), new Card("4") };

        private readonly string text;

        private Card(string text)
        {
            this.text = text;
        }

        public override string ToString()
        {
            return text;
        }
    }
}
