using System;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface
{
    /// <summary>
    /// Thrown for a range of output ports that is empty or reversed.
    /// </summary>
    public class InvalidOutputPortRangeException : MatrixGeneralException
    {
        public InvalidOutputPortRangeException(int from, int to)
            : base(String.Format("{0} to {1} is not a valid range of output ports.", from, to))
        {
        }
    }
}
