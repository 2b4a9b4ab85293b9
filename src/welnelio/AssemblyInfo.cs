using System;
using System.Reflection;

namespace welnelio
{
	/// <summary>
	/// The program's title; it names the registry subkey of "CommPort" and "Download Folder" and
	/// starts the window titles.
	/// </summary>
	public class AssemblyInfo
	{
		Assembly m_Assembly;

		public AssemblyInfo()
		{
			m_Assembly = Assembly.GetEntryAssembly();
			if (m_Assembly == null)
				m_Assembly = Assembly.GetExecutingAssembly();
		}

		public string Title
		{
			get
			{
				object[] attributes = m_Assembly.GetCustomAttributes(typeof(AssemblyTitleAttribute), false);
				if (attributes.Length > 0)
					return ((AssemblyTitleAttribute)attributes[0]).Title;
				return m_Assembly.GetName().Name;
			}
		}

		public string Version
		{
			get { return m_Assembly.GetName().Version.ToString(); }
		}
	}
}
