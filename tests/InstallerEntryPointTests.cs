/*
 * Drives InstallerEntryPoint the way the host does: it fills Context.Parameters, calls Install,
 * and then checks the files each action changed.
 */
using System;
using System.Collections;
using System.Configuration.Install;
using System.IO;
using System.Xml;
using Com.Dordaren.InstallerActions;
using Xunit;

namespace Com.Dordaren.Tests
{
	public class InstallerEntryPointTests
	{
		/// <summary>
		/// Takes alternating keys and values, so Install("action", "X") sets the single key action
		/// to X.
		/// </summary>
		private static void Install(params string[] keysAndValues)
		{
			InstallerEntryPoint installer = new InstallerEntryPoint();
			installer.Context = new InstallContext();
			for (int i = 0; i < keysAndValues.Length; i += 2)
			{
				installer.Context.Parameters[keysAndValues[i]] = keysAndValues[i + 1];
			}
			installer.Install(new Hashtable());
		}

		private static string TempFolderWith(string fileName, string xml)
		{
			// A fresh GUID folder per call keeps tests from sharing or overwriting each other's
			// files.
			string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			Directory.CreateDirectory(folder);
			File.WriteAllText(Path.Combine(folder, fileName), xml);
			return folder;
		}

		private static XmlElement Entry(string folder, string name)
		{
			XmlDocument document = new XmlDocument();
			document.Load(Path.Combine(folder, "web.config"));
			// Reads the XML directly, to check attributes the parser does not expose, such as
			// providerName.
			return (XmlElement)document.SelectSingleNode(string.Format("//connectionStrings/add[@name='{0}']", name));
		}

		[Fact]
		public void ConfigurationFilesUpdatesTheNamedEntryOrAddsIt()
		{
			string folder = TempFolderWith("web.config",
				"<configuration><connectionStrings>" +
				"<add name='Shop' connectionString='Server=old;Database=Old' providerName='Custom.Provider' />" +
				"</connectionStrings></configuration>");

			// The Shop entry already exists, so this call updates it in place.
			Install("action", "ConfigurationFiles", "targetdir", folder, "connectionname", "Shop",
				"server", "db1", "database", "ShopDb", "username", "sa", "password", "secret");
			// Reports is not in the file yet, so this call adds it, and the "localhost" passed
			// here is stored as "(local)".
			Install("action", "ConfigurationFiles", "targetdir", folder, "connectionname", "Reports",
				"server", "localhost", "database", "Rep", "trusted", "true");

			WebConfigConnectionStringParser shop = new WebConfigConnectionStringParser(Path.Combine(folder, "web.config"), "Shop");
			Assert.Equal("db1", shop.Server);
			Assert.Equal("ShopDb", shop.Database);
			Assert.Equal("sa", shop.UserName);
			Assert.Equal("secret", shop.Password);
			Assert.False(shop.UseTrustedConnection);
			// An update keeps the entry's other attributes, so the custom providerName survives.
			Assert.Equal("Custom.Provider", Entry(folder, "Shop").GetAttribute("providerName"));

			WebConfigConnectionStringParser reports = new WebConfigConnectionStringParser(Path.Combine(folder, "web.config"), "Reports");
			Assert.Equal("(local)", reports.Server);
			Assert.True(reports.UseTrustedConnection);
			// A newly added entry gets the SqlClient provider name.
			Assert.Equal("System.Data.SqlClient", Entry(folder, "Reports").GetAttribute("providerName"));
		}

		[Fact]
		public void VirtualDirectorySecuritySetsIntegratedWindowsAuthentication()
		{
			string folder = TempFolderWith("metabase.xml",
				"<metabase><entry path='IIS://localhost/W3SVC/1/Root/Shop' AuthFlags='1' /></metabase>");
			// DirectoryEntry reads this variable each time one is constructed, so it must be set
			// before Install runs.
			Environment.SetEnvironmentVariable("IIS_METABASE", Path.Combine(folder, "metabase.xml"));

			Install("action", "VirtualDirectorySecurity", "site", "1", "vdir", "Shop");

			XmlDocument metabase = new XmlDocument();
			metabase.Load(Path.Combine(folder, "metabase.xml"));
			// 4 is the integrated Windows authentication flag that SetSecurity writes, replacing
			// the anonymous value 1.
			Assert.Equal("4", ((XmlElement)metabase.DocumentElement.FirstChild).GetAttribute("AuthFlags"));
		}

		[Fact]
		public void AnUnknownOrMissingActionThrows()
		{
			// Action names must match case exactly, so an all-lower-case value is rejected.
			InvalidOperationException unknown = Assert.Throws<InvalidOperationException>(() => Install("action", "virtualdirectorysecurity"));
			Assert.Equal("Invalid action (virtualdirectorysecurity).", unknown.Message);

			// With no action key, the message shows an empty name between the parentheses.
			InvalidOperationException missing = Assert.Throws<InvalidOperationException>(() => Install());
			Assert.Equal("Invalid action ().", missing.Message);
		}
	}
}
