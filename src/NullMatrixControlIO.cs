/*
 * Implements the matrix control I/O without hardware. State calls do nothing, writes only update a
 * single simulated reply string, and string reads return that reply. Write inspects the command's
 * mnemonic and sets the reply for the two queries it recognises, so a following read sees "0" or
 * "0,No Error". Integer and byte reads always throw a not-connected exception.
 */
using System;
using Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics;
using Agilent.B1500.InterOpModels;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives
{
    public class NullMatrixControlIO : IMatrixControlIO
    {
        private string modelName;
        private int outputPorts;

        /// <summary>
        /// Starts empty, so a read before any write returns an empty string and a CSV split returns
        /// one empty element.
        /// </summary>
        private string simulatedReply = "";

        public NullMatrixControlIO()
        {
            modelName = "No Switching Matrix";
            outputPorts = 48;
        }

        #region IMatrixControlIO Memembers

        /// <summary>
        /// ModelName and OutputPorts are extra members beyond the interface, fixed by the
        /// constructor.
        /// </summary>
        public string ModelName
        {
            get { return modelName; }
        }

        public int OutputPorts
        {
            get { return outputPorts; }
        }

        public void Close() { /* void. */ }
        public void AssertOnline()
        {
        }

        /// <summary>
        /// Clear and ClearBuffer are not part of IMatrixControlIO and do nothing here.
        /// </summary>
        public void Clear()
        {
        }
        public void Reset()
        {
        }
        public void Preset()
        {
        }
        public void ClearBuffer()
        {
        }

        public void ClearError()
        {
        }

        private void Simulate(ICommand command)
        {
            // The cast requires every command written here to be an ASCII command; any other
            // command type throws InvalidCastException.
            string mnemonic = ((Generic.Intrinsics.IAsciiCommand)command).PeekMnemonic();

            // A mnemonic containing '?' counts as a query. A query other than the two listed
            // leaves the previous reply unchanged.
            if (mnemonic.Contains("?"))
            {
                switch (mnemonic)
                {
                    case "*OPC?":
                        {
                            simulatedReply = "0";
                            break;
                        }
                    case ":SYST:ERR?":
                        {
                            simulatedReply = "0,No Error";
                            break;
                        }
                }
            }
            else
            {
                // A non-query clears the reply, so a later string read returns empty rather than
                // an earlier query's answer.
                simulatedReply = "";
            }


        }

        #endregion

        #region ICommandWriter Members

        public void Write(ICommand command)
        {
            // A null command throws ArgumentNullException before the mnemonic is read.
            Verify.NotNull(command);
            Simulate(command);
        }

        public void Write(ICommand command, int timeout)
        {
            Verify.NotNull(command);
            Simulate(command);
        }

        #endregion

        #region IResponseReader Members

        public int ReadAsInt()
        {
            ThrowForNotSupported();

            return 0;
        }

        public int ReadAsInt(int timeout)
        {
            ThrowForNotSupported();

            return 0;
        }

        /// <summary>
        /// Returns the last simulated reply without clearing it, so repeated reads return the same
        /// text.
        /// </summary>
        public string ReadAsString()
        {
            return simulatedReply;
        }

        public string ReadAsString(int timeout)
        {
            return simulatedReply;
        }

        public string[] ReadCsvAsStringArray()
        {
            // Example: after ":SYST:ERR?" this returns "0" and "No Error".
            return simulatedReply.Split(',');
        }

        public string[] ReadCsvAsStringArray(int timeout)
        {
            return simulatedReply.Split(','); 
        }

        public string[] ReadSsvAsStringArray()
        {
            // Splits on single spaces, so the error reply gives "0,No" and "Error".
            return simulatedReply.Split(' '); 
        }

        public string[] ReadSsvAsStringArray(int timeout)
        {
            return simulatedReply.Split(' '); 
        }

        public byte[] ReadAsByteArray(int count)
        {
            ThrowForNotSupported();
            return new byte[1];
        }

        public byte[] ReadAsByteArray(int count, int timeout)
        {
            ThrowForNotSupported();
            return ReadAsByteArray(0);
        }

        #endregion

        /// <summary>
        /// Always throws MatrixNotConnectedException; the reads with no simulated value call it.
        /// </summary>
        private void ThrowForNotSupported()
        {
            throw new MatrixNotConnectedException();
        }
    }
}
