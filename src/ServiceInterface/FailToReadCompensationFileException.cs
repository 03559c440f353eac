using System;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface
{
    /// <summary>
    /// Thrown when a compensation file is missing or cannot be used.
    /// </summary>
    public class FailToReadCompensationFileException : MatrixGeneralException
    {
        public FailToReadCompensationFileException(string path)
            : base(String.Format("The compensation file '{0}' cannot be read.", path))
        {
        }
    }
}
