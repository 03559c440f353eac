using System;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface
{
    /// <summary>
    /// Thrown when an input port cannot be mapped to a module.
    /// </summary>
    public class SwmToModuleMethodFailException : MatrixGeneralException
    {
        public SwmToModuleMethodFailException(int port)
            : base(String.Format("No system resource is assigned to input port IN{0}.", port))
        {
        }
    }
}
