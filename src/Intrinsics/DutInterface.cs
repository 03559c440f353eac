using System;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics
{
    /// <summary>
    /// A DUT interface between the matrix and the prober; Parse takes its model name or its text.
    /// </summary>
    public class DutInterface
    {
        public static readonly DutInterface IfB2220A = new DutInterface("B2220A", "B2220A DUT Interface");

        private static readonly DutInterface[] interfaces = { IfB2220A };

        private readonly string modelName;
        private readonly string text;

        private DutInterface(string modelName, string text)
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

        public static DutInterface Parse(string name)
        {
            foreach (DutInterface item in interfaces)
            {
                if (item.modelName == name || item.text == name)
                {
                    return item;
                }
            }
            throw new ArgumentException("Unknown DUT interface: " + name);
        }
    }
}
