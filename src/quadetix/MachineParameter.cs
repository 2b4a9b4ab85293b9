using System;

/// <summary>
/// Summary description for MachineParameter.
/// </summary>

namespace quadetix
{
	/// <summary>
	/// Summary description for AccelFactor.
	/// </summary>
	public class AccelFactor
	{
		/// <summary>
		/// With the defaults, the getter returns "0000000E 0000014F ", which is 14 and 335 as 8 hex
		/// digits, each followed by a space.
		/// </summary>
		public int nLinear;
		public int nCentripetal;
		public AccelFactor()
		{
			nLinear = 14;
			nCentripetal = 335;
		}

		public string Value
		{
			get
			{	

				// Return as though we received the data over the serial port
				string s = String.Format("{0:X8} {1:X8} ", nLinear, nCentripetal);
				return s;
			}

			// Reads 8-digit fields at offsets 0 and 8 once the spaces are dropped, so at least 16
			// digits are needed. The unsigned parse followed by the cast keeps all 32 bits.
			set
			{
				//  We will convert the datum from the serial port into the members, value is 
				// assumed to be one line with single space delimiters starting at the beginning

				// Read the data from the datum as it comes in, packed or spaced
				value = value.Replace(" ", "");
				nLinear =  (int)UInt32.Parse(value.Substring(0, 8), System.Globalization.NumberStyles.HexNumber);
				nCentripetal =  (int)UInt32.Parse(value.Substring(8, 8), System.Globalization.NumberStyles.HexNumber);
			}
		}

	}

	/// <summary>
	/// Summary description for Calibration.
	/// </summary>
	public class Calibration
	{
		public int nx;
		public int ny;
		public int nz;

		public Calibration()
		{
			nx = 3285315;
			ny = 3285315;
			nz = 5160315;
		}

		public string Value
		{
			// Needs at least 24 digits, since fields are read at offsets 0, 8 and 16 once the spaces
			// are dropped.
			set
			{
				//  We will convert the datum from the serial port into the members, value is 
				// assumed to be one line with single space delimiters starting at the beginning

				// Read the data from the datum as it comes in, packed or spaced
				value = value.Replace(" ", "");
				this.nx   = (int)UInt32.Parse(value.Substring(0, 8), System.Globalization.NumberStyles.HexNumber);
				this.ny = (int)UInt32.Parse(value.Substring(8, 8), System.Globalization.NumberStyles.HexNumber);
				this.nz   = (int)UInt32.Parse(value.Substring(16, 8), System.Globalization.NumberStyles.HexNumber);
			}

			// Writes three fields of 8 hex digits, each followed by a space, for 27 characters.
			get
			{	
				// Return as though we received it over the serial port
				string strVal = string.Format("{0:X8} {1:X8} {2:X8} ",this.nx, this.ny, this.nz);
				return strVal;
			}
		}

	}

	/// <summary>
	/// Summary description for Origin.
	/// </summary>
	public class Origin
	{
		public int nx;
		public int ny;
		public int nz;
		/// <summary>
		/// There are no defaults, so all three start at zero until Value is set.
		/// </summary>
		public Origin()
		{
		}

		public string Value
		{
			set
			{
				//  We will convert the datum from the serial port into the members, value is 
				// assumed to be one line with single space delimiters starting at the beginning

				// Read the data from the datum as it comes in, packed or spaced
				value = value.Replace(" ", "");
				this.nx   = (int)UInt32.Parse(value.Substring(0, 8), System.Globalization.NumberStyles.HexNumber);
				this.ny = (int)UInt32.Parse(value.Substring(8, 8), System.Globalization.NumberStyles.HexNumber);
				this.nz   = (int)UInt32.Parse(value.Substring(16, 8), System.Globalization.NumberStyles.HexNumber);	
			
			}

			get
			{	
				// Return as though we received it over the serial port
				string strVal = string.Format("{0:X8} {1:X8} {2:X8} ",this.nx, this.ny, this.nz);
				return strVal;
			}
		}

	}

	/// <summary>
	/// Summary description for Pause.
	/// </summary>
	public class Pause
	{
		public int nCorner;
		public int nStart;

		public Pause()
		{
			nCorner = 2;
			nStart = 2;
		}

		/// <summary>
		/// Reads 8-digit fields at offsets 0 and 8 once the spaces are dropped, so at least 16
		/// digits are needed.
		/// </summary>
		public string Value
		{
			set
			{
				//  We will convert the datum from the serial port into the members, value is 
				// assumed to be one line with single space delimiters starting at the beginning

				// Read the data from the datum as it comes in, packed or spaced
				value = value.Replace(" ", "");
				this.nCorner   = (int)UInt32.Parse(value.Substring(0, 8), System.Globalization.NumberStyles.HexNumber);
				this.nStart = (int)UInt32.Parse(value.Substring(8, 8), System.Globalization.NumberStyles.HexNumber);
			}

			get
			{	
				// Return as though we received it over the serial port
				string strVal = string.Format("{0:X8} {1:X8} ",this.nCorner, this.nStart);
				return strVal;
			}
		}

	}

	/// <summary>
	/// Summary description for Speed.
	/// </summary>
	public class Speed
	{
		public int nIntRate;
		public int nVSpeed;
		public Speed()
		{
			nIntRate = 34;
			nVSpeed = 797;
		}

