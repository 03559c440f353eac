namespace Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics
{
    /// <summary>
    /// A card model, or NoModule for an empty slot. Parse gives the same instance for each model
    /// name, so modules compare with ==.
    /// </summary>
    public class Module : NamedModel
    {
        public static readonly Module B2210A = new Module("B2210A");
        public static readonly Module E5252A = new Module("E5252A");
        public static readonly Module NoModule = new Module("None");

        private static readonly Module[] modules = { B2210A, E5252A, NoModule };

        private Module(string modelName)
            : base(modelName, modelName)
        {
        }

        public static Module Parse(string modelName)
        {
            return Parse(modules, modelName);
        }
    }
}
