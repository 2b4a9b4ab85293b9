/*
 * Keeps four positions of four integer codes each, and converts them to and from hex text with 8
 * digits per code. The Value setter rebuilds the list from the text; the getter writes it back
 * with a space after each word, and the setter strips those spaces, so the two round-trip. The
 * indexed getters and setters edit entries in place and rely on the list already being filled.
 */
using System;
using System.Collections;
 

namespace quadetix
{
	/// <summary>
	/// Summary description for PositionSettings.
	/// </summary>
	public class PositionSettings
	{
		public int nMaxPosition;
		public ArrayList arrayPosition;
		public PositionSettings()
		{
			arrayPosition = new ArrayList();
			nMaxPosition = 4;
			// nMaxPosition has to be assigned before this line because the setter loops on it; the
			// zero string creates four all-zero entries, so indexed access works before any reply
			// is loaded.
			this.Value = new string('0', 32 * nMaxPosition);

		}
		public string Value
		{
			get 
			{
				string str = "";
				Position lpos;
				int index = 0;
				if (index < nMaxPosition)
				{
					do
					{
						lpos = arrayPosition[index] as Position;
						str = str + String.Format("{0:X8} ", lpos.nToolType );
						str = str + String.Format("{0:X8} ", lpos.nSpare );
						str = str + String.Format("{0:X8} ", lpos.nXOffset);
						str = str + String.Format("{0:X8} ", lpos.nYOffset);
						index += 1;
					} while (index < nMaxPosition);
				}
				return str;
			}
			set 
			{
				// After spaces are removed, at least 32 hex digits per position are required;
				// shorter text makes Substring throw after the list has already been cleared.
				int pos = 0;
				value = value.Replace(" ", "");
				this.arrayPosition.Clear();
				Position lpos;
				int index = 0;
				if (0 < nMaxPosition) 
				{
					do 
					{
						lpos = new Position();
						lpos.nToolType = (int)(UInt32.Parse(value.Substring(pos, 8),System.Globalization.NumberStyles.HexNumber));
						pos += 8;
						lpos.nSpare = (int)(UInt32.Parse(value.Substring(pos,8),System.Globalization.NumberStyles.HexNumber));
						pos += 8;
						lpos.nXOffset = (int)(UInt32.Parse(value.Substring(pos,8),System.Globalization.NumberStyles.HexNumber));
						pos += 8;
						lpos.nYOffset = (int)(UInt32.Parse(value.Substring(pos,8),System.Globalization.NumberStyles.HexNumber));
						pos += 8;
						this.arrayPosition.Add(lpos);
						index += 1;
					} while (index < nMaxPosition);
				}
 
			}
		}
		/// <summary>
		/// nIndex must be between 0 and nMaxPosition - 1, otherwise the ArrayList indexer throws.
		/// </summary>
		public int GetToolType(int nIndex)
		{
			return ((Position)arrayPosition[nIndex]).nToolType;
		}
		public void SetToolType(int nToolType, int nIndex)
		{
			((Position)arrayPosition[nIndex]).nToolType  = nToolType;
		}
		public int GetSpare(int nIndex)
		{
			return ((Position)(arrayPosition[nIndex])).nSpare ;
		}
		public void SetSpare(int nSpare, int nIndex)
		{
			((Position)(arrayPosition[nIndex])).nSpare = nSpare ;
		}
		public int GetXOffset(int nIndex)
		{
			return ((Position)(arrayPosition[nIndex])).nXOffset ;
		}
		public void SetXOffset(int nXOffset, int nIndex)
		{
			((Position)(arrayPosition[nIndex])).nXOffset = nXOffset ;
		}
		public int GetYOffset(int nIndex)
		{
			return ((Position)(arrayPosition[nIndex])).nYOffset ;
		}
		public void SetYOffset(int nYOffset, int nIndex)
		{
			((Position)(arrayPosition[nIndex])).nYOffset = nYOffset ;
		}
	}


}
