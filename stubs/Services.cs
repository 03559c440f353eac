// Stand-in for the host program's message, logging and licence services. The licence service
// stands in for a licence server and refuses every claim: no key, setting or test makes it grant.
using System;

namespace Agilent.B1500.Nls
{
    /// <summary>A message text for the user.</summary>
    public class NlsMessage
    {
        private readonly string text;

        public NlsMessage(string text)
        {
            this.text = text;
        }

        public override string ToString()
        {
            return text;
        }
    }

    public class NlsException : Exception
    {
        private readonly NlsMessage message;

        public NlsException(NlsMessage message) : base(message.ToString())
        {
            this.message = message;
        }

        public NlsMessage NlsMessage
        {
            get { return message; }
        }
    }
}

namespace Agilent.B1500.Logging.ServiceInterface
{
    public class LogRecord
    {
        private readonly string text;

        public LogRecord(string text)
        {
            this.text = text;
        }

        public LogRecord(Nls.NlsMessage message) : this(message.ToString())
        {
        }

        public override string ToString()
        {
            return text;
        }
    }

    public interface ILogWriter
    {
        void Write(LogRecord record);
        void Close();
    }
}

namespace Agilent.B1500.Logging
{
    public class LoggingServiceProvider
    {
        public ServiceInterface.ILogWriter CreateLogWriter()
        {
            return new StandardErrorLogWriter();
        }

        /// <summary>Writes each record as one line to standard error.</summary>
        private class StandardErrorLogWriter : ServiceInterface.ILogWriter
        {
            public void Write(ServiceInterface.LogRecord record)
            {
                Console.Error.WriteLine(record.ToString());
            }

            public void Close()
            {
                Console.Error.Flush();
            }
        }
    }
}

namespace Agilent.B1500.License.ServiceInterface
{
    public class FunctionNotLicensedException : Exception
    {
        private string function;

        public FunctionNotLicensedException(string function)
        {
            this.function = function;
        }

        /// <summary>The function that the licence does not cover, as the user knows it.</summary>
        public string Function
        {
            get { return function; }
            set { function = value; }
        }

        public override string Message
        {
            get { return "Function not licensed: " + function; }
        }
    }
}

namespace Agilent.B1500.License
{
    public static class LicenseServiceProvider
    {
        public static DataModels.IDescriptor CreateFeatureDescriptor(string feature)
        {
            return new DataModels.Descriptor(feature);
        }
    }

    public static class Feature
    {
        /// <summary>
        /// Claims a licensed feature. The stand-in for the licence server refuses every claim.
        /// </summary>
        public static IDisposable Claim(DataModels.IDescriptor feature)
        {
            throw new ServiceInterface.FunctionNotLicensedException(feature.Name);
        }
    }
}
