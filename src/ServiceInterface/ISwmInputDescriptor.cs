namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface
{
    /// <summary>
    /// An input port of the switching matrix, by number and by its current name.
    /// </summary>
    public interface ISwmInputDescriptor
    {
        int PortNumber { get; }
        string Name { get; }
    }
}
