using System;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface
{
    /// <summary>
    /// Base of the errors of the switching matrix model.
    /// </summary>
    public class MatrixGeneralException : Exception
    {
        public MatrixGeneralException(string message)
            : base(message)
        {
        }
    }
}
