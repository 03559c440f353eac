using System;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives
{
#pragma warning disable 1591
    [Serializable()]
    public class MasterInputPortData : InputPortData
    {
        private bool coupled;
        private SlaveInputPortData slave;
        
        public MasterInputPortData()
        {
            coupled = false;
            // Slave is never null, so serialized master entries always carry a slave element.
            slave = new SlaveInputPortData();
        }
        //--------------------------------------------------------------------------------

        public MasterInputPortData(int portNumber, SlaveInputPortData slave)
            : this(portNumber, string.Empty, false, slave)
        {
        }

        //--------------------------------------------------------------------------------

        public MasterInputPortData(int portNumber, string assignedResource, SlaveInputPortData slave)
            : this(portNumber, assignedResource, false, slave)
        {
        }

        //--------------------------------------------------------------------------------

        /// <summary>
        /// Initializes a new instance of the <see cref="MasterInputPortData" /> class using port number, assigned resource (name), coupled state and slave-port settings.
        /// </summary>
        public MasterInputPortData(int portNumber, string assignedResource, bool coupled, SlaveInputPortData slave)
            : base(portNumber, assignedResource)
        {
            this.coupled = coupled;
            // A null slave is replaced by an empty one so restore code can read slave.PortNumber
            // without a null check.
            this.slave = (slave == null) ? new SlaveInputPortData() : slave;
        }

        //--------------------------------------------------------------------------------

        /// <summary>
        /// Represents whether input port is coupled to a slave one.
        /// </summary>
        public bool Coupled
        {
            get { return coupled; }
            set { coupled = value; }
        }

        //--------------------------------------------------------------------------------

        ///<summary>
        /// A <see cref="SlaveInputPortData"/> object representing configuration of the Kelvin coupled slave port. 
        /// Relevant for couple ports only.
        /// </summary>
        public SlaveInputPortData Slave
        {
            get { return slave; }
            // The same null substitution applies when the slave is set after construction,
            // including during deserialization.
            set { slave = (value == null) ? new SlaveInputPortData() : value; }
        }
    }
#pragma warning restore 1591
}
