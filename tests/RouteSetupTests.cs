/*
 * Checks the setups that open and close switches on the matrix simulated at address 22. The tests
 * cover closing over an output already held, the order that each sequence rule imposes, a coupled
 * master driving two outputs, what each open setup leaves, a collection starting from a default
 * state with the display off, error reporting, one session at a time with the E5250A licence, and
 * offline completion. Routes are compared as the channel list that TestMatrix.Routes returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using Agilent.B1500.Instrumentation.Bus;
using Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics;
using Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface;
using Agilent.B1500.License.ServiceInterface;
using Xunit;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.Tests
{
    public class RouteSetupTests
    {
        private static SwmInputDescriptor In(int port)
        {
            return new SwmInputDescriptor(port);
        }

        /// <summary>
        /// Dispatches one switch setup from the input to every listed output under the rule.
        /// </summary>
        private static void Close(MatrixSetupContext context, int input, SequenceRule rule, params int[] outputs)
        {
            new SwitchSetupSetup(context, In(input), outputs, rule).Dispatch();
        }

        /// <summary>
        /// Couples port 1 and applies it with Setup before the context is built.
        /// </summary>
        private static MatrixSetupContext Coupled(MatrixConfiguration config)
        {
            ((MasterInputPort)config.InputPorts[0]).Coupled = true;
            config.Setup();
            return new MatrixSetupContext(config);
        }

        [Fact]
        public void ClosingDisplacesWhatHoldsTheOutput()
        {
            MatrixConfiguration config = TestMatrix.Configure(22);
            MatrixSetupContext context = new MatrixSetupContext(config);

            Close(context, 1, SequenceRule.BBM, 1, 2);
            Assert.Equal("(@10101,10102)", TestMatrix.Routes(config));
            // Closing input 3 to output 2 opens input 1's route to output 2 and keeps its route to
            // output 1.
            Close(context, 3, SequenceRule.BBM, 2);
            Assert.Equal("(@10101,10302)", TestMatrix.Routes(config));
            // Were the pair already closed opened, make-before-break would leave it open.
            Close(context, 3, SequenceRule.MBBR, 2);
            // Under MBBR with the pair already closed, the routes are unchanged.
            Assert.Equal("(@10101,10302)", TestMatrix.Routes(config));
        }

        [Fact]
        public void TheRuleOrdersOpensAndCloses()
        {
            SwitchPairCollection open = new SwitchPairCollection();
            open.Add(new SwitchPair(In(1), 2));
            SwitchPairCollection close = new SwitchPairCollection();
            close.Add(new SwitchPair(In(3), 2));

            RecordingDevice bbm = new RecordingDevice();
            // The recorded writes show the order: BBM opens and then closes, MBBR closes and then
            // opens.
            new PrimitiveSequencialCloseSetup(new MatrixControlIO(bbm), SequenceRule.BBM, open, close).Dispatch();
            Assert.Equal(new string[] { ":ROUT:OPEN (@10102)", ":ROUT:CLOS (@10302)" }, bbm.Written);

            RecordingDevice mbbr = new RecordingDevice();
            new PrimitiveSequencialCloseSetup(new MatrixControlIO(mbbr), SequenceRule.MBBR, open, close).Dispatch();
            Assert.Equal(new string[] { ":ROUT:CLOS (@10302)", ":ROUT:OPEN (@10102)" }, mbbr.Written);
        }

        [Fact]
        public void ACoupledMasterTakesTwoOutputs()
        {
            MatrixConfiguration config = TestMatrix.Configure(22);
            MatrixSetupContext context = Coupled(config);

            Close(context, 9, SequenceRule.BBM, 4);
            Close(context, 1, SequenceRule.BBM, 3);
            // Port 9 is closed to output 4 first; the coupled master to output 3 then takes output
            // 4 for its slave, displacing port 9.
            Assert.Equal("(@10103,10204)", TestMatrix.Routes(config));
            // Output 4 is refused for the master, and port 2, now a slave, cannot be named at all.
            Assert.Throws<InvalidMasterPortToOutputPortException>(() => Close(context, 1, SequenceRule.BBM, 4));
            Assert.Throws<SlavePortSpecifiedException>(() => Close(context, 2, SequenceRule.BBM, 5));

            new OpenAllSetup(context).Dispatch();
            new CloseRangeSetup(context, In(1), 1, 5, SequenceRule.BBM).Dispatch();
            // A range from 1 to 5 on the coupled master closes routes for both coupled ports.
            Assert.Equal("(@10101,10103,10105,10202,10204,10206)", TestMatrix.Routes(config));
            // A reversed range and an end past the outputs are refused in the constructor, before
            // anything is dispatched.
            Assert.Throws<InvalidOutputPortRangeException>(() => new CloseRangeSetup(context, In(9), 5, 1, SequenceRule.BBM));
            Assert.Throws<OutputPortOutOfRangeException>(() => new CloseRangeSetup(context, In(9), 1, 25, SequenceRule.BBM));
        }

        [Fact]
        public void EachOpenSetupLeavesTheExpectedRoutes()
        {
            MatrixConfiguration config = TestMatrix.Configure(22);
            MatrixSetupContext context = new MatrixSetupContext(config);
            // Restores four routes before each open setup: input 1 to outputs 1 and 2, input 9 to
            // outputs 3 and 13.
            Action closeAll = delegate
            {
                Close(context, 1, SequenceRule.BBM, 1, 2);
                Close(context, 9, SequenceRule.BBM, 3, 13);
            };

            closeAll();
            new OpenInputSetup(context, In(1)).Dispatch();
            // Opening input 1 removes both of its routes, and opening outputs 2 and 13 below
            // removes one route of each input.
            Assert.Equal("(@10903,20901)", TestMatrix.Routes(config));
            closeAll();
            new OpenOutputSetup(context, new int[] { 2, 13 }).Dispatch();
            Assert.Equal("(@10101,10903)", TestMatrix.Routes(config));
            closeAll();
            new OpenRangeSetup(context, 2, 3).Dispatch();
            // The output range 2 to 3 opens every route on outputs 2 and 3, and OpenAll leaves an
            // empty list.
            Assert.Equal("(@10101,20901)", TestMatrix.Routes(config));
            new OpenAllSetup(context).Dispatch();
            Assert.Equal("(@)", TestMatrix.Routes(config));
        }

        [Fact]
        public void ACollectionStartsFromTheDefaultConditionWithTheDisplayOff()
        {
            MatrixConfiguration config = TestMatrix.Configure(22);
            MatrixSetupContext context = new MatrixSetupContext(config);
            Close(context, 1, SequenceRule.BBM, 1);

            MatrixSetupCollection setups = new MatrixSetupCollection(context);
            setups.Add(new SwitchSetupSetup(context, In(9), new int[] { 3 }, SequenceRule.BBM));
            setups.Dispatch();
            // Dispatching the collection first returns to a default state: the earlier route to
            // output 1 is gone, and the LED and LCD queries both answer 0.
            Assert.Equal("(@10903)", TestMatrix.Routes(config));
            Assert.Equal("00", Ask(config, ":SYST:DISP:LED?") + Ask(config, ":SYST:DISP:LCD?"));

            new DisplayOnSetup(context).Dispatch();
            // DisplayOnSetup turns both displays back on.
            Assert.Equal("11", Ask(config, ":SYST:DISP:LED?") + Ask(config, ":SYST:DISP:LCD?"));

            using (new SimSettings("E5250A", "E5252A,-,-,-"))
            {
                MatrixSetupContext noDisplay = new MatrixSetupContext(TestMatrix.Configure(22));
                new DisplayOffSetup(noDisplay).Dispatch();
                new DisplayOnSetup(noDisplay).Dispatch();
                // On an E5250A frame with one card, both display setups still dispatch and OpenAll
                // reports no error.
                new OpenAllSetup(noDisplay).ThrowOnError();
            }
        }

        [Fact]
        public void ErrorsOfTheMatrixAreReportedOnce()
        {
            MatrixConfiguration config = TestMatrix.Configure(22);
            MatrixSetup setup = new OpenAllSetup(new MatrixSetupContext(config));
            // The setup finishes before the close to output 30; the error that close leaves is
            // reported by the setup's ThrowOnError with -224 in the message, and only the first
            // call throws.
            setup.WaitForCompletion();

            PrimitiveCloseSetup emptySlot = new PrimitiveCloseSetup(config.Mcio);
            emptySlot.Add(new SwitchPair(In(1), 30));
            emptySlot.Dispatch();
            MatrixSetupErrorException e = Assert.Throws<MatrixSetupErrorException>(() => setup.ThrowOnError());
            Assert.Contains("-224", e.Message);
            setup.ThrowOnError();
        }

        [Fact]
        public void OneSessionAtATime()
        {
            MatrixSetupContext context = new MatrixSetupContext(TestMatrix.Configure(22));
            using (context.OpenNewSession(0))
            {
                // While this thread holds a session, an open on another thread fails; once the
                // session is disposed, the other thread succeeds.
                Assert.IsType<MatrixOpenNewSessionFailedException>(OpenOnAnotherThread(context));
            }
            Assert.Null(OpenOnAnotherThread(context));

            using (new SimSettings("E5250A", "E5252A,-,-,-"))
            {
                MatrixSetupContext e5250a = new MatrixSetupContext(TestMatrix.Configure(22));
                // On the E5250A, opening a session claims a licence, which is refused under this
                // function name.
                FunctionNotLicensedException e = Assert.Throws<FunctionNotLicensedException>(() => e5250a.OpenNewSession(0));
                Assert.Equal("E5250A Switching Matrix Support", e.Function);
            }
        }

        [Fact]
        public void OfflineTheSetupsCompleteWithoutError()
        {
            // Offline, every kind of setup, including a range up to output 40, dispatches,
            // completes and reports no error.
            MatrixSetupContext context = new MatrixSetupContext(TestMatrix.Offline());
            MatrixSetupCollection setups = new MatrixSetupCollection(context);
            setups.Add(new SwitchSetupSetup(context, In(1), new int[] { 1, 2 }, SequenceRule.MBBR));
            setups.Add(new CloseRangeSetup(context, In(9), 3, 40, SequenceRule.BBM));
            setups.Add(new OpenInputSetup(context, In(1)));
            setups.Add(new OpenOutputSetup(context, new int[] { 3 }));
            setups.Add(new OpenRangeSetup(context, 1, 48));
            setups.Add(new OpenAllSetup(context));
            setups.Add(new DisplayOnSetup(context));
            setups.Dispatch();
            setups.WaitForCompletion();
            setups.ThrowOnError();
        }

        /// <summary>
        /// Opens and disposes a session on a new thread and joins it, returning the exception
        /// caught there, or null when the open succeeded.
        /// </summary>
        private static Exception OpenOnAnotherThread(MatrixSetupContext context)
        {
            Exception caught = null;
            Thread thread = new Thread(delegate()
            {
                try { context.OpenNewSession(0).Dispose(); }
                catch (Exception e) { caught = e; }
            });
            thread.Start();
            thread.Join();
            return caught;
        }

        private static string Ask(MatrixConfiguration config, string query)
        {
            // Writes the query through the matrix IO and reads the reply as a string.
            config.Mcio.Write(new Query(query));
            return config.Mcio.ReadAsString();
        }

        private class Query : AsciiCommand
        {
            /// <summary>
            /// Lets a raw query text be written as an AsciiCommand.
            /// </summary>
            public Query(string text) : base(text) { }
        }

        /// <summary>Records what is written; nothing answers.</summary>
        private class RecordingDevice : IDeviceIO
        {
            /// <summary>
            /// Every command is kept in the order it was written.
            /// </summary>
            public readonly List<string> Written = new List<string>();
            public int Timeout { get; set; }
            public string ListSeparator { get; set; }
            public void Close() { }
            public void Write(string command) { Written.Add(command); }
            /// <summary>
            /// Every read throws IOException, so a setup that reads a reply cannot complete on this
            /// device.
            /// </summary>
            public int ReadAsInt() { throw new IOException(); }
            public string ReadAsString() { throw new IOException(); }
            public string[] ReadListAsStringArray() { throw new IOException(); }
            public byte[] ReadAsByteArray(int count) { throw new IOException(); }
        }
    }
}
