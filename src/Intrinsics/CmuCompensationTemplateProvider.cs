using System;
using System.IO;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Intrinsics
{
    /// <summary>
    /// The DUT interfaces and cables that have default compensation files, and where those files
    /// are: in the Compensation folder beside this assembly, one per main frame, interface and
    /// cable.
    /// </summary>
    public static class CmuCompensationTemplateProvider
    {
        public static DutInterface[] Interfaces
        {
            get { return new DutInterface[] { DutInterface.IfB2220A }; }
        }

        /// <summary>
        /// The cables of an interface; the first is its default.
        /// </summary>
        public static Cable[] GetCables(DutInterface dutInterface)
        {
            return new Cable[] { Cable.Triaxial1500mm, Cable.Triaxial3000mm };
        }

        public static string GetCompenCFile(MainFrame frame, DutInterface dutInterface, Cable cable)
        {
            // CodeBase names where the assembly was loaded from, also when the host shadow-copies it.
            string directory = Path.GetDirectoryName(new Uri(typeof(CmuCompensationTemplateProvider).Assembly.CodeBase).LocalPath);
            string name = String.Format("{0}_{1}_{2}.txt", frame.ModelName, dutInterface.ModelName, cable.ModelName);
            return Path.Combine(Path.Combine(directory, "Compensation"), name);
        }
    }
}
