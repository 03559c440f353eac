namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface
{
    /// <summary>
    /// The compensator that uses the shipped file of a DUT interface and cable.
    /// </summary>
    public interface ICmuDefaultCompensator : ICmuCompensator
    {
        string DutInterface { get; set; }
        string[] DutInterfaces { get; }
        string Cable { get; set; }
        string[] Cables { get; }
    }
}
