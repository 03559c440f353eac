namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface
{
    /// <summary>
    /// The compensator for the E5250A frame and its cable lengths.
    /// </summary>
    public interface ICmuE5250ACompensator : ICmuCompensator
    {
    }
}
