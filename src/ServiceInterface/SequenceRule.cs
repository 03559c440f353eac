namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface
{
    /// <summary>
    /// The order of a close that displaces other routes: BBM opens them first (break before
    /// make), MBBR closes the new routes first (make before break).
    /// </summary>
    public enum SequenceRule
    {
        BBM,
        MBBR
    }
}
