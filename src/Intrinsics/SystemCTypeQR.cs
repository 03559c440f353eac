namespace Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics
{
    /// <summary>
    /// The reply to SystemCTypeQ: the model of the card, or 0 for an empty slot.
    /// </summary>
    public class SystemCTypeQR
    {
        private readonly string model;

        private SystemCTypeQR(string model)
        {
            this.model = model;
        }

        public string Model
        {
            get { return model; }
        }

        public static SystemCTypeQR Parse(string[] fields)
        {
            return new SystemCTypeQR(fields[0].Trim());
        }
    }
}
