namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface
{
    /// <summary>
    /// The slave port of a Kelvin pair.
    /// </summary>
    public interface IKelvinSlaveInputPort : ISlaveInputPort
    {
    }
}
