using System.Collections.Specialized;
using System.DirectoryServices;

namespace Com.Dordaren.InstallerActions
{
	/// <summary>
	/// Secures an IIS virtual directory through the IIS metabase.
	/// </summary>
	public class IISActiveDirectoryUtility
	{
		// MD_AUTH_NT: integrated Windows authentication. Set alone, it turns anonymous access off.
		private const int AuthFlagsIntegratedWindows = 4;

		/// <summary>
		/// Reads the keys site (the IIS site number, e.g. 1) and vdir (the virtual directory's
		/// name).
		/// </summary>
		public static void SetSecurity(StringDictionary parameters)
		{
			string path = string.Format("IIS://localhost/W3SVC/{0}/Root/{1}", parameters["site"], parameters["vdir"]);

			using (DirectoryEntry virtualDirectory = new DirectoryEntry(path))
			{
				virtualDirectory.Properties["AuthFlags"].Value = AuthFlagsIntegratedWindows;
				virtualDirectory.CommitChanges();
			}
		}
	}
}