		/// <summary>
		/// Reads 8-digit fields at offsets 0 and 8 once the spaces are dropped, so at least 16
		/// digits are needed.
		/// </summary>
		public string Value
		{
			set
			{
				//  We will convert the datum from the serial port into the members, value is 
				// assumed to be one line with single space delimiters starting at the beginning

				// Read the data from the datum as it comes in, packed or spaced
				value = value.Replace(" ", "");
				this.nIntRate   = (int)UInt32.Parse(value.Substring(0, 8), System.Globalization.NumberStyles.HexNumber);
				this.nVSpeed = (int)UInt32.Parse(value.Substring(8, 8), System.Globalization.NumberStyles.HexNumber);
			}

			get
			{	
				// Return as though we received it over the serial port
				string strVal = string.Format("{0:X8} {1:X8} ",this.nIntRate, this.nVSpeed);
				return strVal;
			}
		}

	}
 
	/// <summary>
	/// Summary description for TableSize.
	/// </summary>
	public class TableSize
	{
		public int nx;
		public int ny;
		public int nz;

		public TableSize()
		{
			nx = 152796;
			ny = 76398;
			nz = 64000;
		}

		/// <summary>
		/// Reads 8-digit fields at offsets 0, 8 and 16 once the spaces are dropped, so at least 24
		/// digits are needed.
		/// </summary>
		public string Value
		{
			set
			{
				//  We will convert the datum from the serial port into the members, value is 
				// assumed to be one line with single space delimiters starting at the beginning

				// Read the data from the datum as it comes in, packed or spaced
				value = value.Replace(" ", "");
				this.nx   = (int)UInt32.Parse(value.Substring(0, 8), System.Globalization.NumberStyles.HexNumber);
				this.ny = (int)UInt32.Parse(value.Substring(8, 8), System.Globalization.NumberStyles.HexNumber);
				this.nz   = (int)UInt32.Parse(value.Substring(16, 8), System.Globalization.NumberStyles.HexNumber);
			}

			get
			{	
				// Return as though we received it over the serial port
				string strVal = string.Format("{0:X8} {1:X8} {2:X8} ",this.nx, this.ny, this.nz);
				return strVal;
			}
		}

	}

	// Units := byte; 
	// This ranges from 1 (English) to 2 (Metric)
	//
	// ArcError := byte;	
	// ConfigVer := Integer;
	// MinLength := short;
	// DriverType := byte; //1 = Digital
	public class UnitsAndResolution
	{
		public int nUnits;
		public int nArcError;
		public int nConfigVer;
		public int nMinLength;
		public int nDriverType;

		public UnitsAndResolution()
		{
			nUnits = 1;
			nArcError = 6;
			nConfigVer = 900;
			nMinLength = 6;
			nDriverType = 1;
		}

		public string Value
		{
			// Reads five 8-digit fields at offsets 0 through 32 once the spaces are dropped, so at
			// least 40 digits are needed. The getter writes 45, nine per field including the
			// trailing space.
			set
			{
				//  We will convert the datum from the serial port into the members, value is 
				// assumed to be one line with single space delimiters starting at the beginning
				// get the 5 values from the line

				// Read the data from the datum as it comes in, packed or spaced
				value = value.Replace(" ", "");
				this.nUnits   = (int)UInt32.Parse(value.Substring(0, 8), System.Globalization.NumberStyles.HexNumber);
				this.nArcError = (int)UInt32.Parse(value.Substring(8, 8), System.Globalization.NumberStyles.HexNumber);
				this.nConfigVer   = (int)UInt32.Parse(value.Substring(16, 8), System.Globalization.NumberStyles.HexNumber);
				this.nMinLength   = (int)UInt32.Parse(value.Substring(24, 8), System.Globalization.NumberStyles.HexNumber);
				this.nDriverType   = (int)UInt32.Parse(value.Substring(32, 8), System.Globalization.NumberStyles.HexNumber);
			}

			get
			{	
				// Return as though we received it over the serial port
				string strVal = string.Format("{0:X8} ",this.nUnits);
				strVal += string.Format("{0:X8} {1:X8} ",this.nArcError, this.nConfigVer);
				strVal += string.Format("{0:X8} {1:X8} ",this.nMinLength, this.nDriverType);
				return strVal;
			}
		}
	}

	/// <summary>
	/// Summary description for MachineName.
	/// </summary>
	public class MachineName
	{
		/// <summary>
		/// This may hold more than eight characters, because only the getter trims it.
		/// </summary>
		public string strMachineName;

		public MachineName()
		{
			// The default is already eight characters, so the getter adds a single space.
			strMachineName = "None    ";
		}

		public string Value
		{
			// The value is stored exactly as given. After a null value, the getter throws when it
			// reads Length.
			set
			{
				// Eight Byte Values
				strMachineName = value;
			}

			get
			{
				string strOutputString = strMachineName;

				// make sure we only send eight bytes.
				if ( strOutputString.Length > 8)
					strOutputString = strMachineName.Substring(0,8);

				// The result is always nine characters: up to eight name characters plus trailing
				// spaces. For example, a six-character name gains three spaces.
				strOutputString = strOutputString.PadRight(9, ' ');

				return strOutputString;
			}

		}

	}

	/// <summary>
	/// Summary description for Position.
	/// </summary>
	public class Position
	{
		// We support the eight possible tool types
		// 1 = Strip Cutter
		// 2 = Generic Reverse Oriented Tool
		// 3 = Strip Half Kiss
		// 4 = Snap Cutter
		// 5 = Forward Half Kiss
		// 6 = Tab Cutter
		// 7 = Flute Embosser
		// 8 = (Spare)

		public int nToolType ;
		/// <summary>
		/// There are no defaults, so the tool type, spare and offsets all start at zero.
		/// </summary>
		public int nSpare ;

		// The coordinates as (0,0) as it applies to the stepper motors
		// physically on the X and Y axis
		public int nXOffset ;
		public int nYOffset ;

		public Position()
		{
		}

	}
}
