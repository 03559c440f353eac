using System;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface
{
    /// <summary>
    /// Thrown when a name would stand for two input ports.
    /// </summary>
    public class DuplicateAssignmentException : MatrixGeneralException
    {
        public DuplicateAssignmentException(string name)
            : base(String.Format("The name '{0}' is already used by another input port.", name))
        {
        }
    }
}
