using Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives
{
    /// <exclude/>
    public abstract class PrimitiveSetup
    {
        /// <summary>
        /// Set once by the constructor; derived setups send their commands through it.
        /// </summary>
        protected IMatrixControlIO io;

        //--------------------------------------------------------------------------------

        protected abstract void Invoke();

        //--------------------------------------------------------------------------------

        protected PrimitiveSetup(IMatrixControlIO io)
        {
            this.io = Verify.NotNull(io);
        }

        //--------------------------------------------------------------------------------

        public void Dispatch()
        {
            // Runs the derived command sequence once per call; commands are sent again on each
            // call.
            Invoke();
        }
    }

    //-------------------------------------------------------------------------
    
    /// <exclude/>
    public class KelvinPortSetup : PrimitiveSetup
    {
        private int[] kelvinPorts;

        //--------------------------------------------------------------------------------

        ///<summary>
        /// Initializes a new instance of the <see cref="KelvinPortSetup"/> class with assigned <see cref="IMatrixControlIO"/> and a set of predefined Kelvin ports.
        /// </summary>
        public KelvinPortSetup(IMatrixControlIO io, int[] kelvinPorts)
            : base(io)
        {
            Verify.ThrowForNull(kelvinPorts);
            this.kelvinPorts = kelvinPorts;
        }

        //--------------------------------------------------------------------------------

        protected override void Invoke()
        {
            // The port list must be sent before coupling is turned on so the hardware pairs the
            // intended ports.
            if (kelvinPorts.Length != 0)
            {
				// Specifies which two ports are combined to Kelvin output.
                io.Write(new RouteCouplePort(Card.All, kelvinPorts));

				// Changes coupling state.
                io.Write(new RouteCoupleState(Card.All, RouteCoupleState.States.On));
            }
            else // If no Kelvin ports set - clears previous setup.
            {
                io.Write(new RouteCoupleState(Card.All, RouteCoupleState.States.Off));
            }
        }
    }
    //--------------------------------------------------------------------------------
}
