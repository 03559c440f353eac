/*
 * Holds one connection between a matrix input descriptor and a flat output port number. Equality
 * compares the input's port number and the output, and the hash is built from the same two values,
 * so lookups that rely on Equals and GetHashCode treat matching pairs as the same. Clone copies
 * both fields and shares the input descriptor.
 */
using System;
using Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives
{
    public class SwitchPair : ICloneable
    {
        private ISwmInputDescriptor input;
        private int output;

        public SwitchPair(ISwmInputDescriptor input, int output)
        {
            this.input = Verify.NotNull(input);
            this.output = output;
        }

        /// <summary>
        /// Copies the descriptor reference, so a clone and its source refer to the same input
        /// object.
        /// </summary>
        protected SwitchPair(SwitchPair x)
        {
            this.input = x.input;
            this.output = x.output;
        }

        public ISwmInputDescriptor Input
        {
            get { return this.input; }
        }

        public int Output
        {
            get { return this.output; }
        }

        public override string ToString()
        {
            return string.Format("IN:{0} OUT:{1}", Input, Output);
        }

        public override bool Equals(object obj)
        {
            try
            {
                // An argument that is not a SwitchPair fails the cast and is reported as
                // ArgumentException rather than false. A null argument fails at that.Input and
                // ends the same way.
                SwitchPair that = (SwitchPair)obj;

                return (that.Input.PortNumber == this.Input.PortNumber
                     && that.Output == this.Output);
            }
            catch
            {
                throw new ArgumentException();
            }
        }

        /// <summary>
        /// Example: port 3 and output 26 give 3 ^ (26 &lt;&lt; 16) = 3 ^ 1703936 = 1703939.
        /// </summary>
        public override int GetHashCode()
        {
            // Built from the same port number and output that Equals compares.
            return this.Input.PortNumber ^ (this.Output << 16);
        }

        #region ICloneable Members

        public object Clone()
        {
            return new SwitchPair(this);
        }

        #endregion
    }
}
