// STAND-IN, not the real System.DirectoryServices: a plain replacement for the IIS metabase on
// machines without IIS (Mono's System.DirectoryServices speaks LDAP only, so "IIS://" paths cannot
// bind). It holds only the members that IISActiveDirectoryUtility calls. The metabase is the XML
// file named by the IIS_METABASE environment variable, for example
// <metabase><entry path="IIS://localhost/W3SVC/1/Root/Shop" AuthFlags="1" /></metabase>
// where each attribute but path is a property of the entry.
using System;
using System.Runtime.InteropServices;
using System.Xml;

namespace System.DirectoryServices
{
	public class DirectoryEntry : IDisposable
	{
		private string m_metabasePath = Environment.GetEnvironmentVariable("IIS_METABASE");
		private XmlDocument m_metabase = new XmlDocument();
		private XmlElement m_entry;

		/// <summary>
		/// Binds the entry at once; a path that the metabase lacks throws, as ADSI does.
		/// </summary>
		public DirectoryEntry(string path)
		{
			m_metabase.Load(m_metabasePath);

			foreach (XmlElement entry in m_metabase.DocumentElement.SelectNodes("entry"))
			{
				// Metabase paths are not case-sensitive.
				if (string.Equals(entry.GetAttribute("path"), path, StringComparison.OrdinalIgnoreCase))
				{
					m_entry = entry;
				}
			}

			if (m_entry == null)
			{
				throw new COMException(string.Format("The system cannot find the path specified ({0}).", path));
			}
		}

		public PropertyCollection Properties
		{
			get { return new PropertyCollection(m_entry); }
		}

		/// <summary>
		/// Writes the changed properties to the metabase file.
		/// </summary>
		public void CommitChanges()
		{
			m_metabase.Save(m_metabasePath);
		}

		public void Dispose()
		{
		}
	}

	public class PropertyCollection
	{
		private XmlElement m_entry;

		internal PropertyCollection(XmlElement entry)
		{
			m_entry = entry;
		}

		public PropertyValueCollection this[string propertyName]
		{
			get { return new PropertyValueCollection(m_entry, propertyName); }
		}
	}

	public class PropertyValueCollection
	{
		private XmlElement m_entry;
		private string m_propertyName;

		internal PropertyValueCollection(XmlElement entry, string propertyName)
		{
			m_entry = entry;
			m_propertyName = propertyName;
		}

		/// <summary>
		/// Kept in memory until CommitChanges.
		/// </summary>
		public object Value
		{
			set { m_entry.SetAttribute(m_propertyName, Convert.ToString(value)); }
		}
	}
}
