/*
 * Maps switch pairs to five-digit codes made of card, input and output, and back again, with 12
 * outputs per card. Encode splits a flat output number into card and per-card output; Decode
 * rebuilds the flat number and returns null for any malformed code.
 */
using System;
using Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives
{
    public class NormalSwitchExpressionBuilder : ISwitchExpressionBuilder
    {
        const int OutputCountPerBoard = 12;

        public string Encode(SwitchPair pair)
        {
            // Lower 2: input number.
            int input = pair.Input.PortNumber;

            // Upper 1 : card number.
            int card = (pair.Output - 1) / OutputCountPerBoard + 1;

            // Lower 2: output number.
            int output = (pair.Output - 1) % OutputCountPerBoard  + 1;

            // Example: input 3 and output 26 give card (25 / 12) + 1 = 3 and output 25 % 12 + 1 =
            // 2, so the code is "30302".
            return String.Format("{0}{1:00}{2:00}", card, input, output);
        }

        public SwitchPair Decode(string code)
        {
            // Only five-character codes are accepted. A card number above 9 encodes to six
            // characters and would decode to null here.
            if (code.Length != 5) return null;

            try
            {
                int card = Int32.Parse(code.Substring(0, 1));
                int input = Int32.Parse(code.Substring(1, 2));
                int output = Int32.Parse(code.Substring(3, 2));

#pragma warning disable 0618
                // Reverses Encode: "30302" gives input 3 and output (3 - 1) * 12 + 2 = 26.
                return
                    new SwitchPair(
                        new ServiceInterface.SwmInputDescriptor(input), (card -1) * OutputCountPerBoard + output);
#pragma warning restore 0618
            }
            catch
            {
                // Parse failures such as non-digit characters turn into null instead of an
                // exception.
                return null;
            }
        }
    }
}
