using System;
using System.Collections;
using System.Collections.Specialized;
using System.IO;
using System.Windows.Forms;
using garnobex;
using galtarex;

namespace synetec
{
	//	Bits of CPlotMoveTo3D::m_nFlags; bits 3, 4 and 5 mark the I, J and K centre offsets.
	public enum MoveFlags
	{
		moveKeepX = 0x01,
		moveKeepY = 0x02,
		moveKeepZ = 0x04,
		moveClearIJK = ~0x38,
		moveIncremental = 0x40,
		moveDelta = 0x80,
		moveCircleChecked = 0x100
	}

	//	CPlotMoveTo3D::m_nType of the motion words: the G number itself (G0 rapid, G2, G3).
	public enum MoveType
	{
		CNCMOVE_RAPID = 0,
		CNCMOVE_ARCCW = 2,
		CNCMOVE_ARCCCW = 3
	}

	//	CPlotMoveTo3D::m_nType of the other moves; -2 is an M code (CDSAShape::FinalizeShapeHdr).
	public enum Plot_Move
	{
		GCODE_PLOT_3D_MOVE = 1,
		GCODE_SIMPLE_ROTATION = 68,
		GCODE_PLOT_ORIGIN_OFFSET = 92
	}

	/// <summary>
	/// Parses NC (G-code) text into moves (arMoves, CPlotMoveTo3D) and breaks them into straight
	/// lines (arLines, CPlotLineTo3D) for CDSA.
	/// </summary>
	public class CNC
	{
		public ArrayList arMoves;
		public ArrayList arLines;
		private Rs232_AMC m_AMC;

		public CNC(Rs232_AMC AMC)
		{
			m_AMC = AMC;
			arMoves = new ArrayList();
			arLines = new ArrayList();
		}

		/// <summary>
		/// Reads the file, parses it into arMoves and expands the moves into arLines, which it
		/// returns. A bad value throws through CNCCode.ThrowErrorMsg.
		/// </summary>
		public ArrayList ParseNCCode(string strPath, bool bMDI, Rs232_AMC AMC, CCentAccel CentAccel, ProgressBar progressBar, StatusBar statusBar)
		{
			StringCollection strLines = new StringCollection();
			strLines.AddRange(File.ReadAllLines(strPath));
			ParseNCCode(strLines, bMDI, progressBar, statusBar);

			arLines = new ArrayList();
			// The tool starts at the origin; each line starts where the one before it ended.
			CPlotLineTo3D Line = new CPlotLineTo3D();
			foreach (CPlotMoveTo3D Move in arMoves)
			{
				CPlotLineTo3D NewLine = new CPlotLineTo3D(Line);
				NewLine.m_lfRadius = 0.0;
				if (Move.m_nType == -2)
				{
					Move.MCodeToLine(NewLine);
				}
				else if (Move.m_nType == (int)Plot_Move.GCODE_PLOT_ORIGIN_OFFSET)
				{
					continue;
				}
				else if (Move.m_nType == (int)MoveType.CNCMOVE_ARCCW || Move.m_nType == (int)MoveType.CNCMOVE_ARCCCW)
				{
					// The arc adds its inner points; the end point follows with the feed the arc
					// settled on. A full circle by radius moves Start one radius out: the tool
					// goes out to it, round, closes there and comes back to the end.
					CPlotLineTo3D Start = new CPlotLineTo3D(Line);
					int nFirst = arLines.Count;
					Move.ArcMoveToLines3D(Start, arLines, AMC, CentAccel);
					if (Start.GetLength(Line) > 0.0)
					{
						Move.CopyToolingInfo(Start);
						Start.m_lfRadius = Move.m_lfRadius;
						arLines.Insert(nFirst, Start);
						arLines.Add(new CPlotLineTo3D(Start));
					}
					Move.LinearMoveToLine3D(NewLine);
					NewLine.m_lfRadius = Move.m_lfRadius;
					NewLine.m_lfLength = NewLine.GetLength(arLines.Count > 0 ? (CPlotLineTo3D)arLines[arLines.Count - 1] : Line);
				}
				else
				{
					Move.LinearMoveToLine3D(NewLine);
					NewLine.m_lfLength = NewLine.GetLength(Line);
				}
				arLines.Add(NewLine);
				Line = NewLine;
			}
			return arLines;
		}

