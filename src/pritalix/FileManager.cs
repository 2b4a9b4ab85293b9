/*
 * Runs a pendant menu loop that never returns. Each pass shows the current file name and index as
 * a Ready line, blocks until a key arrives, and then acts on that key. Keys are handed over
 * through static state on SubconsoleCtrl. The serial reader stores the key in m_chKey and sets
 * WaitForSubcKey, which releases the wait here.
 */
using System;
using System.IO.Ports;

namespace pritalix
{
	/// <summary>
	/// FileManager ----------------------------------------------------
	/// </summary>
	public class FileManager
	{
		public FileManager()
		{
		}
		public static void Main(SubconsoleCtrl aSubcCtrl)
		{
			SubconsoleCtrl.InitFileArray();
			SubconsoleCtrl.m_bUpdateDisplay = true;
			SubconsoleCtrl.m_bUpdateKey = true;
			
			while(true)
			{
				string strFileName = SubconsoleCtrl.FileName;
				int iIndex = SubconsoleCtrl.FileIndex;
				SubconsoleCtrl.DisplayBuf = String.Format("(T1) {0} {1} Ready ", strFileName, iIndex);
				
				SubconsoleCtrl.WaitForSubcKey.WaitOne();
				
				switch (SubconsoleCtrl.m_chKey)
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
					// Digit keys are accepted but change nothing, so the loop simply redraws the
					// Ready line and waits again.
					break;
					case 'F':
						SubconsoleCtrl.UpdateFileIndex();
						SubconsoleCtrl.m_bUpdateDisplay = true;
						SubconsoleCtrl.m_bUpdateKey = true;
					break;
					case 'G':
						SubconsoleCtrl.m_bUpdateDisplay = false;
					break;
					case 'H':
						SubconsoleCtrl.ChangeSearchDirection();
						SubconsoleCtrl.UpdateFileIndex();
						SubconsoleCtrl.m_bUpdateDisplay = true;
						SubconsoleCtrl.m_bUpdateKey = true;
					break;
					case 'N':
						Function.Main(aSubcCtrl);
						SubconsoleCtrl.m_bUpdateKey = true;
					break;
					default:
						SubconsoleCtrl.m_bUpdateKey = true;
					break;
				}
			}
		}

		~FileManager()
		{
		}
	} //end of class FileManager
} //end of namespace
