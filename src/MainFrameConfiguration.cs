/*
 * Describes a mainframe model and the modules fitted in it, in a form suited to XML serialization.
 * Frame and Modules are excluded from XML. FrameIO and ModulesIO carry the model names instead,
 * and their setters parse those names back into objects. The parameterless constructor, which the
 * serializer needs, gives a B2200A frame with four B2210A modules.
 */
using System;
using System.Xml.Serialization;
using Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives
{
    /// <exclude></exclude>
    [XmlRoot("MainFrameConfiguration", Namespace = "Agilent.B1500.Instrumentation.Models.DalroVik.Primitives")]
    public class MainFrameConfiguration
    {
        private MainFrame frame;
        private Module[] modules;

        /// <summary> 
        /// Default constructor
        /// </summary>
        public MainFrameConfiguration()
            : this(MainFrame.B2200A, new Module[4] { Module.B2210A, Module.B2210A, Module.B2210A, Module.B2210A })
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MainFrameConfiguration"/> class.
        /// </summary>
        /// <param name="frame"></param>
        /// <param name="modules"></param>
        public MainFrameConfiguration(MainFrame frame, Module[] modules)
        {
            this.frame = Verify.NotNull(frame);
            // The constructor rejects a null frame, and also a null module array or one containing
            // null entries.
            this.modules = (Module[]) Verify.ContainsNoNull(modules);
        }
		
        ///<summary>
        /// An instance of <see cref="MainFrame"/>.
        /// </summary>
        [XmlIgnore]
        public MainFrame Frame
        {
            get { return frame; }
        }

        /// <exclude></exclude>
        public string FrameIO
        {
            get { return frame.ModelName; }
            set
            {
                // A null value leaves the frame unchanged.
                if (value == null) { return; }
                try
                {
                    // A name that Parse rejects with ArgumentException is ignored, and the
                    // previous frame is kept.
                    frame = MainFrame.Parse(value);
                }
                catch (ArgumentException) { }
            }
        }

        ///<summary>
        /// An array of instances of <see cref="Module"/>.
        /// </summary>
        [XmlIgnore]
        public Module[] Modules
        {
            set
            {
                // The array is stored exactly as given.
                modules = value;
            }
            get
            {
                return modules;
            }
        }

        /// <exclude></exclude>
        public string[] ModulesIO
        {
            // Each module is written as its model name, in slot order.
            get { return Pack(modules); }
            set
            {
                if (value == null) { return; }
                try
                {
                    // Unpack fails as a whole on the first unparsable name, so the old module
                    // array is kept unchanged.
                    modules = Unpack(value);
                }
                catch (ArgumentException) { }
            }
        }

        /// <exclude></exclude>
        [XmlIgnore]
        public int ModuleCount
        {
            get
            {
                // Counts modules up to the first NoModule entry and ignores anything after it. For
                // example, {B2210A, B2210A, NoModule, B2210A} counts 2.
                int counter = 0;
                foreach (Module module in modules) 
                {
                    if (module == Module.NoModule) { break; }
                    counter++;
                }

                return counter;
            }
        }
		
		//--------------------------------------------------------------------------------
		
        private static string[] Pack(Module[] src)
        {
            string[] set = new string[src.Length]; 

            for (int i = 0; i < set.Length; i++)
            {
                set[i] = src[i].ModelName;
            }

            return set;
        }

        //--------------------------------------------------------------------------------

        private static Module[] Unpack(string[] src)
        {
            Module[] set = new Module[src.Length]; 
            
            for (int i = 0; i < set.Length; i++)
            {
                // Module.Parse throwing on any element aborts the whole conversion.
                set[i] = Module.Parse(src[i]);
            }

            return set;
        }
    }
}
