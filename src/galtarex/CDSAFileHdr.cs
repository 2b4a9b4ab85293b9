/*
 * Converts a fixed-layout header record between a 96-digit hex string, its fifteen typed fields
 * and 48 raw bytes. The Value setter and getter walk the fields in the same order at the same
 * offsets and widths. Text read in with the setter therefore comes back from the getter with the
 * same digits, in upper case. BinValue hands the getter's text to GetBytes, the static helper that
 * CDSAShapeHdr also uses for its bytes.
 */
using System;
using System.Collections;
using System.Text;
using System.Diagnostics;

namespace galtarex
{
	/// <summary>
	/// Summary description for DSAFileHdr.
	/// </summary>
	public class CDSAFileHdr
	{	     
		public int  nXMBL ;
		public int  nYMBL ;
		public int  nXMTR ;
		public int  nYMTR ;
		public short nsMaxDim;
		public short nsToolFlag;
		public int  nNumShapes;
		public short nsDSAVer;
		public int  nComp;
		public int  nTabOffset;
		public int  nFillet;
		public int  nKnifeOffset;
		public short nZero1;
		public short nsDim;
		public short nZero2;

		//constructors/destructors
		public CDSAFileHdr() {}

		public string Value
		{
			set
			{
				// Each 8-digit field is parsed unsigned and then cast, so FFFFFFFF becomes -1
				// instead of overflowing. The 4-digit fields do the same through UInt16 and short.
				// Offsets run contiguously from 0 to 96, so the input needs at least 96 digits or
				// Substring throws, and characters past 96 are ignored.
				this.nXMBL   = (int)UInt32.Parse(value.Substring(0,8), System.Globalization.NumberStyles.HexNumber);
				this.nYMBL   = (int)UInt32.Parse(value.Substring(8,8), System.Globalization.NumberStyles.HexNumber);
				this.nXMTR   = (int)UInt32.Parse(value.Substring(16,8), System.Globalization.NumberStyles.HexNumber);
				this.nYMTR   = (int)UInt32.Parse(value.Substring(24,8), System.Globalization.NumberStyles.HexNumber);
				this.nsMaxDim = (short)UInt16.Parse(value.Substring(32,4), System.Globalization.NumberStyles.HexNumber);
				this.nsToolFlag = (short)UInt16.Parse(value.Substring(36,4), System.Globalization.NumberStyles.HexNumber);
				this.nNumShapes = (int)UInt32.Parse(value.Substring(40,8), System.Globalization.NumberStyles.HexNumber);		
				this.nsDSAVer = (short)UInt16.Parse(value.Substring(48,4), System.Globalization.NumberStyles.HexNumber);
				this.nComp   = (int)UInt32.Parse(value.Substring(52,8), System.Globalization.NumberStyles.HexNumber);		
				this.nTabOffset  = (int)UInt32.Parse(value.Substring(60,8), System.Globalization.NumberStyles.HexNumber);
				this.nFillet  = (int)UInt32.Parse(value.Substring(68,8), System.Globalization.NumberStyles.HexNumber);
				this.nKnifeOffset = (int)UInt32.Parse(value.Substring(76,8), System.Globalization.NumberStyles.HexNumber);		
				this.nZero1  = (short)UInt16.Parse(value.Substring(84,4), System.Globalization.NumberStyles.HexNumber);
				this.nsDim   = (short)UInt16.Parse(value.Substring(88,4), System.Globalization.NumberStyles.HexNumber);
				this.nZero2  = (short)UInt16.Parse(value.Substring(92,4), System.Globalization.NumberStyles.HexNumber);		
			}

			get
			{
				StringBuilder dh = new StringBuilder();
				// X8 and X4 write a negative value as its two's-complement bits at the field's
				// width, for example -1 as FFFFFFFF or FFFF, which the setter's unsigned parse
				// turns back into -1.
				dh.Append(string.Format("{0:X8}", this.nXMBL));
				dh.Append(string.Format("{0:X8}", this.nYMBL));
				dh.Append(string.Format("{0:X8}", this.nXMTR));
				dh.Append(string.Format("{0:X8}", this.nYMTR));
				dh.Append(string.Format("{0:X4}", this.nsMaxDim));
				dh.Append(string.Format("{0:X4}", this.nsToolFlag));
				dh.Append(string.Format("{0:X8}", this.nNumShapes));
				dh.Append(string.Format("{0:X4}", this.nsDSAVer));
				dh.Append(string.Format("{0:X8}", this.nComp ));
				dh.Append(string.Format("{0:X8}", this.nTabOffset));
				dh.Append(string.Format("{0:X8}", this.nFillet));
				dh.Append(string.Format("{0:X8}", this.nKnifeOffset));
				dh.Append(string.Format("{0:X4}", this.nZero1));
				dh.Append(string.Format("{0:X4}", this.nsDim));
				dh.Append(string.Format("{0:X4}", this.nZero2));

				return dh.ToString();
			}
		}

		/// <summary>
		/// The 48 bytes of Value, two hex digits a byte in the same order (as the uploaded file).
		/// </summary>
		public byte[] BinValue
		{
			get { return GetBytes(Value); }
		}

		public static byte[] GetBytes(string strHex)
		{
			// Each byte takes two characters, most significant digit first, so 12345678 gives
			// 0x12, 0x34, 0x56, 0x78. An odd-length string drops its last character, an empty
			// string gives an empty array, and a non-hex pair makes Byte.Parse throw.
			byte[] bytes = new byte[strHex.Length / 2];
			for (int i = 0; i < bytes.Length; i++)
				bytes[i] = Byte.Parse(strHex.Substring(2 * i, 2), System.Globalization.NumberStyles.HexNumber);
			return bytes;
		}

		public void Int32ToBytes(ArrayList arBinaryDSA, Int32 nValue)
		{
		}

		public void PrepareBinaryDSAHdr(Array arBinaryDSA)
		{
		}

		public void Trace()
		{
			System.Diagnostics.Trace.WriteLine(string.Format(" {0}\r\n", "debug shape header"));
		}
	}
}
