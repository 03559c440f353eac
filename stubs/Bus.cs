// Stand-in for the host program's instrument bus: the device I/O contract and the bus
// configuration that names the GPIB interface.
namespace Agilent.B1500.Instrumentation.Bus
{
    public interface IDeviceIO
    {
        void Close();
        void Write(string command);
        int ReadAsInt();
        string ReadAsString();

        /// <summary>Reads a reply and splits it at <see cref="ListSeparator"/>.</summary>
        string[] ReadListAsStringArray();
        byte[] ReadAsByteArray(int count);

        /// <summary>Read time-out in milliseconds.</summary>
        int Timeout { get; set; }
        string ListSeparator { get; set; }
    }

    public class BusConfiguration
    {
        private readonly GpibBus gpib;

        public BusConfiguration() : this("gpib0")
        {
        }

        public BusConfiguration(string gpibInterfaceName)
        {
            gpib = new GpibBus(gpibInterfaceName);
        }

        public GpibBus Gpib
        {
            get { return gpib; }
        }
    }

    public class GpibBus
    {
        private readonly GpibInterface gpibInterface;

        public GpibBus(string gpibInterfaceName)
        {
            gpibInterface = new GpibInterface(gpibInterfaceName);
        }

        public GpibInterface GpibInterface
        {
            get { return gpibInterface; }
        }
    }

    public class GpibInterface
    {
        private readonly string siclName;

        public GpibInterface(string siclName)
        {
            this.siclName = siclName;
        }

        /// <summary>The name by which the GPIB library opens this interface.</summary>
        public string RetrieveSiclName()
        {
            return siclName;
        }
    }
}
