/*
 * Converts a list of 3D plot lines into shapes of vertices under one file header. It then serves
 * them two ways: as a text dump to a file, or as binary headers and blocks for a reader that polls
 * while conversion runs. ConvertToDSA walks the lines, opening and closing shapes as it goes,
 * widening the material extents and OR-ing tool numbers into the tool flag; FinalizeDSAHdr then
 * scales the extents by the AMC calibration into the header. The Wait methods sleep in 50 ms steps
 * until a shape or block exists, and IsMoreShape answers false only once m_bConvertComplete is
 * set. CDSAFile writes the dump to a named file or to a fixed file in the current directory.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.Text;
using System.Windows.Forms;
//------------------------------------------------------------------------
namespace galtarex		
{
	//	CDSA::nsMaxDim of the 3D NC vertex form (HexDump)
	public enum DSAMaxDim
	{
		/// <summary>
		/// HexDump picks the Value3DNC vertex text when nsMaxDim equals this value, and the
		/// constructor makes it the default.
		/// </summary>
		xyz = 3
	}

	public partial class CDSA
	{
		/// <summary>
		/// The shape being filled during ConvertToDSA; null between shapes, which makes the next
		/// feed move open a new one.
		/// </summary>
		private CDSAShape				m_dsaShape;
		/// <summary>
		/// Extents are in the lines' units before calibration and start at 0, so the box always
		/// contains the origin: if every X lies between 2 and 5, m_dXMBL stays 0.
		/// </summary>
		private double					m_dXMBL;
		private double					m_dYMBL;
		private double					m_dXMTR;
		private double					m_dYMTR;
		/// <summary>
		/// False while ConvertToDSA runs and true once the header is finalized; IsMoreShape relies
		/// on it.
		/// </summary>
		private bool					m_bConvertComplete;
		/// <summary>
		/// Calibration source stored by InitializeDSAHdr; the display methods divide stored counts
		/// by its dXCalib, dYCalib and dZCalib.
		/// </summary>
		private garnobex.Rs232_AMC		m_AMC;			

		public CDSAFileHdr				dsaFileHdr; 
		/// <summary>
		/// Holds CDSAShape objects; SplitShapeVertexCountOverMax replaces the whole list.
		/// </summary>
		public ArrayList				arShapes; 
		public synetec.CNC			m_CNC;
		
		public CDSA()
		{
			dsaFileHdr	= new CDSAFileHdr();
			arShapes	= new ArrayList();
			m_dXMBL = 0.0;
			m_dYMBL = 0.0;
			m_dXMTR = 0.0;
			m_dYMTR = 0.0;
			// These setters write through to dsaFileHdr, so they must follow its creation above.
			nsToolFlag = 0;
			m_bConvertComplete		= false;				
			nsMaxDim	= (short)DSAMaxDim.xyz;
			nsDSAVer	= 3;
		}
		#region DSA Member Variables
		public string HdrValue {set{dsaFileHdr.Value = value;}}

		/// <summary>
		/// Each header property forwards to dsaFileHdr and has no storage of its own.
		/// </summary>
		public int nXMBL 
		{
			get{return dsaFileHdr.nXMBL;}
			set{dsaFileHdr.nXMBL = value;}
		}

		public int nYMBL 
		{
			get{return dsaFileHdr.nYMBL;}
			set{dsaFileHdr.nYMBL = value;}
		}

		public int nXMTR 
		{
			get{return dsaFileHdr.nXMTR;}
			set{dsaFileHdr.nXMTR = value;}
		}

		public int nYMTR 
		{
			get{return dsaFileHdr.nYMTR;}
			set{dsaFileHdr.nYMTR = value;}
		}

		public short nsMaxDim 
		{
			get{return dsaFileHdr.nsMaxDim;}
			set{dsaFileHdr.nsMaxDim = value;}
		}

		public short nsToolFlag 
		{
			get{return dsaFileHdr.nsToolFlag;}
			set{dsaFileHdr.nsToolFlag = value;}
		}

		public int nNumShapes 
		{
			get{return dsaFileHdr.nNumShapes;}
			set{dsaFileHdr.nNumShapes = value;}
		}

		public short nsDSAVer 
		{
			get{return dsaFileHdr.nsDSAVer;}
			set{dsaFileHdr.nsDSAVer = value;}
		}

		public int nComp 
		{
			get{return dsaFileHdr.nComp;}
			set{dsaFileHdr.nComp = value;}
		}

		public int nTabOffset 
		{
			get{return dsaFileHdr.nTabOffset;}
			set{dsaFileHdr.nTabOffset = value;}
		}

		public int nFillet 
		{
			get{return dsaFileHdr.nFillet;}
			set{dsaFileHdr.nFillet = value;}
		}

		public int nKnifeOffset 
		{
			get{return dsaFileHdr.nKnifeOffset;}
			set{dsaFileHdr.nKnifeOffset = value;}
		}

		public short nZero1 
		{
			get{return dsaFileHdr.nZero1;}
			set{dsaFileHdr.nZero1 = value;}
		}

		public short nsDim 
		{
			get{return dsaFileHdr.nsDim;}
			set{dsaFileHdr.nsDim = value;}
		}

		public short nZero2 
		{
			get{return dsaFileHdr.nZero2;}
			set{dsaFileHdr.nZero2 = value;}
		}
		#endregion
		#region Member Functions - Public
		/// <summary>
		/// One block per 80 vertices plus one, so 160 vertices give 3, 79 give 1 and an empty shape
		/// still gives 1.
		/// </summary>
		public int GetTotalBlocks(int nShapeIndex)
		{
			CDSAShape dsaShape = (arShapes[nShapeIndex] as CDSAShape);
			return (dsaShape.arVertices.Count/80+1);
		}
		public int GetTotalShapes()
		{
			return arShapes.Count;
		}

		#region ListView display related DSA
		public ListViewItem GetLVDSAFHItem(string strDescription, string strValue)
		{
			ListViewItem lvi = new ListViewItem(strDescription);
			lvi.SubItems.Add(strValue);
			return lvi;
		}
		public void GetLVDSAFileHdr(ListView lstView)
		{
			// Shows nothing until InitializeDSAHdr has supplied an AMC, even though these values
			// do not use it.
			if(m_AMC != null)
			{
				lstView.Items.Add(GetLVDSAFHItem("Material Bottom Left(X)", nXMBL.ToString()));
				lstView.Items.Add(GetLVDSAFHItem("Material Bottom Left(Y)", nYMBL.ToString()));
				lstView.Items.Add(GetLVDSAFHItem("Material Top Right(X)", nXMTR.ToString()));
				lstView.Items.Add(GetLVDSAFHItem("Material Top Right(Y)", nYMTR.ToString()));
				lstView.Items.Add(GetLVDSAFHItem("Max Dimension of Job", nsMaxDim.ToString()));
				lstView.Items.Add(GetLVDSAFHItem("Tool Flag for Job", nsToolFlag.ToString()));
				lstView.Items.Add(GetLVDSAFHItem("Number of Shapes", nNumShapes.ToString()));
				lstView.Items.Add(GetLVDSAFHItem("DSA File Version", nsDSAVer.ToString()));
				lstView.Items.Add(GetLVDSAFHItem("2D(0) or 3D(1) Flag", nsDim.ToString()));
			}
		}
		
		public void GetLVDSAShapeHdr(ListView lstView, uint uIndex)
		{
			if(m_AMC != null)
			{
				CDSAShape dsaShape = (arShapes[(int)uIndex] as CDSAShape);
				// Counts divided by calibration give positions shown to three decimals: nXStart
				// 2540 with dXCalib 1000 shows 2.540.
				double	dXStart	= (dsaShape.nXStart/m_AMC.dXCalib);
				double	dYStart	= (dsaShape.nYStart/m_AMC.dYCalib);

				lstView.Items.Add(GetLVDSAFHItem("Starting X Value", string.Format("{0:0.000}",dXStart)));
				lstView.Items.Add(GetLVDSAFHItem("Starting Y Value", string.Format("{0:0.000}",dYStart)));
				lstView.Items.Add(GetLVDSAFHItem("Vertex Count", dsaShape.nVtxCnt.ToString()));
				lstView.Items.Add(GetLVDSAFHItem("Shape Flag", dsaShape.nsShapeFlag.ToString()));
				lstView.Items.Add(GetLVDSAFHItem("Tool Reference", dsaShape.nsToolNum.ToString()));
				lstView.Items.Add(GetLVDSAFHItem("Feed Rate", dsaShape.nsFeedRate.ToString()));
				double	dZStart	= (dsaShape.nZStart/m_AMC.dZCalib);
				lstView.Items.Add(GetLVDSAFHItem("Starting Z Value", string.Format("{0:0.000}",dZStart)));
				lstView.Items.Add(GetLVDSAFHItem("Split Value", dsaShape.nSplit.ToString()));
				lstView.Items.Add(GetLVDSAFHItem("Tool Plunge Speed", dsaShape.nsVSpeed.ToString()));
				lstView.Items.Add(GetLVDSAFHItem("Router RPM", dsaShape.nsRPM.ToString()));
			}
		}
		
		/// <summary>
		/// Vertex X, Y and Z are added to a running position that starts at the shape's start, so
		/// start 1.000 with X values 0.5 then -0.2 shows 1.500 then 1.300.
		/// </summary>
		public void GetLVDSAShapeVtx(ListView lstView, uint uIndex)
		{
			CDSAShape dsaShape = (arShapes[(int)uIndex] as CDSAShape);
			
			double	dXStart	= (dsaShape.nXStart/m_AMC.dXCalib);
			double	dYStart	= (dsaShape.nYStart/m_AMC.dYCalib);
			double	dZStart	= (dsaShape.nZStart/m_AMC.dZCalib);

			// Display vertices
			for (int nVtxIndex = 0; nVtxIndex < dsaShape.arVertices.Count; nVtxIndex++)
			{
				CDSAVertex dsaVertex = (dsaShape.arVertices[nVtxIndex] as CDSAVertex);
				dXStart += (dsaVertex.nX/m_AMC.dXCalib);
				dYStart += (dsaVertex.nY/m_AMC.dYCalib);
				dZStart += (dsaVertex.nZ/m_AMC.dZCalib);
				
				ListViewItem lvi = new ListViewItem(string.Format("{0:0.000}",dXStart));
				lvi.SubItems.Add(string.Format("{0:0.000}",dYStart));
				lvi.SubItems.Add(string.Format("{0:0.000}",dZStart));
				lvi.SubItems.Add(dsaVertex.nsFeedRate.ToString());
				
				lstView.Items.Add(lvi);
			}
		}
		#endregion // ListView display related DSA
		
		public void AddText(System.IO.FileStream fs, string value)
		{
			// GetBytes never includes the byte order mark, so the true flag adds nothing to the
			// written bytes.
			UTF8Encoding encodeut8 = new UTF8Encoding(true);
			byte[] bytes = encodeut8.GetBytes(value);
			fs.Write(bytes,0,bytes.Length);
		}
		/// <summary>
		/// Writes the file header text, then for each shape its two header strings joined, then
		/// each vertex in the form nsMaxDim selects: 0 uses Value2D, 1 uses Value, 3 uses
		/// Value3DNC.
		/// </summary>
		public void HexDump(System.IO.FileStream fs, ProgressBar progressBar, StatusBar statusBar)
		{
			CDSAShape dsaShape;

			string		strFileHdr;
			string		strShapeHdr;
			string		strValue = null;
			CDSAVertex	dsaVertex;

			strFileHdr = dsaFileHdr.Value;                    
			AddText(fs, strFileHdr);
		
			for (int i = 0; i < arShapes.Count; i++)
			{
				dsaShape = (arShapes[i] as CDSAShape);

				strShapeHdr = dsaShape.dsaShapeHdr.Value;
				strShapeHdr += dsaShape.dsaShapeHdr.Value2;
				AddText(fs, strShapeHdr);

				for (int j = 0; j < dsaShape.arVertices.Count; j++)
				{
					dsaVertex = (dsaShape.arVertices[j] as CDSAVertex);
					switch(nsMaxDim)
					{
						case(0):
							strValue = dsaVertex.Value2D;
							break;
						case(1):
							strValue = dsaVertex.Value;
							break;
						case((short)DSAMaxDim.xyz):
							strValue = dsaVertex.Value3DNC;
							break;
					}
					AddText(fs, strValue);
				}
			}
		}		
		/// <summary>
		/// Only stores the AMC; the display methods need it before they show anything.
		/// </summary>
		public void InitializeDSAHdr(garnobex.Rs232_AMC AMC)
		{
			m_AMC = AMC;
		}
		/// <summary>
		/// Widens the X/Y box to include the line's end point; Z is not tracked.
		/// </summary>
		public void UpdateExtent(synetec.CPlotLineTo3D currentLine)
		{
			m_dXMBL = Math.Min(m_dXMBL, currentLine.m_lfX);
			m_dYMBL = Math.Min(m_dYMBL, currentLine.m_lfY);

			m_dXMTR = Math.Max(m_dXMTR, currentLine.m_lfX);
			m_dYMTR = Math.Max(m_dYMTR, currentLine.m_lfY);
		}
		/// <summary>
		/// OR accumulates every tool used, so tools 1 and 4 give a flag of 5.
		/// </summary>
		public void UpdateToolFlag(short currentTool)
		{
			nsToolFlag |= currentTool;
		}
		/// <summary>
		/// The cast truncates toward zero, so 2.5679 with dXCalib 1000 becomes 2567. The shape
		/// count set here is set again after a split.
		/// </summary>
		public void FinalizeDSAHdr(garnobex.Rs232_AMC AMC)
		{
			nXMBL = (int)(AMC.dXCalib*m_dXMBL);
			nYMBL = (int)(AMC.dYCalib*m_dYMBL);
			nXMTR = (int)(AMC.dXCalib*m_dXMTR);
			nYMTR = (int)(AMC.dYCalib*m_dYMTR);

			nNumShapes = arShapes.Count;
		}
		/// <summary>
		/// Parses the NC file into lines, converts them, then splits oversized shapes; the split
		/// runs after m_bConvertComplete is already true and rebuilds arShapes.
		/// </summary>
		public void ConvertToDSA(string strPath, garnobex.Rs232_AMC AMC, CCentAccel CentAccel, ProgressBar progressBar, StatusBar statusBar)
		{
			m_CNC					= new synetec.CNC(AMC);
			ArrayList linearPath	= m_CNC.ParseNCCode(strPath, false, AMC, CentAccel, progressBar, statusBar);

			ConvertToDSA(linearPath, AMC, progressBar, statusBar);
			SplitShapeVertexCountOverMax();
		}
		/// <summary>
		/// Turns the lines into shapes: a rapid ends a shape and the next feed starts one where
		/// the rapid ended, as does a change of tool; an M0 or M800 line is a shape of its own.
		/// </summary>
		public void ConvertToDSA(ArrayList lines, garnobex.Rs232_AMC AMC, ProgressBar progressBar, StatusBar statusBar)
		{
			m_bConvertComplete = false;
			// A reused CDSA starts from the constructor's extents and tool flag, which
			// UpdateExtent and UpdateToolFlag only widen.
			m_dXMBL = 0.0;
			m_dYMBL = 0.0;
			m_dXMTR = 0.0;
			m_dYMTR = 0.0;
			nsToolFlag = 0;
			InitializeDSAHdr(AMC);
			// A default line serves as the start point when the very first line is a feed.
			synetec.CPlotLineTo3D previousLine = new synetec.CPlotLineTo3D();
			m_dsaShape = null;
			if (progressBar != null)
			{
				progressBar.Minimum = 0;
				progressBar.Maximum = lines.Count;
				progressBar.Value = 0;
			}
			for (int i = 0; i < lines.Count; i++)
			{
				synetec.CPlotLineTo3D currentLine = (lines[i] as synetec.CPlotLineTo3D);
				// An open shape is closed on the marker type -2, on a rapid, or when the tool
				// differs from the shape's tool.
				if (currentLine.m_nType == -2 || currentLine.m_nType == (int)synetec.MoveType.CNCMOVE_RAPID ||
					(m_dsaShape != null && m_dsaShape.nsToolNum != currentLine.m_nsTool))
				{
					FinalizeShape(previousLine, AMC);
				}
				if (currentLine.m_nType == -2)
				{
					// The marker becomes a shape of its own, with its header built from the marker
					// itself and no vertices, and is closed at once. Continue skips the extent
					// update, the progress step and previousLine, so the next shape starts from
					// the line before the marker.
					m_dsaShape = new CDSAShape();
					m_dsaShape.InitializeShapeHdr(currentLine, AMC);
					arShapes.Add(m_dsaShape);
					FinalizeShape(currentLine, AMC);
					continue;
				}
				// Rapids widen the extents too, though they add no vertices.
				UpdateExtent(currentLine);
				if (currentLine.m_nType != (int)synetec.MoveType.CNCMOVE_RAPID)
				{
					// A new shape takes its start header from previousLine, usually the end of the
					// rapid, and its tool, feed rate and second header part from this feed line.
					if (m_dsaShape == null)
					{
						m_dsaShape = new CDSAShape();
						m_dsaShape.InitializeShapeHdr(previousLine, AMC);
						m_dsaShape.nsToolNum = currentLine.m_nsTool;
						m_dsaShape.SetFeedRate(currentLine, AMC);
						m_dsaShape.InitializeShapeHdr2(currentLine, AMC);
						UpdateToolFlag(currentLine.m_nsTool);
						arShapes.Add(m_dsaShape);
					}
					m_dsaShape.AddVertex(currentLine, previousLine, AMC);
				}
				previousLine = currentLine;
				if (progressBar != null)
					progressBar.Value = i + 1;
			}
			// Closes the last open shape before FinalizeDSAHdr, so the shape count includes it.
			FinalizeShape(previousLine, AMC);
			FinalizeDSAHdr(AMC);
			m_bConvertComplete = true;
		}
		/// <summary>
		/// Setting HeaderComplete releases WaitForShapeHeader for this shape. m_dsaShape is cleared
		/// either way, so a call with no open shape changes nothing.
		/// </summary>
		private void FinalizeShape(synetec.CPlotLineTo3D lastLine, garnobex.Rs232_AMC AMC)
		{
			if (m_dsaShape != null)
			{
				m_dsaShape.FinalizeShapeHdr(lastLine, lastLine, AMC);
				m_dsaShape.HeaderComplete = true;
			}
			m_dsaShape = null;
		}
		public void ConvertToDSA(string strPath, garnobex.Rs232_AMC AMC, CCentAccel CentAccel)
		{
			ConvertToDSA(strPath, AMC, CentAccel, null, null);
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsConvertComplete()
		{
			return m_bConvertComplete;
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsMoreShape(int nShapeIndex)
		{
			// Before completion any index may still appear, so the answer is true; after it, with
			// 3 shapes, index 2 gives true and index 3 gives false.
			if(IsConvertComplete() && ((arShapes.Count) < (nShapeIndex + 1)))
			{
				return false;
			}
			return true;
		}
		/// <summary>
		/// Polls every 50 ms with no timeout, returning only once the shape exists and its header
		/// is complete.
		/// </summary>
		public void WaitForShapeHeader(int nShapeIndex)
		{
			// Wait here until number of shapes is greater than the current shape index
			if((arShapes.Count) <= nShapeIndex)
			{
				do
				{
					System.Threading.Thread.Sleep(50);
				}
				while((arShapes.Count) <= nShapeIndex);
			}
		
			CDSAShape dsaShape = (arShapes[nShapeIndex] as CDSAShape);
			// Wait here until the current shape created, current shape complete
			if(!dsaShape.HeaderComplete)
			{
				do
				{
					System.Threading.Thread.Sleep(50);
				}
				while(!dsaShape.HeaderComplete);
			}
			
		}
		/// <summary>
		/// Returns null when the shape does not exist yet.
		/// </summary>
		public byte[] GetShapeHeader(int nShapeIndex)
		{
			byte[] binShapeHdr = null;
			if((arShapes.Count) > nShapeIndex)
			{
				CDSAShape dsaShape = (arShapes[nShapeIndex] as CDSAShape);
				System.Diagnostics.Trace.WriteLine("y) #### More Shape Header");

				binShapeHdr = dsaShape.dsaShapeHdr.BinValue;
			}
			return binShapeHdr;
		}
		public byte[] GetFileHeader()
		{
			return dsaFileHdr.BinValue;
		}
		[return: MarshalAs(UnmanagedType.U1)]
		public bool IsMoreBlock(int nShapeIndex, int nBlockIndex)
		{
			CDSAShape dsaShape = (arShapes[nShapeIndex] as CDSAShape);
			return dsaShape.IsMoreBlock(nBlockIndex);
		}
		/// <summary>
		/// Checks only the block count, not whether the shape's header is complete.
		/// </summary>
		public void WaitForBlockReady(int nShapeIndex, int nBlockIndex)
		{
			CDSAShape dsaShape = (arShapes[nShapeIndex] as CDSAShape);
			// As with the shape wait, this waits until the block at that index exists.
			if((dsaShape.arBlocks.Count) <= nBlockIndex)
			{
				do
				{
					System.Threading.Thread.Sleep(50);
				}
				while((dsaShape.arBlocks.Count) <= nBlockIndex);
			}
		}
		public byte[] GetBlock(int nShapeIndex, int nBlockIndex)
		{
			CDSAShape dsaShape = (arShapes[nShapeIndex] as CDSAShape);
			byte[] binBlock = dsaShape.GetBlock(nBlockIndex);
			return binBlock;
		}
		/// <summary>
		/// Each shape appends itself or its pieces to the new list in order; the header count is
		/// then synced to the new list.
		/// </summary>
		public void SplitShapeVertexCountOverMax()
		{
			ArrayList arNewShapes = new ArrayList();

			for (int nShapeIndex = 0; nShapeIndex < arShapes.Count; nShapeIndex++)
			{
				CDSAShape LocalShape = (arShapes[nShapeIndex] as CDSAShape);
				LocalShape.SplitVertexCountOverMax(arNewShapes);
			}
				
			arShapes = arNewShapes;

			dsaFileHdr.nNumShapes = arShapes.Count;
		}
		#endregion
	}
	
	public partial class CDSAFile
	{
		/// <summary>
		/// Keeps the last CDSA passed to WriteFile.
		/// </summary>
		public CDSA dsa;
	
		public CDSAFile(){}
		
		public string GetTempFilename()
		{
			// The file lands in the process's current directory, so its location follows whatever
			// that directory is at call time.
			return (System.Environment.CurrentDirectory + "\\tempplot.dsa");
		}
		public void AddText(System.IO.FileStream fs, string value)
		{
			UTF8Encoding encodeut8 = new UTF8Encoding(true);
			byte[] bytes = encodeut8.GetBytes(value);
			fs.Write(bytes, 0, bytes.Length);
		}
		public void WriteFile(CDSA dsa, ProgressBar progressBar, StatusBar statusBar)
		{
			WriteFile(GetTempFilename(), dsa, progressBar, statusBar);
		}
		public void WriteFile(string strFilename, CDSA dsa, ProgressBar progressBar, StatusBar statusBar)
		{
			this.dsa = dsa;
			// FileMode.Create truncates an existing file, and the finally block closes the stream
			// even if HexDump throws.
			System.IO.FileStream fs = new System.IO.FileStream(strFilename, System.IO.FileMode.Create);
			try
			{
				dsa.HexDump(fs, progressBar, statusBar);
			}
			finally
			{
				fs.Close();
			}
		}
	}
}
