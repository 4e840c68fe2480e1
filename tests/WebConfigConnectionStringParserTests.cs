/*
 * Checks that WebConfigConnectionStringParser reads the named connectionStrings entry, fails at
 * construction when the file has no such section, and applies the local server name rule in its
 * Server setter.
 */
using System;
using System.IO;
using Com.Dordaren.InstallerActions;
using Xunit;

namespace Com.Dordaren.Tests
{
	public class WebConfigConnectionStringParserTests
	{
		private static string TempConfig(string xml)
		{
			// GetTempFileName creates an empty file, which is then overwritten with the XML.
			string path = Path.GetTempFileName();
			File.WriteAllText(path, xml);
			return path;
		}

		[Fact]
		public void ReadsTheNamedEntry()
		{
			string path = TempConfig("<configuration><connectionStrings>" +
				"<add name='Other' connectionString='Server=elsewhere' />" +
				"<add name='Shop' connectionString='Server=db1;Database=Shop;UID=sa;PWD=secret' />" +
				"</connectionStrings></configuration>");

			WebConfigConnectionStringParser parser = new WebConfigConnectionStringParser(path, "Shop");

			Assert.Equal("db1", parser.Server);
			Assert.Equal("Shop", parser.Database);
			Assert.Equal("sa", parser.UserName);
			Assert.Equal("secret", parser.Password);
			// GetConnectionString returns the raw connectionString of any named entry, not only
			// the one the parser was built for.
			Assert.Equal("Server=elsewhere", parser.GetConnectionString("Other"));
			// An unknown name gives null rather than throwing.
			Assert.Null(parser.GetConnectionString("Missing"));
		}

		[Fact]
		public void AFileWithoutConnectionStringsThrowsAtConstruction()
		{
			string path = TempConfig("<configuration><appSettings /></configuration>");

			// A missing connectionStrings element makes construction fail, before any property can
			// be read.
			Assert.Throws<ArgumentNullException>(() => new WebConfigConnectionStringParser(path, "Shop"));
		}

		[Fact]
		public void TheServerSetterTurnsOnlyExactLocalNamesIntoLocal()
		{
			WebConfigConnectionStringParser parser = new WebConfigConnectionStringParser(
				TempConfig("<configuration><connectionStrings /></configuration>"), "Shop");

			// Only these exact lower-case spellings become "(local)"; LOCALHOST below is kept as
			// typed.
			parser.Server = "localhost";
			Assert.Equal("(local)", parser.Server);
			parser.Server = ".";
			Assert.Equal("(local)", parser.Server);
			parser.Server = "LOCALHOST";
			Assert.Equal("LOCALHOST", parser.Server);
			// The unchanged name also reaches the built string's Data Source.
			Assert.Contains("Data Source=LOCALHOST", parser.ConnectionString);
		}
	}
}
