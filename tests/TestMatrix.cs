/*
 * Builds matrix configurations for tests, each with its own fresh pair of temporary "common" and
 * "user" folders. Configure first installs the resource query from WithResources, then the GPIB
 * address query, and then calls Configure. Offline calls Mockup instead and installs neither
 * query. Routes dispatches a status query on a configuration's Mcio and returns its result as
 * text. SimSettings changes process-wide environment variables, so every test running at the same
 * time sees its values.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Agilent.B1500.Instrumentation.Bus;
using Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.Tests
{
    /// <summary>Configurations as a host makes them, in empty temporary folders.</summary>
    internal static class TestMatrix
    {
        public static ConfigDirectory Folders()
        {
            // The "N" format gives 32 hex digits with no hyphens, so each call yields a distinct
            // root; no directory is created here.
            string root = Path.Combine(Path.GetTempPath(), "dalrovik-" + Guid.NewGuid().ToString("N"));
            return new ConfigDirectory(Path.Combine(root, "common"), Path.Combine(root, "user"));
        }

        public static void WriteFrame(string folder, MainFrameConfiguration frame)
        {
            Directory.CreateDirectory(folder);
            // File.Create replaces an existing file, so a second frame written to the same folder
            // overwrites the first.
            using (FileStream fs = File.Create(Path.Combine(folder, "MatrixMainFrameConfig.xml")))
            {
                new XmlSerializer(typeof(MainFrameConfiguration)).Serialize(fs, frame);
            }
        }

        /// <summary>Configured at the given GPIB address; 22 is the simulated matrix's.</summary>
        public static MatrixConfiguration Configure(int address, ConfigDirectory folders = null)
        {
            MatrixConfiguration config = WithResources(new MatrixConfiguration());
            // The lambda captures the address and installs the query before Configure runs on the
            // next line.
            config.SetQueryGpibAddress(() => address);
            // A null argument gets fresh folders, so separate calls share no files.
            config.Configure(new BusConfiguration(), folders ?? Folders());
            return config;
        }

        /// <summary>Online, with the host's system resources SMU1:HR, SMU2:HR and CMU1:MF.</summary>
        public static MatrixConfiguration WithResources(MatrixConfiguration config)
        {
            config.SetQueryResourceSet(delegate
            {
                ResourceDescriptorSet set = new ResourceDescriptorSet();
                foreach (string name in new string[] { "SMU1:HR", "SMU2:HR", "CMU1:MF" })
                {
                    set.Add(new ResourceDescriptor(name));
                }
                return set;
            });
            return config;
        }

        public static string Routes(MatrixConfiguration config)
        {
            QueryStatusSetup status = new QueryStatusSetup(config.Mcio);
            status.Dispatch();
            return status.Result.ToString();
        }

        public static T RoundTrip<T>(T value)
        {
            XmlSerializer xs = new XmlSerializer(typeof(T));
            StringWriter text = new StringWriter();
            xs.Serialize(text, value);
            // The value comes back as a new instance holding only what XmlSerializer writes.
            return (T)xs.Deserialize(new StringReader(text.ToString()));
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
            // Setting null deletes the variables rather than restoring any earlier values.
            Environment.SetEnvironmentVariable("MATRIX_SIM_MODEL", null);
            Environment.SetEnvironmentVariable("MATRIX_SIM_CARDS", null);
        }
    }
}
