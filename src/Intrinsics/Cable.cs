namespace Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics
{
    /// <summary>
    /// A cable between a DUT interface and the prober; Parse takes its model name or its text.
    /// </summary>
    public class Cable : NamedModel
    {
        public static readonly Cable Triaxial1500mm = new Cable("Triax1.5m", "1.5 m Triaxial Cable");
        public static readonly Cable Triaxial3000mm = new Cable("Triax3m", "3 m Triaxial Cable");

        private static readonly Cable[] cables = { Triaxial1500mm, Triaxial3000mm };

        private Cable(string modelName, string text)
            : base(modelName, text)
        {
        }

        public static Cable Parse(string name)
        {
            return Parse(cables, name);
        }
    }
}
