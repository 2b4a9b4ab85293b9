/*
 * Holds two acceleration codes, defaulting to 14 and 335, and converts them to and from text: get
 * writes each as eight uppercase hex digits and a space, and set strips spaces and parses both.
 */
using System;

namespace quadetix
{
	/// <summary>
	/// Summary description for AccelFactorExtra.
	/// </summary>
	public class AccelFactorExtra
	{
		public AccelFactorExtra()
		{
			nSeekSensorAccel = 14;
			nPlungeAccel = 335;
		}  
		public string Value 
		{
			get 
			{
				string str = String.Format("{0:X8} {1:X8} ", 
						this.nSeekSensorAccel,
						this.nPlungeAccel) ;
				return str;
			}
			set 
			{
				value = value.Replace(" ", "");
				this.nSeekSensorAccel = (int)UInt32.Parse(value.Substring(0,8),System.Globalization.NumberStyles.HexNumber);
				this.nPlungeAccel = (int)UInt32.Parse(value.Substring(8,8),System.Globalization.NumberStyles.HexNumber);
			}
		}
		public int nSeekSensorAccel;
		public int nPlungeAccel;
	}
}
