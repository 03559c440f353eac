namespace Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics
{
    /// <summary>
    /// The commands that bring a matrix to its default condition.
    /// </summary>
    public interface IPreset
    {
        ICommand[] Commands { get; }
    }
}
