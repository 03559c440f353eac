namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface
{
    /// <summary>
    /// The kind of connector of an input port.
    /// </summary>
    public abstract class SwmInputResourceQualifier
    {
    }
}
