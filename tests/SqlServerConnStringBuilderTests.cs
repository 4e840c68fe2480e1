/*
 * Checks that SqlServerConnStringBuilder fills its boxes from a connection string, builds a string
 * back from them, and enables or disables the user boxes to match integrated security.
 */
using Com.Dordaren.Common;
using Com.Dordaren.SqlServerUtility.UI;
using Xunit;

namespace Com.Dordaren.Tests
{
	public class SqlServerConnStringBuilderTests
	{
		[Fact]
		public void AConnectionStringFillsTheBoxesAndReadsBack()
		{
			SqlServerConnStringBuilder control = new SqlServerConnStringBuilder();
			control.ConnectionString = "Server=localhost;Database=Shop;UID=sa;PWD=secret";

			Assert.Equal("localhost", control.Server);
			Assert.Equal("Shop", control.Database);
			Assert.Equal("sa", control.Username);
			Assert.Equal("secret", control.Password);
			// The string has no integrated security key, so the check box stays off.
			Assert.False(control.IsUsingIntegratedSecurity);

			DbConnectionInfo readBack = new DbConnectionInfo();
			readBack.ConnectionString = control.ConnectionString;
			// Reading ConnectionString turns localhost into "(local)" in the output and, as the
			// next assert shows, in the Server box as well.
			Assert.Equal("(local)", readBack.ServerName);
			Assert.Equal("(local)", control.Server);
			Assert.Equal("Shop", readBack.InitialCatalog);
		}

		[Fact]
		public void IntegratedSecurityDisablesTheUserBoxesButKeepsTheirText()
		{
			SqlServerConnStringBuilder control = new SqlServerConnStringBuilder();
			control.ConnectionString = "Server=db1;UID=sa;PWD=secret";
			// Setting integrated security from code must update the boxes just as clicking the
			// check box would.
			control.IsUsingIntegratedSecurity = true;

			// Find with true searches nested child controls by name.
			Assert.False(control.Controls.Find("m_textUID", true)[0].Enabled);
			Assert.False(control.Controls.Find("m_textPWD", true)[0].Enabled);

			DbConnectionInfo readBack = new DbConnectionInfo();
			readBack.ConnectionString = control.ConnectionString;
			Assert.True(readBack.UseIntegratedSecurity);
			// Disabled boxes still feed the string, so the user name and password are written
			// beside integrated security.
			Assert.Equal("sa", readBack.UserName);
			Assert.Equal("secret", readBack.Password);

			// Loading a string with integrated security off must enable the boxes again.
			control.ConnectionString = "Server=db1;Integrated Security=false";
			Assert.True(control.Controls.Find("m_textUID", true)[0].Enabled);
		}
	}
}
