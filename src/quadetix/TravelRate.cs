/*
 * Wraps one travel-rate code, default 34, written as eight hex digits plus a space and read back
 * from the first eight characters.
 */
using System;

namespace quadetix
{
	/// <summary>
	/// Summary description for TravelRate.
	/// </summary>
	public class TravelRate
	{
		public TravelRate()
		{
			nTravelRate = 34;
		}

	 
		public string Value 
		{
			get 
			{
				string str = String.Format("{0:X8} ",this.nTravelRate);
				return str;
	 
			}
			set 
			{
				this.nTravelRate = (int)UInt32.Parse(value.Substring(0,8),System.Globalization.NumberStyles.HexNumber);
			}
		}
		public int nTravelRate;
	}
}
