/*
 * Holds a shape header record split across two hex strings. Value carries 52 digits (26 bytes) of
 * start position, vertex count, flag, tool, feed rate and split fields, and Value2 carries 8
 * digits for nsVSpeed and nsRPM. The two setters touch separate fields, so a full load needs both.
 * BinValue joins both getters' output into 30 bytes through CDSAFileHdr.GetBytes.
 */
using System;
using System.Text;

namespace galtarex
{
	/// <summary>
	/// Summary description for CDSAShapeHdr.
	/// </summary>
	public class CDSAShapeHdr
	{
		public int nXStart;
		public int nYStart;
		public int nVtxCnt;
		public short nsShapeFlag;
		public short nsToolNum;
		public volatile short nsFeedRate;
		public int nZStart;
		public int nSplit;
		public short nsVSpeed;
		public short nsRPM;

		/// <summary>
		/// Copies all ten fields, including the two that only Value2 reads and writes.
		/// </summary>
		public CDSAShapeHdr(CDSAShapeHdr dsaShapeHdr)
		{
			nXStart = dsaShapeHdr.nXStart;
			nYStart = dsaShapeHdr.nYStart;
			nVtxCnt = dsaShapeHdr.nVtxCnt;
			nsShapeFlag = dsaShapeHdr.nsShapeFlag;
			nsToolNum = dsaShapeHdr.nsToolNum;
			nsFeedRate = dsaShapeHdr.nsFeedRate;
			nZStart = dsaShapeHdr.nZStart;
			nSplit = dsaShapeHdr.nSplit;
			nsVSpeed = dsaShapeHdr.nsVSpeed;
			nsRPM = dsaShapeHdr.nsRPM;

		}

		public CDSAShapeHdr()
		{
		}

		public string Value
		{
			// Int32.Parse with HexNumber reads eight digits as raw bits, so FFFFFFFF gives -1
			// without overflow. The input needs at least 52 characters.
			set
			{
				// Translate string to individual fields
				this.nXStart = Int32.Parse(value.Substring(0, 8), System.Globalization.NumberStyles.HexNumber);
				this.nYStart = Int32.Parse(value.Substring(8, 8), System.Globalization.NumberStyles.HexNumber) ;		
				this.nVtxCnt = Int32.Parse(value.Substring(16, 8), System.Globalization.NumberStyles.HexNumber);		
				// Four digits read as Int32 give 0 to 65535, and the cast to short wraps the upper
				// half, so FFFF becomes -1. This matches the getter's X4 output.
				this.nsShapeFlag = (short)Int32.Parse(value.Substring(24, 4), System.Globalization.NumberStyles.HexNumber);
				this.nsToolNum = (short)Int32.Parse(value.Substring(28, 4), System.Globalization.NumberStyles.HexNumber);
				this.nsFeedRate = (short)Int32.Parse(value.Substring(32, 4), System.Globalization.NumberStyles.HexNumber);
				this.nZStart = Int32.Parse(value.Substring(36, 8), System.Globalization.NumberStyles.HexNumber);
				this.nSplit = Int32.Parse(value.Substring(44, 8), System.Globalization.NumberStyles.HexNumber);
			}

			get
			{
				StringBuilder sb = new StringBuilder();

				// Translate fields to string
				sb.Append(string.Format("{0:X8}", this.nXStart));
				sb.Append(string.Format("{0:X8}", this.nYStart));
				sb.Append(string.Format("{0:X8}", this.nVtxCnt));
				sb.Append(string.Format("{0:X4}", this.nsShapeFlag));
				sb.Append(string.Format("{0:X4}", this.nsToolNum));
				sb.Append(string.Format("{0:X4}", this.nsFeedRate));
				sb.Append(string.Format("{0:X8}", this.nZStart));
				sb.Append(string.Format("{0:X8}", this.nSplit));

				return sb.ToString();
			}
		}

		/// <summary>
		/// The 30 bytes of Value then Value2, as HexDump writes them.
		/// </summary>
		public byte[] BinValue
		{
			get { return CDSAFileHdr.GetBytes(Value + Value2); }
		}

		public string Value2
		{
			set
			{
				// Translate string to individual fields
				this.nsVSpeed = (short)Int32.Parse(value.Substring(0, 4), System.Globalization.NumberStyles.HexNumber);
				// Reads only the first eight characters; anything after them is ignored.
				this.nsRPM = (short)Int32.Parse(value.Substring(4, 4), System.Globalization.NumberStyles.HexNumber);
			}

			get
			{
				StringBuilder sb = new StringBuilder();

				// Translate fields to string
				sb.Append(string.Format("{0:X4}", this.nsVSpeed));
				sb.Append(string.Format("{0:X4}", this.nsRPM));

				return sb.ToString();
			}
		}

	}
}
