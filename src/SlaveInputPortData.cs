/*
 * Serializable data record for a linked input port. It adds no members of its own and passes the
 * port number and assigned resource to the base port data.
 */
using System;
using Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives
{
    /// <summary>
    /// Represents the abstraction for a linked input port.
    /// </summary>
    [Serializable()]
    public class SlaveInputPortData : InputPortData
    {
        public SlaveInputPortData()
        {
            // void.
        }

        /// <summary>
        /// A port created from its number alone gets string.Empty as its assigned resource, not
        /// null.
        /// </summary>
        public SlaveInputPortData(int portNumber)
            : this(portNumber, string.Empty)
        {
            // void.
        }

        public SlaveInputPortData(int portNumber, string assignedResource)
            : base(portNumber, assignedResource)
        {
            // void.
        }
    }
}
