using System;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface
{
    /// <summary>
    /// Thrown when a coupled slave port is given where its master is meant.
    /// </summary>
    public class SlavePortSpecifiedException : MatrixGeneralException
    {
        public SlavePortSpecifiedException(string input, string master)
            : base(String.Format("{0} is coupled to {1}: use the master port.", input, master))
        {
        }
    }
}
