/*
 * Mockup builds a configuration without reaching the matrix. With no frame file it reports 48
 * outputs and 14 inputs under the B2200A model; once both folders hold a frame file, the user
 * folder's file is the one applied.
 */
using Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.Tests
{
    public class OfflineConfigurationTests
    {
        [Fact]
        public void MockupBuildsDefaultFrameAndUserFileWins()
        {
            ConfigDirectory folders = TestMatrix.Folders();
            MatrixConfiguration config = new MatrixConfiguration();
            config.Mockup(folders);

            Assert.Equal("No Swtching Matrix", config.ModelName.Name);
            Assert.Equal("B2200A", config.Model);
            Assert.Equal(48, config.OutputPorts.Count);
            Assert.Equal(14, config.InputPorts.Count);

            Module none = Module.NoModule;
            TestMatrix.WriteFrame(folders.CommonPath, new MainFrameConfiguration(MainFrame.B2200A, new Module[] { Module.B2210A, none, none, none }));
            TestMatrix.WriteFrame(folders.UserPath, new MainFrameConfiguration(MainFrame.B2200A, new Module[] { Module.B2210A, Module.B2210A, none, none }));
            // The common file names one B2210A card and the user file two; the 24 outputs that
            // result follow the user file.
            config.Mockup(folders);

            Assert.Equal(24, config.OutputPorts.Count);
        }
    }
}
