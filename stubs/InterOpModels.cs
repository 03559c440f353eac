// Stand-in for the host program's interop models: the remoting base class and the location of
// the application's configuration folders.
using System;
using System.IO;

namespace Agilent.B1500.InterOpModels
{
    /// <summary>
    /// Base of the objects that the host hands across application domains.
    /// </summary>
    public class AutoMarshalByRefObject : MarshalByRefObject
    {
    }

    /// <summary>
    /// The machine-wide and the per-user configuration roots, each with the library's own folder
    /// under it. Nothing is created here.
    /// </summary>
    public static class ServiceConfigurationDirectory
    {
        private const string ApplicationFolder = "DalroVik";

        public static string GetCommonConfigDirectory()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.CommonApplicationData), ApplicationFolder);
        }

        public static string GetUserConfigDirectory()
        {
            return Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), ApplicationFolder);
        }
    }
}
