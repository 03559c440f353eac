namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface
{
    /// <summary>
    /// The input ports of the matrix, indexed from zero.
    /// </summary>
    public interface IInputPortSet
    {
        IInputPort this[int index] { get; }
    }
}
