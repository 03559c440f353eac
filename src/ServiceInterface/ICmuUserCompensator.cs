namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface
{
    /// <summary>
    /// The compensator that uses a compensation file of the user's.
    /// </summary>
    public interface ICmuUserCompensator : ICmuCompensator
    {
    }
}
