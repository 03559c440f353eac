namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface
{
    /// <summary>
    /// The output ports of the installed cards, numbered from 1.
    /// </summary>
    public interface IOutputPortSet
    {
        int Count { get; }
        int CardCount { get; }
        bool IsValidOutput(int number);
    }
}
