namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface
{
    /// <summary>
    /// The port sets and the CMU compensation of a configured matrix.
    /// </summary>
    public interface IMatrixConfiguration
    {
        IInputPortSet InputPorts { get; }
        IOutputPortSet OutputPorts { get; }
        ICmuCompensation CmuCompensation { get; }
    }
}
