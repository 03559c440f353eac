/*
 * Passes readings through unchanged. Both methods copy the raw real and imaginary parts directly
 * to the outputs and ignore the frequency, so callers can apply compensation unconditionally.
 */
using Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives
{
    public class NullImpedanceCompensator : IImpedanceCompensator
    {
        #region IImpedanceCompensator Members

        public void CompensateImpedance(double frequency, double raw_r, double raw_i, out double compen_r, out double compen_i)
        {
            compen_r = raw_r;
            compen_i = raw_i;
        }

        public void CompensateAdmittance(double frequency, double raw_r, double raw_i, out double compen_r, out double compen_i)
        {
            compen_r = raw_r;
            compen_i = raw_i;
        }

        #endregion

    }
}
