using Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives
{
    /// <summary>
    /// Represents an object which can write a command object.
    /// </summary>
    public interface ICommandWriter
    {
        /// <summary>
        /// The timeout overload lets a single write wait longer or shorter than the default.
        /// </summary>
        void Write(ICommand command);
        void Write(ICommand command, int timeout);
    }
}
