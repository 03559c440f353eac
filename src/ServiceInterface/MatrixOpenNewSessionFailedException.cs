namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface
{
    /// <summary>
    /// Thrown when a session cannot be opened because another one is open.
    /// </summary>
    public class MatrixOpenNewSessionFailedException : MatrixGeneralException
    {
        public MatrixOpenNewSessionFailedException()
            : base("Another session holds the switching matrix.")
        {
        }
    }
}
