/*
 * Holds a common and a per-user configuration directory; both are checked by Verify.NotEmptyString
 * in the constructor and are read-only afterwards. The parameterless constructor adds an
 * OfflineConfiguration subfolder to each base directory from ServiceConfigurationDirectory.
 */
using System.IO;

using Agilent.B1500.InterOpModels;

namespace Agilent.B1500.Instrumentation.Models.DalroVik.Primitives
{
	public class ConfigDirectory
	{
		// configuration directory

		private	static readonly	string OfflineConfigurationDirectory = "OfflineConfiguration";
		
		// required members
		private	readonly string commonPath;
		private	readonly string userPath;

		// constructor
		public ConfigDirectory() : this(GetCommonConfigDirectory(), GetUserConfigDirectory())
		{
		}

		public ConfigDirectory(string commonPath, string userPath)
		{
			this.commonPath = Verify.NotEmptyString(commonPath);
			this.userPath	= Verify.NotEmptyString(userPath);
		}


		// properties
		public string CommonPath { get { return commonPath; } }
		public string UserPath { get { return userPath; } }


		private	static string GetCommonConfigDirectory()
		{
			// For example, a base directory "base" becomes "base\OfflineConfiguration" on Windows.
			return System.IO.Path.Combine(ServiceConfigurationDirectory.GetCommonConfigDirectory(), OfflineConfigurationDirectory);
		}

		private	static string GetUserConfigDirectory()
		{
			return System.IO.Path.Combine(ServiceConfigurationDirectory.GetUserConfigDirectory(), OfflineConfigurationDirectory);
		}

	}
}
