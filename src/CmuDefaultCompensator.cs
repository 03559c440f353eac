/*
 * A compensator whose correction data come from a file chosen by mainframe, DUT interface and
 * cable. Setup gets the file name from CmuCompensationTemplateProvider and loads it through
 * CompensationLibraryWrapper, and the Compensate methods pass values to that library. The
 * interface and the cable are exposed twice: as ToString text through ICmuDefaultCompensator, and
 * as model names for XML. The cable falls back to the first one the provider lists for the current
 * interface. The frame is not serialized; CmuCompensation sets it from the attached
 * B220xAMainFrame.
 */
namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives
{
    using Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics;
    using Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface;

    [System.Xml.Serialization.XmlRoot("CmuDefaultCompensator", Namespace="Agilent.B1500.Instrumentation.Models.DalroVik.Primitives")]
    public class CmuDefaultCompensator : CmuCompensator, ICmuDefaultCompensator
    {
        private MainFrame frame;

        private DutInterface dutInterface;

        private Cable cable = null;
        public CmuDefaultCompensator()
        {
            frame = Default.MainFrame;
            dutInterface = Default.DutInterface;
            // Element 0 of the provider's list for the interface serves as the default cable.
            cable = CmuCompensationTemplateProvider.GetCables(dutInterface)[0];
        }
        
        [System.Xml.Serialization.XmlIgnore]
        string ICmuDefaultCompensator.DutInterface
        {
            get
            {
                return dutInterface.ToString();
            }
            set
            {
                // Changing the interface here also resets the cable to that interface's first
                // cable, so a cable from the previous interface is not kept. Null restores the
                // default interface.
                this.dutInterface = value == null ? Default.DutInterface : DutInterface.Parse(value);
                this.cable = CmuCompensationTemplateProvider.GetCables(dutInterface)[0];
            }
        }
        
        public string DutInterfaceSerialized
        {
            get
            {
                return dutInterface.ModelName;
            }
            set
            {
                // Unlike the interface property above, this setter leaves the cable alone. A Cable
                // value read during XML loading is therefore not overwritten, whichever of the two
                // is read first.
                this.dutInterface = value == null ? Default.DutInterface : DutInterface.Parse(value);
            }
        }
        
        [System.Xml.Serialization.XmlIgnore]
        string[] ICmuDefaultCompensator.DutInterfaces
        {
            get
            {
                return Convert(DutInterfaces);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public DutInterface[] DutInterfaces
        {
            get
            {
                return CmuCompensationTemplateProvider.Interfaces;
            }
        }
        
        public string Cable
        {
            get
            {
                return cable.ModelName;
            }
            set
            {
                // Null falls back to the first cable of the current interface. Any other string
                // goes through Cable.Parse.
                this.cable = value == null ? CmuCompensationTemplateProvider.GetCables(this.dutInterface)[0] : Intrinsics.Cable.Parse(value);
            }
        }
        
        [System.Xml.Serialization.XmlIgnore]
        string ICmuDefaultCompensator.Cable
        {
            get
            {
                return cable.ToString();
            }
            set
            {
                this.cable = value == null ? CmuCompensationTemplateProvider.GetCables(this.dutInterface)[0] : Intrinsics.Cable.Parse(value);
            }
        }
        
        [System.Xml.Serialization.XmlIgnore]
        string[] ICmuDefaultCompensator.Cables
        {
            get
            {
                return Convert(Cables);
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        public Cable[] Cables
        {
            get
            {
                // Recomputed from the current interface on every read.
                return CmuCompensationTemplateProvider.GetCables(dutInterface);
            }
        }
        
        [System.Xml.Serialization.XmlIgnore]
        public MainFrame Frame
        {
            get
            {
                return frame;
            }
            set
            {
                // Null restores the default frame, so the frame is never null.
                this.frame = value == null ? Default.MainFrame : value;
            }
        }

        public override void Setup()
        {
            // The file name is derived from all three settings at this moment. After changing the
            // frame, interface or cable, Setup has to run again before the library sees the
            // change.
            string fname = CmuCompensationTemplateProvider.GetCompenCFile(this.frame, this.dutInterface, this.cable);
            // A false return means the library did not take the file, and the exception names the
            // file.
            if (CompensationLibraryWrapper.DalroVik_SetCompenCFile(fname) == false)
            {
                throw new FailToReadCompensationFileException(fname);
            }
        }
        
        public override void CompensateImpedance(double freq, double raw_r, double raw_i, out double compen_r, out double compen_i)
        {
            // The library is not given this instance's settings, so the result depends on the file
            // loaded by a preceding Setup.
            CompensationLibraryWrapper.DalroVik_CompenImpedance(freq, raw_r, raw_i, out compen_r, out compen_i);
        }
        public override void CompensateAdmittance(double freq, double raw_r, double raw_i, out double compen_r, out double compen_i)
        {
            CompensationLibraryWrapper.DalroVik_CompenAdmittance(freq, raw_r, raw_i, out compen_r, out compen_i);
        }

        private static string[] Convert(Cable[] src)
        {
            // Maps each element to its ToString in the same order, to supply the string lists for
            // the interface properties.
            string[] dst = new string[src.Length];
            for (int i = 0; i < src.Length; i += 1)
            {
                dst[i] = src[i].ToString();
            }
            return dst;
        }
        
        private static string[] Convert(DutInterface[] src)
        {
            string[] dst = new string[src.Length];
            for (int i = 0; i < src.Length; i += 1)
            {
                dst[i] = src[i].ToString();
            }
            return dst;
        }

        private class Default
        {
            public static MainFrame MainFrame = MainFrame.B2200A;
            public static DutInterface DutInterface = DutInterface.IfB2220A;
        }
    }
}
