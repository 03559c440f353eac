using System;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface
{
    /// <summary>
    /// Thrown when the matrix reports an error for a setup.
    /// </summary>
    public class MatrixSetupErrorException : MatrixGeneralException
    {
        public MatrixSetupErrorException(int code, string reason)
            : base(String.Format("The switching matrix reported error {0}: {1}", code, reason))
        {
        }
    }
}
