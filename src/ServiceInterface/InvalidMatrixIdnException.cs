using System;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface
{
    /// <summary>
    /// Thrown when the matrix identifies itself as a model that no frame knows.
    /// </summary>
    public class InvalidMatrixIdnException : MatrixGeneralException
    {
        public InvalidMatrixIdnException(string validModels, string model)
            : base(String.Format("The switching matrix model '{1}' is not supported; supported models are {0}.", validModels, model))
        {
        }
    }
}
