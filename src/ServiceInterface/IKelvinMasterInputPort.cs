namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface
{
    /// <summary>
    /// The master port of a Kelvin pair.
    /// </summary>
    public interface IKelvinMasterInputPort : IMasterInputPort
    {
    }
}
