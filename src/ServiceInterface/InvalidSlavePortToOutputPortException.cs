using System;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface
{
    /// <summary>
    /// Thrown when a coupled slave port is given an output.
    /// </summary>
    public class InvalidSlavePortToOutputPortException : MatrixGeneralException
    {
        public InvalidSlavePortToOutputPortException(int output, string input, string master)
            : base(String.Format("The output {0} cannot be connected to {1}, which is coupled to {2}.", output, input, master))
        {
        }
    }
}
