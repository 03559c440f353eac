namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface
{
    /// <summary>
    /// Thrown when an operation needs the matrix and none is online.
    /// </summary>
    public class MatrixOfflineOperationException : MatrixGeneralException
    {
        public MatrixOfflineOperationException()
            : base("The operation needs a switching matrix online.")
        {
        }
    }
}
