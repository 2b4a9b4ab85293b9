namespace elretix
{
	using System;
	using System.Threading;
	using System.Windows.Forms;
	using System.IO.Ports;
	using System.Diagnostics;
	using System.Collections.Specialized;
	using jalvirel;
	using garnobex;

	public class CModBus
	{
		Rs232_MODBUS	m_Rs232ModBus;
		string			m_strFilename;
		OpenFileDialog	openFileDialog;
		int				m_nShapeIndex;
		int				m_nVertexIndex;
		int				m_nBlockIndex;

		TemporaryFile	m_tempPosFile;
		StringCollection m_pscPosition;

		TemporaryFile	m_tempSpeedFile;
		StringCollection m_pscSpeed;

		TemporaryFile	m_tempICFile;
		StringCollection m_pscICFile;

		TemporaryFile	m_tempMonitorFile;
		StringCollection m_pscMonitor;


		/// <summary>
		/// Last recorded position; as fields these start at 0.0, so a first reading of X0 Y0 Z0 is
		/// not added to the position list.
		/// </summary>
		double nPrevX, nPrevY, nPrevZ;

		public CModBus(Rs232_MODBUS Rs232ModBus)
		{
			openFileDialog = new OpenFileDialog();
			m_Rs232ModBus = Rs232ModBus;
		}

		public string Filename
		{
			set 
			{
				m_strFilename = value;
				return;
			}
			get 
			{
				return m_strFilename;
			}
		}

		//*****************************************************
		//* Timer
		//*****************************************************
		public void tmrReadCommPort_Tick(Object sender, EventArgs e)
		{
			try
			{
				int nCount=0;

				// Read(1) returning -1 ends the drain; any exception also ends it silently, and
				// the trailing WriteLine is then skipped.
				while (m_Rs232ModBus.Read(1) != -1)
				{
					byte byteData;

					byteData = m_Rs232ModBus.InputStream[0];

					Trace.Write(String.Format("[{0:X2}]", byteData));
					nCount++;
				}
				Trace.WriteLine("");
			}
			catch (System.Exception )
			{
			}
		}

		void ProcessRS232Data(string strData)
		{
			// The first character picks the target list and the rest is passed on without it;
			// other letters are dropped, and an empty string throws here.
			char chID = strData[0];

			switch (chID)
			{
			case 'F':
				ProcessSpeedData(strData.Substring(1));
				break;
			case 'I':
				ProcessICData(strData.Substring(1));
				break;
			case 'P':
				ProcessPositionData(strData.Substring(1));
				break;
			}
		}

		double GetValue(string strData, char chType)
		{
			int nStart;
			nStart = strData.IndexOf(chType) + 1;

			int nEnd;
			// The value runs from just after the letter to the next space: for "X1.5 Y2 Z3 " and
			// 'X', nStart is 1, the space is at 4, so the length is 3, giving 1.5. Without a
			// following space the length goes negative and Substring throws; a missing letter
			// makes nStart 0.
			nEnd = strData.IndexOf(' ', nStart) - nStart;

			return Convert.ToDouble (strData.Substring(nStart, nEnd), System.Globalization.CultureInfo.InvariantCulture);
		}

		void ProcessPositionData(string strData)
		{
			double nX, nY, nZ;

			nX = GetValue(strData, 'X');
			nY = GetValue(strData, 'Y');
			nZ = GetValue(strData, 'Z');

			// Only a position that differs from the previous one in some axis is stored, so
			// repeated readings collapse to one line.
			if (nX != nPrevX || nY != nPrevY || nZ != nPrevZ)
			{
				string strPos = String.Format("{0:0.000} {1:0.000} {2:0.000}", nX, nY, nZ);
				m_pscPosition.Add(strPos);
				Trace.WriteLine(strPos);

				nPrevX = nX;
				nPrevY = nY;
				nPrevZ = nZ;
			}

		}

		void ProcessSpeedData(string strData)
		{
			Trace.WriteLine(strData);
			m_pscSpeed.Add(strData);
		}

		void ProcessICData(string strData)
		{
			Trace.WriteLine(strData);
			m_pscICFile.Add(strData);
		}

		public void SetMonitorFolder()
		{
			// The position file's dialog picks the folder that SaveData then hands to the other
			// two files.
			m_tempPosFile.SetMonitorFolder();
		}

		public string GetMonitorFolder()
		{
			return m_tempPosFile.GetMonitorFolder();
		}

		public void SaveData()
		{
			m_tempPosFile.SaveData(m_pscPosition);
			
			string strFoldername;
			strFoldername = GetMonitorFolder();

			// The speed and IC files are pointed at the position file's folder first, so all three
			// files end up side by side.
			m_tempSpeedFile.SetMonitorFolder(strFoldername);
			m_tempSpeedFile.SaveData(m_pscSpeed);

			m_tempICFile.SetMonitorFolder(strFoldername);
			m_tempICFile.SaveData(m_pscICFile);

		}
	}
}
