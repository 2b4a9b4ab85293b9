/*
 * Holds a multiple-tools flag, Y and Z offset counts, and sixteen Tool entries. The constructor
 * fills in defaults, and setting Value with a reply whose second character is 'A' replaces them
 * with fields parsed at fixed offsets. Offsets and bit depths are stored as raw counts and
 * converted to user units by the calibration-based getters and setters. GetStrToolInfo writes
 * everything back as text.
 */
using System;
using System.Collections;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace quadetix
{
	/// <summary>
	/// Summary description for ToolInfo.
	/// </summary>
	public class ToolInfo
	{
		private bool m_bIsMultipleTools;
		private string m_strValue;
		private int m_nAMCYOffset;
		private int m_nAMCZOffset;
		private ArrayList arrayToolInfo;

		public ToolInfo()
		{
			m_bIsMultipleTools = false;
			m_nAMCYOffset = 0;
			m_nAMCZOffset = 0;
			Trace.WriteLine("*********************Start Set Default Value");
			Trace.WriteLine(String.Format("{0:X8} ", m_bIsMultipleTools));
			Trace.WriteLine(String.Format("{0:X8} ", m_nAMCYOffset));
			Trace.WriteLine(String.Format("{0:X8} ", m_nAMCZOffset));
			
			arrayToolInfo = new ArrayList();
			Tool lTool;
			// The list always holds sixteen entries, matching the fixed loops in Value and
			// GetStrToolInfo.
			UInt32 uToolsLeft = 16;
			do
			{
				lTool = new Tool();
				lTool.ToolPosition = 0;
				lTool.BitIndex = 1;
				lTool.BitDepth = 0;
				lTool.Description = "Single Tool";
				int itemp = lTool.ToolPosition;
				Trace.WriteLine(String.Format("{0:X8} ", itemp )  );
				itemp = lTool.BitIndex;
				Trace.WriteLine(String.Format("{0:X8} ", itemp) );
				itemp = lTool.BitDepth ;
				Trace.WriteLine(String.Format("{0:X8} ", itemp) );
				Trace.WriteLine(String.Format("{0} ",  lTool.Description ) );
				arrayToolInfo.Add( lTool);
				--uToolsLeft;
			} while (uToolsLeft > 0);
			Trace.WriteLine("*********************End Set Default Value");
			return;
		}
		public string Value
		{
			get 
			{
				return this.m_strValue;
			}
			set 
			{
				m_strValue = value;
				// A null value, or one without 'A' at index 1, leaves the flag, offsets and tools
				// unchanged, though the raw string is stored either way; a non-null value shorter
				// than two characters throws on the index check.
				if (value != null)
				{
					if (value[1] == 'A')
					{
						// Any nonzero flag word means multiple tools.
						this.m_bIsMultipleTools = (UInt32.Parse(value.Substring(3 , 8),System.Globalization.NumberStyles.HexNumber )  == 0 ) ? false : true;
						m_nAMCYOffset = (int)(UInt32.Parse(value.Substring(11, 8),System.Globalization.NumberStyles.HexNumber ) );
						m_nAMCZOffset = (int)(UInt32.Parse(value.Substring(19, 8),System.Globalization.NumberStyles.HexNumber ));
						// Each tool takes 39 characters starting at index 27, three 8-digit hex
						// words followed by a 15-character description, so a full reply needs 27 +
						// 16 * 39 = 651 characters.
						int nIndex = 27;
						Trace.WriteLine("*********************Start Load ToolInfo Values ");
						Trace.WriteLine(String.Format("{0:X8} ", m_bIsMultipleTools));
						Trace.WriteLine(String.Format("{0:X8} ", m_nAMCYOffset) );
						Trace.WriteLine(String.Format("{0:X8} ", m_nAMCZOffset) );
						// A fresh list is built here, so a parse replaces the previous tools
						// rather than appending to them.
						this.arrayToolInfo = new System.Collections.ArrayList();
						Tool lTool;
						UInt32 uToolsLeft = 16;
						do
						{
							lTool = new Tool();
							lTool.ToolPosition = (int)(UInt32.Parse(value.Substring(nIndex, 8),System.Globalization.NumberStyles.HexNumber ));
							nIndex += 8;
							lTool.BitIndex = (int)UInt32.Parse(value.Substring(nIndex, 8),System.Globalization.NumberStyles.HexNumber );
							nIndex += 8;
							lTool.BitDepth = (int)UInt32.Parse(value.Substring(nIndex, 8),System.Globalization.NumberStyles.HexNumber );
							nIndex += 8;
							lTool.Description = value.Substring(nIndex, 15);
							nIndex += 15;
							int itemp = lTool.ToolPosition;
							Trace.WriteLine(String.Format("{0:X8} ", itemp) );
							itemp = lTool.BitIndex;
							Trace.WriteLine(String.Format("{0:X8} ", itemp) );
							itemp = lTool.BitDepth ;
							Trace.WriteLine(String.Format("{0:X8} ", itemp) );
							Trace.WriteLine(String.Format("{0} ", lTool.Description ) );
							 
							this.arrayToolInfo.Add(lTool);
							--uToolsLeft;
						} while (uToolsLeft > 0);
						 
						Trace.WriteLine("*******************End Load ToolInfo Values From Machine");
					}
					else
					{
						Trace.WriteLine("*******************Load ToolInfo Default Values");
					}
				}
				else
				{
					Trace.WriteLine("*******************Load ToolInfo Default Values");
				}
			}
		}
		public bool IsMultipleTools
		{
			// MarshalAs specification must be attached to the bool variable
			[return: MarshalAs(UnmanagedType.U1)]
			get 
			{
				return m_bIsMultipleTools;
			}
			[param: MarshalAs(UnmanagedType.U1)]
			set 
			{
				m_bIsMultipleTools = value;
			}
		}
		/// <summary>
		/// 6.103515625E-05 equals 1/16384, the Z scale MachineInfo uses; raw 16384 with dZCalib and
		/// dUnitScale both 25.4 gives 1.0. SetZOffset is the rounded inverse.
		/// </summary>
		public double GetZOffset(double dZCalib, double dUnitScale)
		{
			return (m_nAMCZOffset * ((dUnitScale / dZCalib) * 6.103515625E-05));
		}		
		public void SetZOffset(double dValue, double dZCalib, double dUnitScale)
		{
			m_nAMCZOffset = (int)(dValue / dUnitScale * dZCalib * 16384.0 + 0.5);
			return;
		}
		/// <summary>
		/// This works the same way as the Z pair but with 1/65536, the Y scale.
		/// </summary>
		public double GetYOffset(double dYCalib, double dUnitScale)
		{
			return (m_nAMCYOffset * ((dUnitScale / dYCalib) * 1.52587890625E-05));
		}
		public void SetYOffset(double dValue, double dYCalib, double dUnitScale)
		{
			m_nAMCYOffset = (int)(dValue / dUnitScale * dYCalib * 65536.0 + 0.5);
			return;
		}
		public int GetBitIndex(int nIndex)
		{
			return ((Tool )arrayToolInfo[nIndex] ).BitIndex ;
		}
		public void SetBitIndex(int nBitIndex, int nIndex)
		{
			((Tool)(arrayToolInfo[nIndex])).BitIndex = nBitIndex;
		}
		public void SetToolDescription(string strDescription, int nIndex)
		{
			((Tool)(arrayToolInfo[nIndex])).Description = strDescription;
		}
		public string GetToolDescription(int nIndex)
		{
			return ((Tool)(arrayToolInfo[nIndex])).Description;
		}
		public int GetToolPosition(int nIndex)
		{
			return ((Tool)(arrayToolInfo[nIndex])).ToolPosition;
		}
		public void SetToolPosition(int nToolPosition, int nIndex)
		{
			Tool lTool = (Tool)(arrayToolInfo[nIndex]);
			lTool.ToolPosition = nToolPosition;
			arrayToolInfo[nIndex] = lTool;
		}
		/// <summary>
		/// Bit-depth counts carry no 16384 factor: depth 254 with dZCalib 25.4 and dUnitScale 1
		/// gives 10.
		/// </summary>
		public double GetToolBitDepth(int nIndex, double dZCalib, double dUnitScale)
		{
			return (((Tool)(arrayToolInfo[nIndex])).BitDepth * (dUnitScale / dZCalib));
		}
		public void SetToolBitDepth(double dBitDepth, int nIndex, double dZCalib, double dUnitScale)
		{
			((Tool)(arrayToolInfo[nIndex])).BitDepth = (int)((dBitDepth / dUnitScale) * dZCalib + 0.5);
		}
		public string GetStrDWordHex(UInt32 uInt32Val)
		{
			return String.Format("{0:X8} ", uInt32Val );
		}

		/// <summary>
		/// Writes the flag as 0 or 1, then both offsets, then each tool's three words and its
		/// padded description. Every word is followed by a space but the description is not, so
		/// each tool adds 42 characters and the whole text is 27 + 16 * 42 = 699.
		/// </summary>
		public string GetStrToolInfo( double dUnitScale )
		{
			string strToolInfo;
			strToolInfo = "";
			int itemp;
			itemp = (m_bIsMultipleTools) ? 1 : 0;
			strToolInfo = strToolInfo + String.Format("{0:X8} ", itemp );
			strToolInfo = strToolInfo + String.Format("{0:X8} ", m_nAMCYOffset );
			strToolInfo = strToolInfo + String.Format("{0:X8} ", m_nAMCZOffset );
			Trace.WriteLine("*********************Get Value============================");
			Trace.WriteLine( String.Format("{0:X8} ", m_bIsMultipleTools ) );
			Trace.WriteLine( String.Format("{0:X8} ", m_nAMCYOffset ) );
			Trace.WriteLine( String.Format("{0:X8} ", m_nAMCZOffset ) );
			Tool lTool;
			for ( int index = 0; index < 16 ; index++ )
			{
				// Reads indexes 0 to 15 and relies on the list holding sixteen Tool objects.
				lTool = (Tool)(arrayToolInfo[index]);
				itemp = lTool.ToolPosition;
				strToolInfo = strToolInfo + String.Format("{0:X8} ",  itemp );
				itemp = lTool.BitIndex;
				strToolInfo = strToolInfo + String.Format("{0:X8} ", itemp );
				itemp = lTool.BitDepth ;
				strToolInfo = strToolInfo + String.Format("{0:X8} ", itemp );
				strToolInfo = strToolInfo + lTool.Description;
				Trace.WriteLine(String.Format("Index {0} ", index) );
				itemp = lTool.ToolPosition;
				Trace.WriteLine(String.Format("ToolPosition {0:X8} {0}", itemp) );
				itemp = lTool.BitIndex;
				Trace.WriteLine(String.Format("BitIndex {0:X8} {0}", itemp) );
				itemp = lTool.BitDepth ;
				Trace.WriteLine(String.Format("BitDepth {0:X8} {0}", itemp) );
				Trace.WriteLine(String.Format("Description {0} ", lTool.Description) );
			} 
			Trace.WriteLine("*********************End Get Value");
			 

			return strToolInfo;

		}
	}
}
