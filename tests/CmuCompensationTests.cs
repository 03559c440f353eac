/*
 * Checks how CmuCompensation chooses and builds the compensator that corrects measured impedance:
 * the null, default, user and E5250A compensators, which one is Working, how Setup with a main
 * frame enables or replaces it, which resource receives it, and that XML keeps the choice. Each
 * test sets Working through the ICmuCompensation interface, calls Setup, and only then reads
 * GetCompensator. The input pair is always 10.0 and 20.0, so every correction shows as the amount
 * subtracted from those two values.
 */
using System.IO;
using Agilent.B1500.DataModels;
using Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics;
using Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface;
using Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface;
using Agilent.B1500.License.ServiceInterface;
using Xunit;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.Tests
{
    public class CmuCompensationTests
    {
        /// <summary>
        /// Passes the fixed pair 10.0 and 20.0 at the given frequency and returns the two corrected
        /// parts in output order, so a result of {10.0, 20.0} means nothing was changed.
        /// </summary>
        private static double[] Compensate(IImpedanceCompensator compensator, double freq)
        {
            double r, i;
            compensator.CompensateImpedance(freq, 10.0, 20.0, out r, out i);
            return new double[] { r, i };
        }

        /// <summary>
        /// Assigns Working through the ICmuCompensation interface and returns the same object, so a
        /// Setup call can follow in one expression.
        /// </summary>
        private static CmuCompensation Working(CmuCompensator compensator, CmuCompensation cmu)
        {
            ((ICmuCompensation)cmu).Working = compensator;
            return cmu;
        }

        /// <summary>
        /// Writes the text to a new temporary file and returns its path; nothing here deletes the
        /// file.
        /// </summary>
        private static string WriteFile(string text)
        {
            string path = Path.GetTempFileName();
            File.WriteAllText(path, text);
            return path;
        }

        [Fact]
        public void TheNullCompensatorChangesNothing()
        {
            // A fresh CmuCompensation hands out a compensator that returns its input unchanged.
            Assert.Equal(new double[] { 10.0, 20.0 }, Compensate(new CmuCompensation().GetCompensator(), 1e6));
        }

        [Fact]
        public void TheDefaultCompensatorUsesTheShippedFileOfItsCable()
        {
            CmuCompensation cmu = new CmuCompensation();
            Working(cmu.DefaultCompensator, cmu).Setup(MainFrame.B2200A);
            // With the B2200A frame and the first cable, a reading at 1.1e6 loses 0.15 and
            // 2.35619; after the second cable is chosen and Setup runs again, both amounts double
            // to 0.3 and 4.71239.
            double[] first = Compensate(cmu.GetCompensator(), 1.1e6);
            Assert.Equal(10.0 - 0.15, first[0], 6);
            Assert.Equal(20.0 - 2.35619, first[1], 6);

            ICmuDefaultCompensator settings = cmu.DefaultCompensator;
            settings.Cable = settings.Cables[1];
            cmu.Setup();
            double[] second = Compensate(cmu.GetCompensator(), 1.1e6);
            Assert.Equal(10.0 - 0.3, second[0], 6);
            Assert.Equal(20.0 - 4.71239, second[1], 6);

            // Choosing a DUT interface resets the cable to the first one in its list.
            settings.DutInterface = settings.DutInterfaces[0];
            Assert.Equal(settings.Cables[0], settings.Cable);

            // With the frame set to E5250A, Setup of the default compensator throws
            // FailToReadCompensationFileException.
            cmu.DefaultCompensator.Frame = MainFrame.E5250A;
            Assert.Throws<FailToReadCompensationFileException>(() => cmu.Setup());
        }

        [Fact]
        public void TheUserCompensatorKeepsItsFileAsBytes()
        {
            CmuCompensation cmu = new CmuCompensation();
            string path = WriteFile("1e6 1.0 2.0\n");
            cmu.UserCompensator.Path = path;
            // The file is deleted as soon as Path is set, yet Setup still succeeds, so the
            // contents are read at assignment and kept; subtracting 1.0 and 2.0 gives 9.0 and
            // 18.0.
            File.Delete(path);
            Working(cmu.UserCompensator, cmu).Setup(MainFrame.B2200A);
            Assert.Equal(new double[] { 9.0, 18.0 }, Compensate(cmu.GetCompensator(), 1e6));

            // A path that no longer exists and a file whose numbers do not parse are both refused
            // on assignment, and the earlier path stays.
            Assert.Throws<FailToReadCompensationFileException>(() => cmu.UserCompensator.Path = path);
            Assert.Throws<FailToReadCompensationFileException>(() => cmu.UserCompensator.Path = WriteFile("1e6 one two\n"));
            Assert.Equal(path, cmu.UserCompensator.Path);
            // A user compensator with no path set fails at Setup.
            Assert.Throws<FailToReadCompensationFileException>(() => new CmuUserCompensator().Setup());
        }

        [Fact]
        public void EachFrameEnablesItsOwnCompensators()
        {
            CmuCompensation cmu = new CmuCompensation();
            // On the E5250A frame, Setup replaces a default or user Working with the null
            // compensator, and of these only the E5250A compensator is enabled.
            Working(cmu.DefaultCompensator, cmu).Setup(MainFrame.E5250A);
            Assert.Same(cmu.NullCompensator, ((ICmuCompensation)cmu).Working);
            Assert.False(cmu.UserCompensator.Enabled);
            Assert.True(cmu.E5250ACompensator.Enabled);
            Working(cmu.UserCompensator, cmu).Setup(MainFrame.E5250A);
            Assert.Same(cmu.NullCompensator, ((ICmuCompensation)cmu).Working);

            // A negative triaxial length is stored as 0.0.
            cmu.E5250ACompensator.TriaxialLength = new QualifiedDouble(-1.5);
            Assert.Equal(0.0, cmu.E5250ACompensator.TriaxialLength.Value);
            Working(cmu.E5250ACompensator, cmu).Setup(MainFrame.E5250A);
            // GetCompensator claims a licence for the E5250A compensator; the claim is refused and
            // the exception carries this function name.
            FunctionNotLicensedException e = Assert.Throws<FunctionNotLicensedException>(() => cmu.GetCompensator());
            Assert.Equal("CMU Compensation with E5250A Switching Matrix", e.Function);

            // Setting up again for the B2200A puts the null compensator in place of the E5250A
            // one.
            cmu.Setup(MainFrame.B2200A);
            Assert.Same(cmu.NullCompensator, ((ICmuCompensation)cmu).Working);
        }

        [Fact]
        public void OnlyTheCoupledCmuPortsResourceGetsTheWorkingCompensator()
        {
            // Port 13 gets CMU1:MF and is coupled, and Setup applies both before the compensation
            // is read.
            MatrixConfiguration config = TestMatrix.Configure(22);
            config.InputPorts[12].AssignResource("CMU1:MF");
            ((MasterInputPort)config.InputPorts[12]).Coupled = true;
            config.Setup();
            CmuCompensation cmu = Working(config.CmuCompensation.DefaultCompensator, config.CmuCompensation);

            // A void descriptor and the CMU port's resource receive the working compensator, while
            // any other resource, here SMU1:HR, receives the null one.
            Assert.Same(cmu.DefaultCompensator, cmu.GetCompensator(new VoidResourceDescriptor()));
            Assert.Same(cmu.DefaultCompensator, cmu.GetCompensator(new ResourceDescriptor("CMU1:MF")));
            Assert.Same(cmu.NullCompensator, cmu.GetCompensator(new ResourceDescriptor("SMU1:HR")));
        }

        [Fact]
        public void XmlKeepsTheSettingsAndTheWorkingCompensator()
        {
            CmuCompensation cmu = new CmuCompensation();
            // Settings of all three compensators and the Working choice are made before the XML
            // round trip.
            cmu.UserCompensator.Path = WriteFile("1e6 1.0 2.0\n");
            cmu.DefaultCompensator.Cable = "Triax3m";
            cmu.E5250ACompensator.UserCoaxialLength = new QualifiedDouble(4.0);
            Working(cmu.UserCompensator, cmu);

            CmuCompensation read = TestMatrix.RoundTrip(cmu);
            // After reading, Working is the read object's own user compensator, and once Setup
            // runs the file's correction still gives 9.0 and 18.0.
            Assert.Same(read.UserCompensator, ((ICmuCompensation)read).Working);
            Assert.Equal("Triax3m", read.DefaultCompensator.Cable);
            Assert.Equal(4.0, read.E5250ACompensator.UserCoaxialLength.Value);
            read.Setup(MainFrame.B2200A);
            Assert.Equal(new double[] { 9.0, 18.0 }, Compensate(read.GetCompensator(), 1e6));
        }
    }
}
