namespace Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics
{
    /// <summary>
    /// The preset of a main frame.
    /// </summary>
    public class FramePreset : IPreset
    {
        private readonly ICommand[] commands;

        public FramePreset(ICommand[] commands)
        {
            this.commands = commands;
        }

        public ICommand[] Commands
        {
            get { return commands; }
        }
    }
}
