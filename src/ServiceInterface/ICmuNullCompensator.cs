namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface
{
    /// <summary>
    /// The compensator that changes nothing.
    /// </summary>
    public interface ICmuNullCompensator : ICmuCompensator
    {
    }
}
