using System;
using System.Drawing;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;

namespace welnelio
{
	/// <summary>
	/// Summary description for frmViewDSA.
	/// </summary>
	public partial class frmViewDSA : System.Windows.Forms.Form
	{
		private string m_strFullPath="";
		private int m_nPort;
		private int m_nFlashID;
		private string m_strMachineName;

		private pritatra_registry.CAXYZReg m_Registry;
		private AssemblyInfo m_AInfo;
		private garnobex.Rs232_AMC m_AMC;
		private bool m_bCancel;

		private galtarex.CCentAccel m_CentAccel;	// only construct if necessary (velocities have been loaded in)

		private System.Windows.Forms.ColumnHeader colType;
		private System.Windows.Forms.ColumnHeader colFlags;
		private System.Windows.Forms.ColumnHeader colTool;
		private System.Windows.Forms.ColumnHeader colRPM;
		private System.Windows.Forms.ColumnHeader colSpeed;
		private System.Windows.Forms.ColumnHeader colX;
		private System.Windows.Forms.ColumnHeader colY;
		private System.Windows.Forms.ColumnHeader colZ;
		private System.Windows.Forms.ColumnHeader colRadius;
		private System.Windows.Forms.ColumnHeader colLength;
		private System.Windows.Forms.Button btnGeneratePathPlan;
		private System.Windows.Forms.TabPage tabPathPlan;
		private System.Windows.Forms.ListView lstPathPlan;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.ColumnHeader columnHeader7;
		private System.Windows.Forms.ColumnHeader columnHeader8;
		private System.Windows.Forms.ColumnHeader columnHeader9;
		private System.Windows.Forms.ColumnHeader columnHeader10;
		private System.Windows.Forms.ColumnHeader columnHeader11;
		private System.Windows.Forms.ColumnHeader columnHeader12;
		private System.Windows.Forms.ColumnHeader columnHeader13;
		private System.Windows.Forms.ColumnHeader columnHeader14;
		private System.Windows.Forms.ColumnHeader colMCode;
		private System.Windows.Forms.ColumnHeader colDevAddr;
		private System.Windows.Forms.ColumnHeader colRegAddr;
		private System.Windows.Forms.ColumnHeader colRegVal;
		private System.Windows.Forms.Button btnLoadDSAFile;
		private galtarex.CDSA m_DSA;
		private System.Windows.Forms.TabControl tabFile;
		private System.Windows.Forms.TabPage tabNCPage;
		private System.Windows.Forms.RichTextBox rtxtNCCode;
		private System.Windows.Forms.TabPage tabNCParse;
		private System.Windows.Forms.ListView lstNCView;
		private System.Windows.Forms.TabPage tabDSA;
		private System.Windows.Forms.TabControl tabControl2;
		private System.Windows.Forms.TabPage tabFileHdr;
		private System.Windows.Forms.ListView lstFileHdr;
		private System.Windows.Forms.TabPage tabShapes;
		private System.Windows.Forms.ListView lstShapeVertex;
		private System.Windows.Forms.ListView lstShapeHdr;
		private System.Windows.Forms.NumericUpDown numUDShapes;
		private System.Windows.Forms.TabPage tabPlot;
		private System.Windows.Forms.ToolBar tbPlotView;
		private System.Windows.Forms.PictureBox pictPlotView;
		private System.Windows.Forms.ColumnHeader colDescription;
		private System.Windows.Forms.ColumnHeader colValue;
		private System.Windows.Forms.ColumnHeader colXVtx;
		private System.Windows.Forms.ColumnHeader colYVtx;
		private System.Windows.Forms.ColumnHeader colZVtx;
		private System.Windows.Forms.ColumnHeader colFVtx;
		private System.Windows.Forms.ColumnHeader colSHDescritpion;
		private System.Windows.Forms.ColumnHeader colSHValue;
		private System.Windows.Forms.ToolBarButton tbbtnTopView;
		private System.Windows.Forms.ToolBarButton tbbtnBotView;
		private System.Windows.Forms.ToolBarButton tbbtnRightView;
		private System.Windows.Forms.ToolBarButton tbbtnLeftView;
		private System.Windows.Forms.ToolBarButton tbbtnFrontView;
		private System.Windows.Forms.ToolBarButton tbbtnBackView;
		private System.Windows.Forms.ToolBarButton tbbtnIsoView;
		private System.Windows.Forms.ToolBarButton tbbtnIsoBView;
		private System.Windows.Forms.ToolBarButton toolBarSeperator1;
		private System.Windows.Forms.ToolBarButton tbbtnLastView;
		private System.Windows.Forms.ToolBarButton tbbtnFitView;
		private System.Windows.Forms.ToolBarButton toolBarSeperator2;
		private System.Windows.Forms.ToolBarButton tbbtnClipboard;
		private System.Windows.Forms.ToolBarButton tbbtnSaveBitmap;
		private System.Windows.Forms.ToolBarButton toolBarSeperator3;
		private System.Windows.Forms.ToolBarButton tbbtnRotateView;
		private System.Windows.Forms.ToolBarButton tbbtnZoomView;
		private System.Windows.Forms.ToolBarButton tbbtnPanView;
		private System.Windows.Forms.Button button1;
		private System.Windows.Forms.Button btn3;
		private System.Windows.Forms.Button btnAMCSendHelp;
        private System.Windows.Forms.Button btnMPReturn;
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Only keeps the path and the shared objects; all file reading and conversion wait for the
		/// Load event.
		/// </summary>
		public frmViewDSA(string strFullPath, garnobex.Rs232_AMC AMC, galtarex.CDSA DSA)
		{
			m_strFullPath = strFullPath;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			m_AMC = AMC;		// assign for verification of dual axis
			m_DSA = DSA;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Expects the form to be shown with an owner, whose icon it takes, and the path to name a
		/// readable file. The file is shown as text, converted, written out, and only then listed,
		/// since the lists read what the conversion builds.
		/// </summary>
		private void frmViewDSA_Load(object sender, System.EventArgs e)
		{
			// application icon
			this.Icon=this.Owner.Icon;

			// assemblies
			m_AInfo = new AssemblyInfo();
			m_Registry = new pritatra_registry.CAXYZReg();

			// must set size
			m_DSA.nsMaxDim = 1;

			// set form caption
			string strTempFile = System.IO.Path.GetFileNameWithoutExtension(m_strFullPath);
	
			// The caption keeps at most the first 8 characters of the file name without extension,
			// so "PARTPROGRAM1.snc" shows "PARTPROG" and "P1.snc" shows "P1".
			int nLength;	// 8 is the max size
			if (strTempFile.Length < 8)
				nLength = strTempFile.Length;
			else
				nLength = 8;

            this.Text = strTempFile.Substring(0, nLength);

			// new central accel 
			m_CentAccel = new galtarex.CCentAccel();

			// display the NC code file in text widget
			rtxtNCCode.Clear();

            // read the snc file
			FileStream Stream = File.OpenRead(m_strFullPath);
			rtxtNCCode.LoadFile(Stream, RichTextBoxStreamType.PlainText);
			Stream.Close();

			// convert the file to dsa
			m_DSA.arShapes.Clear();
			// The DSA object comes from the caller and may still hold shapes from an earlier file,
			// so its shape list is emptied before converting.
			m_DSA.ConvertToDSA(m_strFullPath, m_AMC, m_CentAccel);

			galtarex.CDSAFile cdsa = new galtarex.CDSAFile();

			// Written after conversion so the file holds the shapes just built from this program.
			cdsa.WriteFile(m_DSA,null,null);

			// Must follow the conversion, because the parsed lines, moves, header and shapes it
			// lists are filled in by ConvertToDSA.
			LoadParseNCToView();
		}

		// displays a shape header and shape vertices
		// based on the index
		private void DisplayDSAShape(uint uIndex)
		{
			// Each list is emptied first so that picking another shape replaces the rows instead
			// of adding to them.
			lstShapeHdr.Items.Clear();
			m_DSA.GetLVDSAShapeHdr(lstShapeHdr, uIndex);

			lstShapeVertex.Items.Clear();
			m_DSA.GetLVDSAShapeVtx(lstShapeVertex, uIndex);
		}

		/// <summary>
		/// Fills every tab from the converted data, shows shape 0, and ranges the shape picker to
		/// match.
		/// </summary>
		private void LoadParseNCToView()
		{
			// parse nc tab
			lstNCView.Items.Clear();
			m_DSA.m_CNC.GetLVArLines(lstNCView);

			// path plan
			m_DSA.m_CNC.GetLVArMoves(lstPathPlan);

			// DSA
			lstFileHdr.Items.Clear();
			m_DSA.GetLVDSAFileHdr(lstFileHdr);

			DisplayDSAShape(0);

			// Shapes are picked by zero-based index, so 5 shapes give a range of 0 to 4.
			decimal decMax				= new decimal(m_DSA.arShapes.Count-1);
			decimal decMin				= new decimal(0);
			// Value is reset to 0 before the maximum is set, so a picker left on a high index from
			// an earlier file is never above the new maximum.
			this.numUDShapes.Value		= decMin;
			this.numUDShapes.Maximum	= decMax;
		}

		private void btnGeneratePathPlan_Click(object sender, System.EventArgs e)
		{
		
		}

		private void numUDShapes_ValueChanged(object sender, System.EventArgs e)
		{
			decimal decValue = this.numUDShapes.Value;
			// The picker's value is the zero-based shape index passed to DisplayDSAShape.
			DisplayDSAShape(Convert.ToUInt32(decValue));
		
		}
	}
}
