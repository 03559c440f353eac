using System;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface
{
    /// <summary>
    /// Thrown when a coupled master port is given an even output.
    /// </summary>
    public class InvalidMasterPortToOutputPortException : MatrixGeneralException
    {
        public InvalidMasterPortToOutputPortException(string input, int output)
            : base(String.Format("The coupled master port {0} cannot be connected to the even output {1}.", input, output))
        {
        }
    }
}
