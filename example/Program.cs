/*
 * Builds a switching-matrix configuration from host callbacks, then closes and opens routes and
 * compensates one CMU reading. The callbacks give the system resources, the GPIB address, and a
 * resource map and CMU compensation read from XML files in a temp folder; the save callback writes
 * those same files. Configure runs after every callback is set, and a failure it records is
 * printed as a warning rather than ending the run. Port assignments, coupling and the working
 * compensator are set before CmuCompensation.Setup and Setup. Route commands are dispatched only
 * inside an open session, and route status is printed after each change.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using Agilent.B1500.Instrumentation.Bus;
using Agilent.B1500.Instrumentation.Models.DalroVik.Primitives;
using Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface;

namespace DalroVik.Example
{
    /// <summary>
    /// Does the host program's part: hooks, configuration, resources, routes and compensation.
    /// The one argument is the GPIB address of the matrix, 22 unless given.
    /// </summary>
    internal static class Program
    {
        /// <summary>
        /// Both XML files live here; Read gives null for a file that does not exist yet, such as on
        /// a first run.
        /// </summary>
        private static readonly string Folder = Path.Combine(Path.GetTempPath(), "DalroVikExample");
        private static readonly string MapFile = Path.Combine(Folder, "HardwareProfile.xml");
        private static readonly string CmuFile = Path.Combine(Folder, "CmuCompensation.xml");

        private static void Main(string[] args)
        {
            // Only exactly one argument is parsed, and a non-numeric one makes Int32.Parse throw
            // FormatException; no arguments or two or more fall back to 22.
            int address = (args.Length == 1) ? Int32.Parse(args[0]) : 22;
            // Does nothing when the folder exists; it must exist before Write can create files in
            // it.
            Directory.CreateDirectory(Folder);

            MatrixConfiguration config = new MatrixConfiguration();
            config.SetQueryResourceSet(SystemResources);
            config.SetQueryGpibAddress(() => address);
            // These lambdas read the file each time the configuration calls them, not when they
            // are registered.
            config.SetQueryResourceMap(() => Read<MatrixResourceMap>(MapFile));
            config.SetQueryCmuCompensation(() => Read<CmuCompensation>(CmuFile));
            config.SetSaveAsMachineProfile((map, cmu) => { Write(MapFile, map); Write(CmuFile, cmu); });

            config.Configure(new BusConfiguration(), new ConfigDirectory(Path.Combine(Folder, "common"), Path.Combine(Folder, "user")));
            try
            {
                // A configuration problem is reported here and the run goes on with whatever was
                // configured.
                config.AssertNoException();
            }
            catch (Exception e)
            {
                Console.WriteLine("Warning: " + e.Message);
            }
            Console.WriteLine("{0} ({1}): {2} inputs, {3} outputs", config.ModelName.Name, config.Model, config.InputPorts.Count, config.OutputPorts.Count);

            // Ports are indexed from zero, so index 12 is the thirteenth port, the CMU port in the
            // B2200A traits.
            config.InputPorts[0].AssignResource("SMU1:HR");
            config.InputPorts[12].AssignResource("CMU1:MF");
            ((MasterInputPort)config.InputPorts[12]).Coupled = true;
            ((ICmuCompensation)config.CmuCompensation).Working = config.CmuCompensation.DefaultCompensator;
            config.CmuCompensation.Setup();
            config.Setup();

            MatrixSetupContext context = new MatrixSetupContext(config);
            using (context.OpenNewSession(1000))
            {
                // SMU1:HR goes to outputs 1 and 2 and CMU1:MF to output 3, each with rule BBM.
                new SwitchSetupSetup(context, config.InputPorts.Parse("SMU1:HR"), new int[] { 1, 2 }, SequenceRule.BBM).Dispatch();
                new SwitchSetupSetup(context, config.InputPorts.Parse("CMU1:MF"), new int[] { 3 }, SequenceRule.BBM).Dispatch();
                Console.WriteLine("Closed: " + Routes(config));
                // Opening output 2 leaves outputs 1 and 3 closed, which the second status line
                // shows.
                new OpenOutputSetup(context, new int[] { 2 }).Dispatch();
                Console.WriteLine("After opening output 2: " + Routes(config));
            }

            double r, i;
            IResourceDescriptor cmuResource = config.InputPorts.GetResourceAssignedToCmuPort();
            // The arguments are 1e6 Hz, as the printout's 1 MHz says, then the real 100 and
            // imaginary -1500 ohm parts.
            config.CmuCompensation.GetCompensator(cmuResource).CompensateImpedance(1e6, 100.0, -1500.0, out r, out i);
            // The custom format prints the imaginary part with an explicit sign, for example +12.5
            // or -3.
            Console.WriteLine("{0} at 1 MHz: 100 - 1500j ohm compensated to {1:0.###} {2:+0.###;-0.###}j ohm", cmuResource.Name, r, i);
        }

        private static IResourceDescriptorSet SystemResources()
        {
            ResourceDescriptorSet set = new ResourceDescriptorSet();
            set.Add(new ResourceDescriptor("SMU1:HR"));
            set.Add(new ResourceDescriptor("SMU2:HR"));
            set.Add(new ResourceDescriptor("CMU1:MF"));
            return set;
        }

        private static string Routes(MatrixConfiguration config)
        {
            QueryStatusSetup status = new QueryStatusSetup(config.Mcio);
            status.Dispatch();
            return status.Result.ToString();
        }

        private static T Read<T>(string path) where T : class
        {
            // A missing file gives null instead of an exception.
            if (!File.Exists(path)) return null;
            using (FileStream fs = File.OpenRead(path))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(fs);
            }
        }

        private static void Write<T>(string path, T value)
        {
            // File.Create replaces an existing file, so each save overwrites the previous profile.
            using (FileStream fs = File.Create(path))
            {
                new XmlSerializer(typeof(T)).Serialize(fs, value);
            }
        }
    }
}
