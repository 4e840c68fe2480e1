using System.Collections.Specialized;
using System.IO;

namespace Com.Dordaren.InstallerActions
{
	/// <summary>
	/// Writes the named connection string into the web.config of the target folder. The
	/// parser updates an entry of that name, or adds it when the file lacks it.
	/// </summary>
	public class EditConfigurationFilesAction
	{
		/// <summary>
		/// Reads the keys targetdir, connectionname, server, database, username, password and
		/// trusted ("true" turns integrated security on).
		/// </summary>
		public void Install(StringDictionary parameters)
		{
			string path = Path.Combine(parameters["targetdir"], "web.config");
			WebConfigConnectionStringParser parser = new WebConfigConnectionStringParser(path, parameters["connectionname"]);

			parser.Server = parameters["server"];
			parser.Database = parameters["database"];
			parser.UserName = parameters["username"];
			parser.Password = parameters["password"];
			parser.UseTrustedConnection = parameters["trusted"] == "true";

			parser.Save();
		}
	}
}
