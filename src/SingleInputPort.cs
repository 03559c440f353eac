using System;
using Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives
{
    /// <summary>
    /// Represents the abstraction for a non-linked input port.
    /// </summary>
    public class SingleInputPort
        : InputPort, ISingleInputPort
    {
        /// <summary>
        /// Initializes a new instance of the SingleInputPort class.
        /// </summary>
        public SingleInputPort(int portNumber, AssignmentCoordinator coordinator)
            : base(portNumber, coordinator)
        {
            // void.
        }
    }

    /// <summary>
    /// Serializable because this data is stored or passed apart from the live port object. The
    /// parameterless constructor leaves the port number at its base default.
    /// </summary>
    [Serializable()]
    public class SingleInputPortData : InputPortData
    {
        public SingleInputPortData()
        {
            // void.
        }

        public SingleInputPortData(int portNumber)
            : base(portNumber)
        {
            // void.
        }

        public SingleInputPortData(int portNumber, string assignedResource)
            : base(portNumber, assignedResource)
        {
            // void.
        }
    }
}
