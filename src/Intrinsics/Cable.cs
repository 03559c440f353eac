using System;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics
{
    /// <summary>
    /// A cable between a DUT interface and the prober; Parse takes its model name or its text.
    /// </summary>
    public class Cable
    {
        public static readonly Cable Triaxial1500mm = new Cable("Triax1.5m", "1.5 m Triaxial Cable");
        public static readonly Cable Triaxial3000mm = new Cable("Triax3m", "3 m Triaxial Cable");

        private static readonly Cable[] cables = { Triaxial1500mm, Triaxial3000mm };

        private readonly string modelName;
        private readonly string text;

        private Cable(string modelName, string text)
        {
            this.modelName = modelName;
            this.text = text;
        }

        public string ModelName
        {
            get { return modelName; }
        }

        public override string ToString()
        {
            return text;
        }

        public static Cable Parse(string name)
        {
            foreach (Cable item in cables)
            {
                if (item.modelName == name || item.text == name)
                {
                    return item;
                }
            }
            throw new ArgumentException("Unknown cable: " + name);
        }
    }
}
