using System;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics
{
    /// <summary>
    /// A card model, or NoModule for an empty slot. Parse gives the same instance for each model
    /// name, so modules compare with ==.
    /// </summary>
    public class Module
    {
        public static readonly Module B2210A = new Module("B2210A");
        public static readonly Module E5252A = new Module("E5252A");
        public static readonly Module NoModule = new Module("None");

        private static readonly Module[] modules = { B2210A, E5252A, NoModule };

        private readonly string modelName;

        private Module(string modelName)
        {
            this.modelName = modelName;
        }

        public string ModelName
        {
            get { return modelName; }
        }

        public static Module Parse(string modelName)
        {
            foreach (Module module in modules)
            {
                if (module.modelName == modelName)
                {
                    return module;
                }
            }
            throw new ArgumentException("Unknown module: " + modelName);
        }
    }
}
