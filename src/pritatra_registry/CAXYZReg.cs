/*
 * Reads and writes settings under one fixed key of the current user's registry, either in that key
 * itself or in a named subkey below it. Every read returns text.
 */
using System;
using Microsoft.Win32;

namespace pritatra_registry
{
	/// <summary>
	/// The program's settings under HKEY_CURRENT_USER\Software\pritatra.
	/// </summary>
	public class CAXYZReg
	{
		const string m_strRoot = "Software\\pritatra";

		public CAXYZReg()
		{
		}

		public string ReadRegistry(string strSubKey, string strValueName, object objDefault)
		{
			return ReadKey(m_strRoot + "\\" + strSubKey, strValueName, objDefault);
		}

		public void WriteRegistry(string strSubKey, string strValueName, object objValue)
		{
			WriteKey(m_strRoot + "\\" + strSubKey, strValueName, objValue);
		}

		/// <summary>
		/// Null when the value is absent and the default is null.
		/// </summary>
		public string ReadRegistry(string strValueName, object objDefault)
		{
			return ReadKey(m_strRoot, strValueName, objDefault);
		}

		public void WriteRegistry(string strValueName, string strValue)
		{
			WriteKey(m_strRoot, strValueName, strValue);
		}

		/// <summary>
		/// If the key or the value is missing, objDefault is returned instead. Stored values are
		/// turned into strings, so a default of 1 with no key returns "1".
		/// </summary>
		string ReadKey(string strKey, string strValueName, object objDefault)
		{
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey(strKey))
			{
				object objValue = (key == null) ? objDefault : key.GetValue(strValueName, objDefault);
				return (objValue == null) ? null : objValue.ToString();
			}
		}

		/// <summary>
		/// CreateSubKey opens the key for writing, creating it and any missing parents first.
		/// </summary>
		void WriteKey(string strKey, string strValueName, object objValue)
		{
			using (RegistryKey key = Registry.CurrentUser.CreateSubKey(strKey))
			{
				key.SetValue(strValueName, objValue);
			}
		}
	}
}
