using System;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics
{
    /// <summary>
    /// A group of input ports that share one path inside the matrix.
    /// </summary>
    public class SharedInputPath
    {
        private readonly int[] ports;

        public SharedInputPath(params int[] ports)
        {
            this.ports = ports;
        }

        /// <summary>
        /// The ports of the group when the port is one of them, else an empty array.
        /// </summary>
        public int[] GetSharedPaths(int port)
        {
            return (Array.IndexOf(ports, port) >= 0) ? (int[])ports.Clone() : new int[0];
        }
    }
}
