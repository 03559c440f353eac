namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives
{
    /// <summary>
    /// Represents a composition of pure matrix commands.
    /// </summary>
    public class MatrixSetupCollection : MatrixSetup
    {
        private System.Collections.ArrayList setups;

        /// <summary>
        /// Initializes a new instance of the MatrixSetupCollection class.
        /// </summary>
        public MatrixSetupCollection(IMatrixSetupContext context)
            : base(context)
        {
            // Display off and default condition are always queued first, ahead of any setup added
            // later.
            setups = new System.Collections.ArrayList();

            // The display should be turned off not to reduce the answer time.
            setups.Add(new DisplayOffSetup(context));

            // Mother module and all exsisting child moduels should be set default state.
            setups.Add(new DefaultConditionSetup(context));
        }

        public void Add(MatrixSetup setup)
        {
            setups.Add(Verify.NotNull(setup));
        }

        /// <summary>
        /// Runs the setups in the order they were added; an exception from one stops the rest.
        /// </summary>
        protected override void Invoke()
        {
            foreach (MatrixSetup x in setups)
            {
                x.Dispatch();
            }
        }
    }
}
