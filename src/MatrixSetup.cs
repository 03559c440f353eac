/*
 * Base for operations on the switching matrix, which is reached through
 * context.Configuration.Mcio. Dispatch runs the subclass's Invoke. Callers can then use
 * WaitForCompletion and ThrowOnError, which write a query and parse the reply. The class also
 * supplies the validation helpers that subclasses call from their constructors. The Assert methods
 * throw on bad output ports, bad ranges, slave inputs and master inputs on even outputs.
 * IsValidSwitchPair applies the same pair rules but returns false instead of throwing.
 */
namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives
{
    using Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics;
    using Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface;

    public abstract class MatrixSetup
    {
        public const int DefaultOpcQueryTimeout = 10000;
        public const int DefaultErrorQueryTimeout = 10000;
        
        /// <summary>
        /// These query objects are static and shared by every instance; nothing in this class
        /// changes them.
        /// </summary>
        private static OpcQ opcQ = new OpcQ();
        private static SystemErrorQ errQ = new SystemErrorQ();
        protected IMatrixSetupContext context;
        
        protected MatrixSetup(IMatrixSetupContext context)
        {
            this.context = Verify.NotNull(context);
        }
        
        public void Dispatch()
        {
            this.Invoke();
        }
        
        public void WaitForCompletion()
        {
            WaitForCompletion(DefaultOpcQueryTimeout);
        }
        
        public void WaitForCompletion(int timeout)
        {
            context.Configuration.Mcio.Write(opcQ);
            // The reply is read with the given timeout and parsed, and the parsed value is not
            // kept. The call only waits for that reply, or fails through the read or the parse.
            OpcQR.Parse(context.Configuration.Mcio.ReadAsString(timeout));
        }
        
        public void ThrowOnError()
        {
            ThrowOnError(DefaultErrorQueryTimeout);
        }
        
        public void ThrowOnError(int timeout)
        {
            context.Configuration.Mcio.Write(errQ);
            SystemErrorQR res = SystemErrorQR.Parse(context.Configuration.Mcio.ReadCsvAsStringArray(timeout));
            if (res.Code == 0)
            {
                // no error
                return;
            }
            // The error state is cleared here because nothing after the throw would run.
            context.Configuration.Mcio.ClearError();
            throw new MatrixSetupErrorException(res.Code, res.Reason);
        }
        
        protected SwitchPairCollection GetCurrentStatus()
        {
            // Each call sends a new status query and returns the connections it reports.
            QueryStatusSetup status = new QueryStatusSetup(context.Configuration.Mcio);
            status.Dispatch();
            return status.Result;
        }
        
        protected void AssertOutputPortValidity(int output)
        {
            // Output 0 passes the single-port check. The range check rejects it separately, so a
            // range of 0..5 throws InvalidOutputPortRangeException.
            if (output == 0)
            {
                return;
            }
            if (context.Configuration.OutputPorts.IsValidOutput(output) == false)
            {
                throw new OutputPortOutOfRangeException(output, 0, context.Configuration.OutputPorts.Count);
            }
        }
        
        protected void AssertOutputPortRangeValidity(int from, int to)
        {
            this.AssertOutputPortValidity(from);
            this.AssertOutputPortValidity(to);
            // A reversed range, such as 5..3, throws even when both ports exist.
            if (from == 0 || to == 0 || from > to)
            {
                throw new InvalidOutputPortRangeException(from, to);
            }
        }
        
        protected void AssertInputPortValidity(ISwmInputDescriptor input)
        {
            if (context.Configuration.InputPorts.IsValidInput(input) == false)
            {
                throw new System.ArgumentException();
            }
            if (context.Configuration.InputPorts.IsSlave(input))
            {
                string master = (context.Configuration.InputPorts[input] as KelvinSlaveInputPort).Master.Dscr.Name;
                throw new SlavePortSpecifiedException(input.Name, master);
            }
        }
        
        protected void AssertInputPortToOutputPortValidity(ISwmInputDescriptor input, int output)
        {
            // A master input is refused on even outputs, with output 0 exempt: output 4 throws and
            // output 3 passes. A slave input is refused on every output.
            if (context.Configuration.InputPorts.IsMaster(input) && output != 0 && (output % 2) == 0)
            {
                throw new InvalidMasterPortToOutputPortException(input.Name, output);
            }
            if (context.Configuration.InputPorts.IsSlave(input))
            {
                string master = (context.Configuration.InputPorts[input] as KelvinSlaveInputPort).Master.Dscr.Name;
                throw new InvalidSlavePortToOutputPortException(output, input.Name, master);
            }
        }
        
        protected bool IsValidSwitchPair(SwitchPair pair)
        {
            if (pair == null)
            {
                return false;
            }
            // Unlike AssertOutputPortValidity, output 0 is rejected here, so a pair on output 0 is
            // never closed. A master pair on output 2 is also rejected.
            if (pair.Output == 0)
            {
                return false;
            }
            if ((context.Configuration.InputPorts.IsMaster(pair.Input)) && ((pair.Output % 2) == 0))
            {
                return false;
            }
            if (context.Configuration.InputPorts.IsSlave(pair.Input))
            {
                return false;
            }
            return true;
        }
        
        protected abstract void Invoke();
    }
}
