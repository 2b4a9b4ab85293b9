using System;

namespace pritatra_registry
{
	/// <summary>
	/// Settings shared by every window; kept in the same registry key as CAXYZReg's.
	/// </summary>
	public class CDefaultSettings
	{
		string m_strNCEditorPath;

		public CDefaultSettings()
		{
			m_strNCEditorPath = "";
		}

		/// <summary>
		/// The external NC editor's program.
		/// </summary>
		public string NCEditorPath
		{
			get { return m_strNCEditorPath; }
			set { m_strNCEditorPath = value; }
		}

		public void ReadNCEditorPath()
		{
			m_strNCEditorPath = new CAXYZReg().ReadRegistry("NC Editor Path", "");
		}

		public void WriteNCEditorPath()
		{
			new CAXYZReg().WriteRegistry("NC Editor Path", m_strNCEditorPath);
		}
	}
}
