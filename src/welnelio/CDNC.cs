/*
 * Serves a controller's DNC download over the serial link. A timer tick collects request bytes
 * until an EOT and passes the request from its SOH to ProcessAMCRequest. Subconsole keys then
 * either select a file or drive the download: 'L' opens the NC file and converts it into a DSA
 * shape set, 'M' sends the file header, 'H' sends shape headers and 'Q' sends vertex blocks, each
 * answered with SendPCResponse. 'L' must come first, since the other steps use the progress forms
 * that OpenNCFile(int) creates. m_nShapeIndex is shared by the 'H' and 'Q' handlers and by the
 * trace walk in tmrReadShapeArray_Tick.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using System.Diagnostics;
using System.Windows.Forms;
using System.Globalization;
using System.Text;
using galtarex;
using synetec;
using garnobex;

namespace welnelio
{
	public class CDNC
	{
		private Rs232_AMC	m_AMC;
		private CDSA		m_DSA;
		private string		m_strFilename;
	
		private OpenFileDialog openFileDialog = new OpenFileDialog();
		/// <summary>
		/// Set true on 'L' and false when opening fails or the controller sends 'C'.
		/// </summary>
		private bool m_bDNCRunning;

		private CCentAccel		m_CentAccel;
		/// <summary>
		/// The controller sets this through 'H', OpenNCFile(string) resets it to 0, and
		/// tmrReadShapeArray_Tick advances it, so these paths move the same index.
		/// </summary>
		private int m_nShapeIndex;
		/// <summary>
		/// Only the trace walk in tmrReadShapeArray_Tick uses this.
		/// </summary>
		private int m_nVertexIndex;
		private int m_nBlockIndex;

		private frmDNCDownloadProgress		frmDownloadProgress;
		private frmReadNCFileProgress		frmReadProgress;
		/// <summary>
		/// Kept between ticks so that a request split across reads is rebuilt here.
		/// </summary>
		private StringBuilder				m_sbRequest = new StringBuilder();


		public CDNC(Rs232_AMC AMC)
		{
			m_AMC = AMC;
			m_DSA = new CDSA();
			m_CentAccel = new CCentAccel();
			this.DNCRunning = false;
		}
		public string Filename
		{
			get	{return m_strFilename;}
			set	{m_strFilename = value;}
		}
		public bool DNCRunning
		{
			// MarshalAs only changes how the bool is passed through interop, as one byte; managed
			// callers see an ordinary bool.
			[return: MarshalAs(UnmanagedType.U1)]
			get	{return m_bDNCRunning;}
			[param: MarshalAs(UnmanagedType.U1)]
			set	{m_bDNCRunning = value;}
		}
		private void ConvertNCCodeToDSA()
		{
			// Stays null until OpenNCFile(int) has run; the other branch converts with no progress
			// display.
			if (frmReadProgress != null)
			{
				frmReadProgress.Text = string.Format("Reading: {0}", Path.GetFileName(Filename));
				frmReadProgress.Show();
				frmReadProgress.Refresh();
				// Hidden also when the conversion throws on an invalid value.
				try
				{
					m_DSA.ConvertToDSA(
						Filename, 
						m_AMC,
						m_CentAccel,
						frmReadProgress.progressReadNCFile, 
						frmReadProgress.statusReadNCFile);
				}
				finally
				{
					frmReadProgress.Hide();
					frmReadProgress.Refresh();
				}
			}
			else
				m_DSA.ConvertToDSA(Filename, m_AMC, m_CentAccel);
		}

	
		private void ConvertNCFile(
			string strFullpath
			)
		{
				// A fresh CDSA for each file, so shapes from an earlier file are not carried over.
				m_DSA = new CDSA();
				this.Filename = strFullpath;
				ConvertNCCodeToDSA();
				// Raw Tool Path ==> Generate DSA File
	

		}

		
		// ==================================
		/// <summary>
		/// Reads one byte at a time up to the EOT that ends a request, then hands the request from
		/// its SOH to ProcessAMCRequest. Read throws when nothing more arrives; a request split
		/// over two ticks is finished on the next.
		/// </summary>
		public void tmrReadCommPort_Tick(object sender, EventArgs e)
		{
			try
			{
				do
				{
					m_AMC.Read(1);
					// Each byte becomes one char of the same value, so the request string holds
					// the raw bytes.
					m_sbRequest.Append((char)m_AMC.InputStream[0]);
				}
				while (m_AMC.InputStream[0] != 0x04);
			}
			catch (Exception)
			{
				return;
			}
			// Taken off before it is handled, since a message box shown while handling it lets
			// the timer tick again.
			string strRequest = m_sbRequest.ToString();
			m_sbRequest = new StringBuilder();
			// Bytes before the SOH are dropped. For example, SOH at position 2 in a 10-character
			// buffer leaves 8 > 4, so index 3 exists in the substring.
			int nStart = strRequest.IndexOf((char)0x01);
			if (nStart >= 0 && strRequest.Length - nStart > 4)
				ProcessAMCRequest(strRequest.Substring(nStart));
		}

		// ==================================
		private void ProcessAMCRequest(string strRequest)
		{
			// Index 3 holds the request kind, so strRequest must be at least four characters; the
			// rest after index 3 is the payload.
			switch (strRequest[3])
			{
				case 'D':	// Debug
				{
					Trace.WriteLine("==== FeedBack");
					Trace.WriteLine(strRequest.Substring(4));
					break;
				}
				case 'K':
				{
					ProcessSubconsoleKey(strRequest.Substring(4));
					break;
				}
			}
		}
		// ==================================
		private void ProcessSubconsoleKey(string strSubKey)
		{
			Trace.Write("============Subconsole Key Pressed ==========");
			Trace.WriteLine(strSubKey);

			// For 'S', the rest after the 'S' is passed on, so ProcessStartKey finds its command
			// letter at index 0.
			switch (strSubKey[0])
			{
				case 'F':	// File File
				{
					ProcessFileKey(strSubKey);
					break;
				}
				case 'S':	// File DNC
				{
					ProcessStartKey(strSubKey.Substring(1));
					break;
				}
			}
		}
		// ==================================
		private void ProcessFileKey(string strSubKey)
		{
			int nFileIndex;
			string strReturnName;

			
			strReturnName = m_AMC.GetSelectedFilenameWithoutExtension();
			this.Filename = m_AMC.GetSelectedFilename();
			nFileIndex = m_AMC.GetSelectedFilenameIndex();
			Trace.WriteLine(string.Format("xGetSelectedFilenameIndex={0:0}", nFileIndex));
			// Answers with the selected file's index and its name without extension.
			m_AMC.SendPCResponse('F', 'N', nFileIndex, strReturnName, 8);
		}
		// ==================================
		private void ProcessStartKey(string strSubKey)
		{
			Trace.WriteLine("Start Key Pressed");
			Trace.WriteLine(strSubKey);

			int nFileIndex;
			byte[] arData;
			// For 'H', 'L' and 'Q', the eight characters after the letter are a hex number; for
			// example "H0000000A" gives 10. A shorter or non-hex payload makes int.Parse throw.
			switch (strSubKey[0])
			{
				case 'C':	// Exit DNC
				{
					frmDownloadProgress.Hide();
					this.DNCRunning = false;
					Trace.WriteLine("5) #### Close NC File");
					break;
				}
				case 'D':	// Reset DNC
				{
					break;
				}
				case 'E':	// File Header NOT Accepted
				{
					break;
				}
				case 'F':	// Shape Header NOT Accepted
				{
					break;
				}
				case 'G':	// Vertex NOT Accepted
				{
					break;
				}
				case 'H':	// Shape Header
				{
					Trace.WriteLine("3) #### Shape Header");
					m_nShapeIndex = int.Parse(strSubKey.Substring(1,8), System.Globalization.NumberStyles.HexNumber);
					Trace.WriteLine(string.Format("m_nShapeIndex={0}", m_nShapeIndex));
					if (m_DSA.IsMoreShape(m_nShapeIndex))
					{
						Trace.WriteLine("3) #### More Shape Header");
						frmDownloadProgress.TotalBlocks = m_DSA.GetTotalBlocks(m_nShapeIndex);
						arData = m_DSA.GetShapeHeader(m_nShapeIndex);
						// The reply numbers shapes from one, so shape index 2 is answered as 3. A
						// reply of -1 with "EOF" tells the controller that no shapes remain.
						m_AMC.SendPCResponse('S', 'H', m_nShapeIndex+1, arData);
					}
					else
					{
						Trace.WriteLine("3) #### No More Shape Header");
						m_AMC.SendPCResponse('S', 'H', (-1), "EOF", 8);
					}
					break;
				}
				case 'I':	// Vertex Acccepted
				{
					break;
				}
				case 'J':	// Error on Shape Header
				{
					break;
				}
				case 'K':	// Error on Vertex
				{
					break;
				}
				case 'L':	// Open NC File
				{
					DNCRunning = true;
					Trace.WriteLine("1) #### Open NC File");
					nFileIndex = int.Parse(strSubKey.Substring(1,8), System.Globalization.NumberStyles.HexNumber);
					Trace.WriteLine(string.Format("nFileIndex={0}", nFileIndex));
					// Filename is set in ConvertNCFile before the conversion runs, so the failure
					// reply 'S','I' still carries the name of the file that failed.
					try
					{
						OpenNCFile(nFileIndex);
						m_AMC.SendPCResponse('S', 'O', nFileIndex, Path.GetFileNameWithoutExtension(Filename), 8);
					}
					catch(Exception exc)
					{
						DNCRunning = false;
						m_AMC.SendPCResponse('S', 'I', nFileIndex, Path.GetFileNameWithoutExtension(Filename), 8);
						MessageBoxError(exc.Message, "Invalid NC Parameter Value Found");
					}
					break;
				}
				case 'M':	// File Header
				{
					frmDownloadProgress.TotalShapes = m_DSA.GetTotalShapes();
					// The counts for shape 0 are shown because the download starts at the first
					// shape.
					frmDownloadProgress.TotalBlocks = m_DSA.GetTotalBlocks(0);
					frmDownloadProgress.Show();
					frmDownloadProgress.Refresh();
					Trace.WriteLine(string.Format("==========m_nShapeIndex={0}", m_nShapeIndex));
					Trace.WriteLine("2) #### File Header");
					byte[] arFileHeader;
					arFileHeader = m_DSA.GetFileHeader();

					// The file header goes out with index 0; the controller then asks for shapes
					// with 'H'.
					m_AMC.SendPCResponse('S', 'P', 0, arFileHeader);

					break;
				}
				case 'N':	// Shape Header Accepted
				{
				
				
					break;
				}
				case 'O':	// Vertex Acccepted
				{
					break;
				}
				case 'P':	// Error on File Header
				{
					break;
				}
				case 'Q':	// Sent
				{
					Trace.WriteLine("4) #### Shape Block Vertex");
					m_nBlockIndex = int.Parse(strSubKey.Substring(1,8), System.Globalization.NumberStyles.HexNumber);
					Trace.WriteLine(string.Format("m_nBlockIndex={0}", m_nBlockIndex));
					if (m_nBlockIndex == 8) 
						Trace.WriteLine("Shape Block Vertex = 8");

					// The block index comes from the controller and the shape index from the last
					// 'H', so 'Q' relies on an earlier 'H'. Blocks are answered one-based, and -1
					// with "EOF" ends the shape.
					if (m_DSA.IsMoreBlock(m_nShapeIndex, m_nBlockIndex))
					{
						frmDownloadProgress.BlockNum = m_nBlockIndex+1;
						arData = m_DSA.GetBlock(m_nShapeIndex, m_nBlockIndex);
						// Another Block of Vertex is sent
						m_AMC.SendPCResponse('S', 'V', m_nBlockIndex+1, arData);
					}
					else
					{
						// The Entire Shape is sent
						frmDownloadProgress.ShapeNum = m_nShapeIndex+1;
						m_AMC.SendPCResponse('S', 'V', (-1), "EOF", 8);
					}
					break;
				}
			}

		}
		
		private void MessageBoxError(string message, string caption)
		{
			MessageBox.Show(
				message,
				caption,
				MessageBoxButtons.OK,
				MessageBoxIcon.Error);
		}

		/// <summary>
		/// Asks for an NC file and opens it as OpenNCFile(string) does; nothing when cancelled.
		/// </summary>
		public void OpenNCFile()
		{
			// The file name comes from the dialog rather than from the controller's file list.
			if (openFileDialog.ShowDialog() == DialogResult.OK)
				OpenNCFile(openFileDialog.FileName);
		}

		public void OpenNCFile(string strFilename)
		{
			// Both indices go back to zero, so the trace walk in tmrReadShapeArray_Tick starts
			// again at the first shape.
			m_nShapeIndex = 0;
			m_nVertexIndex = 0;
			ConvertNCFile(strFilename);
		}


		// ==================================
		public void OpenNCFile(int nFileIndex)
		{
			// New forms per opened file, the earlier file's closed; the download form title is set
			// after the conversion finishes.
			if (frmDownloadProgress != null)
				frmDownloadProgress.Dispose();
			if (frmReadProgress != null)
				frmReadProgress.Dispose();
			// The 'C', 'M', 'H' and 'Q' handlers use these forms.
			frmDownloadProgress = new frmDNCDownloadProgress();
			frmReadProgress = new frmReadNCFileProgress();

			string strFilename;
			strFilename = m_AMC.GetSelectedFilename(nFileIndex);

			OpenNCFile(strFilename);
			frmDownloadProgress.Text = string.Format("{0} Download Status", Path.GetFileName(strFilename));
		}

		// ==================================
		[return: MarshalAs(UnmanagedType.U1)]
		public bool tmrReadShapeArray_Tick(object sender, EventArgs e)
		{

			CDSAShape dsaShape;
			int i;
			// The count is read once per tick, so the walk can run while the conversion is still
			// adding shapes. Each tick traces at most one vertex.
			int nShapeArraySize = m_DSA.arShapes.Count;

			if (nShapeArraySize > m_nShapeIndex)
			{
					dsaShape = m_DSA.arShapes[m_nShapeIndex] as CDSAShape;

					if (dsaShape.HeaderComplete)
					{
						int nVtxCnt = dsaShape.nVtxCnt;

						// A shape's header is traced only once, on its first vertex tick. Its
						// first 30 bytes are shown as hex, so BinValue must hold at least 30
						// bytes.
						if (m_nVertexIndex == 0)
						{
						
							byte[] arByte;
							StringBuilder sbBin;
							arByte = dsaShape.dsaShapeHdr.BinValue;
							sbBin = new StringBuilder();
							for (i=0; i<30; i += 1)
							{
								sbBin.Append(string.Format("{0:X2}", arByte[i]));
							}
							string strBin;
							strBin = sbBin.ToString();
							Trace.WriteLine("Binary Data");
							Trace.WriteLine(strBin);

							string strMsg;
							strMsg = dsaShape.dsaShapeHdr.Value;
							Trace.WriteLine(string.Format("nShapeIndex={0} VertexCont={1}", m_nShapeIndex, nVtxCnt));
							Trace.WriteLine(strMsg);
							
						}
					
						if (nVtxCnt > m_nVertexIndex)
						{
							string strMsg;
							CDSAVertex vtx;
							vtx = dsaShape.arVertices[m_nVertexIndex] as CDSAVertex;
							strMsg = vtx.Value;
							Trace.WriteLine(string.Format("nVertex={0}", m_nVertexIndex));
							Trace.WriteLine(strMsg);
							m_nVertexIndex += 1;
						}

						// Also moves past a shape with no vertices, since 0 <= 0. With nVtxCnt 3,
						// three ticks trace vertices 0, 1 and 2, and the third tick moves on to
						// the next shape.
						if (nVtxCnt <= m_nVertexIndex)
						{
							m_nVertexIndex = 0;
							m_nShapeIndex += 1;
						}

					}
			}
			
			// Returns true only once the conversion is complete and every shape has been walked;
			// before that it returns false so the caller keeps ticking.
			if (m_DSA.IsConvertComplete())
			{
				if (nShapeArraySize <= m_nShapeIndex)
				  return true;
			}

			return false;
		}
	}
}
