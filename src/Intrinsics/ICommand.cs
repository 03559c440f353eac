namespace Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics
{
    /// <summary>
    /// A command of the switching matrix; every command class also implements IAsciiCommand,
    /// which gives its text.
    /// </summary>
    public interface ICommand
    {
    }
}
