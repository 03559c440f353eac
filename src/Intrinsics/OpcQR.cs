using System;
using System.Globalization;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics
{
    /// <summary>
    /// The reply to OpcQ.
    /// </summary>
    public class OpcQR
    {
        private OpcQR()
        {
        }

        /// <summary>
        /// Throws FormatException when the reply is not a number.
        /// </summary>
        public static OpcQR Parse(string reply)
        {
            Int32.Parse(reply.Trim(), CultureInfo.InvariantCulture);
            return new OpcQR();
        }
    }
}
