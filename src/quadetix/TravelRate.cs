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
				UInt32 value4 = UInt32.Parse(value.Substring(0,8),System.Globalization.NumberStyles.HexNumber);
				this.nTravelRate = (int)(value4);
			}
		}
		public int nTravelRate;
	}
}
