using System.Xml;

namespace Com.Dordaren.InstallerActions
{
	/// <summary>
	/// Loads an XML configuration file for a subclass to read and change, and writes it back to
	/// the same path on Save.
	/// </summary>
	public class XmlConfigurationParserBase
	{
		#region Private instance member variables
		private string m_path;
		private XmlDocument m_document = new XmlDocument();
		#endregion

		#region Constructor
		public XmlConfigurationParserBase(string path)
		{
			m_path = path;
			m_document.Load(path);
		}
		#endregion

		protected XmlDocument Document
		{
			get { return m_document; }
		}

		protected void Save()
		{
			m_document.Save(m_path);
		}
	}
}
