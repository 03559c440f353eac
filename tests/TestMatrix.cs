using System;
using System.IO;
using System.Xml.Serialization;
using Agilent.B1500.Instrumentation.Bus;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.Tests
{
    /// <summary>Configurations as a host makes them, in empty temporary folders.</summary>
    internal static class TestMatrix
    {
        public static ConfigDirectory Folders()
        {
            string root = Path.Combine(Path.GetTempPath(), "dalrovik-" + Guid.NewGuid().ToString("N"));
            return new ConfigDirectory(Path.Combine(root, "common"), Path.Combine(root, "user"));
        }

        public static void WriteFrame(string folder, MainFrameConfiguration frame)
        {
            Directory.CreateDirectory(folder);
            using (FileStream fs = File.Create(Path.Combine(folder, "MatrixMainFrameConfig.xml")))
            {
                new XmlSerializer(typeof(MainFrameConfiguration)).Serialize(fs, frame);
            }
        }

        /// <summary>Configured at the given GPIB address; 22 is the simulated matrix's.</summary>
        public static MatrixConfiguration Configure(int address, ConfigDirectory folders = null)
        {
            MatrixConfiguration config = new MatrixConfiguration();
            config.SetQueryGpibAddress(() => address);
            config.Configure(new BusConfiguration(), folders ?? Folders());
            return config;
        }

        public static MatrixConfiguration Offline()
        {
            MatrixConfiguration config = new MatrixConfiguration();
            config.Mockup(Folders());
            return config;
        }
    }

    /// <summary>Sets the simulated matrix's model and cards until it is disposed.</summary>
    internal sealed class SimSettings : IDisposable
    {
        public SimSettings(string model, string cards)
        {
            Environment.SetEnvironmentVariable("MATRIX_SIM_MODEL", model);
            Environment.SetEnvironmentVariable("MATRIX_SIM_CARDS", cards);
        }

        public void Dispose()
        {
            Environment.SetEnvironmentVariable("MATRIX_SIM_MODEL", null);
            Environment.SetEnvironmentVariable("MATRIX_SIM_CARDS", null);
        }
    }
}
