using System;
using System.Windows.Forms;

namespace welnelio
{
	public partial class frmMain
	{
		private System.Windows.Forms.MenuItem mnuMode;
		private System.Windows.Forms.MenuItem mnuModeAMCSend;
		private System.Windows.Forms.MenuItem mnuModeDNC;
		private System.Windows.Forms.MenuItem mnuModeModBus;
		private System.Windows.Forms.MenuItem mnuModeATC;
		private System.Windows.Forms.MenuItem mnuModeMonitor;
		private System.Windows.Forms.MenuItem mnuModeSubconsole;
		private System.Windows.Forms.MenuItem mnuModeICUT;

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.mainMenu = new System.Windows.Forms.MainMenu();
			this.mnuFile = new System.Windows.Forms.MenuItem();
			this.mnuOpenFile = new System.Windows.Forms.MenuItem();
			this.mnuView = new System.Windows.Forms.MenuItem();
			this.mnuQuadeTix = new System.Windows.Forms.MenuItem();
			this.mnuPortSettings = new System.Windows.Forms.MenuItem();
			this.menuItem1 = new System.Windows.Forms.MenuItem();
			this.mnuAbout = new System.Windows.Forms.MenuItem();
			this.statusBar = new System.Windows.Forms.StatusBar();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.panel1 = new System.Windows.Forms.Panel();
			this.btnUpdate = new System.Windows.Forms.Button();
			this.btnSend = new System.Windows.Forms.Button();
			this.tabFile = new System.Windows.Forms.TabControl();
			this.tabNCPage = new System.Windows.Forms.TabPage();
			this.rtxtNCCode = new System.Windows.Forms.RichTextBox();
			this.tabNCParse = new System.Windows.Forms.TabPage();
			this.lstNCView = new System.Windows.Forms.ListView();
			this.tabDSA = new System.Windows.Forms.TabPage();
			this.tabControl2 = new System.Windows.Forms.TabControl();
			this.tabFileHdr = new System.Windows.Forms.TabPage();
			this.lstFileHdr = new System.Windows.Forms.ListView();
			this.tabShapes = new System.Windows.Forms.TabPage();
			this.lstShapeVertex = new System.Windows.Forms.ListView();
			this.lstShapeHdr = new System.Windows.Forms.ListView();
			this.numUDShapes = new System.Windows.Forms.NumericUpDown();
			this.tabPlot = new System.Windows.Forms.TabPage();
			this.columnHeader9 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader10 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader11 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader12 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader13 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader14 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader15 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader16 = new System.Windows.Forms.ColumnHeader();
			this.colDescription = new System.Windows.Forms.ColumnHeader();
			this.colValue = new System.Windows.Forms.ColumnHeader();
			this.colXVtx = new System.Windows.Forms.ColumnHeader();
			this.colYVtx = new System.Windows.Forms.ColumnHeader();
			this.colZVtx = new System.Windows.Forms.ColumnHeader();
			this.colSHDescritpion = new System.Windows.Forms.ColumnHeader();
			this.colSHValue = new System.Windows.Forms.ColumnHeader();
			this.tbPlotView = new System.Windows.Forms.ToolBar();
			this.tbbtnTopView = new System.Windows.Forms.ToolBarButton();
			this.pictPlotView = new System.Windows.Forms.PictureBox();
			this.tbbtnBotView = new System.Windows.Forms.ToolBarButton();
			this.tbbtnRightView = new System.Windows.Forms.ToolBarButton();
			this.tbbtnLeftView = new System.Windows.Forms.ToolBarButton();
			this.tbbtnFrontView = new System.Windows.Forms.ToolBarButton();
			this.tbbtnBackView = new System.Windows.Forms.ToolBarButton();
			this.tbbtnIsoView = new System.Windows.Forms.ToolBarButton();
			this.tbbtnIsoBView = new System.Windows.Forms.ToolBarButton();
			this.toolBarSeperator1 = new System.Windows.Forms.ToolBarButton();
			this.tbbtnLastView = new System.Windows.Forms.ToolBarButton();
			this.tbbtnFitView = new System.Windows.Forms.ToolBarButton();
			this.toolBarSeperator2 = new System.Windows.Forms.ToolBarButton();
			this.tbbtnClipboard = new System.Windows.Forms.ToolBarButton();
			this.tbbtnSaveBitmap = new System.Windows.Forms.ToolBarButton();
			this.toolBarSeperator3 = new System.Windows.Forms.ToolBarButton();
			this.tbbtnRotateView = new System.Windows.Forms.ToolBarButton();
			this.tbbtnZoomView = new System.Windows.Forms.ToolBarButton();
			this.tbbtnPanView = new System.Windows.Forms.ToolBarButton();
			this.mnuExit = new System.Windows.Forms.MenuItem();
			this.mnuPreferences = new System.Windows.Forms.MenuItem();
			this.tabDNC = new System.Windows.Forms.TabControl();
			this.btnStartDNC = new System.Windows.Forms.Button();
			this.tabDNCFolder = new System.Windows.Forms.TabPage();
			this.lstFolder = new System.Windows.Forms.ListView();
			this.colFilename = new System.Windows.Forms.ColumnHeader();
			this.tmrReadCommPort = new System.Windows.Forms.Timer(this.components);
			this.mnuViewParam = new System.Windows.Forms.MenuItem();
			this.mnuViewDNC = new System.Windows.Forms.MenuItem();
			this.mnuViewNCFile = new System.Windows.Forms.MenuItem();
			this.fbdDNCFolder = new System.Windows.Forms.FolderBrowserDialog();
			this.btnDNCApplyFileExtension = new System.Windows.Forms.Button();
			this.tabDNCPreferences = new System.Windows.Forms.TabPage();
			this.mnuDownloadOS = new System.Windows.Forms.MenuItem();
			this.tabDNCMonitor = new System.Windows.Forms.TabPage();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.btnOpenNCFile = new System.Windows.Forms.Button();
			this.txtDSAShapeIndex = new System.Windows.Forms.TextBox();
			this.txtNCLineNumber = new System.Windows.Forms.TextBox();
			this.tmrReadShapeArray = new System.Windows.Forms.Timer(this.components);
			this.ntfWELNELIO = new System.Windows.Forms.NotifyIcon(this.components);
			this.mnuCtxWELNELIO = new System.Windows.Forms.ContextMenu();
			this.mnuCtxExit = new System.Windows.Forms.MenuItem();
			this.colFVtx = new System.Windows.Forms.ColumnHeader();
			this.btnSaveLog = new System.Windows.Forms.Button();
			this.btnMonitor = new System.Windows.Forms.Button();
			this.btnSetMonitorFolder = new System.Windows.Forms.Button();
			this.txtMonitorFolder = new System.Windows.Forms.TextBox();
			this.tabFlashInfo = new System.Windows.Forms.TabPage();
			this.tabCalibration = new System.Windows.Forms.TabPage();
			this.label5 = new System.Windows.Forms.Label();
			this.txtYOrigin = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.txtXOrigin = new System.Windows.Forms.TextBox();
			this.grpHomePosition = new System.Windows.Forms.GroupBox();
			this.lblZSize = new System.Windows.Forms.Label();
			this.txtZSize = new System.Windows.Forms.TextBox();
			this.lblYSize = new System.Windows.Forms.Label();
			this.txtYSize = new System.Windows.Forms.TextBox();
			this.lblXSize = new System.Windows.Forms.Label();
			this.txtXSize = new System.Windows.Forms.TextBox();
			this.grpSize = new System.Windows.Forms.GroupBox();
			this.lblZCalibration = new System.Windows.Forms.Label();
			this.txtZCalibration = new System.Windows.Forms.TextBox();
			this.lblYCalibration = new System.Windows.Forms.Label();
			this.txtYCalibration = new System.Windows.Forms.TextBox();
			this.lblXCalibration = new System.Windows.Forms.Label();
			this.txtXCalibration = new System.Windows.Forms.TextBox();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.tabMotion = new System.Windows.Forms.TabPage();
			this.lblCornerPause = new System.Windows.Forms.Label();
			this.txtCornerPause = new System.Windows.Forms.TextBox();
			this.grpPause = new System.Windows.Forms.GroupBox();
			this.txtStartPause = new System.Windows.Forms.TextBox();
			this.lblStartPause = new System.Windows.Forms.Label();
			this.lblArcError = new System.Windows.Forms.Label();
			this.txtArcError = new System.Windows.Forms.TextBox();
			this.lblMinLine = new System.Windows.Forms.Label();
			this.txtMinLine = new System.Windows.Forms.TextBox();
			this.grpPlotResolution = new System.Windows.Forms.GroupBox();
			this.lblPlungeRate = new System.Windows.Forms.Label();
			this.txtPlungeRate = new System.Windows.Forms.TextBox();
			this.lblTravelRate = new System.Windows.Forms.Label();
			this.txtTravelRate = new System.Windows.Forms.TextBox();
			this.lblFeedRate = new System.Windows.Forms.Label();
			this.txtFeedRate = new System.Windows.Forms.TextBox();
			this.grpMaxSpeeds = new System.Windows.Forms.GroupBox();
			this.lblCentripetal = new System.Windows.Forms.Label();
			this.txtCentripetal = new System.Windows.Forms.TextBox();
			this.lblLinear = new System.Windows.Forms.Label();
			this.txtLinear = new System.Windows.Forms.TextBox();
			this.grpAcceleration = new System.Windows.Forms.GroupBox();
			this.tabPositionSettings = new System.Windows.Forms.TabPage();
			this.lstPositionSettings = new System.Windows.Forms.ListView();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
			this.tabToolSettings = new System.Windows.Forms.TabPage();
			this.tabTesting = new System.Windows.Forms.TabPage();
			this.splitter2 = new System.Windows.Forms.Splitter();
			this.btnSendAMCCommand = new System.Windows.Forms.Button();
			this.txtAMCParam = new System.Windows.Forms.TextBox();
			this.txtAMCCommand = new System.Windows.Forms.TextBox();
			this.txtAMCResponse = new System.Windows.Forms.TextBox();
			this.tabMachineParam = new System.Windows.Forms.TabControl();
			this.picMachine = new System.Windows.Forms.PictureBox();
			this.txtMachineName = new System.Windows.Forms.TextBox();
			this.txtTimeOn = new System.Windows.Forms.TextBox();
			this.lblFlashID = new System.Windows.Forms.Label();
			this.cmbUnits = new System.Windows.Forms.ComboBox();
			this.cmbDriver = new System.Windows.Forms.ComboBox();
			this.lblUnits = new System.Windows.Forms.Label();
			this.lblDriver = new System.Windows.Forms.Label();
			this.txtFlashID = new System.Windows.Forms.TextBox();
			this.lblTimeOn = new System.Windows.Forms.Label();
			this.lblOSVersion = new System.Windows.Forms.Label();
			this.txtDSAVersion = new System.Windows.Forms.TextBox();
			this.txtOSVersion = new System.Windows.Forms.TextBox();
			this.lblAMCVersion = new System.Windows.Forms.Label();
			this.lblMachineName = new System.Windows.Forms.Label();
			this.txtAMCVersion = new System.Windows.Forms.TextBox();
			this.lblDSAFileVersion = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.txtDNCFileExtension = new System.Windows.Forms.TextBox();
			this.txtDownloadFolder = new System.Windows.Forms.TextBox();
			this.btnDNCBrowseFolder = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.grpNCPreferences = new System.Windows.Forms.GroupBox();
			this.grpDNCPrefCentFactor = new System.Windows.Forms.GroupBox();
			this.btnDNCApplyCentFactor = new System.Windows.Forms.Button();
			this.lstRadiusFeedRate = new System.Windows.Forms.ListView();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.ilPLotView = new System.Windows.Forms.ImageList(this.components);
			this.mnuMode = new System.Windows.Forms.MenuItem();
			this.mnuModeAMCSend = new System.Windows.Forms.MenuItem();
			this.mnuModeDNC = new System.Windows.Forms.MenuItem();
			this.mnuModeModBus = new System.Windows.Forms.MenuItem();
			this.mnuModeATC = new System.Windows.Forms.MenuItem();
			this.mnuModeMonitor = new System.Windows.Forms.MenuItem();
			this.mnuModeSubconsole = new System.Windows.Forms.MenuItem();
			this.mnuModeICUT = new System.Windows.Forms.MenuItem();
			this.panel1.SuspendLayout();
			this.tabFile.SuspendLayout();
			this.tabNCPage.SuspendLayout();
			this.tabNCParse.SuspendLayout();
			this.tabDSA.SuspendLayout();
			this.tabControl2.SuspendLayout();
			this.tabFileHdr.SuspendLayout();
			this.tabShapes.SuspendLayout();
			this.tabPlot.SuspendLayout();
			this.tabDNC.SuspendLayout();
			this.tabDNCFolder.SuspendLayout();
			this.tabDNCPreferences.SuspendLayout();
			this.tabDNCMonitor.SuspendLayout();
			this.tabFlashInfo.SuspendLayout();
			this.tabCalibration.SuspendLayout();
			this.grpHomePosition.SuspendLayout();
			this.grpSize.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.tabMotion.SuspendLayout();
			this.grpPause.SuspendLayout();
			this.grpPlotResolution.SuspendLayout();
			this.grpMaxSpeeds.SuspendLayout();
			this.grpAcceleration.SuspendLayout();
			this.tabPositionSettings.SuspendLayout();
			this.tabToolSettings.SuspendLayout();
			this.tabTesting.SuspendLayout();
			this.tabMachineParam.SuspendLayout();
			this.grpNCPreferences.SuspendLayout();
			this.grpDNCPrefCentFactor.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numUDShapes)).BeginInit();
			this.SuspendLayout();
			// 
			// mainMenu
			// 
			this.mainMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {this.mnuFile, this.mnuView, this.mnuMode, this.mnuQuadeTix, this.menuItem1});
			// mnuFile
			this.mnuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {this.mnuOpenFile, this.mnuPreferences, this.mnuExit});
			this.mnuFile.Text = "&File";
			// mnuOpenFile
			this.mnuOpenFile.Text = "&Open NC File...";
			this.mnuOpenFile.Click += new System.EventHandler(this.mnuOpenFile_Click);
			// mnuPreferences
			this.mnuPreferences.Text = "&Preferences...";
			this.mnuPreferences.Click += new System.EventHandler(this.mnuPreferences_Click);
			// mnuExit
			this.mnuExit.Text = "E&xit";
			this.mnuExit.Click += new System.EventHandler(this.mnuExit_Click);
			// mnuView
			this.mnuView.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {this.mnuViewNCFile, this.mnuViewParam, this.mnuViewDNC});
			this.mnuView.Text = "&View";
			// mnuViewNCFile
			this.mnuViewNCFile.Text = "&NC File";
			this.mnuViewNCFile.Click += new System.EventHandler(this.mnuViewNCFile_Click);
			// mnuViewParam
			this.mnuViewParam.Text = "&Machine Parameters";
			this.mnuViewParam.Click += new System.EventHandler(this.mnuViewParam_Click);
			// mnuViewDNC
			this.mnuViewDNC.Text = "&DNC";
			this.mnuViewDNC.Click += new System.EventHandler(this.mnuViewDNC_Click);
			// mnuMode
			this.mnuMode.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {this.mnuModeAMCSend, this.mnuModeDNC, this.mnuModeModBus, this.mnuModeATC, this.mnuModeMonitor, this.mnuModeSubconsole, this.mnuModeICUT});
			this.mnuMode.Text = "&Mode";
			// mnuModeAMCSend
			this.mnuModeAMCSend.Text = "AMC &Send";
			this.mnuModeAMCSend.Click += new System.EventHandler(this.mnuModeAMCSend_Click);
			// mnuModeDNC
			this.mnuModeDNC.Text = "&DNC";
			this.mnuModeDNC.Click += new System.EventHandler(this.mnuModeDNC_Click);
			// mnuModeModBus
			this.mnuModeModBus.Text = "Mod&Bus";
			this.mnuModeModBus.Click += new System.EventHandler(this.mnuModeModBus_Click);
			// mnuModeATC
			this.mnuModeATC.Text = "&ATC ModBus";
			this.mnuModeATC.Click += new System.EventHandler(this.mnuModeATC_Click);
			// mnuModeMonitor
			this.mnuModeMonitor.Text = "&Monitor RS232";
			this.mnuModeMonitor.Click += new System.EventHandler(this.mnuModeMonitor_Click);
			// mnuModeSubconsole
			this.mnuModeSubconsole.Text = "S&ubconsole";
			this.mnuModeSubconsole.Click += new System.EventHandler(this.mnuModeSubconsole_Click);
			// mnuModeICUT
			this.mnuModeICUT.Text = "&ICUT Interface";
			this.mnuModeICUT.Click += new System.EventHandler(this.mnuModeICUT_Click);
			// mnuQuadeTix
			this.mnuQuadeTix.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {this.mnuPortSettings, this.mnuDownloadOS});
			this.mnuQuadeTix.Text = "&Table";
			// mnuPortSettings
			this.mnuPortSettings.Text = "&Port Settings...";
			this.mnuPortSettings.Click += new System.EventHandler(this.mnuPortSettings_Click);
			// mnuDownloadOS
			this.mnuDownloadOS.Text = "&Download OS";
			this.mnuDownloadOS.Visible = false;
			// menuItem1
			this.menuItem1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {this.mnuAbout});
			this.menuItem1.Text = "&Help";
			// mnuAbout
			this.mnuAbout.Text = "&About...";
			this.mnuAbout.Click += new System.EventHandler(this.mnuAbout_Click);
			// mnuCtxExit
			this.mnuCtxExit.Text = "E&xit";
			this.mnuCtxExit.Click += new System.EventHandler(this.mnuCtxExit_Click);
			this.mnuCtxWELNELIO.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {this.mnuCtxExit});
			// 
			// panel1
			// 
			this.panel1.Dock = System.Windows.Forms.DockStyle.Left;
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(88, 400);
			this.panel1.Controls.Add(this.btnSend);
			this.panel1.Controls.Add(this.btnUpdate);
			this.panel1.Controls.Add(this.btnStartDNC);
			// 
			// btnSend
			// 
			this.btnSend.Location = new System.Drawing.Point(6, 48);
			this.btnSend.Name = "btnSend";
			this.btnSend.Size = new System.Drawing.Size(76, 23);
			this.btnSend.TabIndex = 0;
			this.btnSend.Text = "Send";
			this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
			// 
			// btnUpdate
			// 
			this.btnUpdate.Location = new System.Drawing.Point(6, 48);
			this.btnUpdate.Name = "btnUpdate";
			this.btnUpdate.Size = new System.Drawing.Size(76, 23);
			this.btnUpdate.TabIndex = 1;
			this.btnUpdate.Text = "Update";
			// 
			// btnStartDNC
			// 
			this.btnStartDNC.Location = new System.Drawing.Point(6, 48);
			this.btnStartDNC.Name = "btnStartDNC";
			this.btnStartDNC.Size = new System.Drawing.Size(76, 23);
			this.btnStartDNC.TabIndex = 2;
			this.btnStartDNC.Text = "Set DNC On";
			this.btnStartDNC.Click += new System.EventHandler(this.btnStartDNC_Click);
			// 
			// statusBar
			// 
			this.statusBar.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.statusBar.Name = "statusBar";
			this.statusBar.Size = new System.Drawing.Size(512, 22);
			this.statusBar.TabIndex = 3;
			this.statusBar.Text = "";
			// 
			// progressBar
			// 
			this.progressBar.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(512, 12);
			this.progressBar.TabIndex = 4;
			// 
			// tabFile
			// 
			this.tabFile.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabFile.Name = "tabFile";
			this.tabFile.Size = new System.Drawing.Size(408, 340);
			this.tabFile.TabIndex = 5;
			this.tabFile.Controls.AddRange(new System.Windows.Forms.Control[] {this.tabNCPage, this.tabNCParse, this.tabDSA, this.tabPlot});
			this.tabFile.SelectedIndexChanged += new System.EventHandler(this.tabFile_SelectedIndexChanged);
			// 
			// tabNCPage
			// 
			this.tabNCPage.Name = "tabNCPage";
			this.tabNCPage.Text = "NC Code";
			this.tabNCPage.Controls.Add(this.rtxtNCCode);
			// 
			// rtxtNCCode
			// 
			this.rtxtNCCode.Dock = System.Windows.Forms.DockStyle.Fill;
			this.rtxtNCCode.Name = "rtxtNCCode";
			this.rtxtNCCode.TabIndex = 6;
			this.rtxtNCCode.Text = "";
			this.rtxtNCCode.WordWrap = false;
			this.rtxtNCCode.TextChanged += new System.EventHandler(this.rtxtNCCode_TextChanged);
			// 
			// tabNCParse
			// 
			this.tabNCParse.Name = "tabNCParse";
			this.tabNCParse.Text = "Parsed NC";
			this.tabNCParse.Controls.Add(this.lstNCView);
			this.tabNCParse.Controls.Add(this.txtNCLineNumber);
			// 
			// txtNCLineNumber
			// 
			this.txtNCLineNumber.Dock = System.Windows.Forms.DockStyle.Top;
			this.txtNCLineNumber.Name = "txtNCLineNumber";
			this.txtNCLineNumber.Size = new System.Drawing.Size(400, 20);
			this.txtNCLineNumber.TabIndex = 7;
			this.txtNCLineNumber.Text = "";
			// 
			// lstNCView
			// 
			this.lstNCView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lstNCView.Name = "lstNCView";
			this.lstNCView.TabIndex = 8;
			this.lstNCView.FullRowSelect = true;
			this.lstNCView.GridLines = true;
			this.lstNCView.View = System.Windows.Forms.View.Details;
			this.lstNCView.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {this.columnHeader9, this.columnHeader10, this.columnHeader11, this.columnHeader12, this.columnHeader13, this.columnHeader14, this.columnHeader15, this.columnHeader16});
			this.columnHeader9.Text = "Line";
			this.columnHeader9.Width = 40;
			this.columnHeader10.Text = "Move";
			this.columnHeader10.Width = 50;
			this.columnHeader11.Text = "X";
			this.columnHeader11.Width = 60;
			this.columnHeader12.Text = "Y";
			this.columnHeader12.Width = 60;
			this.columnHeader13.Text = "Z";
			this.columnHeader13.Width = 60;
			this.columnHeader14.Text = "I";
			this.columnHeader14.Width = 50;
			this.columnHeader15.Text = "J";
			this.columnHeader15.Width = 50;
			this.columnHeader16.Text = "F";
			this.columnHeader16.Width = 50;
			// 
			// tabDSA
			// 
			this.tabDSA.Name = "tabDSA";
			this.tabDSA.Text = "DSA";
			this.tabDSA.Controls.Add(this.tabControl2);
			// 
			// tabControl2
			// 
			this.tabControl2.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl2.Name = "tabControl2";
			this.tabControl2.TabIndex = 9;
			this.tabControl2.Controls.AddRange(new System.Windows.Forms.Control[] {this.tabFileHdr, this.tabShapes});
			// 
			// tabFileHdr
			// 
			this.tabFileHdr.Name = "tabFileHdr";
			this.tabFileHdr.Text = "File Header";
			this.tabFileHdr.Controls.Add(this.lstFileHdr);
			// 
			// lstFileHdr
			// 
			this.lstFileHdr.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lstFileHdr.Name = "lstFileHdr";
			this.lstFileHdr.TabIndex = 10;
			this.lstFileHdr.FullRowSelect = true;
			this.lstFileHdr.GridLines = true;
			this.lstFileHdr.View = System.Windows.Forms.View.Details;
			this.lstFileHdr.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {this.colDescription, this.colValue});
			this.colDescription.Text = "Description";
			this.colDescription.Width = 160;
			this.colValue.Text = "Value";
			this.colValue.Width = 120;
			// 
			// tabShapes
			// 
			this.tabShapes.Name = "tabShapes";
			this.tabShapes.Text = "Shapes";
			this.tabShapes.Controls.Add(this.lstShapeVertex);
			this.tabShapes.Controls.Add(this.lstShapeHdr);
			this.tabShapes.Controls.Add(this.txtDSAShapeIndex);
			this.tabShapes.Controls.Add(this.numUDShapes);
			// 
			// numUDShapes
			// 
			this.numUDShapes.Location = new System.Drawing.Point(8, 8);
			this.numUDShapes.Name = "numUDShapes";
			this.numUDShapes.Size = new System.Drawing.Size(64, 20);
			this.numUDShapes.TabIndex = 11;
			this.numUDShapes.ValueChanged += new System.EventHandler(this.numUDShapes_ValueChanged);
			// 
			// txtDSAShapeIndex
			// 
			this.txtDSAShapeIndex.Location = new System.Drawing.Point(80, 8);
			this.txtDSAShapeIndex.Name = "txtDSAShapeIndex";
			this.txtDSAShapeIndex.Size = new System.Drawing.Size(64, 20);
			this.txtDSAShapeIndex.TabIndex = 12;
			this.txtDSAShapeIndex.Text = "";
			// 
			// lstShapeHdr
			// 
			this.lstShapeHdr.Location = new System.Drawing.Point(8, 36);
			this.lstShapeHdr.Name = "lstShapeHdr";
			this.lstShapeHdr.Size = new System.Drawing.Size(200, 260);
			this.lstShapeHdr.TabIndex = 13;
			this.lstShapeHdr.FullRowSelect = true;
			this.lstShapeHdr.GridLines = true;
			this.lstShapeHdr.View = System.Windows.Forms.View.Details;
			this.lstShapeHdr.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {this.colSHDescritpion, this.colSHValue});
			this.colSHDescritpion.Text = "Description";
			this.colSHDescritpion.Width = 120;
			this.colSHValue.Text = "Value";
			this.colSHValue.Width = 80;
			// 
			// lstShapeVertex
			// 
			this.lstShapeVertex.Location = new System.Drawing.Point(212, 36);
			this.lstShapeVertex.Name = "lstShapeVertex";
			this.lstShapeVertex.Size = new System.Drawing.Size(260, 260);
			this.lstShapeVertex.TabIndex = 14;
			this.lstShapeVertex.FullRowSelect = true;
			this.lstShapeVertex.GridLines = true;
			this.lstShapeVertex.View = System.Windows.Forms.View.Details;
			this.lstShapeVertex.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {this.colXVtx, this.colYVtx, this.colZVtx, this.colFVtx});
			this.colXVtx.Text = "X";
			this.colXVtx.Width = 60;
			this.colYVtx.Text = "Y";
			this.colYVtx.Width = 60;
			this.colZVtx.Text = "Z";
			this.colZVtx.Width = 60;
			this.colFVtx.Text = "F";
			this.colFVtx.Width = 60;
			// 
			// tabPlot
			// 
			this.tabPlot.Name = "tabPlot";
			this.tabPlot.Text = "Plot";
			this.tabPlot.Controls.Add(this.pictPlotView);
			this.tabPlot.Controls.Add(this.tbPlotView);
			// 
			// tbPlotView
			// 
			this.tbPlotView.Name = "tbPlotView";
			this.tbPlotView.TabIndex = 15;
			this.tbPlotView.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this.tbPlotView.ImageList = this.ilPLotView;
			this.tbPlotView.ShowToolTips = true;
			this.tbPlotView.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {this.tbbtnTopView, this.tbbtnBotView, this.tbbtnRightView, this.tbbtnLeftView, this.tbbtnFrontView, this.tbbtnBackView, this.tbbtnIsoView, this.tbbtnIsoBView, this.toolBarSeperator1, this.tbbtnLastView, this.tbbtnFitView, this.toolBarSeperator2, this.tbbtnClipboard, this.tbbtnSaveBitmap, this.toolBarSeperator3, this.tbbtnRotateView, this.tbbtnZoomView, this.tbbtnPanView});
			this.tbPlotView.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.tbPlotView_ButtonClick);
			this.tbbtnTopView.ToolTipText = "Top";
			this.tbbtnTopView.Text = "Top";
			this.tbbtnBotView.ToolTipText = "Bot";
			this.tbbtnBotView.Text = "Bot";
			this.tbbtnRightView.ToolTipText = "Right";
			this.tbbtnRightView.Text = "Right";
			this.tbbtnLeftView.ToolTipText = "Left";
			this.tbbtnLeftView.Text = "Left";
			this.tbbtnFrontView.ToolTipText = "Front";
			this.tbbtnFrontView.Text = "Front";
			this.tbbtnBackView.ToolTipText = "Back";
			this.tbbtnBackView.Text = "Back";
			this.tbbtnIsoView.ToolTipText = "Iso";
			this.tbbtnIsoView.Text = "Iso";
			this.tbbtnIsoBView.ToolTipText = "IsoB";
			this.tbbtnIsoBView.Text = "IsoB";
			this.toolBarSeperator1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.tbbtnLastView.ToolTipText = "Last";
			this.tbbtnLastView.Text = "Last";
			this.tbbtnFitView.ToolTipText = "Fit";
			this.tbbtnFitView.Text = "Fit";
			this.toolBarSeperator2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.tbbtnClipboard.ToolTipText = "Clipboard";
			this.tbbtnClipboard.Text = "Clipboard";
			this.tbbtnSaveBitmap.ToolTipText = "SaveBitmap";
			this.tbbtnSaveBitmap.Text = "SaveBitmap";
			this.toolBarSeperator3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
			this.tbbtnRotateView.ToolTipText = "Rotate";
			this.tbbtnRotateView.Text = "Rotate";
			this.tbbtnRotateView.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.tbbtnZoomView.ToolTipText = "Zoom";
			this.tbbtnZoomView.Text = "Zoom";
			this.tbbtnZoomView.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			this.tbbtnPanView.ToolTipText = "Pan";
			this.tbbtnPanView.Text = "Pan";
			this.tbbtnPanView.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
			// 
			// pictPlotView
			// 
			this.pictPlotView.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictPlotView.Name = "pictPlotView";
			this.pictPlotView.TabIndex = 16;
			this.pictPlotView.BackColor = System.Drawing.Color.Black;
			this.pictPlotView.Paint += new System.Windows.Forms.PaintEventHandler(this.RedrawPicture);
			this.pictPlotView.SizeChanged += new System.EventHandler(this.pictPlotView_SizeChanged);
			// 
			// tabMachineParam
			// 
			this.tabMachineParam.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabMachineParam.Name = "tabMachineParam";
			this.tabMachineParam.Size = new System.Drawing.Size(408, 340);
			this.tabMachineParam.TabIndex = 17;
			this.tabMachineParam.Controls.AddRange(new System.Windows.Forms.Control[] {this.tabFlashInfo, this.tabCalibration, this.tabMotion, this.tabPositionSettings, this.tabToolSettings, this.tabTesting});
			// 
			// tabFlashInfo
			// 
			this.tabFlashInfo.Name = "tabFlashInfo";
			this.tabFlashInfo.Text = "Machine";
			this.tabFlashInfo.Controls.Add(this.picMachine);
			this.tabFlashInfo.Controls.Add(this.lblMachineName);
			this.tabFlashInfo.Controls.Add(this.txtMachineName);
			this.tabFlashInfo.Controls.Add(this.lblOSVersion);
			this.tabFlashInfo.Controls.Add(this.txtOSVersion);
			this.tabFlashInfo.Controls.Add(this.lblFlashID);
			this.tabFlashInfo.Controls.Add(this.txtFlashID);
			this.tabFlashInfo.Controls.Add(this.lblTimeOn);
			this.tabFlashInfo.Controls.Add(this.txtTimeOn);
			this.tabFlashInfo.Controls.Add(this.lblAMCVersion);
			this.tabFlashInfo.Controls.Add(this.txtAMCVersion);
			this.tabFlashInfo.Controls.Add(this.lblDSAFileVersion);
			this.tabFlashInfo.Controls.Add(this.txtDSAVersion);
			this.tabFlashInfo.Controls.Add(this.lblDriver);
			this.tabFlashInfo.Controls.Add(this.cmbDriver);
			this.tabFlashInfo.Controls.Add(this.lblUnits);
			this.tabFlashInfo.Controls.Add(this.cmbUnits);
			// 
			// picMachine
			// 
			this.picMachine.Location = new System.Drawing.Point(8, 8);
			this.picMachine.Name = "picMachine";
			this.picMachine.Size = new System.Drawing.Size(80, 80);
			this.picMachine.TabIndex = 18;
			this.picMachine.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			// 
			// lblMachineName
			// 
			this.lblMachineName.Location = new System.Drawing.Point(96, 11);
			this.lblMachineName.Name = "lblMachineName";
			this.lblMachineName.Size = new System.Drawing.Size(96, 16);
			this.lblMachineName.Text = "Machine Name";
			// 
			// txtMachineName
			// 
			this.txtMachineName.Location = new System.Drawing.Point(196, 8);
			this.txtMachineName.Name = "txtMachineName";
			this.txtMachineName.Size = new System.Drawing.Size(100, 20);
			this.txtMachineName.TabIndex = 19;
			this.txtMachineName.Text = "";
			this.txtMachineName.ReadOnly = true;
			// 
			// lblOSVersion
			// 
			this.lblOSVersion.Location = new System.Drawing.Point(96, 35);
			this.lblOSVersion.Name = "lblOSVersion";
			this.lblOSVersion.Size = new System.Drawing.Size(96, 16);
			this.lblOSVersion.Text = "OS Version";
			// 
			// txtOSVersion
			// 
			this.txtOSVersion.Location = new System.Drawing.Point(196, 32);
			this.txtOSVersion.Name = "txtOSVersion";
			this.txtOSVersion.Size = new System.Drawing.Size(100, 20);
			this.txtOSVersion.TabIndex = 20;
			this.txtOSVersion.Text = "";
			this.txtOSVersion.ReadOnly = true;
			// 
			// lblFlashID
			// 
			this.lblFlashID.Location = new System.Drawing.Point(96, 59);
			this.lblFlashID.Name = "lblFlashID";
			this.lblFlashID.Size = new System.Drawing.Size(96, 16);
			this.lblFlashID.Text = "Flash ID";
			// 
			// txtFlashID
			// 
			this.txtFlashID.Location = new System.Drawing.Point(196, 56);
			this.txtFlashID.Name = "txtFlashID";
			this.txtFlashID.Size = new System.Drawing.Size(100, 20);
			this.txtFlashID.TabIndex = 21;
			this.txtFlashID.Text = "";
			this.txtFlashID.ReadOnly = true;
			// 
			// lblTimeOn
			// 
			this.lblTimeOn.Location = new System.Drawing.Point(96, 83);
			this.lblTimeOn.Name = "lblTimeOn";
			this.lblTimeOn.Size = new System.Drawing.Size(96, 16);
			this.lblTimeOn.Text = "Time On";
			// 
			// txtTimeOn
			// 
			this.txtTimeOn.Location = new System.Drawing.Point(196, 80);
			this.txtTimeOn.Name = "txtTimeOn";
			this.txtTimeOn.Size = new System.Drawing.Size(100, 20);
			this.txtTimeOn.TabIndex = 22;
			this.txtTimeOn.Text = "";
			this.txtTimeOn.ReadOnly = true;
			// 
			// lblAMCVersion
			// 
			this.lblAMCVersion.Location = new System.Drawing.Point(96, 107);
			this.lblAMCVersion.Name = "lblAMCVersion";
			this.lblAMCVersion.Size = new System.Drawing.Size(96, 16);
			this.lblAMCVersion.Text = "AMC Version";
			// 
			// txtAMCVersion
			// 
			this.txtAMCVersion.Location = new System.Drawing.Point(196, 104);
			this.txtAMCVersion.Name = "txtAMCVersion";
			this.txtAMCVersion.Size = new System.Drawing.Size(100, 20);
			this.txtAMCVersion.TabIndex = 23;
			this.txtAMCVersion.Text = "";
			this.txtAMCVersion.ReadOnly = true;
			// 
			// lblDSAFileVersion
			// 
			this.lblDSAFileVersion.Location = new System.Drawing.Point(96, 131);
			this.lblDSAFileVersion.Name = "lblDSAFileVersion";
			this.lblDSAFileVersion.Size = new System.Drawing.Size(96, 16);
			this.lblDSAFileVersion.Text = "DSA File Version";
			// 
			// txtDSAVersion
			// 
			this.txtDSAVersion.Location = new System.Drawing.Point(196, 128);
			this.txtDSAVersion.Name = "txtDSAVersion";
			this.txtDSAVersion.Size = new System.Drawing.Size(100, 20);
			this.txtDSAVersion.TabIndex = 24;
			this.txtDSAVersion.Text = "";
			this.txtDSAVersion.ReadOnly = true;
			// 
			// lblDriver
			// 
			this.lblDriver.Location = new System.Drawing.Point(96, 155);
			this.lblDriver.Name = "lblDriver";
			this.lblDriver.Size = new System.Drawing.Size(96, 16);
			this.lblDriver.Text = "Driver";
			// 
			// cmbDriver
			// 
			this.cmbDriver.Location = new System.Drawing.Point(196, 152);
			this.cmbDriver.Name = "cmbDriver";
			this.cmbDriver.Size = new System.Drawing.Size(100, 21);
			this.cmbDriver.TabIndex = 25;
			this.cmbDriver.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbDriver.Items.AddRange(new object[] {"No Drives Installed", "PRITATRA1", "PRITATRA2", "MultiCam Hybrid", "Phased Drives", "AMP or IMP Drives"});
			// 
			// lblUnits
			// 
			this.lblUnits.Location = new System.Drawing.Point(96, 179);
			this.lblUnits.Name = "lblUnits";
			this.lblUnits.Size = new System.Drawing.Size(96, 16);
			this.lblUnits.Text = "Units";
			// 
			// cmbUnits
			// 
			this.cmbUnits.Location = new System.Drawing.Point(196, 176);
			this.cmbUnits.Name = "cmbUnits";
			this.cmbUnits.Size = new System.Drawing.Size(100, 21);
			this.cmbUnits.TabIndex = 26;
			this.cmbUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbUnits.Items.AddRange(new object[] {"inches/min", "mm/min", "cm/min"});
			// 
			// tabCalibration
			// 
			this.tabCalibration.Name = "tabCalibration";
			this.tabCalibration.Text = "Calibration";
			this.tabCalibration.Controls.Add(this.groupBox1);
			this.tabCalibration.Controls.Add(this.grpSize);
			this.tabCalibration.Controls.Add(this.grpHomePosition);
			// 
			// groupBox1
			// 
			this.groupBox1.Location = new System.Drawing.Point(8, 8);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(192, 100);
			this.groupBox1.Text = "Calibration";
			// 
			// lblXCalibration
			// 
			this.lblXCalibration.Location = new System.Drawing.Point(8, 23);
			this.lblXCalibration.Name = "lblXCalibration";
			this.lblXCalibration.Size = new System.Drawing.Size(96, 16);
			this.lblXCalibration.Text = "X";
			// 
			// txtXCalibration
			// 
			this.txtXCalibration.Location = new System.Drawing.Point(108, 20);
			this.txtXCalibration.Name = "txtXCalibration";
			this.txtXCalibration.Size = new System.Drawing.Size(72, 20);
			this.txtXCalibration.TabIndex = 27;
			this.txtXCalibration.Text = "";
			// 
			// lblYCalibration
			// 
			this.lblYCalibration.Location = new System.Drawing.Point(8, 47);
			this.lblYCalibration.Name = "lblYCalibration";
			this.lblYCalibration.Size = new System.Drawing.Size(96, 16);
			this.lblYCalibration.Text = "Y";
			// 
			// txtYCalibration
			// 
			this.txtYCalibration.Location = new System.Drawing.Point(108, 44);
			this.txtYCalibration.Name = "txtYCalibration";
			this.txtYCalibration.Size = new System.Drawing.Size(72, 20);
			this.txtYCalibration.TabIndex = 28;
			this.txtYCalibration.Text = "";
			// 
			// lblZCalibration
			// 
			this.lblZCalibration.Location = new System.Drawing.Point(8, 71);
			this.lblZCalibration.Name = "lblZCalibration";
			this.lblZCalibration.Size = new System.Drawing.Size(96, 16);
			this.lblZCalibration.Text = "Z";
			// 
			// txtZCalibration
			// 
			this.txtZCalibration.Location = new System.Drawing.Point(108, 68);
			this.txtZCalibration.Name = "txtZCalibration";
			this.txtZCalibration.Size = new System.Drawing.Size(72, 20);
			this.txtZCalibration.TabIndex = 29;
			this.txtZCalibration.Text = "";
			this.groupBox1.Controls.Add(this.lblXCalibration);
			this.groupBox1.Controls.Add(this.txtXCalibration);
			this.groupBox1.Controls.Add(this.lblYCalibration);
			this.groupBox1.Controls.Add(this.txtYCalibration);
			this.groupBox1.Controls.Add(this.lblZCalibration);
			this.groupBox1.Controls.Add(this.txtZCalibration);
			// 
			// grpSize
			// 
			this.grpSize.Location = new System.Drawing.Point(208, 8);
			this.grpSize.Name = "grpSize";
			this.grpSize.Size = new System.Drawing.Size(192, 100);
			this.grpSize.Text = "Size";
			// 
			// lblXSize
			// 
			this.lblXSize.Location = new System.Drawing.Point(8, 23);
			this.lblXSize.Name = "lblXSize";
			this.lblXSize.Size = new System.Drawing.Size(96, 16);
			this.lblXSize.Text = "X";
			// 
			// txtXSize
			// 
			this.txtXSize.Location = new System.Drawing.Point(108, 20);
			this.txtXSize.Name = "txtXSize";
			this.txtXSize.Size = new System.Drawing.Size(72, 20);
			this.txtXSize.TabIndex = 30;
			this.txtXSize.Text = "";
			// 
			// lblYSize
			// 
			this.lblYSize.Location = new System.Drawing.Point(8, 47);
			this.lblYSize.Name = "lblYSize";
			this.lblYSize.Size = new System.Drawing.Size(96, 16);
			this.lblYSize.Text = "Y";
			// 
			// txtYSize
			// 
			this.txtYSize.Location = new System.Drawing.Point(108, 44);
			this.txtYSize.Name = "txtYSize";
			this.txtYSize.Size = new System.Drawing.Size(72, 20);
			this.txtYSize.TabIndex = 31;
			this.txtYSize.Text = "";
			// 
			// lblZSize
			// 
			this.lblZSize.Location = new System.Drawing.Point(8, 71);
			this.lblZSize.Name = "lblZSize";
			this.lblZSize.Size = new System.Drawing.Size(96, 16);
			this.lblZSize.Text = "Z";
			// 
			// txtZSize
			// 
			this.txtZSize.Location = new System.Drawing.Point(108, 68);
			this.txtZSize.Name = "txtZSize";
			this.txtZSize.Size = new System.Drawing.Size(72, 20);
			this.txtZSize.TabIndex = 32;
			this.txtZSize.Text = "";
			this.grpSize.Controls.Add(this.lblXSize);
			this.grpSize.Controls.Add(this.txtXSize);
			this.grpSize.Controls.Add(this.lblYSize);
			this.grpSize.Controls.Add(this.txtYSize);
			this.grpSize.Controls.Add(this.lblZSize);
			this.grpSize.Controls.Add(this.txtZSize);
			// 
			// grpHomePosition
			// 
			this.grpHomePosition.Location = new System.Drawing.Point(8, 116);
			this.grpHomePosition.Name = "grpHomePosition";
			this.grpHomePosition.Size = new System.Drawing.Size(192, 76);
			this.grpHomePosition.Text = "Home Position";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 23);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(96, 16);
			this.label6.Text = "X";
			// 
			// txtXOrigin
			// 
			this.txtXOrigin.Location = new System.Drawing.Point(108, 20);
			this.txtXOrigin.Name = "txtXOrigin";
			this.txtXOrigin.Size = new System.Drawing.Size(72, 20);
			this.txtXOrigin.TabIndex = 33;
			this.txtXOrigin.Text = "";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 47);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(96, 16);
			this.label5.Text = "Y";
			// 
			// txtYOrigin
			// 
			this.txtYOrigin.Location = new System.Drawing.Point(108, 44);
			this.txtYOrigin.Name = "txtYOrigin";
			this.txtYOrigin.Size = new System.Drawing.Size(72, 20);
			this.txtYOrigin.TabIndex = 34;
			this.txtYOrigin.Text = "";
			this.grpHomePosition.Controls.Add(this.label6);
			this.grpHomePosition.Controls.Add(this.txtXOrigin);
			this.grpHomePosition.Controls.Add(this.label5);
			this.grpHomePosition.Controls.Add(this.txtYOrigin);
			// 
			// tabMotion
			// 
			this.tabMotion.Name = "tabMotion";
			this.tabMotion.Text = "Motion";
			this.tabMotion.Controls.Add(this.grpAcceleration);
			this.tabMotion.Controls.Add(this.grpMaxSpeeds);
			this.tabMotion.Controls.Add(this.grpPlotResolution);
			this.tabMotion.Controls.Add(this.grpPause);
			// 
			// grpAcceleration
			// 
			this.grpAcceleration.Location = new System.Drawing.Point(8, 8);
			this.grpAcceleration.Name = "grpAcceleration";
			this.grpAcceleration.Size = new System.Drawing.Size(192, 76);
			this.grpAcceleration.Text = "Acceleration";
			// 
			// lblLinear
			// 
			this.lblLinear.Location = new System.Drawing.Point(8, 23);
			this.lblLinear.Name = "lblLinear";
			this.lblLinear.Size = new System.Drawing.Size(96, 16);
			this.lblLinear.Text = "Linear";
			// 
			// txtLinear
			// 
			this.txtLinear.Location = new System.Drawing.Point(108, 20);
			this.txtLinear.Name = "txtLinear";
			this.txtLinear.Size = new System.Drawing.Size(72, 20);
			this.txtLinear.TabIndex = 35;
			this.txtLinear.Text = "";
			// 
			// lblCentripetal
			// 
			this.lblCentripetal.Location = new System.Drawing.Point(8, 47);
			this.lblCentripetal.Name = "lblCentripetal";
			this.lblCentripetal.Size = new System.Drawing.Size(96, 16);
			this.lblCentripetal.Text = "Centripetal";
			// 
			// txtCentripetal
			// 
			this.txtCentripetal.Location = new System.Drawing.Point(108, 44);
			this.txtCentripetal.Name = "txtCentripetal";
			this.txtCentripetal.Size = new System.Drawing.Size(72, 20);
			this.txtCentripetal.TabIndex = 36;
			this.txtCentripetal.Text = "";
			this.grpAcceleration.Controls.Add(this.lblLinear);
			this.grpAcceleration.Controls.Add(this.txtLinear);
			this.grpAcceleration.Controls.Add(this.lblCentripetal);
			this.grpAcceleration.Controls.Add(this.txtCentripetal);
			// 
			// grpMaxSpeeds
			// 
			this.grpMaxSpeeds.Location = new System.Drawing.Point(208, 8);
			this.grpMaxSpeeds.Name = "grpMaxSpeeds";
			this.grpMaxSpeeds.Size = new System.Drawing.Size(192, 100);
			this.grpMaxSpeeds.Text = "Max Speeds";
			// 
			// lblFeedRate
			// 
			this.lblFeedRate.Location = new System.Drawing.Point(8, 23);
			this.lblFeedRate.Name = "lblFeedRate";
			this.lblFeedRate.Size = new System.Drawing.Size(96, 16);
			this.lblFeedRate.Text = "Feed Rate";
			// 
			// txtFeedRate
			// 
			this.txtFeedRate.Location = new System.Drawing.Point(108, 20);
			this.txtFeedRate.Name = "txtFeedRate";
			this.txtFeedRate.Size = new System.Drawing.Size(72, 20);
			this.txtFeedRate.TabIndex = 37;
			this.txtFeedRate.Text = "";
			// 
			// lblTravelRate
			// 
			this.lblTravelRate.Location = new System.Drawing.Point(8, 47);
			this.lblTravelRate.Name = "lblTravelRate";
			this.lblTravelRate.Size = new System.Drawing.Size(96, 16);
			this.lblTravelRate.Text = "Travel Rate";
			// 
			// txtTravelRate
			// 
			this.txtTravelRate.Location = new System.Drawing.Point(108, 44);
			this.txtTravelRate.Name = "txtTravelRate";
			this.txtTravelRate.Size = new System.Drawing.Size(72, 20);
			this.txtTravelRate.TabIndex = 38;
			this.txtTravelRate.Text = "";
			// 
			// lblPlungeRate
			// 
			this.lblPlungeRate.Location = new System.Drawing.Point(8, 71);
			this.lblPlungeRate.Name = "lblPlungeRate";
			this.lblPlungeRate.Size = new System.Drawing.Size(96, 16);
			this.lblPlungeRate.Text = "Plunge Rate";
			// 
			// txtPlungeRate
			// 
			this.txtPlungeRate.Location = new System.Drawing.Point(108, 68);
			this.txtPlungeRate.Name = "txtPlungeRate";
			this.txtPlungeRate.Size = new System.Drawing.Size(72, 20);
			this.txtPlungeRate.TabIndex = 39;
			this.txtPlungeRate.Text = "";
			this.grpMaxSpeeds.Controls.Add(this.lblFeedRate);
			this.grpMaxSpeeds.Controls.Add(this.txtFeedRate);
			this.grpMaxSpeeds.Controls.Add(this.lblTravelRate);
			this.grpMaxSpeeds.Controls.Add(this.txtTravelRate);
			this.grpMaxSpeeds.Controls.Add(this.lblPlungeRate);
			this.grpMaxSpeeds.Controls.Add(this.txtPlungeRate);
			// 
			// grpPlotResolution
			// 
			this.grpPlotResolution.Location = new System.Drawing.Point(8, 116);
			this.grpPlotResolution.Name = "grpPlotResolution";
			this.grpPlotResolution.Size = new System.Drawing.Size(192, 76);
			this.grpPlotResolution.Text = "Plot Resolution";
			// 
			// lblMinLine
			// 
			this.lblMinLine.Location = new System.Drawing.Point(8, 23);
			this.lblMinLine.Name = "lblMinLine";
			this.lblMinLine.Size = new System.Drawing.Size(96, 16);
			this.lblMinLine.Text = "Min Line";
			// 
			// txtMinLine
			// 
			this.txtMinLine.Location = new System.Drawing.Point(108, 20);
			this.txtMinLine.Name = "txtMinLine";
			this.txtMinLine.Size = new System.Drawing.Size(72, 20);
			this.txtMinLine.TabIndex = 40;
			this.txtMinLine.Text = "";
			// 
			// lblArcError
			// 
			this.lblArcError.Location = new System.Drawing.Point(8, 47);
			this.lblArcError.Name = "lblArcError";
			this.lblArcError.Size = new System.Drawing.Size(96, 16);
			this.lblArcError.Text = "Arc Error";
			// 
			// txtArcError
			// 
			this.txtArcError.Location = new System.Drawing.Point(108, 44);
			this.txtArcError.Name = "txtArcError";
			this.txtArcError.Size = new System.Drawing.Size(72, 20);
			this.txtArcError.TabIndex = 41;
			this.txtArcError.Text = "";
			this.grpPlotResolution.Controls.Add(this.lblMinLine);
			this.grpPlotResolution.Controls.Add(this.txtMinLine);
			this.grpPlotResolution.Controls.Add(this.lblArcError);
			this.grpPlotResolution.Controls.Add(this.txtArcError);
			// 
			// grpPause
			// 
			this.grpPause.Location = new System.Drawing.Point(208, 116);
			this.grpPause.Name = "grpPause";
			this.grpPause.Size = new System.Drawing.Size(192, 76);
			this.grpPause.Text = "Pause";
			// 
			// lblCornerPause
			// 
			this.lblCornerPause.Location = new System.Drawing.Point(8, 23);
			this.lblCornerPause.Name = "lblCornerPause";
			this.lblCornerPause.Size = new System.Drawing.Size(96, 16);
			this.lblCornerPause.Text = "Corner";
			// 
			// txtCornerPause
			// 
			this.txtCornerPause.Location = new System.Drawing.Point(108, 20);
			this.txtCornerPause.Name = "txtCornerPause";
			this.txtCornerPause.Size = new System.Drawing.Size(72, 20);
			this.txtCornerPause.TabIndex = 42;
			this.txtCornerPause.Text = "";
			// 
			// lblStartPause
			// 
			this.lblStartPause.Location = new System.Drawing.Point(8, 47);
			this.lblStartPause.Name = "lblStartPause";
			this.lblStartPause.Size = new System.Drawing.Size(96, 16);
			this.lblStartPause.Text = "Start";
			// 
			// txtStartPause
			// 
			this.txtStartPause.Location = new System.Drawing.Point(108, 44);
			this.txtStartPause.Name = "txtStartPause";
			this.txtStartPause.Size = new System.Drawing.Size(72, 20);
			this.txtStartPause.TabIndex = 43;
			this.txtStartPause.Text = "";
			this.grpPause.Controls.Add(this.lblCornerPause);
			this.grpPause.Controls.Add(this.txtCornerPause);
			this.grpPause.Controls.Add(this.lblStartPause);
			this.grpPause.Controls.Add(this.txtStartPause);
			// 
			// tabPositionSettings
			// 
			this.tabPositionSettings.Name = "tabPositionSettings";
			this.tabPositionSettings.Text = "Positions";
			this.tabPositionSettings.Controls.Add(this.lstPositionSettings);
			// 
			// lstPositionSettings
			// 
			this.lstPositionSettings.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lstPositionSettings.Name = "lstPositionSettings";
			this.lstPositionSettings.TabIndex = 44;
			this.lstPositionSettings.FullRowSelect = true;
			this.lstPositionSettings.GridLines = true;
			this.lstPositionSettings.View = System.Windows.Forms.View.Details;
			this.lstPositionSettings.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {this.columnHeader5, this.columnHeader6, this.columnHeader7, this.columnHeader8});
			this.columnHeader5.Text = "Position";
			this.columnHeader5.Width = 80;
			this.columnHeader6.Text = "Tool Type";
			this.columnHeader6.Width = 80;
			this.columnHeader7.Text = "X Offset";
			this.columnHeader7.Width = 80;
			this.columnHeader8.Text = "Y Offset";
			this.columnHeader8.Width = 80;
			// 
			// tabToolSettings
			// 
			this.tabToolSettings.Name = "tabToolSettings";
			this.tabToolSettings.Text = "Tools";
			// 
			// tabTesting
			// 
			this.tabTesting.Name = "tabTesting";
			this.tabTesting.Text = "Testing";
			this.tabTesting.Controls.Add(this.txtAMCResponse);
			this.tabTesting.Controls.Add(this.splitter2);
			this.tabTesting.Controls.Add(this.btnSendAMCCommand);
			this.tabTesting.Controls.Add(this.txtAMCParam);
			this.tabTesting.Controls.Add(this.txtAMCCommand);
			// 
			// txtAMCCommand
			// 
			this.txtAMCCommand.Location = new System.Drawing.Point(8, 8);
			this.txtAMCCommand.Name = "txtAMCCommand";
			this.txtAMCCommand.Size = new System.Drawing.Size(24, 20);
			this.txtAMCCommand.TabIndex = 45;
			this.txtAMCCommand.Text = "";
			this.txtAMCCommand.MaxLength = 1;
			// 
			// txtAMCParam
			// 
			this.txtAMCParam.Location = new System.Drawing.Point(40, 8);
			this.txtAMCParam.Name = "txtAMCParam";
			this.txtAMCParam.Size = new System.Drawing.Size(240, 20);
			this.txtAMCParam.TabIndex = 46;
			this.txtAMCParam.Text = "";
			// 
			// btnSendAMCCommand
			// 
			this.btnSendAMCCommand.Location = new System.Drawing.Point(288, 8);
			this.btnSendAMCCommand.Name = "btnSendAMCCommand";
			this.btnSendAMCCommand.Size = new System.Drawing.Size(75, 23);
			this.btnSendAMCCommand.TabIndex = 47;
			this.btnSendAMCCommand.Text = "Send";
			this.btnSendAMCCommand.Click += new System.EventHandler(this.btnSendAMCCommand_Click);
			// 
			// splitter2
			// 
			this.splitter2.Dock = System.Windows.Forms.DockStyle.Top;
			this.splitter2.Name = "splitter2";
			this.splitter2.Size = new System.Drawing.Size(400, 3);
			this.splitter2.TabIndex = 48;
			// 
			// txtAMCResponse
			// 
			this.txtAMCResponse.Location = new System.Drawing.Point(8, 40);
			this.txtAMCResponse.Name = "txtAMCResponse";
			this.txtAMCResponse.Size = new System.Drawing.Size(390, 200);
			this.txtAMCResponse.TabIndex = 49;
			this.txtAMCResponse.Text = "";
			this.txtAMCResponse.Multiline = true;
			this.txtAMCResponse.ReadOnly = true;
			// 
			// tabDNC
			// 
			this.tabDNC.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabDNC.Name = "tabDNC";
			this.tabDNC.Size = new System.Drawing.Size(408, 340);
			this.tabDNC.TabIndex = 50;
			this.tabDNC.Controls.AddRange(new System.Windows.Forms.Control[] {this.tabDNCPreferences, this.tabDNCFolder, this.tabDNCMonitor});
			this.tabDNC.SelectedIndexChanged += new System.EventHandler(this.tabDNC_SelectedIndexChanged);
			// 
			// tabDNCPreferences
			// 
			this.tabDNCPreferences.Name = "tabDNCPreferences";
			this.tabDNCPreferences.Text = "Preferences";
			this.tabDNCPreferences.Controls.Add(this.grpNCPreferences);
			this.tabDNCPreferences.Controls.Add(this.grpDNCPrefCentFactor);
			// 
			// grpNCPreferences
			// 
			this.grpNCPreferences.Location = new System.Drawing.Point(8, 8);
			this.grpNCPreferences.Name = "grpNCPreferences";
			this.grpNCPreferences.Size = new System.Drawing.Size(288, 104);
			this.grpNCPreferences.Text = "NC Files";
			this.grpNCPreferences.Controls.Add(this.label1);
			this.grpNCPreferences.Controls.Add(this.txtDownloadFolder);
			this.grpNCPreferences.Controls.Add(this.btnDNCBrowseFolder);
			this.grpNCPreferences.Controls.Add(this.label2);
			this.grpNCPreferences.Controls.Add(this.txtDNCFileExtension);
			this.grpNCPreferences.Controls.Add(this.btnDNCApplyFileExtension);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(8, 23);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(64, 16);
			this.label1.Text = "Folder";
			// 
			// txtDownloadFolder
			// 
			this.txtDownloadFolder.Location = new System.Drawing.Point(76, 20);
			this.txtDownloadFolder.Name = "txtDownloadFolder";
			this.txtDownloadFolder.Size = new System.Drawing.Size(128, 20);
			this.txtDownloadFolder.TabIndex = 51;
			this.txtDownloadFolder.Text = "";
			// 
			// btnDNCBrowseFolder
			// 
			this.btnDNCBrowseFolder.Location = new System.Drawing.Point(208, 19);
			this.btnDNCBrowseFolder.Name = "btnDNCBrowseFolder";
			this.btnDNCBrowseFolder.Size = new System.Drawing.Size(72, 23);
			this.btnDNCBrowseFolder.TabIndex = 52;
			this.btnDNCBrowseFolder.Text = "Select Folder";
			this.btnDNCBrowseFolder.Click += new System.EventHandler(this.btnDNCBrowseFolder_Click);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 51);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(64, 16);
			this.label2.Text = "Extension";
			// 
			// txtDNCFileExtension
			// 
			this.txtDNCFileExtension.Location = new System.Drawing.Point(76, 48);
			this.txtDNCFileExtension.Name = "txtDNCFileExtension";
			this.txtDNCFileExtension.Size = new System.Drawing.Size(72, 20);
			this.txtDNCFileExtension.TabIndex = 53;
			this.txtDNCFileExtension.Text = "";
			this.txtDNCFileExtension.TextChanged += new System.EventHandler(this.txtDNCFileExtension_TextChanged);
			// 
			// btnDNCApplyFileExtension
			// 
			this.btnDNCApplyFileExtension.Location = new System.Drawing.Point(208, 72);
			this.btnDNCApplyFileExtension.Name = "btnDNCApplyFileExtension";
			this.btnDNCApplyFileExtension.Size = new System.Drawing.Size(72, 23);
			this.btnDNCApplyFileExtension.TabIndex = 54;
			this.btnDNCApplyFileExtension.Text = "Apply";
			this.btnDNCApplyFileExtension.Click += new System.EventHandler(this.btnDNCApplyFileExtension_Click);
			// 
			// grpDNCPrefCentFactor
			// 
			this.grpDNCPrefCentFactor.Location = new System.Drawing.Point(8, 120);
			this.grpDNCPrefCentFactor.Name = "grpDNCPrefCentFactor";
			this.grpDNCPrefCentFactor.Size = new System.Drawing.Size(288, 150);
			this.grpDNCPrefCentFactor.Text = "Centripetal Factor";
			this.grpDNCPrefCentFactor.Controls.Add(this.lstRadiusFeedRate);
			this.grpDNCPrefCentFactor.Controls.Add(this.btnDNCApplyCentFactor);
			// 
			// lstRadiusFeedRate
			// 
			this.lstRadiusFeedRate.Location = new System.Drawing.Point(8, 20);
			this.lstRadiusFeedRate.Name = "lstRadiusFeedRate";
			this.lstRadiusFeedRate.Size = new System.Drawing.Size(192, 120);
			this.lstRadiusFeedRate.TabIndex = 55;
			this.lstRadiusFeedRate.FullRowSelect = true;
			this.lstRadiusFeedRate.GridLines = true;
			this.lstRadiusFeedRate.View = System.Windows.Forms.View.Details;
			this.lstRadiusFeedRate.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {this.columnHeader1, this.columnHeader2});
			this.columnHeader1.Text = "Radius";
			this.columnHeader1.Width = 120;
			this.columnHeader2.Text = "Feed Rate";
			this.columnHeader2.Width = 120;
			// 
			// btnDNCApplyCentFactor
			// 
			this.btnDNCApplyCentFactor.Location = new System.Drawing.Point(208, 20);
			this.btnDNCApplyCentFactor.Name = "btnDNCApplyCentFactor";
			this.btnDNCApplyCentFactor.Size = new System.Drawing.Size(72, 23);
			this.btnDNCApplyCentFactor.TabIndex = 56;
			this.btnDNCApplyCentFactor.Text = "Apply";
			this.btnDNCApplyCentFactor.Enabled = false;
			// 
			// tabDNCFolder
			// 
			this.tabDNCFolder.Name = "tabDNCFolder";
			this.tabDNCFolder.Text = "Folder";
			this.tabDNCFolder.Controls.Add(this.lstFolder);
			this.tabDNCFolder.Controls.Add(this.btnOpenNCFile);
			// 
			// btnOpenNCFile
			// 
			this.btnOpenNCFile.Location = new System.Drawing.Point(8, 8);
			this.btnOpenNCFile.Name = "btnOpenNCFile";
			this.btnOpenNCFile.Size = new System.Drawing.Size(96, 23);
			this.btnOpenNCFile.TabIndex = 57;
			this.btnOpenNCFile.Text = "Open NC File";
			this.btnOpenNCFile.Click += new System.EventHandler(this.btnOpenNCFile_Click);
			// 
			// lstFolder
			// 
			this.lstFolder.Location = new System.Drawing.Point(8, 40);
			this.lstFolder.Name = "lstFolder";
			this.lstFolder.Size = new System.Drawing.Size(390, 250);
			this.lstFolder.TabIndex = 58;
			this.lstFolder.FullRowSelect = true;
			this.lstFolder.GridLines = true;
			this.lstFolder.View = System.Windows.Forms.View.Details;
			this.lstFolder.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {this.colFilename});
			this.colFilename.Text = "File";
			this.colFilename.Width = 300;
			// 
			// tabDNCMonitor
			// 
			this.tabDNCMonitor.Name = "tabDNCMonitor";
			this.tabDNCMonitor.Text = "Monitor";
			this.tabDNCMonitor.Controls.Add(this.btnMonitor);
			this.tabDNCMonitor.Controls.Add(this.btnSetMonitorFolder);
			this.tabDNCMonitor.Controls.Add(this.txtMonitorFolder);
			this.tabDNCMonitor.Controls.Add(this.btnSaveLog);
			// 
			// btnMonitor
			// 
			this.btnMonitor.Location = new System.Drawing.Point(8, 8);
			this.btnMonitor.Name = "btnMonitor";
			this.btnMonitor.Size = new System.Drawing.Size(96, 23);
			this.btnMonitor.TabIndex = 59;
			this.btnMonitor.Text = "Monitor";
			this.btnMonitor.Click += new System.EventHandler(this.btnMonitor_Click);
			// 
			// btnSetMonitorFolder
			// 
			this.btnSetMonitorFolder.Location = new System.Drawing.Point(8, 40);
			this.btnSetMonitorFolder.Name = "btnSetMonitorFolder";
			this.btnSetMonitorFolder.Size = new System.Drawing.Size(96, 23);
			this.btnSetMonitorFolder.TabIndex = 60;
			this.btnSetMonitorFolder.Text = "Set Folder";
			this.btnSetMonitorFolder.Click += new System.EventHandler(this.btnSetMonitorFolder_Click);
			// 
			// txtMonitorFolder
			// 
			this.txtMonitorFolder.Location = new System.Drawing.Point(112, 41);
			this.txtMonitorFolder.Name = "txtMonitorFolder";
			this.txtMonitorFolder.Size = new System.Drawing.Size(280, 20);
			this.txtMonitorFolder.TabIndex = 61;
			this.txtMonitorFolder.Text = "";
			this.txtMonitorFolder.TextChanged += new System.EventHandler(this.txtMonitorFolder_TextChanged);
			// 
			// btnSaveLog
			// 
			this.btnSaveLog.Location = new System.Drawing.Point(8, 72);
			this.btnSaveLog.Name = "btnSaveLog";
			this.btnSaveLog.Size = new System.Drawing.Size(96, 23);
			this.btnSaveLog.TabIndex = 62;
			this.btnSaveLog.Text = "Save";
			this.btnSaveLog.Click += new System.EventHandler(this.btnSaveLog_Click);
			// 
			// tmrReadCommPort, tmrReadShapeArray, ntfWELNELIO
			// 
			this.tmrReadCommPort.Tick += new System.EventHandler(this.tmrReadCommPort_Tick);
			this.tmrReadShapeArray.Tick += new System.EventHandler(this.tmrReadShapeArray_Tick);
			this.ntfWELNELIO.ContextMenu = this.mnuCtxWELNELIO;
			this.ntfWELNELIO.Text = "welnelio";
			this.ntfWELNELIO.DoubleClick += new System.EventHandler(this.ntfWELNELIO_DoubleClick);
			this.openFileDialog.Filter = "NC Files (*.nc)|*.nc|All Files (*.*)|*.*";
			this.ilPLotView.ImageSize = new System.Drawing.Size(16, 16);
			// 
			// frmMain
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(512, 374);
			this.Controls.Add(this.tabFile);
			this.Controls.Add(this.tabMachineParam);
			this.Controls.Add(this.tabDNC);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.statusBar);
			this.Menu = this.mainMenu;
			this.Name = "frmMain";
			this.Text = "welnelio";
			this.Load += new System.EventHandler(this.frmMain_Load);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.frmMain_Paint);
			((System.ComponentModel.ISupportInitialize)(this.numUDShapes)).EndInit();
			this.panel1.ResumeLayout(false);
			this.tabFile.ResumeLayout(false);
			this.tabNCPage.ResumeLayout(false);
			this.tabNCParse.ResumeLayout(false);
			this.tabDSA.ResumeLayout(false);
			this.tabControl2.ResumeLayout(false);
			this.tabFileHdr.ResumeLayout(false);
			this.tabShapes.ResumeLayout(false);
			this.tabPlot.ResumeLayout(false);
			this.tabDNC.ResumeLayout(false);
			this.tabDNCFolder.ResumeLayout(false);
			this.tabDNCPreferences.ResumeLayout(false);
			this.tabDNCMonitor.ResumeLayout(false);
			this.tabFlashInfo.ResumeLayout(false);
			this.tabCalibration.ResumeLayout(false);
			this.grpHomePosition.ResumeLayout(false);
			this.grpSize.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			this.tabMotion.ResumeLayout(false);
			this.grpPause.ResumeLayout(false);
			this.grpPlotResolution.ResumeLayout(false);
			this.grpMaxSpeeds.ResumeLayout(false);
			this.grpAcceleration.ResumeLayout(false);
			this.tabPositionSettings.ResumeLayout(false);
			this.tabToolSettings.ResumeLayout(false);
			this.tabTesting.ResumeLayout(false);
			this.tabMachineParam.ResumeLayout(false);
			this.grpNCPreferences.ResumeLayout(false);
			this.grpDNCPrefCentFactor.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
