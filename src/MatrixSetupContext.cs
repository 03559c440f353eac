/*
 * Supplies a matrix configuration to setups and opens sessions that lock the configuration's
 * control I/O object. For the E5250A model it first claims a licence feature, and a missing
 * licence comes back as the licensing exception with a readable function name set. Other models
 * skip the licence step entirely.
 */
using Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives
{
    public class MatrixSetupContext : IMatrixSetupContext
    {
        private MatrixConfiguration configuration;

        /// <summary>
        /// Initializes a new instance of the MatrixSetupContext class.
        /// </summary>
        /// <param name="config"></param>
        public MatrixSetupContext(MatrixConfiguration config)
        {
            configuration = Verify.NotNull(config);
        }

        #region IMatrixSetupContext Members

        public MatrixConfiguration Configuration
        {
            get { return configuration; }
        }

        public MatrixSession OpenNewSession(int timeout)
        {
            // Insert checking for licensing.
            if (configuration.Model == "E5250A")
            {
                try
                {
                    // Only whether the claim succeeds matters here: the using block disposes the
                    // claim at once, and a failed claim throws.
                    using (License.Feature.Claim(
                             License.LicenseServiceProvider.CreateFeatureDescriptor("legacyDeviceSupport")))
                    {
                        // No impelemetation.
                    }
                }

                catch (License.ServiceInterface.FunctionNotLicensedException err)
                {
                    // The function name is set before rethrowing, and a bare throw keeps the
                    // original stack trace.
                    err.Function = "E5250A Switching Matrix Support";

                    throw;
                }
            }

            // The lock object is the configuration's Mcio instance, so every session opened on the
            // same configuration waits for the others.
            return new MatrixSession(configuration.Mcio, timeout);
        }

        #endregion
    }
}
