using System;
using System.Threading;
using System.Runtime.InteropServices;
using System.IO.Ports;
using System.Diagnostics;
using garnobex;

namespace pritalix
{
	public class Rs232Subconsole : Rs232
	{
		Thread m_ReaderThread;
		Thread m_MotionThread;
		
		static char m_soh = '\x01';
		static char m_stx = '\x02';
		static char m_etx = '\x03';
		static char m_eot = '\x04';
		static char m_etb = '\x17';
		
		public Rs232Subconsole()
		{
		}
		
		/// <summary>
		/// Opens the pendant's line and starts its key loop, Subconsole.Main, on its own thread:
		/// the loop blocks on key events while the form's timers read the keys and write the display.
		/// </summary>
		public void Open(int nPort)
		{
			Open(nPort, 19200, 8, DataParity.Parity_None, DataStopBit.StopBit_1, 4096);
			SubconsoleCtrl.Rs232Subc = this;
			m_ReaderThread = new Thread(new ThreadStart(Subconsole.Main));
			m_ReaderThread.IsBackground = true;
			m_ReaderThread.Start();
		}
		
		/// <summary>
		/// Display text goes out as one frame: SOH 'c' ETX text ETB hh EOT, hh the checksum of
		/// SOH..text in two upper-case hex digits.
		/// </summary>
		public void WriteSubconsole(string strText)
		{
			string strFrame = m_soh.ToString() + 'c' + m_etx + strText;
			Write(strFrame + m_etb + GetChecksum(strFrame).ToString("X2") + m_eot);
		}
		
		/// <summary>
		/// Closes the port first so the reader stops getting data before its thread is aborted.
		/// </summary>
		new public void Close()
		{
			base.Close();
			if(m_ReaderThread != null)
			{
				m_ReaderThread.Abort();
			}			
		}
		
		// update subconsole display.....
		public void UpdateDisplayRs232(System.Object sender, EventArgs e)
		{
			if(SubconsoleCtrl.m_bUpdateDisplay == true)
			{
				// Cleared before the text is read, so text set while it is written goes out on
				// the next tick.
				SubconsoleCtrl.m_bUpdateDisplay = false;
				WriteSubconsole(SubconsoleCtrl.m_strDisplay);
			}
		}
		
		public void CheckRs232(System.Object sender, EventArgs e)
		{
			char[] rs232data = new char[64];
			int iCount;
			iCount = 0;			
			try
			{
				// Reads one byte at a time until Read throws; the batch is only handled in the
				// catch, so a read that ends without an exception drops the bytes.
				while(Read(1)!= -1)
				{
					// Strips bit 7 so only 7-bit characters reach key conversion.
					rs232data[iCount] = (char)(InputStream[0] & 0x7F);
					iCount++;
				}
			}
			catch(Exception)
			{
				if(iCount != 0)
				{
					ClearInputBuffer();
					// An 8-byte frame carries one key at offset 3; 16 bytes are two frames, with
					// the second key at offset 11.
					if((iCount == 8) || (iCount == 16))
					{
						ProcessSubconsoleKey(rs232data[3]);
					}
					if(iCount == 16)
					{
						ProcessSubconsoleKey(rs232data[11]);
					}
				}
			}
		}
		
		private void ExtractSubconsoleKey(string strData)
		{
			SubconsoleCtrl.m_chKey = ConvertKey(strData[3]);
			Trace.WriteLine(String.Format("Subconsole Key Pressed " + SubconsoleCtrl.m_chKey));
			SubconsoleCtrl.m_bUpdateKey = true;
			SubconsoleCtrl.WaitForSubcKey.Set();
			Thread.Sleep(0);
		}
					
		private void ProcessSubconsoleKey([MarshalAs(UnmanagedType.U2)] char chSubcKey)
		{
			SubconsoleCtrl.m_chKey = ConvertKey(chSubcKey);
			SubconsoleCtrl.m_bUpdateKey = true;
			SubconsoleCtrl.WaitForSubcKey.Set();
			// Pauses so the waiting loop can take this key before a second key in the same batch
			// overwrites m_chKey.
			Thread.Sleep(20);
		}
		
		
		
		private void UpdateDisplay()
		{
			if(SubconsoleCtrl.UpdateDisplay)
			{
				WriteSubconsole(SubconsoleCtrl.DisplayBuf);
				SubconsoleCtrl.m_bUpdateDisplay = false;
			}
		}
		
		private void DisplayMain()
		{
			while(true)
			{
				SubconsoleCtrl.WaitForDisplay.WaitOne();
				if(SubconsoleCtrl.m_bUpdateDisplay)
				{
					WriteSubconsole(SubconsoleCtrl.m_strDisplay);
				}
			}
		}
		
		public delegate void TaskDelegate();
		
		private void MotionMain()
		{
			int iCount = 0;
			while(true)
			{
				if(SubconsoleCtrl.Jogging)
				{
					Trace.WriteLine(String.Format("Key xxxx" + SubconsoleCtrl.m_chKey + " "));
					SubconsoleCtrl.DisplayBuf = String.Format("Jog" + iCount++);
				}
			}
		}
		
		[return: MarshalAs(UnmanagedType.U2)]
		private char ConvertKey([MarshalAs(UnmanagedType.U2)] char chKey)
		{
			// Pad codes '0'-'9' and 'A'-'H' index this table; any code past 'H' maps to the last
			// entry, 'G'.
			string strRemap = "F123S456A789NH0EGG";
			
			// Example: 'C' (67) minus '0' (48) gives 19, then minus 7 gives 12, which maps to 'N'.
			int iKey = chKey - '0';
			if(iKey > 9)
				iKey -= 7;	// uppercase A to F conversion.
			if(iKey > 17)
				iKey = 17;	// out of range
				   
			return(strRemap[iKey]);
		}
		
		/// <summary>
		/// Sums the character codes modulo 256; example "AB" is 65+66 = 131.
		/// </summary>
		private byte GetChecksum(string Buffer)
		{
			int i;
			byte uCheckSum = 0;
			for(i = 0; i < Buffer.Length; i++)
			{
				uCheckSum = (byte)((uint)Buffer[i] + uCheckSum);
			}
			
			return uCheckSum;
		}

		~Rs232Subconsole()
		{
		}
		
	} //end of class Rs232Subconsole
} //end of namespace
