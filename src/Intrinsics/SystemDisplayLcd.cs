namespace Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics
{
    /// <summary>
    /// Switches the front-panel LCD on or off.
    /// </summary>
    public class SystemDisplayLcd : AsciiCommand
    {
        public enum States
        {
            ON,
            OFF
        }

        public SystemDisplayLcd(States state)
            : base(":SYST:DISP:LCD " + state)
        {
        }
    }
}
