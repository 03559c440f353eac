/*
 * Holds an input port's number and name. Equality and the hash code depend only on the number, so
 * descriptors that carry different names for one port match each other in hashed collections and
 * in comparisons.
 */
namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface
{
    /// <summary>
    /// An input port; two descriptors of the same port number stand for the same port, whatever
    /// their names.
    /// </summary>
    public class SwmInputDescriptor : ISwmInputDescriptor
    {
        private readonly int portNumber;
        private readonly string name;

        /// <summary>
        /// Builds the default name from the number, so port 3 is named "IN3".
        /// </summary>
        public SwmInputDescriptor(int port)
            : this(port, "IN" + port)
        {
        }

        public SwmInputDescriptor(int port, string name)
        {
            this.portNumber = port;
            this.name = name;
        }

        public int PortNumber
        {
            get { return portNumber; }
        }

        public string Name
        {
            get { return name; }
        }

        public override string ToString()
        {
            return name;
        }

        public override bool Equals(object obj)
        {
            ISwmInputDescriptor that = obj as ISwmInputDescriptor;
            // Any ISwmInputDescriptor implementation with the same number counts as equal, so for
            // port 3 a descriptor named "IN3" equals one with another name.
            return that != null && that.PortNumber == portNumber;
        }

        public override int GetHashCode()
        {
            // The port number is the hash, which keeps hashing consistent with Equals because the
            // name takes no part in either.
            return portNumber;
        }
    }
}
