using System;
using System.Collections.Specialized;
using System.Runtime.InteropServices;
using System.Diagnostics;
using System.Text;

using garnobex;
using galtarex;
using jalvirel;
using System.Windows.Forms;

namespace welnelio
{
	public class ctrlTimerRS232
	{
		Rs232_AMC m_AMC;
		int m_nShapeIndex = 0;
		int m_nVertexIndex = 0;
		int m_nBlockIndex = 0;
        private TemporaryFile m_tempPosFile = null;

		StringCollection m_pscPosition = null;
        private TemporaryFile m_tempSpeedFile = null;
		StringCollection m_pscSpeed = null;
        private TemporaryFile m_tempICFile = null;
        StringCollection m_pscICFile = null;
        private TemporaryFile m_tempMonitor = null;
        StringCollection m_pscMonitor = null;
		OpenFileDialog openFileDialog;
		int m_nCount;
		
		string        m_strFilename = "";

		CDSA				m_DSA = null;
		CCentAccel	m_CentAccel = null;
		StringBuilder m_sb = new StringBuilder();
		TextBox m_txtMonitor;

		public ctrlTimerRS232(Rs232_AMC AMC)
		{
			m_AMC = AMC;
			m_tempPosFile = new TemporaryFile("Position", "X Y Z");
			m_pscPosition = new StringCollection();
			m_tempSpeedFile = new TemporaryFile("Speed", "Speed");
			m_pscSpeed = new StringCollection();
			m_tempICFile = new TemporaryFile("IC", "IC");
			m_pscICFile = new StringCollection();
			m_tempMonitor = new TemporaryFile("Monitor", "Monitor");
			m_pscMonitor = new StringCollection();
			openFileDialog = new OpenFileDialog();
			m_DSA = new CDSA();
			m_CentAccel = new CCentAccel();
		}

		/// <summary>
		/// Reads the characters waiting on the port into lines (CR or LF ends one) until the port
		/// stays silent for its read timeout; each line goes to the monitor log and, by its first
		/// character, to the position (P), speed (F), I/O (I) or other text handler. A line not
		/// ended yet waits in m_sb for the next tick.
		/// </summary>
		public void tmrReadCommPort_Tick(object sender, EventArgs e)
		{
			try
			{
				while (m_AMC.Read(1) > 0)
				{
					char ch = (char)m_AMC.InputStream[0];
					if (ch != '\r' && ch != '\n')
					{
						m_sb.Append(ch);
						continue;
					}
					if (m_sb.Length == 0)
						continue;

					string strData = m_sb.ToString();
					m_sb.Length = 0;
					m_pscMonitor.Add(strData);

					switch (strData[0])
					{
					case 'P':
						ProcessPositionData(strData);
						break;
					case 'F':
						ProcessSpeedData(strData);
						break;
					case 'I':
						ProcessICData(strData);
						break;
					default:
						ProcessData(strData);
						break;
					}
				}
			}
			catch (System.Exception)
			{
			}
		}

		public string Filename 
		{ 
			get { return m_strFilename; }
			set { m_strFilename = value; }
		}

		public TextBox txtMonitor
		{
			set { m_txtMonitor = value; }
		}
			
		void ConvertNCCodeToDSA()
		{
			m_DSA.ConvertToDSA(Filename, m_AMC, m_CentAccel);
		}

		void ConvertNCFile(string strFullpath)
		{
			m_DSA = new CDSA();
			Filename = strFullpath;
			ConvertNCCodeToDSA();
		}
		double GetValue(string strData, [MarshalAs(UnmanagedType.U2)] char chType)
		{
			// Assumes chType is in strData and a space follows its number; if the letter is
			// missing, IndexOf gives -1 and the search starts at 0. If no space follows the value,
			// Substring throws.
			var nStartPos = strData.IndexOf(chType);

			var nEndPos = strData.IndexOf(' ', nStartPos+1);

			var strValue = strData.Substring(nStartPos+1, nEndPos-(nStartPos+1));
			// The table writes '.' as the decimal separator, whatever the PC's culture.
			return Convert.ToDouble(strValue, System.Globalization.CultureInfo.InvariantCulture);
            }

		double nPrevX = 0;
		double nPrevY = 0;
        double nPrevZ = 0;
		void ProcessPositionData(string strData)
		{
			double y ,z;
			var x = GetValue(strData, 'X');
			y = GetValue(strData, 'Y');
			z = GetValue(strData, 'Z');

			// A position is recorded only when one axis differs exactly from the last recorded
			// one, so repeated samples are dropped. The first sample at 0,0,0 is never stored.
			if (x != nPrevX || y != nPrevY || z != nPrevZ)
			{
				
				// Three decimals per axis, e.g. 12.5, -3 and 0.25 give "12.500 -3.000 0.250".
				var strResult = string.Format("{0:0.000} {1:0.000} {2:0.000}", x, y, z); 
				m_pscPosition.Add(strResult);
				Trace.WriteLine(strResult);

				nPrevX = x;
				nPrevY = y;
				nPrevZ = z;            
			}
		}

        // 속도 data는 전체 data를 쓰기로한다. 2006-08-14 10:01
		void ProcessSpeedData(string strData)
		{
			Trace.WriteLine(strData);
			m_pscSpeed.Add(strData);
		}

		void ProcessICData(string strData)
		{
			// Appending to Text copies the whole box on every line, so the cost grows with monitor
			// length. The main window's monitor has no box; its lines are still logged.
			if (m_txtMonitor != null)
				m_txtMonitor.Text += strData + "\r\n";
			m_pscICFile.Add(strData);
		}



		void ProcessData(string strData)
		{
			Trace.WriteLine(strData);
			if (m_txtMonitor != null)
				m_txtMonitor.Text += strData + "\r\n";

            m_pscICFile.Add(strData);

		}
		
        public void SetMonitorFolder()
        {
            m_tempMonitor.SetMonitorFolder();
        }

        public string GetMonitorFolder()
        {
            return m_tempMonitor.GetMonitorFolder();
        }
        
        public void SaveData()
        {
            // 모니터 파일 저장
            m_tempMonitor.SaveData(m_pscMonitor);

            // The position, speed and IC files go to the same folder as the monitor file, so the
            // monitor must be saved first.
            var strMonitorFolder = GetMonitorFolder();

            m_tempPosFile.SetMonitorFolder(strMonitorFolder);
            m_tempPosFile.SaveData(m_pscPosition);

            m_tempSpeedFile.SetMonitorFolder(strMonitorFolder);
            m_tempSpeedFile.SaveData(m_pscSpeed);

            m_tempICFile.SetMonitorFolder(strMonitorFolder);
            m_tempICFile.SaveData(m_pscICFile);
		}

        public void __dtor()
        {
            GC.SuppressFinalize(this);
        }
	}
}
