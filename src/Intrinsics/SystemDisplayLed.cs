namespace Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics
{
    /// <summary>
    /// Switches the front-panel LEDs on or off.
    /// </summary>
    public class SystemDisplayLed : AsciiCommand
    {
        public enum States
        {
            ON,
            OFF
        }

        public SystemDisplayLed(States state)
            : base(":SYST:DISP:LED " + state)
        {
        }
    }
}
