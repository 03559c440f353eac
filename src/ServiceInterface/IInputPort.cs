namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface
{
    /// <summary>
    /// One input port of the matrix.
    /// </summary>
    public interface IInputPort
    {
        ISwmInputDescriptor Port { get; }
    }
}
