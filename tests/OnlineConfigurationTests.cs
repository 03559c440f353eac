/*
 * Checks Configure and Poll against the simulated matrix. At address 22 the configuration goes
 * online and writes the frame file that later offline use reads; at another address it stays
 * offline and keeps the error for AssertNoException. Poll rereads the matrix and raises
 * MainFrameChanged, a newly set GPIB address takes effect at the next Poll, and self-test and
 * module lookup need the matrix online.
 */
using System;
using System.IO;
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics;
using Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface;
using Xunit;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.Tests
{
    public class OnlineConfigurationTests
    {
        [Fact]
        public void ConfigureAtTheSimulatorGoesOnlineAndLeavesTheFrameForOfflineUse()
        {
            ConfigDirectory folders = TestMatrix.Folders();
            MatrixConfiguration config = TestMatrix.Configure(22, folders);

            config.AssertNoException();
            Assert.Equal("B2200A", config.Model);
            Assert.Equal(MainFrame.B2200A.FullName, config.ModelName.Name);
            Assert.Equal(24, config.OutputPorts.Count);
            Assert.Equal(14, config.InputPorts.Count);
            Assert.IsType<MatrixControlIO>(config.Mcio);
            // The frame file in the common folder lets a later Mockup rebuild the same 24 outputs.
            Assert.True(File.Exists(Path.Combine(folders.CommonPath, "MatrixMainFrameConfig.xml")));

            MatrixConfiguration offline = new MatrixConfiguration();
            offline.Mockup(folders);
            Assert.Equal(24, offline.OutputPorts.Count);
        }

        [Fact]
        public void ConfigureAtAnotherAddressStaysOfflineAndReportsTheErrorOnce()
        {
            MatrixConfiguration config = TestMatrix.Configure(5);

            Assert.IsType<NullMatrixControlIO>(config.Mcio);
            Assert.Equal(48, config.OutputPorts.Count);
            // The first AssertNoException throws the stored IOException; the second returns,
            // because a reported error is not reported again.
            Assert.Throws<IOException>(() => config.AssertNoException());
            config.AssertNoException();
        }

        [Fact]
        public void TheFrameIsTheOneTheMatrixNames()
        {
            using (new SimSettings("E5250A", "E5252A,E5252A,-,-"))
            {
                // The simulator here reports an E5250A with two E5252A cards, so the model follows
                // the reply and there are 10 inputs.
                MatrixConfiguration config = TestMatrix.Configure(22);
                config.AssertNoException();
                Assert.Equal("E5250A", config.Model);
                Assert.Equal(10, config.InputPorts.Count);
            }
            using (new SimSettings("X1234A", null))
            {
                MatrixConfiguration config = TestMatrix.Configure(22);
                // An unknown model in the reply surfaces as InvalidMatrixIdnException from
                // AssertNoException.
                Assert.Throws<InvalidMatrixIdnException>(() => config.AssertNoException());
            }
        }

        [Fact]
        public void PollRereadsTheMatrixAndTellsEveryListener()
        {
            MatrixConfiguration config = TestMatrix.Configure(22);
            int calls = 0;
            // The first listener throws, yet the second still runs, so each Poll adds exactly one
            // to calls.
            config.MainFrameChanged += delegate { throw new InvalidOperationException(); };
            config.MainFrameChanged += delegate { calls++; };

            config.Poll();
            Assert.Equal(1, calls);
            Assert.IsType<MatrixControlIO>(config.Mcio);

            config.Mockup(TestMatrix.Folders());
            // Offline, Poll throws, but it still raises the event, which makes calls 2, and it
            // leaves the null IO in place.
            Assert.Throws<MatrixOfflineOperationException>(() => config.Poll());
            Assert.Equal(2, calls);
            Assert.IsType<NullMatrixControlIO>(config.Mcio);
        }

        [Fact]
        public void ASetGpibAddressTakesEffectOnPoll()
        {
            // A new configuration defaults to address 22.
            Assert.Equal(22, new MatrixConfiguration().GpibAddress.Value);

            MatrixConfiguration config = TestMatrix.Configure(5);
            int saved = 0;
            config.SetSaveGpibAddress(address => saved = address);
            // The configuration starts offline at address 5; after 22 is set, Poll reaches the
            // matrix, and the save hook has received 22.
            config.GpibAddress = new QualifiedDouble(22);
            config.Poll();

            Assert.IsType<MatrixControlIO>(config.Mcio);
            Assert.Equal(22, saved);
        }

        [Fact]
        public void SelfTestAndModuleLookupNeedTheMatrix()
        {
            TestMatrix.Configure(22).PerformSelfTest();

            MatrixConfiguration offline = TestMatrix.Offline();
            // Offline, self-test throws SelfTestFailedException and SwmToModule fails.
            Assert.Throws<SelfTestFailedException>(() => offline.PerformSelfTest());
            Assert.Throws<SwmToModuleMethodFailException>(() => offline.SwmToModule(1));
        }
    }
}
