/*
 * Gives setups the matrix configuration and a way to open a locked session, waiting up to a
 * timeout.
 */
namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives
{
    public interface IMatrixSetupContext
    {
        MatrixConfiguration Configuration
        {
            get;
        }

        MatrixSession OpenNewSession(int timeout);
    }
}
