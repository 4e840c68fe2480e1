using System.Data.Common;
using System.Data.SqlClient;

namespace Com.Dordaren.Common
{
	/// <summary>
	/// Holds the parts of a SQL Server connection string. ConnectionString builds the string from
	/// the parts and parses one back into them.
	/// </summary>
	public class DbConnectionInfo
	{
		#region Private instance member variables
		private DatabaseTypeEnum m_databaseType = DatabaseTypeEnum.SqlServer2000;
		private string m_serverName;
		private string m_initialCatalog;
		private string m_userName;
		private string m_password;
		private bool m_useIntegratedSecurity;
		#endregion

		public DatabaseTypeEnum DatabaseType
		{
			get { return m_databaseType; }
			set { m_databaseType = value; }
		}

		public string ServerName
		{
			get { return m_serverName; }
			set { m_serverName = value; }
		}

		public string InitialCatalog
		{
			get { return m_initialCatalog; }
			set { m_initialCatalog = value; }
		}

		public string UserName
		{
			get { return m_userName; }
			set { m_userName = value; }
		}

		public string Password
		{
			get { return m_password; }
			set { m_password = value; }
		}

		public bool UseIntegratedSecurity
		{
			get { return m_useIntegratedSecurity; }
			set { m_useIntegratedSecurity = value; }
		}

		/// <summary>
		/// The user name and password go in even when integrated security is on; a part that is
		/// null is left out. Setting null or "" gives empty parts.
		/// </summary>
		public string ConnectionString
		{
			get
			{
				DbConnectionStringBuilder builder = new DbConnectionStringBuilder();
				builder["Data Source"] = m_serverName;
				builder["Initial Catalog"] = m_initialCatalog;
				builder["Integrated Security"] = m_useIntegratedSecurity;
				builder["User ID"] = m_userName;
				builder["Password"] = m_password;

				return builder.ConnectionString;
			}
			set
			{
				// SqlConnectionStringBuilder knows the synonyms, such as Server, Database, UID,
				// PWD, Trusted_Connection=yes and Integrated Security=SSPI.
				SqlConnectionStringBuilder builder = new SqlConnectionStringBuilder(value);

				m_serverName = builder.DataSource;
				m_initialCatalog = builder.InitialCatalog;
				m_useIntegratedSecurity = builder.IntegratedSecurity;
				m_userName = builder.UserID;
				m_password = builder.Password;
			}
		}
	}
}
