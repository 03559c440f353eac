/*
 * Holds four compensators and tracks which one is working, and SetWorking moves the Effective flag
 * onto that one. GetCompensator returns the working compensator for the resource set by
 * SetResource or for a VoidResourceDescriptor, and the null compensator for anything else.
 * Setup(MainFrame) enables the compensators that suit the mainframe type, falls back to the null
 * compensator if the working one is not among them, and then runs the working one's Setup.
 * ChunkData is the serialized form; its setter replaces all four compensators and picks the
 * working one again from their Effective flags.
 */
namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives
{
    using Agilent.B1500.InterOpModels;
    using Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics;
    using Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.ServiceInterface;
    using Agilent.B1500.Instrumentation.Models.Generic.Primitives.ServiceInterface;
    using Agilent.B1500.License;
    using Agilent.B1500.License.ServiceInterface;

    [System.Xml.Serialization.XmlRoot("CmuCompensation", Namespace="Agilent.B1500.Instrumentation.Models.DalroVik.Primitives")]
    public class CmuCompensation : Agilent.B1500.InterOpModels.AutoMarshalByRefObject, ICmuCompensation
    {
        /// <summary>
        /// The resource that receives the working compensator from GetCompensator.
        /// </summary>
        private IResourceDescriptor resource = null;
        private CmuNullCompensator nullCompensator;
        private CmuDefaultCompensator defaultCompensator;
        private CmuUserCompensator userCompensator = null;
        private CmuE5250ACompensator e5250ACompensator = null;
        private CmuCompensator working;
        
        public CmuCompensation()
        {
            resource = null;
            nullCompensator = new CmuNullCompensator();
            defaultCompensator = new CmuDefaultCompensator();
            userCompensator = new CmuUserCompensator();
            e5250ACompensator = new CmuE5250ACompensator();
            // Starts with the null compensator working and Effective. The CmuCompensator base
            // constructor leaves Effective false on each object.
            working = nullCompensator;
            working.Effective = true;
        }
        
        [System.Xml.Serialization.XmlIgnore]
        ICmuCompensator ICmuCompensation.Working
        {
            get
            {
                return this.Working;
            }
            set
            {
                // The `as` cast turns an ICmuCompensator that is not a CmuCompensator into null,
                // and the Working setter then selects the null compensator.
                this.Working = value as CmuCompensator;
            }
        }

        [System.Xml.Serialization.XmlIgnore]
        internal CmuCompensator Working
        {
            get
            {
                return working;
            }
            set
            {
                // Null selects the null compensator, so this setter never leaves working null.
                SetWorking(value == null ? nullCompensator : value);
            }
        }
        
        [System.Xml.Serialization.XmlIgnore]
        ICmuNullCompensator ICmuCompensation.NullCompensator
        {
            get
            {
                return nullCompensator;
            }
        }
        
        [System.Xml.Serialization.XmlIgnore]
        public CmuNullCompensator NullCompensator
        {
            get
            {
                return nullCompensator;
            }
        }
        
        [System.Xml.Serialization.XmlIgnore]
        ICmuDefaultCompensator ICmuCompensation.DefaultCompensator
        {
            get
            {
                return defaultCompensator;
            }
        }
        
        [System.Xml.Serialization.XmlIgnore]
        public CmuDefaultCompensator DefaultCompensator
        {
            get
            {
                return defaultCompensator;
            }
        }
        
        [System.Xml.Serialization.XmlIgnore]
        ICmuUserCompensator ICmuCompensation.UserCompensator
        {
            get
            {
                return userCompensator;
            }
        }
        
        [System.Xml.Serialization.XmlIgnore]
        public CmuUserCompensator UserCompensator
        {
            get
            {
                return userCompensator;
            }
        }
        
        [System.Xml.Serialization.XmlIgnore]
        ICmuE5250ACompensator ICmuCompensation.E5250ACompensator
        {
            get
            {
                return e5250ACompensator;
            }
        }
        
        [System.Xml.Serialization.XmlIgnore]
        public CmuE5250ACompensator E5250ACompensator
        {
            get
            {
                return e5250ACompensator;
            }
        }
        
        public CmuCompensation.Chunk ChunkData
        {
            // Puts the live compensator objects into the chunk, not copies, so changes made
            // through the chunk reach this instance.
            get
            {
                Chunk chunk = new Chunk();
                chunk.NullCompensator = this.nullCompensator;
                chunk.DefaultCompensator = this.defaultCompensator;
                chunk.UserCompensator = this.userCompensator;
                chunk.E5250ACompensator = this.e5250ACompensator;
                return chunk;
            }
            set
            {
                if (value == null)
                {
                    return;
                }
                // Missing members are replaced with new instances, so none of the four fields is
                // null afterwards.
                this.nullCompensator = value.NullCompensator == null ? new CmuNullCompensator() : value.NullCompensator;
                this.defaultCompensator = value.DefaultCompensator == null ? new CmuDefaultCompensator() : value.DefaultCompensator;
                this.userCompensator = value.UserCompensator == null ? new CmuUserCompensator() : value.UserCompensator;
                this.e5250ACompensator = value.E5250ACompensator == null ? new CmuE5250ACompensator() : value.E5250ACompensator;
                // Picks the first Effective compensator in the order null, default, user,
                // e5250ACompensator, and uses the null compensator when none is Effective. For
                // example, a chunk with both default and user Effective selects default.
                if (nullCompensator.Effective)
                {
                    SetWorking(nullCompensator);
                }
                else if (defaultCompensator.Effective)
                {
                    SetWorking(defaultCompensator);
                }
                else if (userCompensator.Effective)
                {
                    SetWorking(userCompensator);
                }
                else if (e5250ACompensator.Effective)
                {
                    SetWorking(e5250ACompensator);
                }
                else
                {
                    SetWorking(nullCompensator);
                }
            }
        }
        
        public void SetResource(IResourceDescriptor resource)
        {
            this.resource = resource;
        }
        
        public IImpedanceCompensator GetCompensator()
        {
            // A VoidResourceDescriptor always matches in the overload below, so this call returns
            // the working compensator whatever SetResource was given.
            return GetCompensator(new VoidResourceDescriptor());
        }
        
        public IImpedanceCompensator GetCompensator(IResourceDescriptor unknown)
        {
            if ((unknown is VoidResourceDescriptor) || (unknown.Equals(resource)))
            {
                if (working is CmuE5250ACompensator)
                {
                    try
                    {
                        // The using block is empty, so the feature claim is released at once. The
                        // call matters only for the FunctionNotLicensedException it can throw.
                        using (Feature.Claim(LicenseServiceProvider.CreateFeatureDescriptor("legacyDeviceSupport")))
                        {
                        }
                    }
                    catch (FunctionNotLicensedException e)
                    {
                        e.Function = "CMU Compensation with E5250A Switching Matrix";
                        // The plain `throw;` rethrows the same exception with its stack trace
                        // kept, now carrying a readable function name.
                        throw;
                    }
                }
                return working;
            }
            return nullCompensator;
        }
        
        public void Setup()
        {
            // Runs the working compensator's Setup without touching the Enabled flags or the
            // choice of working compensator.
            working.Setup();
        }
        
        public void Setup(MainFrame mainframe)
        {
            // The typed overload settles the flags and any fallback first, so working.Setup runs
            // on the compensator that remains. Any other mainframe type throws ArgumentException
            // before anything changes.
            if (mainframe is B220xAMainFrame)
            {
                Setup(mainframe as B220xAMainFrame);
            }
            else if (mainframe is E5250AMainFrame)
            {
                Setup(mainframe as E5250AMainFrame);
            }
            else
            {
                throw new System.ArgumentException();
            }
            working.Setup();
        }
        
        private void Setup(B220xAMainFrame mainFrame)
        {
            this.nullCompensator.Enabled = true;
            this.defaultCompensator.Enabled = true;
            this.defaultCompensator.Frame = mainFrame;
            this.userCompensator.Enabled = true;
            this.e5250ACompensator.Enabled = false;
            // e5250ACompensator is disabled for this frame type, so if it was working the null
            // compensator takes over. The default compensator also receives the frame, which
            // selects its compensation file.
            if (((working != nullCompensator) && (working != defaultCompensator)) && (working != userCompensator))
            {
                SetWorking(nullCompensator);
            }
        }
        
        private void Setup(E5250AMainFrame mainFrame)
        {
            this.nullCompensator.Enabled = true;
            this.defaultCompensator.Enabled = false;
            this.userCompensator.Enabled = false;
            this.e5250ACompensator.Enabled = true;
            // Only the null compensator and e5250ACompensator stay usable. A default or user
            // compensator that was working is replaced by the null compensator.
            if ((working != nullCompensator) && (working != e5250ACompensator))
            {
                SetWorking(nullCompensator);
            }
        }
        
        private void SetWorking(CmuCompensator compensator)
        {
            // The outgoing compensator stops reporting Effective before the switch. Passing the
            // current one leaves it Effective.
            this.working.Effective = false;
            this.working = compensator;
            this.working.Effective = true;
        }

        /// <summary>
        /// A plain field holder for XML serialization. The working choice itself is not stored; it
        /// is rebuilt from each compensator's serialized Effective flag.
        /// </summary>
        [System.Xml.Serialization.XmlRoot("Chunk", Namespace="Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.CmuCompensation")]
        public class Chunk
        {
            public CmuNullCompensator NullCompensator;
            public CmuDefaultCompensator DefaultCompensator;
            public CmuUserCompensator UserCompensator;
            public CmuE5250ACompensator E5250ACompensator;
        }
    }
}
