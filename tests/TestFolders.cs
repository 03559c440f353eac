using System;
using System.IO;
using System.Xml.Serialization;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives.Tests
{
    /// <summary>Empty temporary configuration folders for one test.</summary>
    internal static class TestFolders
    {
        public static ConfigDirectory Create()
        {
            string root = Path.Combine(Path.GetTempPath(), "dalrovik-" + Guid.NewGuid().ToString("N"));
            return new ConfigDirectory(Path.Combine(root, "common"), Path.Combine(root, "user"));
        }

        public static void WriteFrame(string folder, MainFrameConfiguration frame)
        {
            Directory.CreateDirectory(folder);
            using (FileStream fs = File.Create(Path.Combine(folder, "MatrixMainFrameConfig.xml")))
            {
                new XmlSerializer(typeof(MainFrameConfiguration)).Serialize(fs, frame);
            }
        }
    }
}
