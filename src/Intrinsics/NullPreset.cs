namespace Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics
{
    /// <summary>
    /// A preset with no commands.
    /// </summary>
    public class NullPreset : IPreset
    {
        public ICommand[] Commands
        {
            get { return new ICommand[0]; }
        }
    }
}
