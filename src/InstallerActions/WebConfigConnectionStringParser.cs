/*
 * Reads one named connection string from an XML configuration file and splits it into server, user
 * name, password, database and trusted-connection values using DbConnectionInfo. The constructor
 * passes the path to the base class, which supplies Document, and then parses right away. Callers
 * can change the values through the properties, and ConnectionString previews the string they
 * would produce. Save rebuilds that string from the fields, adds, updates or removes the matching
 * add element, and then hands off to the base Save.
 */
using System;
using System.Xml;

namespace Com.Dordaren.InstallerActions
{
	public class WebConfigConnectionStringParser : XmlConfigurationParserBase
	{
		#region Private instance member variables
		/// <summary>
		/// Name of the add element under connectionStrings that the constructor reads and Save
		/// writes back.
		/// </summary>
		private string m_connectionName;
		private string m_server;
		private string m_userName;
		private string m_password;
		private string m_database;
		private bool m_useTrustedConnection;
		#endregion

		#region Constructor
		/// <summary>
		/// The base constructor runs first with path, so Document is ready before
		/// PopulateValuesFromFile reads it; a file with no connectionStrings section throws here.
		/// </summary>
		public WebConfigConnectionStringParser(string path, string connectionName) : base(path)
		{
			m_connectionName = connectionName;
			PopulateValuesFromFile();
		}
		#endregion

		private void PopulateValuesFromFile()
		{
			// If no add element has this name, connectionString is null and is passed to
			// DbConnectionInfo unchanged.
			string connectionString = this.GetConnectionString(m_connectionName);

			Common.DbConnectionInfo dbInfo = new Common.DbConnectionInfo();
			dbInfo.ConnectionString = connectionString;

			m_database = dbInfo.InitialCatalog;
			m_useTrustedConnection = dbInfo.UseIntegratedSecurity;
			m_server = dbInfo.ServerName;
			m_userName = dbInfo.UserName;
			m_password = dbInfo.Password;

		}

        /// <summary>
        /// Takes the first connectionStrings element found anywhere in the document and returns the
        /// connectionString attribute of its add child whose name matches, or null if none matches.
        /// The name goes inside a single-quoted XPath literal, so it must not contain a single
        /// quote.
        /// </summary>
        public string GetConnectionString(string name)
        {
            XmlElement connectionStrings = Document.DocumentElement.SelectSingleNode("//connectionStrings") as XmlElement;
            XmlElement add;

            if (connectionStrings == null)
            {
                throw new ArgumentNullException("connectionStrings", "Argument cannot be null.");
            }
            add = connectionStrings.SelectSingleNode(string.Format("./add[@name='{0}']", name)) as XmlElement;

            if (add == null)
            {
                return null;
            }
            else
            {
                return add.GetAttribute("connectionString");
            }
        }
		
		/// <summary>
		/// There are four cases. With no entry and a value, a new add element is appended with
		/// providerName System.Data.SqlClient. With an entry and null, the entry is removed. With
		/// an entry and a value, only connectionString is rewritten and providerName stays as it
		/// was. With no entry and null, nothing changes.
		/// </summary>
		private void SetConnectionString(string name, string value)
		{
            XmlElement connectionStrings = Document.DocumentElement.SelectSingleNode("//connectionStrings") as XmlElement;
            XmlElement add;

            if (connectionStrings == null)
            {
                throw new ArgumentNullException("connectionStrings", "Argument cannot be null.");
            }
            add = connectionStrings.SelectSingleNode(string.Format("./add[@name='{0}']", name)) as XmlElement;

            if (add == null)
            {
                if (value != null)
                {
                    add = Document.CreateElement("add");
                    add.SetAttribute("name", name);
                    add.SetAttribute("connectionString", value);
                    add.SetAttribute("providerName", "System.Data.SqlClient");
                    connectionStrings.AppendChild(add);
                }
            }
            else if (value == null)
            {
                connectionStrings.RemoveChild(add);
            }
            else
            {
                add.SetAttribute("connectionString", value);
            }
		}

		public string Server
		{
			get { return m_server; }
			set 
			{
				// Only values set through this property are mapped, so "localhost" or "." becomes
				// "(local)"; a server name read from the file in the constructor keeps its
				// original spelling.
				if (value == "localhost" || value == ".")
				{
					m_server = "(local)";
				}
				else
				{
					m_server = value; 
				}
			}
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

		public string Database
		{
			get { return m_database; }
			set { m_database = value; }
		}

		public bool UseTrustedConnection
		{
			get { return m_useTrustedConnection; }
			set { m_useTrustedConnection = value; }
		}

		public string ConnectionString
		{
			get
			{
				Common.DbConnectionInfo dbInfo = new Common.DbConnectionInfo();
				// Builds a new string from the current property values without touching the file;
				// nothing is written until Save runs.
				dbInfo.DatabaseType = Common.DatabaseTypeEnum.SqlServer2000;
				dbInfo.InitialCatalog = this.Database;
				dbInfo.ServerName = this.Server;
				dbInfo.UserName = this.UserName;
				dbInfo.Password = this.Password;
				dbInfo.UseIntegratedSecurity = this.UseTrustedConnection;

				return dbInfo.ConnectionString;
			}
		}

		/// <summary>
		/// Hides the base Save so the edited values are put back into the XML before base.Save
		/// runs; calling Save through a reference typed as the base class skips this step.
		/// </summary>
		public new void Save()
		{
			Common.DbConnectionInfo dbInfo = new Common.DbConnectionInfo();
			dbInfo.InitialCatalog = m_database;
			dbInfo.UseIntegratedSecurity = m_useTrustedConnection;
			dbInfo.ServerName = m_server;
			dbInfo.UserName = m_userName;
			dbInfo.Password = m_password;

			SetConnectionString(m_connectionName, dbInfo.ConnectionString);

			base.Save();
		}
	}
}
