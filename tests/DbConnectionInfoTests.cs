/*
 * Checks that DbConnectionInfo parses SQL Server synonyms into its parts and that a string it
 * builds parses back to the same parts.
 */
using Com.Dordaren.Common;
using Xunit;

namespace Com.Dordaren.Tests
{
	public class DbConnectionInfoTests
	{
		[Fact]
		public void ParsesTheSynonyms()
		{
			DbConnectionInfo info = new DbConnectionInfo();
			info.ConnectionString = "Server=db1;Database=Shop;UID=sa;PWD=secret;Trusted_Connection=yes";

			Assert.Equal("db1", info.ServerName);
			Assert.Equal("Shop", info.InitialCatalog);
			Assert.Equal("sa", info.UserName);
			Assert.Equal("secret", info.Password);
			Assert.True(info.UseIntegratedSecurity);

			// SSPI counts as integrated security too, and a key left out of the new string resets
			// its part, so UserName drops from "sa" to "".
			info.ConnectionString = "Data Source=db2;Integrated Security=SSPI";
			Assert.True(info.UseIntegratedSecurity);
			Assert.Equal("", info.UserName);

			// Null clears every part: text parts become "" and integrated security becomes false.
			info.ConnectionString = null;
			Assert.Equal("", info.ServerName);
			Assert.False(info.UseIntegratedSecurity);
		}

		[Fact]
		public void BuildsAStringThatParsesBack()
		{
			DbConnectionInfo built = new DbConnectionInfo();
			built.ServerName = @"db1\SQLEXPRESS";
			built.InitialCatalog = "Shop";
			built.UserName = "sa";
			// The semicolon and both quote kinds make the builder quote and escape the value; the
			// round trip proves they survive.
			built.Password = "pa;ss'wo\"rd";
			// Set together with a user name and password, because the built string keeps all
			// three.
			built.UseIntegratedSecurity = true;

			DbConnectionInfo parsed = new DbConnectionInfo();
			parsed.ConnectionString = built.ConnectionString;

			Assert.Equal(@"db1\SQLEXPRESS", parsed.ServerName);
			Assert.Equal("Shop", parsed.InitialCatalog);
			Assert.Equal("sa", parsed.UserName);
			Assert.Equal("pa;ss'wo\"rd", parsed.Password);
			Assert.True(parsed.UseIntegratedSecurity);
		}
	}
}
