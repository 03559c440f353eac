namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface
{
    /// <summary>
    /// The CMU compensators of a matrix; exactly one of them works at a time.
    /// </summary>
    public interface ICmuCompensation
    {
        ICmuCompensator Working { get; set; }
        ICmuNullCompensator NullCompensator { get; }
        ICmuDefaultCompensator DefaultCompensator { get; }
        ICmuUserCompensator UserCompensator { get; }
        ICmuE5250ACompensator E5250ACompensator { get; }
    }
}
