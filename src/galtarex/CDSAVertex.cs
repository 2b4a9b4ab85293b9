/*
 * Holds one vertex's X, Y and Z as 16-bit values plus a feed rate, and converts them to and from
 * 4-digit hex fields. Value exchanges X, Y and Z, and Value2D exchanges only X and Y. Value3DNC
 * appends the feed rate for output only, so the feed rate changes only through the field or a
 * constructor.
 */
using System;
using System.Text;

namespace galtarex
{
	/// <summary>
	/// Summary description for CDSAVertex.
	/// </summary>
	public class CDSAVertex
	{
		public short nX;
		public short nY;
		public short nZ;
		public short nsFeedRate;

		// Constructor
		public CDSAVertex(CDSAVertex dsaVertex)
		{
			nX = dsaVertex.nX;
			nY = dsaVertex.nY;
			nZ = dsaVertex.nZ;
			nsFeedRate = dsaVertex.nsFeedRate;
		}

		// Constructor
		public CDSAVertex()
		{
			nX = 0;
			nY = 0;
			nZ = 0;
			// This default shows up only in Value3DNC output, since no setter reads a feed rate.
			nsFeedRate = 50;
		}


		// Ascii representation
		public string Value
		{
			set
			{
				// Translate string to individual fields

				this.nX =  Int16.Parse(value.Substring(0, 4), System.Globalization.NumberStyles.HexNumber);
				this.nY = Int16.Parse(value.Substring(4,4), System.Globalization.NumberStyles.HexNumber);		
				// Z is read only when more than eight characters are given. An 8-digit string
				// leaves nZ as it was, and 9 to 11 characters make Substring throw. A 16-digit
				// Value3DNC string sets X, Y and Z and ignores the feed rate.
				if (value.Length > 8)
					this.nZ = Int16.Parse(value.Substring(8,4), System.Globalization.NumberStyles.HexNumber);	
			}

			get
			{
				StringBuilder sb = new StringBuilder();

				// Translate fields to string
				sb.Append(string.Format("{0:X4}", this.nX));
				sb.Append(string.Format("{0:X4}", this.nY));
				sb.Append(string.Format("{0:X4}", this.nZ));


				return sb.ToString();
			}
		}

		// Ascii representation
		public string Value3DNC
		{
			get
			{
				StringBuilder sb = new StringBuilder();

				// Translate fields to string
				sb.Append(string.Format("{0:X4}", this.nX));
				sb.Append(string.Format("{0:X4}", this.nY));
				sb.Append(string.Format("{0:X4}", this.nZ));
				sb.Append(string.Format("{0:X4}", this.nsFeedRate));

				return sb.ToString();
			}
		}

		// Ascii representation
		public string Value2D
		{
			set
			{
				// Translate string to individual fields

				this.nX =  Int16.Parse(value.Substring(0, 4), System.Globalization.NumberStyles.HexNumber);
				this.nY = Int16.Parse(value.Substring(4,4), System.Globalization.NumberStyles.HexNumber);		
			}

			get
			{
				StringBuilder sb = new StringBuilder();

				// Translate fields to string
				sb.Append(string.Format("{0:X4}", this.nX));
				sb.Append(string.Format("{0:X4}", this.nY));

				return sb.ToString();
			}
		}

	}
}
