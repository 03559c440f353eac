namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface
{
    /// <summary>
    /// A compensator of the impedance that the CMU measures through the matrix.
    /// </summary>
    public interface ICmuCompensator
    {
    }
}
