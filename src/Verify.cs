/*
 * Collects static argument guards used across these setups. Each NotNull overload throws
 * ArgumentNullException for null and otherwise returns its argument unchanged, so it can be used
 * inline, as in this.input = Verify.NotNull(input). NotEmptyString also trims the text and rejects
 * blank text, and ContainsNoNull checks every element of a collection.
 */
using System.Collections;
using System;
using Agilent.B1500.Instrumentation.Bus;
using Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics;
using Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives
{
    public class Verify
    {
        public static string NotEmptyString(string str)
        {
            ThrowForNull(str);

            // The trimmed value is returned, so "  A1 " comes back as "A1". Callers must use the
            // result, not their original string.
            str = str.Trim();

            // Whitespace-only input trims to empty and throws ArgumentException, distinct from the
            // ArgumentNullException thrown for null.
            if (str == string.Empty)
            {
                throw new System.ArgumentException();
            }

            return str;
        }

        /// <summary>
        /// Overload resolution picks the overload that matches the argument's static type, so the
        /// returned value needs no cast.
        /// </summary>
        public static MatrixConfiguration NotNull(MatrixConfiguration matrix)
        {
            ThrowForNull(matrix);

            return matrix;
        }

        public static IMatrixSetupContext NotNull(IMatrixSetupContext matrix)
        {
            ThrowForNull(matrix);
            
            return matrix;
        }

        public static BusConfiguration NotNull(BusConfiguration bus)
        {
            ThrowForNull(bus);

            return bus;
        }

        public static ICommand NotNull(ICommand command)
        {
            ThrowForNull(command);

            return command;
        }

        public static IMatrixTraits NotNull(IMatrixTraits traits)
        {
            ThrowForNull(traits);

            return traits;
        }

        public static IPreset NotNull(IPreset preset)
        {
            ThrowForNull(preset);

            return preset;
        }

        /// <summary>
        /// Unlike NotEmptyString, this accepts empty and whitespace strings and returns the value
        /// untrimmed.
        /// </summary>
        public static string NotNull(string value)
        {
            ThrowForNull(value);
            return value;
        }

        public static IDeviceIO NotNull(IDeviceIO io)
        {
            ThrowForNull(io);

            return io;
        }

        public static IMatrixControlIO NotNull(IMatrixControlIO io)
        {
            ThrowForNull(io);

            return io;
        }

        public static int[] NotNull(int[] array)
        {
            ThrowForNull(array);

            return array;
        }

        public static ISwmInputDescriptor NotNull(ISwmInputDescriptor input)
        {
            ThrowForNull(input);

            return input;
        }

        public static MatrixSetup NotNull(MatrixSetup setup)
        {
            ThrowForNull(setup);

            return setup;
        }

        public static SequenceRule NotNull(SequenceRule rule)
        {
            ThrowForNull(rule);

            return rule;
        }

        public static IResourceDescriptorSet NotNull(IResourceDescriptorSet resources)
        {
            ThrowForNull(resources);

            return resources;
        }

        public static AssignmentCoordinator NotNull(AssignmentCoordinator coordinator)
        {
            ThrowForNull(coordinator);

            return coordinator;
        }

        public static InputPortData NotNull(InputPortData data)
        {
            ThrowForNull(data);

            return data;
        }

        public static MasterInputPortData NotNull(MasterInputPortData data)
        {
            ThrowForNull(data);

            return data;
        }

        public static SlaveInputPortData NotNull(SlaveInputPortData data)
        {
            ThrowForNull(data);

            return data;
        }

        public static SingleInputPortData NotNull(SingleInputPortData data)
        {
            ThrowForNull(data);

            return data;
        }

        public static MainFrame NotNull(MainFrame mainframe)
        {
            ThrowForNull(mainframe);

            return mainframe;
        }

        public static ConfigDirectory NotNull(ConfigDirectory config)
        {
            ThrowForNull(config);

            return config;
        }

        /// <summary>
        /// A null collection throws ArgumentNullException, a null element throws ArgumentException,
        /// and an empty collection passes.
        /// </summary>
        public static ICollection ContainsNoNull(ICollection collection)
        {
            if (collection == null)
            {
                throw new ArgumentNullException();
            }

            // The first null element found stops the scan; otherwise every element is visited.
            foreach (object x in collection)
            {
                if (x == null)
                {
                    throw new ArgumentException();
                }
            }

            return collection;
        }

        /// <summary>
        /// Every NotNull overload and NotEmptyString use this guard. The exception is created
        /// without a parameter name.
        /// </summary>
        public static void ThrowForNull(object obj)
        {
            if (obj == null)
            {
                throw new System.ArgumentNullException();
            }
        }
    }
}
