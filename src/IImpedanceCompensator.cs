/*
 * Declares how a raw complex reading taken at a given frequency is corrected, with one method for
 * impedance and one for admittance, each returning real and imaginary parts through out
 * parameters.
 */
using Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives
{
    public interface IImpedanceCompensator
    {
        void CompensateImpedance(double frequency, double raw_r, double raw_i, out double compen_r, out double compen_i);
        void CompensateAdmittance(double frequency, double raw_r, double raw_i, out double compen_r, out double compen_i);
    }
}