		/// <summary>
		/// Parses the NC lines into arMoves (CPlotMoveTo3D), one per block with coordinates and one
		/// per M0 or M800. The motion, plane, G90/G91, F, S and T are modal.
		/// </summary>
		public ArrayList ParseNCCode(StringCollection strLines, bool bMDI, ProgressBar progressBar, StatusBar statusBar)
		{
			arMoves = new ArrayList();
			CPlotMoveTo3D Modal = new CPlotMoveTo3D();
			Modal.m_nType = (int)MoveType.CNCMOVE_RAPID;
			Modal.m_lfNormalZ = 1.0;
			// Current programmed position and the G92 offset, in table coordinates.
			double[] lfPos = new double[3];
			double[] lfOffset = new double[3];

			if (progressBar != null)
			{
				progressBar.Minimum = 0;
				progressBar.Maximum = strLines.Count;
				progressBar.Value = 0;
			}
			for (int nLine = 0; nLine < strLines.Count; nLine++)
			{
				CPlotMoveTo3D Move = new CPlotMoveTo3D(Modal);
				Move.m_nLine = nLine;
				Move.m_nFlags &= (int)MoveFlags.moveIncremental;
				Move.m_lfX = Move.m_lfY = Move.m_lfZ = 0.0;
				Move.m_lfCenterX = Move.m_lfCenterY = Move.m_lfCenterZ = Move.m_lfRadius = 0.0;
				bool bMove = false;
				bool bOrigin = false;
				CPlotMoveTo3D MCode = null;

				foreach (CNCCode Code in GetNCCodes(strLines[nLine]))
				{
					switch (Code.m_cCode)
					{
						case 'G':
							int nG = Code.ToInt32(nLine, "G");
							if (nG >= 0 && nG <= 3)
								Move.m_nType = Modal.m_nType = nG;
							else if (nG >= 17 && nG <= 19)
							{
								Modal.m_lfNormalX = Move.m_lfNormalX = (nG == 19) ? 1.0 : 0.0;
								Modal.m_lfNormalY = Move.m_lfNormalY = (nG == 18) ? 1.0 : 0.0;
								Modal.m_lfNormalZ = Move.m_lfNormalZ = (nG == 17) ? 1.0 : 0.0;
							}
							else if (nG == 90)
								Modal.m_nFlags = Move.m_nFlags &= ~(int)MoveFlags.moveIncremental;
							else if (nG == 91)
								Modal.m_nFlags = Move.m_nFlags |= (int)MoveFlags.moveIncremental;
							else if (nG == 92)
								bOrigin = true;
							break;
						case 'X':
							Move.m_lfX = Code.ToDouble(nLine, "X");
							Move.m_nFlags |= (int)MoveFlags.moveKeepX;
							bMove = true;
							break;
						case 'Y':
							Move.m_lfY = Code.ToDouble(nLine, "Y");
							Move.m_nFlags |= (int)MoveFlags.moveKeepY;
							bMove = true;
							break;
						case 'Z':
							Move.m_lfZ = Code.ToDouble(nLine, "Z");
							Move.m_nFlags |= (int)MoveFlags.moveKeepZ;
							bMove = true;
							break;
						case 'I':
						case 'J':
						case 'K':
							int nAxis = Code.m_cCode - 'I';
							double lfCenter = Code.ToDouble(nLine, Code.m_cCode.ToString());
							if (nAxis == 0)
								Move.m_lfCenterX = lfCenter;
							else if (nAxis == 1)
								Move.m_lfCenterY = lfCenter;
							else
								Move.m_lfCenterZ = lfCenter;
							Move.m_nFlags |= (1 << (3 + nAxis)) | (int)MoveFlags.moveDelta;
							bMove = true;
							break;
						case 'R':
							Move.m_lfRadius = Code.ToDouble(nLine, "R");
							bMove = true;
							break;
						case 'F':
							Move.m_lfSpeed = Modal.m_lfSpeed = Code.ToDouble(nLine, "F");
							break;
						case 'S':
							Move.m_nsRPM = Modal.m_nsRPM = (short)Code.ToDouble(nLine, "S");
							break;
						case 'T':
							Move.m_nsTool = Modal.m_nsTool = (short)Code.ToPRITATRATool(nLine);
							Move.m_nsToolType = Modal.m_nsToolType = (short)Code.ToPRITATRAToolType(nLine);
							break;
						case 'M':
							int nM = Code.ToInt32(nLine, "M");
							if (nM == 0 || nM == 800)
							{
								MCode = new CPlotMoveTo3D(Modal);
								MCode.m_nLine = nLine;
								MCode.m_nType = -2;
								// M0 is the pause, M code 999 of the DSA shape.
								MCode.m_nMCodeType = (nM == 0) ? 999 : 800;
							}
							break;
					}
				}

				if (bOrigin)
				{
					// G92: the current position takes the given values.
					Move.m_nType = (int)Plot_Move.GCODE_PLOT_ORIGIN_OFFSET;
					if ((Move.m_nFlags & (int)MoveFlags.moveKeepX) != 0)
						lfOffset[0] = lfPos[0] - Move.m_lfX;
					if ((Move.m_nFlags & (int)MoveFlags.moveKeepY) != 0)
						lfOffset[1] = lfPos[1] - Move.m_lfY;
					if ((Move.m_nFlags & (int)MoveFlags.moveKeepZ) != 0)
						lfOffset[2] = lfPos[2] - Move.m_lfZ;
					arMoves.Add(Move);
				}
				else if (MCode != null && MCode.m_nMCodeType == 800)
				{
					// M800 I<device> J<register> K<value>: write to the auxiliary control.
					MCode.m_byteDeviceAddress = (byte)Move.m_lfCenterX;
					MCode.m_uRegisterAddress = (ushort)Move.m_lfCenterY;
					MCode.m_uRegisterValue = (ushort)Move.m_lfCenterZ;
				}
				else if (bMove)
				{
					double[] lfValue = { Move.m_lfX, Move.m_lfY, Move.m_lfZ };
					for (int i = 0; i < 3; i++)
					{
						if ((Move.m_nFlags & (1 << i)) == 0)
							continue;
						if ((Move.m_nFlags & (int)MoveFlags.moveIncremental) != 0)
							lfPos[i] += lfValue[i];
						else
							lfPos[i] = lfValue[i] = lfValue[i] + lfOffset[i];
					}
					Move.m_lfX = lfValue[0];
					Move.m_lfY = lfValue[1];
					Move.m_lfZ = lfValue[2];
					arMoves.Add(Move);
				}
				if (MCode != null)
					arMoves.Add(MCode);

				if (progressBar != null)
					progressBar.Value = nLine + 1;
				if (statusBar != null)
					statusBar.Text = string.Format("Reading Line {0} of {1}", nLine + 1, strLines.Count);
			}
			return arMoves;
		}

