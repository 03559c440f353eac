namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface
{
    /// <summary>
    /// The slave port of a pair that can be coupled.
    /// </summary>
    public interface ISlaveInputPort : IInputPort
    {
    }
}
