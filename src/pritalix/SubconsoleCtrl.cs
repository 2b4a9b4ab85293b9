using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Threading;
using Microsoft.VisualC;
using garnobex;
using pritatra_trajectory;
using quadetix;

namespace pritalix
{
	/// <summary>
	/// Static state for the pendant: keypad input loops, the display buffer, the list of
	/// cutting-program files and the head move. All fields are static, so every instance shares
	/// them.
	/// </summary>
	public class SubconsoleCtrl
	{
		internal const char ENTER = 'E';
		internal const char EXIT = 'F';
		internal const char MINUS = 'H';
		internal const char ESC = 'N';

		private static unsafe TrajectoryCtrl* m_TrajectoryCtrl;
		private static Rs232 m_Rs232Subc;
		private static char m_soh;
		private static char m_stx;
		private static char m_etx;
		private static char m_eot;
		private static char m_etb;
		public static AutoResetEvent WaitForSubcKey;
		public static AutoResetEvent WaitForDisplay;
		public static String m_strDisplay;
		public static char m_chKey;
		public static int m_nFunction;
		public static bool m_bUpdateDisplay;
		public static bool m_bUpdateKey;
		public static int m_nSpeed;
		public static volatile bool m_bJogging;
		public static int m_nTempInteger;
		public static double m_dTempDouble;
		private static int m_nIndex;
		private static bool m_bForwardSearch;
		private static String[] m_arNCFiles;
		public static char m_chPrevKey;

		public SubconsoleCtrl()
		{
		}

		public static Rs232 Rs232Subc
		{
			set
			{
				m_Rs232Subc = value;
			}
		}

		public static bool Jogging
		{
			get 
			{
				return m_bJogging;
			}
			set 
			{
			}
		}

		public static String DisplayBuf
		{
			get 
			{
				return m_strDisplay;
			}
			set 
			{
				m_strDisplay = value;
			}
		}

		public static bool UpdateDisplay
		{
			get 
			{
				WaitForDisplay.WaitOne();
				return m_bUpdateDisplay;
			}
			set 
			{
				m_bUpdateDisplay = value;
			}
		}

		public static int Speed
		{
			get 
			{
				return m_nSpeed;
			}
			set 
			{
				m_nSpeed = value;
			}
		}

		public static int TempInteger
		{
			get 
			{
				return m_nTempInteger;
			}
			set 
			{
				m_nTempInteger = value;
			}
		}

		public static double TempDouble
		{
			get 
			{
				return m_dTempDouble;
			}
			set 
			{
				m_dTempDouble = value;
			}
		}


		public static void InitFileArray()
		{
			// Files are taken from the current working directory, so the list depends on where the
			// process was started. Call this again after files are added or removed.
			m_arNCFiles = Directory.GetFiles(Environment.CurrentDirectory, "*.nc");
			m_nIndex = 0;
			m_bForwardSearch = true;
		}

		public static void UpdateFileIndex()
		{
			if(m_bForwardSearch)
			{
				m_nIndex++;
			}
			else
			{
				m_nIndex--;
			}

			// Wraps around in both directions: with 3 files, index 2 steps forward to 0 and index
			// 0 steps back to 2.
			if(m_nIndex > m_arNCFiles.Length-1)
			{
				m_nIndex = 0;
			}
			else if(m_nIndex < 0)
			{
				m_nIndex = m_arNCFiles.Length-1;
			}
		}

		public static void ChangeSearchDirection()
		{
			m_bForwardSearch = !(m_bForwardSearch);
		}

		public static int FileIndex
		{
			get 
			{
				return m_nIndex;
			}
			set 
			{
				m_nIndex = value;
			}
		}

		public static String FileName
		{
			get 
			{
				int nLength;
				// Only the first 8 characters of the name are shown: "bracket_left.nc" shows as
				// "bracket_".
				// With no .nc files in the folder the name is empty.
				String FNameFull = m_arNCFiles.Length == 0 ? "" : Path.GetFileNameWithoutExtension(m_arNCFiles[m_nIndex]);
				nLength = FNameFull.Length;
				if(nLength > 8)
					nLength = 8;
				return FNameFull.Substring(0,nLength);
			}
		}

		public static String FilePath
		{
			get 
			{
				return m_arNCFiles.Length == 0 ? null : m_arNCFiles[m_nIndex];
			}
		}

		/// <summary>
		/// Blocks until ENTER, EXIT or ESC. ENTER returns the edited value, EXIT and ESC return
		/// nValue unchanged, and ESC also resets m_nFunction to 0.
		/// </summary>
		public static int GetIntVal(String strDisplay, int nValue)
		{
			int Value;
			int nTemp;
			bool bFirst = true;
			m_bUpdateDisplay = true;
			Value = nValue;

			while(true)
			{
				DisplayBuf = String.Format(strDisplay, Value);

				Thread.Sleep(0);

				// The first pass skips the wait, because the key that started this function is
				// still current. Every later pass blocks for the next key.
				if(m_bUpdateKey)
				{
					WaitForSubcKey.WaitOne();
				}
				m_bUpdateKey = true;

				// 'G' ends a keystroke, and the key acted on is the one seen on the pass before
				// it, held in m_chPrevKey.
				if(m_chKey == 'G')
				{
					m_bUpdateDisplay = true;
					String strTemp;
					switch (m_chPrevKey)
					{
						case '0':
						case '1':
						case '2':
						case '3':
						case '4':
						case '5':
						case '6':
						case '7':
						case '8':
						case '9':
						{
							// The first digit replaces the shown default instead of extending it.
							// A default of 25 followed by 7 gives 7, not 257.
							if(bFirst)
							{
								Value = 0;
								bFirst=false;
							}
							// Each digit is appended as text: 12 then '3' gives "123". A digit that
							// would overflow Int32 is ignored.
							strTemp = string.Format("{0}{1:g}",Value, m_chPrevKey.ToString());
							if(int.TryParse(strTemp, out nTemp))
								Value = nTemp;
							break;
						}

						case MINUS:
						{
							Value = -Value;
							break;
						}

						case ENTER:
						{
							return Value;
						}

						case EXIT:
						{
							return nValue;
						}

						case ESC:
						{
							m_nFunction = 0;
							return nValue;
						}
					}
				}

				m_chPrevKey = m_chKey; 
			}
		}