		/// <summary>
		/// Splits one NC line into its words: a letter and the number after it. Comments in
		/// brackets and after ';' are skipped.
		/// </summary>
		private ArrayList GetNCCodes(string strLine)
		{
			ArrayList arCodes = new ArrayList();
			CNCCode Code = null;
			bool bComment = false;
			for (int i = 0; i < strLine.Length; i++)
			{
				char c = char.ToUpper(strLine[i]);
				if (c == ';')
					break;
				if (bComment || c == '(')
				{
					bComment = (c != ')');
					Code = null;
				}
				else if (c >= 'A' && c <= 'Z')
				{
					Code = new CNCCode();
					Code.m_cCode = c;
					Code.m_nStartChar = (uint)i;
					Code.m_nEndChar = (uint)i;
					arCodes.Add(Code);
				}
				else if (Code != null && (char.IsDigit(c) || c == '.' || c == '-' || c == '+'))
				{
					Code.m_strCodeVal += c;
					Code.m_nEndChar = (uint)i;
				}
				else
				{
					Code = null;
				}
			}
			return arCodes;
		}

		/// <summary>
		/// Lists the lines (arLines) in the view's columns: type, flags, tool, RPM, speed, X, Y, Z,
		/// radius, length, M code, device, register address and value.
		/// </summary>
		public void GetLVArLines(ListView lstView)
		{
			foreach (CPlotLineTo3D Line in arLines)
			{
				ListViewItem lvi = new ListViewItem(Line.m_nType.ToString());
				lvi.SubItems.Add(string.Format("{0:X}", Line.m_nFlags));
				lvi.SubItems.Add(Line.m_nsTool.ToString());
				lvi.SubItems.Add(Line.m_nsRPM.ToString());
				lvi.SubItems.Add(string.Format("{0:0.000}", Line.m_lfSpeed));
				lvi.SubItems.Add(string.Format("{0:0.000}", Line.m_lfX));
				lvi.SubItems.Add(string.Format("{0:0.000}", Line.m_lfY));
				lvi.SubItems.Add(string.Format("{0:0.000}", Line.m_lfZ));
				lvi.SubItems.Add(string.Format("{0:0.000}", Line.m_lfRadius));
				lvi.SubItems.Add(string.Format("{0:0.000}", Line.m_lfLength));
				lvi.SubItems.Add(Line.m_nMCodeType.ToString());
				lvi.SubItems.Add(Line.m_byteDeviceAddress.ToString());
				lvi.SubItems.Add(Line.m_uRegisterAddress.ToString());
				lvi.SubItems.Add(Line.m_uRegisterValue.ToString());
				lstView.Items.Add(lvi);
			}
		}

