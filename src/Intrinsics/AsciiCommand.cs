using Agilent.B1500.Instrumentation.Models.Generic.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics
{
    /// <summary>
    /// Common base of the commands: a fixed short-form SCPI text.
    /// </summary>
    public abstract class AsciiCommand : ICommand, IAsciiCommand
    {
        private readonly string text;

        protected AsciiCommand(string text)
        {
            this.text = text;
        }

        public string ToCommandString()
        {
            return text;
        }

        /// <summary>
        /// The header, the text before the first space.
        /// </summary>
        public string PeekMnemonic()
        {
            int space = text.IndexOf(' ');
            return (space < 0) ? text : text.Substring(0, space);
        }
    }
}
