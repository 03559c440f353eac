using System;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface
{
    /// <summary>
    /// Thrown for an output port that the installed cards do not have.
    /// </summary>
    public class OutputPortOutOfRangeException : MatrixGeneralException
    {
        public OutputPortOutOfRangeException(int output, int min, int max)
            : base(String.Format("Output port {0} is out of range; valid outputs lie above {1} up to {2}.", output, min, max))
        {
        }
    }
}
