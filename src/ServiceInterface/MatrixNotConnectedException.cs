namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface
{
    /// <summary>
    /// Thrown by reads that need a connected matrix.
    /// </summary>
    public class MatrixNotConnectedException : MatrixGeneralException
    {
        public MatrixNotConnectedException()
            : base("No switching matrix is connected.")
        {
        }
    }
}
