/*
 * Saves a string collection as a text file, header line first, into a folder whose path is stored
 * and read back through CAXYZReg under the value "<name> Monitor Folder". The folder comes from a
 * folder-picker dialog or is passed in directly; SaveData and DeleteTempFile look it up on each
 * call.
 */
namespace jalvirel
{
	using System;
	using System.Windows.Forms;
	using System.IO;
	using pritatra_registry;
	using System.Collections.Specialized;

	public class TemporaryFile
	{
		public string m_Filename;
		public string m_Valuename;
		public string m_strHeader;

		public System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;

		public TemporaryFile(string Filename, string strHeader)
		{
			folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			// Because ".txt" is appended, the name is never empty after construction; only
			// DeleteTempFile empties it, which then makes SaveData and DeleteTempFile return
			// early.
			m_Filename = Filename + ".txt";

			m_Valuename = Filename + " Monitor Folder";

			m_strHeader = strHeader;
		}

		string ReadRegistry(string Valuename)
		{
			CAXYZReg pritatraReg = new CAXYZReg();
			return pritatraReg.ReadRegistry(Valuename, null);
		}

		void WriteRegistry(string Valuename, string strValue)
		{
			CAXYZReg pritatraReg = new CAXYZReg();
			pritatraReg.WriteRegistry(Valuename, strValue);
		}

		public void SetMonitorFolder(string strFoldername)
		{
			WriteRegistry(m_Valuename, strFoldername);
		}
		public void SetMonitorFolder()
		{
			try
			{
				// A cancelled dialog leaves the stored folder unchanged.
				if (folderBrowserDialog.ShowDialog() == System.Windows.Forms.DialogResult.OK)
				{
					WriteRegistry(m_Valuename, folderBrowserDialog.SelectedPath);
				}
			}
			catch (System.Exception )
			{
				string strText = "Unable to create a TEMP file or set its attributes.";
				string strCaption = "Create File Error";
				MessageBox.Show(strText, strCaption, MessageBoxButtons.OK, MessageBoxIcon.Hand);
			}
		}

		public string GetMonitorFolder()
		{
			return ReadRegistry(m_Valuename);
		}

		public void SaveData(StringCollection pscData)
		{
			if (m_Filename.Length == 0)
				return;

			StreamWriter writer;

			// A null folder concatenates as an empty string, giving "/" followed by the file name.
			string strFile = GetMonitorFolder() + "/" + m_Filename;

			try
			{
				// CreateText replaces any existing file; any failure while opening or writing is
				// swallowed.
				writer = File.CreateText(strFile);

				StringEnumerator strEnum = pscData.GetEnumerator(); 

				writer.WriteLine(m_strHeader);

				while (strEnum.MoveNext())
				{
					writer.WriteLine(strEnum.Current);
				}

				writer.Flush();
				writer.Close();
			}
			catch (System.Exception)
			{
			}
		}

		public void DeleteTempFile()
		{
			if (m_Filename.Length == 0)
				return;

			try
			{
				File.Delete(GetMonitorFolder() + "/" + m_Filename);
				// File.Delete does not throw for a missing file, so the name is cleared in that
				// case too.
				m_Filename = "";
			}
			catch (System.Exception )
			{
			}
		}

		public void FindTempDirectory()
		{
			string strTempDirectory = "";

			try
			{
				strTempDirectory = Path.GetFileName(strTempDirectory);
			}
			catch (System.Security.SecurityException )
			{
			}
			catch (System.Exception )
			{
			}
		}
	}
}