		public static double GetDoubleVal(String strDisplay, double dValue)
		{
			int nWholeNumberVal=0;
			int nTemp;
			String strFracNumberVal="";
			String strSign="";
			double Value;
			bool bFirst = true;

			// In this method the first MINUS after a digit switches entry to the fraction part, as
			// a decimal point would. A second MINUS negates the value. The fraction is kept as
			// its digits, so 1, MINUS, 0, 5 gives 1.05.
			bool bMinus;	//when'-' char pressed first time
			bool bGotNumber;	//when got Number char first time

			bMinus = false;
			bGotNumber = false;
			m_bUpdateDisplay = true;

			Value = dValue;

			while(true)
			{
				DisplayBuf = String.Format(strDisplay, Value);
				
				if(m_bUpdateKey)
				{
					WaitForSubcKey.WaitOne();
				}
				m_bUpdateKey = true;

				if(m_chKey == 'G')
				{
					m_bUpdateDisplay = true;
					String strTemp;
					switch (m_chPrevKey)
					{
						case '0':
						case '1':
						case '2':
						case '3':
						case '4':
						case '5':
						case '6':
						case '7':
						case '8':
						case '9':
						{
							bGotNumber=true;
							
							if(bFirst)
							{
								strFracNumberVal = "";
								nWholeNumberVal = 0;
								bFirst = false;
							}

							if(bMinus)
							{
								strFracNumberVal += m_chPrevKey;
							}
							else
							{
								strTemp = string.Format("{0:0}{1:g}",nWholeNumberVal, m_chPrevKey.ToString());
								if(int.TryParse(strTemp, out nTemp))
									nWholeNumberVal = nTemp;
							}
							Value = Convert.ToDouble(string.Format("{0}{1:0}.{2}",strSign, nWholeNumberVal, strFracNumberVal), System.Globalization.CultureInfo.InvariantCulture);
							break;
						}

						case MINUS:
						{
							// MINUS before any digit has no effect.
							if(bGotNumber)
							{
								if(bMinus)
								{
									strSign = strSign == "" ? "-" : "";
									Value = Convert.ToDouble(String.Format("{0}{1:0}.{2}",strSign, nWholeNumberVal, strFracNumberVal), System.Globalization.CultureInfo.InvariantCulture);
								}
								else
								{
									bMinus = true;
								}
							}
							break;
						}

						case ENTER:
						{
							return Value;
						}

						case EXIT:
						{
							return dValue;
						}

						case ESC:
						{
							m_nFunction = 0;
							return dValue;
						}
					}
				}

				m_chPrevKey = m_chKey; 
			}
		}

		/// <summary>
		/// Runs the file on the table: the table runs a file stored under its autorun name ('%'
		/// before it, GetAMCFilename), so the file is converted and uploaded under that name on the
		/// table's port, after the table's parameters are read for the conversion.
		/// </summary>
		public void RunFile(string strFilePath)
		{
			if(strFilePath == null)
				return;
			string strTitle = new welnelio.AssemblyInfo().Title;
			MDIMode mdiMode = new MDIMode();
			mdiMode.TryConnectMachine(strTitle, null, null);
			mdiMode.AMCSendFile(strFilePath, new Rs232_AMC().GetAMCFilename(strFilePath, true), strTitle);
		}

		public unsafe bool MoveHead(double dx, double dy, double dz)
		{
			m_TrajectoryCtrl->PtpTrajectory(dx, dy, dz);
			return true;
		}
		public void __dtor()
		{
			GC.SuppressFinalize(this);
		}

		static unsafe SubconsoleCtrl()
		{
			// Unmanaged memory sized for one TrajectoryCtrl, shared by every instance, with
			// nothing in this class ever releasing it. AllocHGlobal leaves it uninitialised, so a
			// new TrajectoryCtrl is stored in it.
			m_TrajectoryCtrl = (TrajectoryCtrl*)Marshal.AllocHGlobal(sizeof(TrajectoryCtrl)).ToPointer();
			*m_TrajectoryCtrl = new TrajectoryCtrl();
			m_soh = (char)1;
			m_stx = (char)2;
			m_etx = (char)3;
			m_eot = (char)4;
			m_etb = (char)23;
			WaitForSubcKey = new AutoResetEvent(false);
			WaitForDisplay = new AutoResetEvent(false);
			m_nSpeed = 0;
			m_bJogging = false;

			m_nTempInteger = 0;
			m_dTempDouble = 0;
		}
	}
}
