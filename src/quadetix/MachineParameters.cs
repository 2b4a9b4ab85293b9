/*
 * Groups the per-machine data holders, and adds small parsers that read fields from fixed
 * positions in reply strings: an OS version, memory counts, and a file size with checksum.
 * MachineParameters creates one instance of each holder.
 */
using System;
using System.Runtime.InteropServices;

namespace quadetix
{
	public class OSVersionInfo
	{
		public OSVersionInfo()
		{
			OSVersion = "";			
			bMachineHasOS=false;
		}
		public string Value
		{
			get { return OSVersion;}
			set 
			{
				// The flag is cleared first, so a rejected reply, one that is too short or has no
				// 'A' at index 1, reports no OS but keeps the previous version text.
				bMachineHasOS=false;
				if((value != null) && (value.Length >6))
				{
					if(value[1]  == 'A') 
					{
						OSVersion = value.Substring(3,4);
						bMachineHasOS=true;
					};
					 
				}
			}
		}
		public bool IsMachineHasOS 
		{ 
			// MarshalAs specification must be attached to the bool variable
			[return: MarshalAs(UnmanagedType.U1)]
			get  {  return  bMachineHasOS;  }
		}

		/// <summary>
		/// The version text is parsed with the current culture, and anything that fails, including
		/// the initial empty string, reads as 9.9, the threshold MachineInfo uses to switch
		/// acceleration formulas.
		/// </summary>
		public double TheOSVersionNumber
		{
			get
			{
				double dblResult;
				try 
				{
					dblResult = System.Convert.ToDouble(OSVersion);
				}
				catch(System.Exception )
				{
					dblResult = 9.9;
				}
				return dblResult;
			}
		}
		public string OSVersion;
		public bool bMachineHasOS;
	}


	public class MemInfo
	{
		public MemInfo()
		{
		}
		public string Value
		{
			set {
					// Two hex words are read after a four-character prefix; get writes them back
					// without that prefix and without spaces.
					nMemAvailable = (int)UInt32.Parse(value.Substring(4,8), System.Globalization.NumberStyles.HexNumber);
					nBlockNumber = (int)UInt32.Parse(value.Substring(12,8), System.Globalization.NumberStyles.HexNumber);
				}
			get{return String.Format("{0:X8}{1:X8}", nMemAvailable, nBlockNumber);}
		}
		public int nMemAvailable;
		public int nBlockNumber;
	}
	public class FileInfo
	{
		public FileInfo()
		{
		}
		public string Value
		{
			set {
					nFileSize = (int)UInt32.Parse(value.Substring(4,8), System.Globalization.NumberStyles.HexNumber);
					// The checksum is read only when the size is positive, so a zero-size reply
					// may end after character 12.
					if(nFileSize > 0)
						nCheckSum = (int)UInt32.Parse(value.Substring(12,8), System.Globalization.NumberStyles.HexNumber);
					else
						nCheckSum = 0;
				}
			get
			{
					return String.Format("{0:X8}{1:X8}", nFileSize, nCheckSum);
			}
		}
		public int nFileSize;
		public int nCheckSum;
	}


	public class MachineParameters
	{
		public FlashInfo flashinfo;
		public MachineInfo machineinfo;
		public OSVersionInfo osversioninfo;
		public ToolInfo toolinfo;
		public MemInfo meminfo;
		public FileInfo fileinfo;

		public MachineParameters()
		{
			flashinfo = new FlashInfo();
			machineinfo = new MachineInfo();
			osversioninfo = new OSVersionInfo();
			toolinfo = new ToolInfo();
			meminfo = new MemInfo();
			fileinfo = new FileInfo();
		}

		public void Save()
		{
		}		
	}
}
