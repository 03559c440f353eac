namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface
{
    /// <summary>
    /// The master port of the CMU pair.
    /// </summary>
    public interface ICmuMasterInputPort : IMasterInputPort
    {
    }
}
