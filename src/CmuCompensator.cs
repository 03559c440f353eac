/*
 * Base for the CMU compensators. Effective marks the one that CmuCompensation is using and is
 * serialized. Enabled records whether the compensator suits the attached mainframe and is left out
 * of XML. Subclasses load their data in Setup, and the Compensate methods then correct raw real
 * and imaginary values at a given frequency, returning the results through out parameters.
 */
namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives
{
    using Agilent.B1500.InterOpModels;
    using Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface;

    public abstract class CmuCompensator : Agilent.B1500.InterOpModels.AutoMarshalByRefObject, ICmuCompensator, IImpedanceCompensator
    {
        private bool effective;
        private bool enabled;
        
        public CmuCompensator()
        {
            // New compensators start not Effective but Enabled. CmuCompensation's Setup overloads
            // then adjust Enabled for the mainframe type.
            this.effective = false;
            this.enabled = true;
        }
        
        public bool Effective
        {
            get
            {
                return effective;
            }
            set
            {
                effective = value;
            }
        }
        
        [System.Xml.Serialization.XmlIgnore]
        public bool Enabled
        {
            get
            {
                return enabled;
            }
            set
            {
                enabled = value;
            }
        }
        
        public abstract void Setup();

        public abstract void CompensateImpedance(double freq, double raw_r, double raw_i, out double compen_r, out double compen_i);
        
        public abstract void CompensateAdmittance(double freq, double raw_r, double raw_i, out double compen_r, out double compen_i);
    }
}
