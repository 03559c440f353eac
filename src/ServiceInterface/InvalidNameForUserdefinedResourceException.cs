using System;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface
{
    /// <summary>
    /// Thrown for a user-defined resource name that is not allowed.
    /// </summary>
    public class InvalidNameForUserdefinedResourceException : MatrixGeneralException
    {
        public InvalidNameForUserdefinedResourceException(string name)
            : base(String.Format("'{0}' is not a valid user-defined name: it must not contain a colon.", name))
        {
        }
    }
}
