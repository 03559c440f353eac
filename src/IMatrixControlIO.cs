/*
 * Combines command writing and response reading with closing, online-check, reset, preset and
 * error-clearing calls on the matrix control link.
 */
using Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives
{
    public interface IMatrixControlIO : ICommandWriter, IResponseReader
    {
        void Close();

        void AssertOnline();
        void Reset();
        void Preset();

        /// <summary>
        /// Clear error queue and buffer.
        /// </summary>
        void ClearError();
    }
}
