/*
 * Shows one NC program file in several views: its raw text, its parsed lines, its planned moves,
 * and a DSA view with a file header and a header plus vertex list for each shape. Nothing is read
 * until the form loads. On load, the file text goes into the text box, the file is converted into
 * the shared CDSA object using the serial link and a new CCentAccel, and that result is passed to
 * CDSAFile.WriteFile. Every list view is then filled from that same CDSA object, so conversion has
 * to finish first. After that, the numeric picker chooses which shape's header and vertices are
 * shown.
 */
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
		/// <summary>
		/// Full path of the NC file; it supplies the caption, the text shown in the box, and the
		/// input to the conversion.
		/// </summary>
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
		/// <summary>
		/// Supplied by the caller and changed in place: loading clears its shapes and refills them,
		/// so the caller sees the converted result too.
		/// </summary>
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
		/// Only stores its arguments; opening the file and converting it wait until the Load event.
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
			// Only the designer's component container is disposed here; the objects passed to the
			// constructor stay with the caller.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
			this.tabFile = new System.Windows.Forms.TabControl();
			this.tabNCPage = new System.Windows.Forms.TabPage();
			this.rtxtNCCode = new System.Windows.Forms.RichTextBox();
			this.tabNCParse = new System.Windows.Forms.TabPage();
			this.lstNCView = new System.Windows.Forms.ListView();
			this.tabPathPlan = new System.Windows.Forms.TabPage();
			this.lstPathPlan = new System.Windows.Forms.ListView();
			this.btnGeneratePathPlan = new System.Windows.Forms.Button();
			this.tabDSA = new System.Windows.Forms.TabPage();
			this.tabControl2 = new System.Windows.Forms.TabControl();
			this.tabFileHdr = new System.Windows.Forms.TabPage();
			this.lstFileHdr = new System.Windows.Forms.ListView();
			this.tabShapes = new System.Windows.Forms.TabPage();
			this.numUDShapes = new System.Windows.Forms.NumericUpDown();
			this.lstShapeHdr = new System.Windows.Forms.ListView();
			this.lstShapeVertex = new System.Windows.Forms.ListView();
			this.btnMPReturn = new System.Windows.Forms.Button();
			this.colType = new System.Windows.Forms.ColumnHeader();
			this.colFlags = new System.Windows.Forms.ColumnHeader();
			this.colTool = new System.Windows.Forms.ColumnHeader();
			this.colRPM = new System.Windows.Forms.ColumnHeader();
			this.colSpeed = new System.Windows.Forms.ColumnHeader();
			this.colX = new System.Windows.Forms.ColumnHeader();
			this.colY = new System.Windows.Forms.ColumnHeader();
			this.colZ = new System.Windows.Forms.ColumnHeader();
			this.colRadius = new System.Windows.Forms.ColumnHeader();
			this.colLength = new System.Windows.Forms.ColumnHeader();
			this.colMCode = new System.Windows.Forms.ColumnHeader();
			this.colDevAddr = new System.Windows.Forms.ColumnHeader();
			this.colRegAddr = new System.Windows.Forms.ColumnHeader();
			this.colRegVal = new System.Windows.Forms.ColumnHeader();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
			this.colDescription = new System.Windows.Forms.ColumnHeader();
			this.colValue = new System.Windows.Forms.ColumnHeader();
			this.colSHDescritpion = new System.Windows.Forms.ColumnHeader();
			this.colSHValue = new System.Windows.Forms.ColumnHeader();
			this.colXVtx = new System.Windows.Forms.ColumnHeader();
			this.colYVtx = new System.Windows.Forms.ColumnHeader();
			this.colZVtx = new System.Windows.Forms.ColumnHeader();
			this.colFVtx = new System.Windows.Forms.ColumnHeader();
			((System.ComponentModel.ISupportInitialize)(this.numUDShapes)).BeginInit();
			this.SuspendLayout();
			// 
			// tabFile
			// 
			this.tabFile.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.tabFile.Controls.AddRange(new System.Windows.Forms.Control[] {this.tabNCPage, this.tabNCParse, this.tabPathPlan, this.tabDSA});
			this.tabFile.Location = new System.Drawing.Point(8, 8);
			this.tabFile.Name = "tabFile";
			this.tabFile.SelectedIndex = 0;
			this.tabFile.Size = new System.Drawing.Size(616, 400);
			this.tabFile.TabIndex = 0;
			// 
			// tabNCPage
			// 
			this.tabNCPage.Controls.AddRange(new System.Windows.Forms.Control[] {this.rtxtNCCode});
			this.tabNCPage.Name = "tabNCPage";
			this.tabNCPage.Text = "NC Code";
			// 
			// rtxtNCCode
			// 
			this.rtxtNCCode.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rtxtNCCode.Name = "rtxtNCCode";
			this.rtxtNCCode.TabIndex = 0;
			this.rtxtNCCode.ReadOnly = true;
			this.rtxtNCCode.Text = "";
			// 
			// tabNCParse
			// 
			this.tabNCParse.Controls.AddRange(new System.Windows.Forms.Control[] {this.lstNCView});
			this.tabNCParse.Name = "tabNCParse";
			this.tabNCParse.Text = "Parsed NC";
			// 
			// lstNCView
			// 
			this.lstNCView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {this.colType, this.colFlags, this.colTool, this.colRPM, this.colSpeed, this.colX, this.colY, this.colZ, this.colRadius, this.colLength, this.colMCode, this.colDevAddr, this.colRegAddr, this.colRegVal});
			this.lstNCView.FullRowSelect = true;
			this.lstNCView.GridLines = true;
			this.lstNCView.View = System.Windows.Forms.View.Details;
			this.lstNCView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lstNCView.Name = "lstNCView";
			this.lstNCView.TabIndex = 0;
			this.colType.Text = "Type";
			this.colType.Width = 40;
			this.colFlags.Text = "Flags";
			this.colFlags.Width = 45;
			this.colTool.Text = "Tool";
			this.colTool.Width = 40;
			this.colRPM.Text = "RPM";
			this.colRPM.Width = 50;
			this.colSpeed.Text = "Speed";
			this.colSpeed.Width = 55;
			this.colX.Text = "X";
			this.colX.Width = 60;
			this.colY.Text = "Y";
			this.colY.Width = 60;
			this.colZ.Text = "Z";
			this.colZ.Width = 60;
			this.colRadius.Text = "Radius";
			this.colRadius.Width = 55;
			this.colLength.Text = "Length";
			this.colLength.Width = 55;
			this.colMCode.Text = "M Code";
			this.colMCode.Width = 50;
			this.colDevAddr.Text = "Device";
			this.colDevAddr.Width = 50;
			this.colRegAddr.Text = "Register";
			this.colRegAddr.Width = 60;
			this.colRegVal.Text = "Value";
			this.colRegVal.Width = 50;
			// 
			// tabPathPlan
			// 
			this.tabPathPlan.Controls.AddRange(new System.Windows.Forms.Control[] {this.lstPathPlan, this.btnGeneratePathPlan});
			this.tabPathPlan.Name = "tabPathPlan";
			this.tabPathPlan.Text = "Path Plan";
			// 
			// lstPathPlan
			// 
			this.lstPathPlan.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {this.columnHeader1, this.columnHeader2, this.columnHeader3, this.columnHeader4, this.columnHeader5, this.columnHeader6, this.columnHeader7, this.columnHeader8, this.columnHeader9, this.columnHeader10, this.columnHeader11, this.columnHeader12, this.columnHeader13, this.columnHeader14});
			this.lstPathPlan.FullRowSelect = true;
			this.lstPathPlan.GridLines = true;
			this.lstPathPlan.View = System.Windows.Forms.View.Details;
			this.columnHeader1.Text = "Line";
			this.columnHeader1.Width = 55;
			this.columnHeader2.Text = "Type";
			this.columnHeader2.Width = 55;
			this.columnHeader3.Text = "Flags";
			this.columnHeader3.Width = 55;
			this.columnHeader4.Text = "Tool";
			this.columnHeader4.Width = 55;
			this.columnHeader5.Text = "RPM";
			this.columnHeader5.Width = 55;
			this.columnHeader6.Text = "Speed";
			this.columnHeader6.Width = 55;
			this.columnHeader7.Text = "X";
			this.columnHeader7.Width = 55;
			this.columnHeader8.Text = "Y";
			this.columnHeader8.Width = 55;
			this.columnHeader9.Text = "Z";
			this.columnHeader9.Width = 55;
			this.columnHeader10.Text = "Center X";
			this.columnHeader10.Width = 55;
			this.columnHeader11.Text = "Center Y";
			this.columnHeader11.Width = 55;
			this.columnHeader12.Text = "Center Z";
			this.columnHeader12.Width = 55;
			this.columnHeader13.Text = "Radius";
			this.columnHeader13.Width = 55;
			this.columnHeader14.Text = "Angle";
			this.columnHeader14.Width = 55;
			this.lstPathPlan.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.lstPathPlan.Location = new System.Drawing.Point(0, 0);
			this.lstPathPlan.Name = "lstPathPlan";
			this.lstPathPlan.Size = new System.Drawing.Size(608, 336);
			this.lstPathPlan.TabIndex = 0;
			// 
			// btnGeneratePathPlan
			// 
			this.btnGeneratePathPlan.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnGeneratePathPlan.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnGeneratePathPlan.Location = new System.Drawing.Point(8, 344);
			this.btnGeneratePathPlan.Name = "btnGeneratePathPlan";
			this.btnGeneratePathPlan.Size = new System.Drawing.Size(136, 23);
			this.btnGeneratePathPlan.TabIndex = 1;
			this.btnGeneratePathPlan.Text = "Generate Path Plan";
			this.btnGeneratePathPlan.Click += new System.EventHandler(this.btnGeneratePathPlan_Click);
			// 
			// tabDSA
			// 
			this.tabDSA.Controls.AddRange(new System.Windows.Forms.Control[] {this.tabControl2});
			this.tabDSA.Name = "tabDSA";
			this.tabDSA.Text = "DSA";
			// 
			// tabControl2
			// 
			this.tabControl2.Controls.AddRange(new System.Windows.Forms.Control[] {this.tabFileHdr, this.tabShapes});
			this.tabControl2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl2.Name = "tabControl2";
			this.tabControl2.TabIndex = 0;
			this.tabControl2.SelectedIndex = 0;
			// 
			// tabFileHdr
			// 
			this.tabFileHdr.Controls.AddRange(new System.Windows.Forms.Control[] {this.lstFileHdr});
			this.tabFileHdr.Name = "tabFileHdr";
			this.tabFileHdr.Text = "File Header";
			// 
			// lstFileHdr
			// 
			this.lstFileHdr.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {this.colDescription, this.colValue});
			this.lstFileHdr.FullRowSelect = true;
			this.lstFileHdr.GridLines = true;
			this.lstFileHdr.View = System.Windows.Forms.View.Details;
			this.lstFileHdr.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lstFileHdr.Name = "lstFileHdr";
			this.lstFileHdr.TabIndex = 0;
			this.colDescription.Text = "Description";
			this.colDescription.Width = 200;
			this.colValue.Text = "Value";
			this.colValue.Width = 120;
			// 
			// tabShapes
			// 
			this.tabShapes.Controls.AddRange(new System.Windows.Forms.Control[] {this.numUDShapes, this.lstShapeHdr, this.lstShapeVertex});
			this.tabShapes.Name = "tabShapes";
			this.tabShapes.Text = "Shapes";
			// 
			// numUDShapes
			// 
			this.numUDShapes.Location = new System.Drawing.Point(8, 8);
			this.numUDShapes.Maximum = new decimal(new int[] {0, 0, 0, 0});
			this.numUDShapes.Name = "numUDShapes";
			this.numUDShapes.Size = new System.Drawing.Size(80, 20);
			this.numUDShapes.TabIndex = 0;
			this.numUDShapes.ValueChanged += new System.EventHandler(this.numUDShapes_ValueChanged);
			// 
			// lstShapeHdr
			// 
			this.lstShapeHdr.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {this.colSHDescritpion, this.colSHValue});
			this.lstShapeHdr.FullRowSelect = true;
			this.lstShapeHdr.GridLines = true;
			this.lstShapeHdr.View = System.Windows.Forms.View.Details;
			this.colSHDescritpion.Text = "Description";
			this.colSHDescritpion.Width = 140;
			this.colSHValue.Text = "Value";
			this.colSHValue.Width = 80;
			this.lstShapeHdr.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left)));
			this.lstShapeHdr.Location = new System.Drawing.Point(8, 36);
			this.lstShapeHdr.Name = "lstShapeHdr";
			this.lstShapeHdr.Size = new System.Drawing.Size(232, 300);
			this.lstShapeHdr.TabIndex = 1;
			// 
			// lstShapeVertex
			// 
			this.lstShapeVertex.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {this.colXVtx, this.colYVtx, this.colZVtx, this.colFVtx});
			this.lstShapeVertex.FullRowSelect = true;
			this.lstShapeVertex.GridLines = true;
			this.lstShapeVertex.View = System.Windows.Forms.View.Details;
			this.colXVtx.Text = "X";
			this.colXVtx.Width = 70;
			this.colYVtx.Text = "Y";
			this.colYVtx.Width = 70;
			this.colZVtx.Text = "Z";
			this.colZVtx.Width = 70;
			this.colFVtx.Text = "Feed Rate";
			this.colFVtx.Width = 70;
			this.lstShapeVertex.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this.lstShapeVertex.Location = new System.Drawing.Point(248, 8);
			this.lstShapeVertex.Name = "lstShapeVertex";
			this.lstShapeVertex.Size = new System.Drawing.Size(344, 328);
			this.lstShapeVertex.TabIndex = 2;
			// 
			// btnMPReturn
			// 
			this.btnMPReturn.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnMPReturn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnMPReturn.Location = new System.Drawing.Point(536, 416);
			this.btnMPReturn.Name = "btnMPReturn";
			this.btnMPReturn.Size = new System.Drawing.Size(88, 23);
			this.btnMPReturn.TabIndex = 1;
			this.btnMPReturn.Text = "Return";
			this.btnMPReturn.Click += new System.EventHandler(this.btnMPReturn_Click);
			// 
			// frmViewDSA
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(632, 448);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {this.tabFile, this.btnMPReturn});
			this.Name = "frmViewDSA";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "View DSA";
			this.Load += new System.EventHandler(this.frmViewDSA_Load);
			((System.ComponentModel.ISupportInitialize)(this.numUDShapes)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// The icon is copied from Owner, so the form has to be shown with an owner set before this
		/// handler runs.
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
	
			// The caption keeps at most the first 8 characters of the file name without its
			// extension, because Substring throws if the length is longer than the string. For
			// example, "BRACKET12" becomes "BRACKET1", while "PART" stays "PART".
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
			// The file is loaded as plain text, so the box shows the NC code exactly as written,
			// with no RTF formatting applied.
			rtxtNCCode.LoadFile(Stream, RichTextBoxStreamType.PlainText);
			Stream.Close();

			// convert the file to dsa
			m_DSA.arShapes.Clear();
			// The shape list is cleared first so a second load does not add to shapes left from an
			// earlier one. This call fills both arShapes and m_CNC, which the views below read.
			m_DSA.ConvertToDSA(m_strFullPath, m_AMC, m_CentAccel);

			galtarex.CDSAFile cdsa = new galtarex.CDSAFile();

			// Passes the converted object to the file writer, with null for its other two
			// arguments.
			cdsa.WriteFile(m_DSA,null,null);

			// This has to follow the conversion because every list view is filled from m_DSA.
			LoadParseNCToView();
		}

		// displays a shape header and shape vertices
		// based on the index
		private void DisplayDSAShape(uint uIndex)
		{
			// Both lists are cleared before they are refilled so that rows from the previously
			// chosen shape do not remain.
			lstShapeHdr.Items.Clear();
			m_DSA.GetLVDSAShapeHdr(lstShapeHdr, uIndex);

			lstShapeVertex.Items.Clear();
			m_DSA.GetLVDSAShapeVtx(lstShapeVertex, uIndex);
		}

		/// <summary>
		/// Fills the parsed-line and path-plan lists from m_DSA.m_CNC, fills the DSA file header,
		/// then shows shape 0 and sets the picker's range.
		/// </summary>
		private void LoadParseNCToView()
		{
			// parse nc tab
			lstNCView.Items.Clear();
			// The parsed lines and the path-plan moves both come from the CNC data built during
			// conversion.
			m_DSA.m_CNC.GetLVArLines(lstNCView);

			// path plan
			m_DSA.m_CNC.GetLVArMoves(lstPathPlan);

			// DSA
			lstFileHdr.Items.Clear();
			m_DSA.GetLVDSAFileHdr(lstFileHdr);

			// A program with no moves has no shape to show, and its picker stays at 0.
			if (m_DSA.arShapes.Count > 0)
				DisplayDSAShape(0);

			// The highest index the picker allows is the shape count minus one, but never less
			// than 0. With 5 shapes it allows 0 to 4; with 0 shapes it allows only 0.
			decimal decMax				= new decimal(Math.Max(m_DSA.arShapes.Count-1, 0));
			decimal decMin				= new decimal(0);
			// Value is reset to 0 before Maximum is set, so Value stays in range whatever the
			// earlier maximum was.
			this.numUDShapes.Value		= decMin;
			this.numUDShapes.Maximum	= decMax;
		}

		private void btnGeneratePathPlan_Click(object sender, System.EventArgs e)
		{
		
		}

		private void btnMPReturn_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		/// <summary>
		/// The picker value becomes the shape index. Its range of 0 to count minus 1 keeps the
		/// index inside the shape list whenever there are shapes.
		/// </summary>
		private void numUDShapes_ValueChanged(object sender, System.EventArgs e)
		{
			decimal decValue = this.numUDShapes.Value;
			DisplayDSAShape(Convert.ToUInt32(decValue));
		
		}
	}
}
