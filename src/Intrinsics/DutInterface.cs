namespace Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics
{
    /// <summary>
    /// A DUT interface between the matrix and the prober; Parse takes its model name or its text.
    /// </summary>
    public class DutInterface : NamedModel
    {
        public static readonly DutInterface IfB2220A = new DutInterface("B2220A", "B2220A DUT Interface");

        private static readonly DutInterface[] interfaces = { IfB2220A };

        private DutInterface(string modelName, string text)
            : base(modelName, text)
        {
        }

        public static DutInterface Parse(string name)
        {
            return Parse(interfaces, name);
        }
    }
}
