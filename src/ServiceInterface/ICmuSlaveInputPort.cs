namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface
{
    /// <summary>
    /// The slave port of the CMU pair.
    /// </summary>
    public interface ICmuSlaveInputPort : ISlaveInputPort
    {
    }
}
