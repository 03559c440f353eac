using System;
using System.Globalization;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics
{
    /// <summary>
    /// The reply to SystemErrorQ: a code, 0 for no error, and its reason.
    /// </summary>
    public class SystemErrorQR
    {
        private readonly int code;
        private readonly string reason;

        private SystemErrorQR(int code, string reason)
        {
            this.code = code;
            this.reason = reason;
        }

        public int Code
        {
            get { return code; }
        }

        public string Reason
        {
            get { return reason; }
        }

        /// <summary>
        /// The reason may hold commas of its own; its quotes are removed.
        /// </summary>
        public static SystemErrorQR Parse(string[] fields)
        {
            int code = Int32.Parse(fields[0].Trim(), CultureInfo.InvariantCulture);
            string reason = String.Join(",", fields, 1, fields.Length - 1).Trim().Trim('"');
            return new SystemErrorQR(code, reason);
        }
    }
}