		/// <summary>
		/// Lists the moves (arMoves): NC line, type, flags, tool, RPM, speed, X, Y, Z, centre X,
		/// Y, Z, radius and sweep angle.
		/// </summary>
		public void GetLVArMoves(ListView lstView)
		{
			foreach (CPlotMoveTo3D Move in arMoves)
			{
				ListViewItem lvi = new ListViewItem((Move.m_nLine + 1).ToString());
				lvi.SubItems.Add(Move.m_nType.ToString());
				lvi.SubItems.Add(string.Format("{0:X}", Move.m_nFlags));
				lvi.SubItems.Add(Move.m_nsTool.ToString());
				lvi.SubItems.Add(Move.m_nsRPM.ToString());
				lvi.SubItems.Add(string.Format("{0:0.000}", Move.m_lfSpeed));
				lvi.SubItems.Add(string.Format("{0:0.000}", Move.m_lfX));
				lvi.SubItems.Add(string.Format("{0:0.000}", Move.m_lfY));
				lvi.SubItems.Add(string.Format("{0:0.000}", Move.m_lfZ));
				lvi.SubItems.Add(string.Format("{0:0.000}", Move.m_lfCenterX));
				lvi.SubItems.Add(string.Format("{0:0.000}", Move.m_lfCenterY));
				lvi.SubItems.Add(string.Format("{0:0.000}", Move.m_lfCenterZ));
				lvi.SubItems.Add(string.Format("{0:0.000}", Move.m_lfRadius));
				lvi.SubItems.Add(string.Format("{0:0.000}", Move.m_lfAngle));
				lstView.Items.Add(lvi);
			}
		}
	}
}
