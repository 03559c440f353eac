namespace Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics
{
    /// <summary>
    /// The reply to IdnQ: maker, model, serial number and firmware revision.
    /// </summary>
    public class IdnQR
    {
        private readonly string model;

        private IdnQR(string model)
        {
            this.model = model;
        }

        public string Model
        {
            get { return model; }
        }

        public static IdnQR Parse(string[] fields)
        {
            return new IdnQR((fields.Length > 1) ? fields[1].Trim() : string.Empty);
        }
    }
}
