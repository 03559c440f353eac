namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface
{
    /// <summary>
    /// A set of input port descriptors.
    /// </summary>
    public interface ISwmInputDescriptorSet
    {
        int Count { get; }
    }
}
