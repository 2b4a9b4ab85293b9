/*
 * Holds a flash info record parsed from a text line and sets a connection flag from the second
 * character of that line.
 */
using System;

namespace quadetix
{
	/// <summary>
	/// Summary description for FlashInfo
	/// </summary>
	public class FlashInfo
	{

		// Constructors
		public FlashInfo()
		{
			uID = 0;
			uTimeOn = 0;
			uAMCVer = 0;
			uDSAVer = 0;
			bMachineConnected = false;
		}

		public string Value
		{
			get
			{	

				// Return as though we received it over the serial port
				string strFlashInfo = string.Format("{0:X4} {1:X4} {2:X4} ", uID, uTimeOn, uAMCVer);
				strFlashInfo += string.Format("{0:X4}", uDSAVer);

				return strFlashInfo;
			}

			set
			{
				// A null line changes nothing, and a one-character line leaves the flag as it is.
				// A line shorter than 38 characters updates only the flag.
				if ( null != value )
				{
					//  Determin if the AMC version contains an 'A'
					if (value.Length > 1)
					{
						if (value[1] == 'A')
							bMachineConnected = true;
						else
							bMachineConnected = false;
					}
					if ( value.Length > 37 )
					{
						// The four 8-digit fields sit at offsets 3, 12, 21 and 30, with one
						// separator character between them, so the last one ends at 38.
						uID = UInt32.Parse(value.Substring(3, 8), System.Globalization.NumberStyles.HexNumber);
						uTimeOn = UInt32.Parse(value.Substring(12, 8), System.Globalization.NumberStyles.HexNumber);
						uAMCVer = UInt32.Parse(value.Substring(21, 8), System.Globalization.NumberStyles.HexNumber);
						uDSAVer = UInt32.Parse(value.Substring(30, 8), System.Globalization.NumberStyles.HexNumber);
					}
				}

			}
		}

		public bool IsMachineConnected {get{ return bMachineConnected;}}
		public uint uID;
		public uint uTimeOn;
		public uint uAMCVer;
		public uint uDSAVer;
		public bool bMachineConnected;
	}
}
