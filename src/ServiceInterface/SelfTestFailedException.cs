namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface
{
    /// <summary>
    /// Thrown when the self-test does not pass.
    /// </summary>
    public class SelfTestFailedException : MatrixGeneralException
    {
        public SelfTestFailedException()
            : base("The switching matrix failed its self-test.")
        {
        }
    }
}
