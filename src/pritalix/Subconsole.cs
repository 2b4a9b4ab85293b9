/*
 * Runs the pendant's key loop, which never returns. Each pass puts a Ready line with the current
 * file name and index in DisplayBuf, flags the display for update, waits for a key and dispatches
 * it. Rs232Subconsole.Open starts this loop on a background thread, and keys arrive through
 * m_chKey and WaitForSubcKey, which the serial reader sets. Only 'G' has an effect, and what it
 * does depends on the key pressed before it.
 */
using System;

namespace pritalix
{
	public class Subconsole
	{
		/// <summary>
		/// Shared instance passed to Function.Main and used to run the chosen file; every other
		/// SubconsoleCtrl member used here is static.
		/// </summary>
		public static SubconsoleCtrl m_SubcCtrl = new SubconsoleCtrl();
		/// <summary>
		/// Key from the previous pass, which 'G' acts on, so a command is entered as a key followed
		/// by 'G'.
		/// </summary>
		public static char m_chPrevKey;
		
		public Subconsole()
		{
		}
		
		public static void Main()
		{
			SubconsoleCtrl.InitFileArray();
			SubconsoleCtrl.m_bUpdateKey = true;
			
			while(true)
			{
				string strFileName = SubconsoleCtrl.FileName;
				int iIndex = SubconsoleCtrl.FileIndex;
				SubconsoleCtrl.DisplayBuf = String.Format("(T1) {0} {1} Ready ", strFileName, iIndex);
				SubconsoleCtrl.m_bUpdateDisplay = true;				
				// The flag is set again right after the wait, so the wait is skipped only if other
				// code clears it between passes, and then the previous key is dispatched again.
				if(SubconsoleCtrl.m_bUpdateKey)
				{
					SubconsoleCtrl.WaitForSubcKey.WaitOne();
				}
				SubconsoleCtrl.m_bUpdateKey = true;
				
				switch(SubconsoleCtrl.m_chKey)
				{
					case '1':
					break;
					case '2':
					break;
					case '3':
					break;
					case '4':
					break;
					case '5':
					break;
					case '6':
					break;
					case '7':
					break;
					case '8':
					break;
					case '9':
					break;
					case 'A':
					break;
					case 'B':
					break;
					case 'C':
					break;
					case 'D':
					break;
					case 'E':
					break;
					case 'F':
					break;
					case 'G':
						SubconsoleCtrl.m_bUpdateDisplay = true;
						// Example: 'S' then 'G' runs the file at FilePath, and 'F' then 'G' moves
						// the file index. 'G' then 'G' does nothing, because the previous key is
						// 'G'.
						switch(m_chPrevKey)
						{
							case '1':
								break;
							case '2':
								break;
							case '3':
								break;
							case '4':
								break;
							case '5':
								break;
							case '6':
								break;
							case '7':
								break;
							case '8':
								break;
							case '9':
								break;
							case 'A':
								break;
							case 'B':
								break;
							case 'C':
								break;
							case 'D':
								break;
							case 'E':
								break;
							case 'F':
								SubconsoleCtrl.UpdateFileIndex();
								break;
							case 'G':
								break;
							case 'H':
								SubconsoleCtrl.ChangeSearchDirection();
								break;
							case 'I':
								break;
							case 'J':
								break;
							case 'K':
								break;
							case 'L':
								break;
							case 'M':
								break;
							case 'N':
								Function.Main(m_SubcCtrl);
								break;
							case 'O':
								break;
							case 'P':
								break;
							case 'Q':
								break;
							case 'R':
								break;
							case 'S':
								m_SubcCtrl.RunFile(SubconsoleCtrl.FilePath);
								break;
							case 'T':
								break;
							case 'U':
								break;
							case 'V':
								break;
							case 'W':
								break;
							case 'X':
								break;
							case 'Y':
								break;
							case 'Z':
								break;
						}
						break;
					case 'H':
					break;
					case 'I':
					break;
					case 'J':
					break;
					case 'K':
					break;
					case 'L':
					break;
					case 'M':
						break;
					case 'N':
						break;
					case 'O':
						break;
					case 'P':
						break;
					case 'Q':
						break;
					case 'R':
						break;
					case 'S':
						break;
					case 'T':
						break;
					case 'U':
						break;
					case 'V':
						break;
					case 'W':
						break;
					case 'X':
						break;
					case 'Y':
						break;
					case 'Z':
						break;
				}
				// Stored after every key, including keys with no case, so any key pressed between
				// a command and 'G' replaces that command.
				m_chPrevKey = SubconsoleCtrl.m_chKey;
			}
		}
		
		~Subconsole()
		{
		}
	} //end of class Subconsole
} //end of namespace
