namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface
{
    /// <summary>
    /// An input port that is never coupled.
    /// </summary>
    public interface ISingleInputPort : IInputPort
    {
    }
}
