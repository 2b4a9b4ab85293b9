/*
 * Shows a table controller's machine parameters read over a serial port, turns NC code into DSA
 * shape data and sends it to the controller, and switches the controller into DNC mode or a
 * port-monitoring mode. An NC file goes from the open dialog into the rich text box, then through
 * a temporary file into CDSA.ConvertToDSA. On Send, CDSAFile writes the shapes to its own
 * temporary file and SendDSAFile opens the port, transfers the file and closes the port. Every
 * step goes through the shared m_AMC, and one timer serves both the monitor and DNC handlers,
 * chosen by m_bMonitorOnly. Load must create m_AMC, the registry reader and the assembly info
 * before DisplayMachineParameters runs, and the command-line send path builds its own copies of
 * these.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;

namespace welnelio
{
	public partial class frmMain : System.Windows.Forms.Form
	{

		/// <summary>
		/// Read for the serial port number and the download folder, both under the application
		/// title as key; created both in Load and in CommandLine.
		/// </summary>
		pritatra_registry.CAXYZReg		m_Registry;
		AssemblyInfo				m_AInfo;
		/// <summary>
		/// The controller link every operation goes through: it reads machine parameters, opens and
		/// closes the port, sends files, sets DNC mode and holds the DNC download folder and file
		/// extension; Load and CommandLineSend each create a new one.
		/// </summary>
		garnobex.Rs232_AMC			m_AMC;
		/// <summary>
		/// Shape data from the latest conversion; Send writes and transfers whatever this holds,
		/// and numUDShapes pages through its shapes.
		/// </summary>
		galtarex.CDSA				m_DSA;
		/// <summary>
		/// Created anew by DNCOn and by btnOpenNCFile_Click; the tray double-click and Shutdown
		/// read its DNCRunning flag.
		/// </summary>
		CDNC						m_DNC;
		/// <summary>
		/// Null until Monitor is pressed, which is why the folder and log handlers check it before
		/// use.
		/// </summary>
		ctrlTimerRS232					m_CtrlTimerRs232;
		/// <summary>
		/// Picks which handler gets each tmrReadCommPort tick: true after Monitor is pressed, false
		/// after Load and after a confirmed DNCOn.
		/// </summary>
		bool						m_bMonitorOnly;
		/// <summary>
		/// Serial port number from the registry, with 1 passed as the default when none is stored.
		/// </summary>
		int							m_nPort;
		/// <summary>
		/// Path of the current NC file; it stays null until a file is opened or a command line is
		/// parsed, and its value is used to build the controller's file name when sending.
		/// </summary>
		string						m_strPath;
		bool						m_bFileLoading;
		Pen							m_Pen;
		Graphics					graphic;
		ArrayList					m_arLines;
		/// <summary>
		/// Passed to GetAMCFilename when sending; CommandLine sets it true only for the -SR form.
		/// </summary>
		bool						m_bAutorun;
		
		/// <summary>
		/// Either the controller's reported name or the sentinel "No Connection" that
		/// IsMachineConnected compares against.
		/// </summary>
		string						m_strMachineName;
		
		/// <summary>
		/// Passed to every conversion together with m_AMC.
		/// </summary>
		galtarex.CCentAccel			m_CentAccel;

		private System.Windows.Forms.MainMenu mainMenu;
		private System.Windows.Forms.MenuItem mnuFile;
		private System.Windows.Forms.MenuItem mnuOpenFile;
		private System.Windows.Forms.MenuItem mnuView;
		private System.Windows.Forms.MenuItem mnuQuadeTix;
		private System.Windows.Forms.MenuItem mnuPortSettings;
		private System.Windows.Forms.MenuItem menuItem1;
		private System.Windows.Forms.MenuItem mnuAbout;
		private System.Windows.Forms.StatusBar statusBar;
		private System.Windows.Forms.ProgressBar progressBar;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button btnUpdate;
		private System.Windows.Forms.Button btnSend;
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
		private System.Windows.Forms.ColumnHeader columnHeader9;
		private System.Windows.Forms.ColumnHeader columnHeader10;
		private System.Windows.Forms.ColumnHeader columnHeader11;
		private System.Windows.Forms.ColumnHeader columnHeader12;
		private System.Windows.Forms.ColumnHeader columnHeader13;
		private System.Windows.Forms.ColumnHeader columnHeader14;
		private System.Windows.Forms.ColumnHeader columnHeader15;
		private System.Windows.Forms.ColumnHeader columnHeader16;
		private System.Windows.Forms.ColumnHeader colDescription;
		private System.Windows.Forms.ColumnHeader colValue;
		private System.Windows.Forms.ColumnHeader colXVtx;
		private System.Windows.Forms.ColumnHeader colYVtx;
		private System.Windows.Forms.ColumnHeader colZVtx;
		private System.Windows.Forms.ColumnHeader colSHDescritpion;
		private System.Windows.Forms.ColumnHeader colSHValue;
		private System.Windows.Forms.ToolBar tbPlotView;
		private System.Windows.Forms.ToolBarButton tbbtnTopView;
		private System.Windows.Forms.PictureBox pictPlotView;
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
		private System.Windows.Forms.MenuItem mnuExit;
		private System.Windows.Forms.MenuItem mnuPreferences;
		private System.Windows.Forms.TabControl tabDNC;
		private System.Windows.Forms.Button btnStartDNC;
		private System.Windows.Forms.TabPage tabDNCFolder;
		private System.Windows.Forms.ListView lstFolder;
		private System.Windows.Forms.ColumnHeader colFilename;
		private System.Windows.Forms.Timer tmrReadCommPort;
		private System.Windows.Forms.MenuItem mnuViewParam;
		private System.Windows.Forms.MenuItem mnuViewDNC;
		private System.Windows.Forms.MenuItem mnuViewNCFile;
		private System.Windows.Forms.FolderBrowserDialog fbdDNCFolder;
		private System.Windows.Forms.Button btnDNCApplyFileExtension;
		private System.Windows.Forms.TabPage tabDNCPreferences;
		private System.Windows.Forms.MenuItem mnuDownloadOS;
		private System.Windows.Forms.TabPage tabDNCMonitor;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.Windows.Forms.Button btnOpenNCFile;
		private System.Windows.Forms.TextBox txtDSAShapeIndex;
		private System.Windows.Forms.TextBox txtNCLineNumber;
		private System.Windows.Forms.Timer tmrReadShapeArray;
		private System.Windows.Forms.NotifyIcon ntfWELNELIO;
		private System.Windows.Forms.ContextMenu mnuCtxWELNELIO;
		private System.Windows.Forms.MenuItem mnuCtxExit;
		private System.Windows.Forms.ColumnHeader colFVtx;
		private System.Windows.Forms.Button btnSaveLog;
		private System.Windows.Forms.Button btnMonitor;
		private System.Windows.Forms.Button btnSetMonitorFolder;
		private System.Windows.Forms.TextBox txtMonitorFolder;
		private System.Windows.Forms.TabPage tabFlashInfo;
		private System.Windows.Forms.TabPage tabCalibration;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox txtYOrigin;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox txtXOrigin;
		private System.Windows.Forms.GroupBox grpHomePosition;
		private System.Windows.Forms.Label lblZSize;
		private System.Windows.Forms.TextBox txtZSize;
		private System.Windows.Forms.Label lblYSize;
		private System.Windows.Forms.TextBox txtYSize;
		private System.Windows.Forms.Label lblXSize;
		private System.Windows.Forms.TextBox txtXSize;
		private System.Windows.Forms.GroupBox grpSize;
		private System.Windows.Forms.Label lblZCalibration;
		private System.Windows.Forms.TextBox txtZCalibration;
		private System.Windows.Forms.Label lblYCalibration;
		private System.Windows.Forms.TextBox txtYCalibration;
		private System.Windows.Forms.Label lblXCalibration;
		private System.Windows.Forms.TextBox txtXCalibration;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.TabPage tabMotion;
		private System.Windows.Forms.Label lblCornerPause;
		private System.Windows.Forms.TextBox txtCornerPause;
		private System.Windows.Forms.GroupBox grpPause;
		private System.Windows.Forms.TextBox txtStartPause;
		private System.Windows.Forms.Label lblStartPause;
		private System.Windows.Forms.Label lblArcError;
		private System.Windows.Forms.TextBox txtArcError;
		private System.Windows.Forms.Label lblMinLine;
		private System.Windows.Forms.TextBox txtMinLine;
		private System.Windows.Forms.GroupBox grpPlotResolution;
		private System.Windows.Forms.Label lblPlungeRate;
		private System.Windows.Forms.TextBox txtPlungeRate;
		private System.Windows.Forms.Label lblTravelRate;
		private System.Windows.Forms.TextBox txtTravelRate;
		private System.Windows.Forms.Label lblFeedRate;
		private System.Windows.Forms.TextBox txtFeedRate;
		private System.Windows.Forms.GroupBox grpMaxSpeeds;
		private System.Windows.Forms.Label lblCentripetal;
		private System.Windows.Forms.TextBox txtCentripetal;
		private System.Windows.Forms.Label lblLinear;
		private System.Windows.Forms.TextBox txtLinear;
		private System.Windows.Forms.GroupBox grpAcceleration;
		private System.Windows.Forms.TabPage tabPositionSettings;
		private System.Windows.Forms.ListView lstPositionSettings;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.ColumnHeader columnHeader7;
		private System.Windows.Forms.ColumnHeader columnHeader8;
		private System.Windows.Forms.TabPage tabToolSettings;
		private System.Windows.Forms.TabPage tabTesting;
		private System.Windows.Forms.Splitter splitter2;
		private System.Windows.Forms.Button btnSendAMCCommand;
		private System.Windows.Forms.TextBox txtAMCParam;
		private System.Windows.Forms.TextBox txtAMCCommand;
		private System.Windows.Forms.TextBox txtAMCResponse;
		private System.Windows.Forms.TabControl tabMachineParam;
		private System.Windows.Forms.PictureBox picMachine;
		private System.Windows.Forms.TextBox txtMachineName;
		private System.Windows.Forms.TextBox txtTimeOn;
		private System.Windows.Forms.Label lblFlashID;
		private System.Windows.Forms.ComboBox cmbUnits;
		private System.Windows.Forms.ComboBox cmbDriver;
		private System.Windows.Forms.Label lblUnits;
		private System.Windows.Forms.Label lblDriver;
		private System.Windows.Forms.TextBox txtFlashID;
		private System.Windows.Forms.Label lblTimeOn;
		private System.Windows.Forms.Label lblOSVersion;
		private System.Windows.Forms.TextBox txtDSAVersion;
		private System.Windows.Forms.TextBox txtOSVersion;
		private System.Windows.Forms.Label lblAMCVersion;
		private System.Windows.Forms.Label lblMachineName;
		private System.Windows.Forms.TextBox txtAMCVersion;
		private System.Windows.Forms.Label lblDSAFileVersion;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtDNCFileExtension;
		private System.Windows.Forms.TextBox txtDownloadFolder;
		private System.Windows.Forms.Button btnDNCBrowseFolder;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.GroupBox grpNCPreferences;
		private System.Windows.Forms.GroupBox grpDNCPrefCentFactor;
		private System.Windows.Forms.Button btnDNCApplyCentFactor;
		private System.Windows.Forms.ListView lstRadiusFeedRate;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ImageList ilPLotView;



		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// Only builds the controls; strCmdLine is not read here, and parsing happens in
		/// CommandLine.
		/// </summary>
		public frmMain(string strCmdLine)
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// Only when disposing with a non-null components container is DNC mode switched off
			// first, and only if the button text shows it is on; DNCOff then stops the port timer
			// and sends the off request over m_AMC.
			if( disposing )
			{
				if (components != null) 
				{
					if (IsDNCOn())
					{
						DNCOff();
					}
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		/// <summary>
		/// Takes the tool, testing, parse, DSA, plot, folder and monitor pages out of their tab
		/// controls and selects a remaining page in the two tab controls that keep more than one.
		/// </summary>
		private void RemoveDebugControls()
		{
			tabMachineParam.Controls.Remove(tabToolSettings);
			tabMachineParam.Controls.Remove(tabTesting);
			tabMachineParam.SelectedTab = tabFlashInfo; 

			tabFile.Controls.Remove(tabNCParse);
			tabFile.Controls.Remove(tabDSA);
			tabFile.Controls.Remove(tabPlot);

			tabDNC.Controls.Remove(tabDNCFolder);
			tabDNC.Controls.Remove(tabDNCMonitor);
			tabDNC.SelectedTab = tabDNCPreferences;
		}

		private void ReadRegistry()
		{
			m_nPort = 1;
			string strPort;

			// The stored value comes back as a string; text that is not a number makes
			// Convert.ToInt32 throw.
			strPort = m_Registry.ReadRegistry(m_AInfo.Title, "CommPort", m_nPort);

			m_nPort = System.Convert.ToInt32(strPort);
		}

		/// <summary>
		/// A null name, as before DisplayMachineParameters has run, also counts as connected, since
		/// only the exact sentinel returns false.
		/// </summary>
		private bool IsMachineConnected()
		{
			if (m_strMachineName != "No Connection") return true;
						
			return false;
		}
		/// <summary>
		/// Re-reads the port, asks the controller for its parameters, and treats a flash ID above
		/// zero as a connection; for example an unanswered read leaves the title as "Title(No
		/// Connection)" and the parameter pages disabled.
		/// </summary>
		private void DisplayMachineParameters()
		{
			ReadRegistry();

			if (ReadMachineParameters() > 0)
			{
				LoadMachineParameters();
				tabMachineParam.Enabled = true;
				m_strMachineName = m_AMC.MachineName;
			}
			else
			{
				m_strMachineName = "No Connection";
				tabMachineParam.Enabled = false;
			}

			this.Text = string.Format("{0}({1})", m_AInfo.Title,m_strMachineName);
		}

		/// <summary>
		/// The controller's flash ID, cast to int, is the only result; zero or below means no
		/// parameters were read.
		/// </summary>
		int ReadMachineParameters()
		{
			m_AMC.ReadMachineParam(m_nPort);
			return ((int)m_AMC.uFlashID);
		}

		/// <summary>
		/// Parses "-S name", "-SR name" or "-SW name", letters in any case. "-S part.nc" sends
		/// download folder + "part.nc" on a new thread with autorun off; "-SR part.nc" sends on the
		/// calling thread with autorun on; "-SW part.nc" does the same with it off. The string must
		/// not be empty and, once it starts with "-S", needs a third character, or indexing throws.
		/// </summary>
		public void CommandLine(string strCmdLine)
		{
			m_AInfo = new AssemblyInfo();
			m_Registry = new pritatra_registry.CAXYZReg();
			m_bAutorun = false;
			
			if (strCmdLine[0] == '-')
			{
				if (char.IsLetter(Char.ToUpper(strCmdLine[1])) && (Char.ToUpper(strCmdLine[1]) == 'S'))
				{
					switch(Char.ToUpper(strCmdLine[2]))
					{
						case ' ':
							m_bAutorun = false;
							string strSubCmdLine = strCmdLine.Substring(3, strCmdLine.Length - 3);
							m_strPath = GetCommandLineFilePath(strSubCmdLine);
							System.Diagnostics.Trace.WriteLine(m_strPath);
							// The parameterless CommandLineSend runs here, so m_bAutorun keeps the
							// false set just above.
							new System.Threading.Thread(new System.Threading.ThreadStart(CommandLineSend)).Start();
						break;

						case 'R':
							if (strCmdLine[3] == ' ')
							{
								string strSubResetAutoCmdLine = strCmdLine.Substring(4, strCmdLine.Length - 4);
								m_strPath = GetCommandLineFilePath(strSubResetAutoCmdLine);
								System.Diagnostics.Trace.WriteLine(m_strPath);
								CommandLineSend(true);
							}
						break;

						case 'W':
							if (strCmdLine[3] == ' ')
							{
								string strSubSendWoAutoCmdLine = strCmdLine.Substring(4, strCmdLine.Length - 4);
								m_strPath = GetCommandLineFilePath(strSubSendWoAutoCmdLine);
								System.Diagnostics.Trace.WriteLine(m_strPath);
								CommandLineSend(false);
							}
						break;
					}
				}
			}
		}

		/// <summary>
		/// Plain concatenation: a stored folder C:\NC and "part.nc" give C:\NC\part.nc; with no
		/// stored folder the name is used as given.
		/// </summary>
		string GetCommandLineFilePath(string strFilename)
		{
			return GetDownloadFolder() + strFilename;
		}

		string GetDownloadFolder()
		{
			string strFolder;

			// The empty default means no folder, and then no backslash is appended.
			strFolder = m_Registry.ReadRegistry(m_AInfo.Title, "Download Folder", "");

			if (strFolder.Length > 0)
				strFolder += @"\";

			return strFolder;

		}

		/// <summary>
		/// Sets the autorun flag first because the parameterless overload reads it only through
		/// SendDSAFile.
		/// </summary>
		void CommandLineSend(bool bAutorun)
		{
			m_bAutorun = bAutorun;
			CommandLineSend();
		}
		/// <summary>
		/// Converts the command line's file and sends it to the table. It may run before Load, so
		/// it creates what it uses.
		/// </summary>
		void CommandLineSend()
		{
			// Each object is built here even if Load has already built one, so this path does not
			// depend on the form having loaded.
			m_AMC = new garnobex.Rs232_AMC();
			m_CentAccel = new galtarex.CCentAccel();
			ReadRegistry();
			m_AMC.ReadMachineParam(m_nPort);
			m_DSA = new galtarex.CDSA();
			// The null progress bar and status bar arguments mean no progress is shown during this
			// conversion or the file write below.
			m_DSA.ConvertToDSA(m_strPath, m_AMC, m_CentAccel, null, null);
			galtarex.CDSAFile dsaF = new galtarex.CDSAFile();
			dsaF.WriteFile(m_DSA, null, null);
			SendDSAFile(m_strPath, dsaF);
		}

		/// <summary>
		/// Cancelling the dialog changes nothing; after OK the file is loaded and converted, and
		/// the NC page is shown only when asked.
		/// </summary>
		void OpenNCFile(bool bViewNCFile)
		{
			if (openFileDialog.ShowDialog(this) == DialogResult.OK)
			{
				LoadNCFile(openFileDialog.FileName);
				if (bViewNCFile)
				{
					ViewNCFile();
				}
			}
		}
		private void mnuViewParam_Click(object sender, System.EventArgs e)
		{
			ViewMachineParamaters();
		}

		private void mnuViewDNC_Click(object sender, System.EventArgs e)
		{
			ViewDNC();
		}

		private void mnuViewNCFile_Click(object sender, System.EventArgs e)
		{
			ViewNCFile();
		}

		/// <summary>
		/// The three view methods share one layout: exactly one of the file, parameter and DNC tab
		/// controls is shown and docked to fill the form, its menu item alone is checked, the
		/// progress and status bars are hidden, and only that view's action button is shown at (10,
		/// 48).
		/// </summary>
		private void ViewNCFile()
		{
			this.mnuViewNCFile.Checked = true;
			this.mnuViewParam.Checked = false;
			this.mnuViewDNC.Checked = false;

			this.tabFile.Show();
			this.tabMachineParam.Hide();
			this.tabDNC.Hide();
			this.progressBar.Hide();
			this.statusBar.Hide();

			Point location = new Point(0,0);
			this.tabFile.Location = location;
			this.tabFile.Dock = DockStyle.Fill;

			this.btnSend.Show();
			this.btnUpdate.Hide();
			this.btnStartDNC.Hide();

			Point btnLocation = new Point(10, 48);
			this.btnSend.Location = btnLocation;

		}
		/// <summary>
		/// Same layout with Update as the action button; Load calls this first, so the parameter
		/// page is the starting view.
		/// </summary>
		private void ViewMachineParamaters()
		{
			this.mnuViewNCFile.Checked = false;
			this.mnuViewParam.Checked = true;
			this.mnuViewDNC.Checked = false;

			this.tabFile.Hide();
			this.tabMachineParam.Show();
			this.tabDNC.Hide();
			this.progressBar.Hide();
			this.statusBar.Hide();

			Point location = new Point(0,0);
			this.tabMachineParam.Location = location;
			this.tabMachineParam.Dock = DockStyle.Fill;

			this.btnSend.Hide();
			this.btnUpdate.Show();
			this.btnStartDNC.Hide();

			Point btnLocation = new Point(10, 48);
			this.btnUpdate.Location = btnLocation;

		}

		/// <summary>
		/// Same layout with the DNC start/stop button as the action button.
		/// </summary>
		private void ViewDNC()
		{
			this.mnuViewNCFile.Checked = false;
			this.mnuViewParam.Checked = false;
			this.mnuViewDNC.Checked = true;
			
			this.tabFile.Hide();
			this.tabMachineParam.Hide();
			this.tabDNC.Show();
			this.progressBar.Hide();
			this.statusBar.Hide();

			Point location = new Point(0,0);
			this.tabDNC.Location = location;
			this.tabDNC.Dock = DockStyle.Fill;
			

			this.btnUpdate.Hide();
			this.btnSend.Hide();
			this.btnStartDNC.Show();

			Point btnLocation = new Point(10, 48);
			this.btnStartDNC.Location = btnLocation;
		}

		/// <summary>
		/// Copies the controller's values into the parameter pages, with every decimal value shown
		/// as "0.000", so 2.5 shows as 2.500; the driver and units values are combo indices and
		/// must fall inside each combo's item range.
		/// </summary>
		void LoadMachineParameters()
		{
			txtMachineName.Text = m_AMC.MachineName;
			txtOSVersion.Text = m_AMC.OSVersion;

			txtFlashID.Text = m_AMC.uFlashID.ToString(); 
			txtTimeOn.Text = m_AMC.uTimeOn.ToString(); 
			txtAMCVersion.Text = m_AMC.uAMCVer.ToString(); 
			txtDSAVersion.Text = m_AMC.uDSAVer.ToString(); 

			cmbDriver.SelectedIndex = m_AMC.nDriver;
			cmbUnits.SelectedIndex = m_AMC.nUnits;

			txtXCalibration.Text =  m_AMC.dXCalib.ToString("0.000"); 
			txtYCalibration.Text =  m_AMC.dYCalib.ToString("0.000"); 
			txtZCalibration.Text =  m_AMC.dZCalib.ToString("0.000"); 

			txtXOrigin.Text =  m_AMC.dXOrigin.ToString("0.000"); 
			txtYOrigin.Text =  m_AMC.dYOrigin.ToString("0.000"); 

			txtXSize.Text = m_AMC.dXSize.ToString("0.000");
			txtYSize.Text = m_AMC.dYSize.ToString("0.000");
			txtZSize.Text = m_AMC.dZSize.ToString("0.000");

			txtLinear.Text = m_AMC.dLinearAccel.ToString("0.000");
			txtCentripetal.Text =  m_AMC.dCentripetalAccel.ToString("0.000"); 

			txtMinLine.Text =  m_AMC.dMinLineLength.ToString("0.000"); 
			txtArcError.Text =  m_AMC.dArcError.ToString("0.000"); 

			txtCornerPause.Text =  m_AMC.dCornerPause.ToString("0.000"); 
			txtStartPause.Text =  m_AMC.dStartPause.ToString("0.000"); 

			txtTravelRate.Text =  m_AMC.dTravelRate.ToString("0.000"); 
			txtFeedRate.Text = m_AMC.dFeedRate.ToString("0.000");
			txtPlungeRate.Text =  m_AMC.dPlungeRate.ToString("0.000"); 

			lstPositionSettings.Items.Clear();
			// Four rows, Position 0 to Position 3; nToolPosition is set before the tool type and
			// offsets are read, since the same properties are read for each position.
			for (int ii=0;ii<4;ii++)
			{
				string[] strValues = new string[4];

				strValues[0] = String.Format("Position {0}", ii) ;
				m_AMC.nToolPosition = ii;
				strValues[1] = String.Format("{0}" , m_AMC.nToolType) ;
				strValues[2] = String.Format("{0:0.000}" ,  m_AMC.dPosXOffSet) ;
				strValues[3] = String.Format("{0:0.000}" , m_AMC.dPosYOffSet) ;

				ListViewItem listItem;

				listItem = new ListViewItem (strValues);
				lstPositionSettings.Items.Add(listItem);
			}

		}

		/// <summary>
		/// The control's decimal value becomes the shape index; a negative value would make
		/// Convert.ToUInt32 throw.
		/// </summary>
		private void numUDShapes_ValueChanged(object sender, System.EventArgs e)
		{
			decimal decValue = numUDShapes.Value;
			DisplayDSAShape(System.Convert.ToUInt32(decValue));
		}

		/// <summary>
		/// Both lists are cleared before m_DSA refills them, so they always show one shape only.
		/// </summary>
		void DisplayDSAShape(uint uIndex)
		{
			lstShapeHdr.Items.Clear();
			m_DSA.GetLVDSAShapeHdr(lstShapeHdr,uIndex);
			lstShapeVertex.Items.Clear();
			m_DSA.GetLVDSAShapeVtx(lstShapeVertex,uIndex);
		}
		void LoadParseNCToView()
		{
		}

		void LoadDSAToView()
		{
		}

		/// <summary>
		/// Converts the NC code in the text box, as loaded from the file or as edited, on the
		/// form's own thread: LoadNCFile queues it there, and an edit of the box calls it.
		/// </summary>
		void ConvertNCCodeToDSA()
		{
			// Send stays disabled if the conversion throws, because only the temporary file's
			// deletion is in the finally block.
			btnSend.Enabled = false;
			// The conversion reads a file, so the box's text goes through a temporary one.
			string strNCCode = System.IO.Path.GetTempFileName();
			System.IO.File.WriteAllLines(strNCCode, rtxtNCCode.Lines);
			m_DSA = new galtarex.CDSA();	
			try
			{
				m_DSA.ConvertToDSA(strNCCode, m_AMC, m_CentAccel,
					progressBar, statusBar);
			}
			finally
			{
				System.IO.File.Delete(strNCCode);
			}

			// Data converted without a controller connection cannot be sent, so Send is re-enabled
			// only when connected.
			if (IsMachineConnected())
			{
				btnSend.Enabled = true;
			}
		}

		void LoadNCFileToView(string strFullpath)
		{
			// The file is opened before the flag is set, so a file that cannot be opened throws
			// without touching the flag or the box.
			System.IO.FileStream fsNCSouceCode = System.IO.File.OpenRead(strFullpath);
			// The flag stops rtxtNCCode_TextChanged from starting a second conversion while the
			// file text is being loaded into the box; it is cleared and the stream closed even
			// when LoadFile throws.
			m_bFileLoading = true;
			try
			{
				rtxtNCCode.Clear();
				rtxtNCCode.LoadFile(fsNCSouceCode, System.Windows.Forms.RichTextBoxStreamType.PlainText);
			}
			finally
			{
				fsNCSouceCode.Close();
				m_bFileLoading = false;
			}
		}

		/// <summary>
		/// Send is disabled at once and re-enabled only by the queued conversion.
		/// </summary>
		void LoadNCFile(string strFullpath)
		{
			btnSend.Enabled = false;
			// Set before loading, so once the load is done later edits of the box are converted
			// too.
			m_strPath = strFullpath;
			LoadNCFileToView(m_strPath);
			// The conversion sets the form's controls, so it is queued on the form's own thread.
			this.BeginInvoke(new System.Windows.Forms.MethodInvoker(this.ConvertNCCodeToDSA));
		}
		

		/// <summary>
		/// Opens the port, derives the controller's file name from the NC path and the autorun
		/// flag, sends the file that CDSAFile wrote, and closes the port even when the send throws.
		/// </summary>
		void SendDSAFile(string strFullpath, galtarex.CDSAFile dsaFile)
		{
			m_AMC.OpenAMC(m_nPort);
			try
			{
				string strAMCFileName = m_AMC.GetAMCFilename(strFullpath, m_bAutorun);
				m_AMC.SendDSAFile(strAMCFileName, 
					dsaFile.GetTempFilename(), 
					false, progressBar, statusBar);
			}
			finally
			{
				m_AMC.Close();
			}
		}

		private void mnuOpenFile_Click(object sender, System.EventArgs e)
		{
			OpenNCFile(true);
		}

		private void rtxtNCCode_TextChanged(object sender, System.EventArgs e)
		{
			// An edit of an opened file is converted as it stands; text that does not parse yet,
			// such as a value being typed, leaves Send disabled until it does.
			if (!m_bFileLoading && m_strPath != null)
			{
				try
				{
					ConvertNCCodeToDSA();
				}
				catch (Exception)
				{
				}
			}
		}

		private void btnSendAMCCommand_Click(object sender, System.EventArgs e)
		{
			m_AMC.OpenAMC(m_nPort);
			// Only the first character of the command box is sent as the command; an empty box
			// throws here, and the port is closed all the same.
			try
			{
				txtAMCResponse.Text = m_AMC.AMCCommand(txtAMCCommand.Text[0], txtAMCParam.Text);
			}
			finally
			{
				m_AMC.Close();
			}
		}

		/// <summary>
		/// The shapes are written to a file with progress shown and then sent; if either step
		/// throws, Send stays disabled.
		/// </summary>
		private void btnSend_Click(object sender, System.EventArgs e)
		{
			if (m_DSA != null)
			{
				btnSend.Enabled = false;

				galtarex.CDSAFile dsaF = new galtarex.CDSAFile();
				dsaF.WriteFile(m_DSA, progressBar, statusBar);
				
				SendDSAFile(m_strPath, dsaF);
				btnSend.Enabled = true;
			}
		}

		private void mnuAbout_Click(object sender, System.EventArgs e)
		{
			frmAbout aboutDlg = new frmAbout();
			aboutDlg.ShowDialog(this);
		}

		/// <summary>
		/// A bit mask picks the mouse mode: 1 rotate, 2 zoom, 4 pan; passing a single bit, such as
		/// 4, pushes pan and releases rotate and zoom.
		/// </summary>
		void SetButtonPushed(byte bValue)
		{
			tbbtnRotateView.Pushed = ((bValue & 1) > 0);
			tbbtnPanView.Pushed = (((bValue & 4) >> 2) > 0);
			tbbtnZoomView.Pushed = (((bValue & 2) >> 1) > 0);
		}

		/// <summary>
		/// The three mode buttons act as one group; clicks on any other toolbar button are ignored
		/// here.
		/// </summary>
		private void tbPlotView_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if (e.Button == tbbtnRotateView)
			{
				SetButtonPushed(1);
			}
			else if (e.Button == tbbtnPanView)
			{
				SetButtonPushed(4);
			}
			else if (e.Button == tbbtnZoomView)
			{
				SetButtonPushed(2);
			}

		}

		void Draw()
		{
		}

		private void RedrawPicture(object sender, System.EventArgs e)
		{
		}

		private void tabFile_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// Pending window messages are processed as soon as the plot page is selected.
			if (tabFile.SelectedTab == tabPlot)
			{
				Application.DoEvents();
			}
		}

		private void frmMain_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		}

		private void pictPlotView_SizeChanged(object sender, System.EventArgs e)
		{
		}

		private void mnuExit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void mnuPreferences_Click(object sender, System.EventArgs e)
		{
			frmPreferences dlg = new frmPreferences();
			dlg.ShowDialog(this);
		}

		/// <summary>
		/// After OK, the port setting is re-read from the registry and the controller is queried
		/// again, which updates the title and enables or disables the parameter pages.
		/// </summary>
		private void mnuPortSettings_Click(object sender, System.EventArgs e)
		{
			frmCommPortSettings dlg = new frmCommPortSettings();
			if( dlg.ShowDialog(this) == DialogResult.OK )
			{
				DisplayMachineParameters();
			}
		}

		/// <summary>
		/// The controller's reply must have 'U' as its fourth character to count as DNC on; a
		/// shorter reply throws and ends in the message box. The button text is the DNC state that
		/// IsDNCOn reads.
		/// </summary>
		void DNCOn()
		{
			try
			{
				if (m_AMC.SetDNCMode(m_nPort, 1)[3] == 'U')
				{
					btnStartDNC.Text = "Set DNC Off";
					m_DNC = new CDNC(m_AMC);
					// The timer's ticks go to the DNC handler, also after the port was monitored.
					m_bMonitorOnly = false;
					// The port is polled every 100 ms by the DNC handler.
					tmrReadCommPort.Interval = 100;
					tmrReadCommPort.Enabled = true;

					// The 200 ms pause blocks the form; DoEvents then handles what is queued, such
					// as a timer tick that came due meanwhile.
					System.Threading.Thread.Sleep(200);
					System.Windows.Forms.Application.DoEvents();
				}
			}
			catch (Exception)
			{
				System.Windows.Forms.MessageBox.Show("Unable to communicate with Table");
			}

		}

		void DNCOff()
		{
			// The timer is stopped before the mode request so no DNC tick reads the port while the
			// request is exchanged.
			tmrReadCommPort.Enabled = false;

			// Lower-case 'u' confirms DNC off; with any other reply, or a short one or none, the
			// button keeps its "Off" text, so IsDNCOn still reports on.
			try
			{
				if (m_AMC.SetDNCMode(m_nPort, 0)[3] == 'u')
				{
					btnStartDNC.Text = "Set DNC On";
					// The port is closed only when the controller confirms DNC off.
					m_AMC.Close();
				}
			}
			catch (Exception)
			{
				System.Windows.Forms.MessageBox.Show("Unable to communicate with Table");
			}
		}

		/// <summary>
		/// The button text alone decides whether this click turns DNC on or off.
		/// </summary>
		private void btnStartDNC_Click(object sender, System.EventArgs e)
		{
			if (IsDNCOn())
			{
				DNCOff();
			}
			else
			{
				DNCOn();
			}
		}

		/// <summary>
		/// Each mode handler opens its own window modally over this one; only mnuModeDNC_Click uses
		/// Show, leaving both windows usable at the same time.
		/// </summary>
		private void mnuModeAMCSend_Click(object sender, System.EventArgs e)
		{
			new frmAMCSend().ShowDialog(this);
		}

		private void mnuModeDNC_Click(object sender, System.EventArgs e)
		{
			new frmModeDNC().Show(this);
		}

		private void mnuModeModBus_Click(object sender, System.EventArgs e)
		{
			new frmModeModBus().ShowDialog(this);
		}

		private void mnuModeATC_Click(object sender, System.EventArgs e)
		{
			new frmATCModbus().ShowDialog(this);
		}

		private void mnuModeMonitor_Click(object sender, System.EventArgs e)
		{
			new frmMonitorRS232().ShowDialog(this);
		}

		private void mnuModeSubconsole_Click(object sender, System.EventArgs e)
		{
			new frmSubconsole().ShowDialog(this);
		}

		private void mnuModeICUT_Click(object sender, System.EventArgs e)
		{
			new frmICUTInterface().ShowDialog(this);
		}

		/// <summary>
		/// DNC counts as on only while the button reads "Set DNC Off"; any other text counts as
		/// off.
		/// </summary>
		bool IsDNCOn()
		{
			if (btnStartDNC.Text == "Set DNC On")
			{
				return false;
			}

			return (btnStartDNC.Text == "Set DNC Off");
		}

		private void tmrReadCommPort_Tick(object sender, System.EventArgs e)
		{
			// One timer serves both modes, so the flag, not the timer, decides whether a tick goes
			// to the monitor or the DNC handler.
			if (m_bMonitorOnly)
			{
				m_CtrlTimerRs232.tmrReadCommPort_Tick(sender,e);
			}
			else
			{
				m_DNC.tmrReadCommPort_Tick(sender,e);
			}
		}

		private void tabDNC_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			// The preferences page is refreshed from m_AMC each time it is selected, discarding
			// unapplied edits.
			if (tabDNC.SelectedTab == tabDNCPreferences)
			{
				txtDownloadFolder.Text = m_AMC.strDNCDownloadFolder;
				txtDNCFileExtension.Text = m_AMC.strDNCFileExtension;
				// Disabled after the text is set, because setting the extension raises
				// TextChanged, which enables Apply.
				btnDNCApplyFileExtension.Enabled = false;
			
			} 
			if (tabDNC.SelectedTab == tabDNCMonitor)
			{	
				// The monitor folder can only be shown once Monitor has created the reader.
				if (m_CtrlTimerRs232 != null) 
				{	
					txtMonitorFolder.Text = m_CtrlTimerRs232.GetMonitorFolder();
				}
			}
		}

		/// <summary>
		/// A new dialog replaces the designer's instance on each click; the chosen folder goes into
		/// the text box only, and reaches m_AMC when Apply is pressed.
		/// </summary>
		private void btnDNCBrowseFolder_Click(object sender, System.EventArgs e)
		{
			fbdDNCFolder = new System.Windows.Forms.FolderBrowserDialog();
			fbdDNCFolder.Description = "Select the path to the folder where the NC files will be selected.";

			if (fbdDNCFolder.ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
			{
				btnDNCApplyFileExtension.Enabled = true;
				txtDownloadFolder.Text = fbdDNCFolder.SelectedPath;
			}
		}

		/// <summary>
		/// Copies both text boxes into m_AMC and disables Apply until the next change.
		/// </summary>
		private void btnDNCApplyFileExtension_Click(object sender, System.EventArgs e)
		{
			m_AMC.strDNCDownloadFolder = txtDownloadFolder.Text;
			m_AMC.strDNCFileExtension = txtDNCFileExtension.Text;
			btnDNCApplyFileExtension.Enabled = false;
		}

		/// <summary>
		/// Any change enables Apply, including changes made by code, which is why code that sets
		/// this box disables Apply afterwards.
		/// </summary>
		private void txtDNCFileExtension_TextChanged(object sender, System.EventArgs e)
		{
			btnDNCApplyFileExtension.Enabled = true;
		}

		/// <summary>
		/// A new DNC object opens the file; if that succeeds, the shape array is polled once a
		/// second until the handler reports it is done, and any error is shown in a message box
		/// instead.
		/// </summary>
		private void btnOpenNCFile_Click(object sender, System.EventArgs e)
		{
			m_DNC = new CDNC(m_AMC);

			try 
			{
				m_DNC.OpenNCFile();
				tmrReadShapeArray.Interval = 1000;
				tmrReadShapeArray.Enabled = true;
			}
			catch (Exception exception)
			{
				System.Windows.Forms.MessageBox.Show(exception.Message);
			}
		}

		private void tmrReadShapeArray_Tick(object sender, System.EventArgs e)
		{
			// A true result from the DNC handler stops the polling.
			if (m_DNC.tmrReadShapeArray_Tick(sender,e))
			{
				tmrReadShapeArray.Enabled = false;
			}
		}

		/// <summary>
		/// Order matters: m_AMC, the assembly info and the registry reader must exist before
		/// DisplayMachineParameters, which reads the registry and the controller, and the
		/// conversion objects are ready before any file is opened. Send and Update start disabled
		/// and rotate is the default plot mode.
		/// </summary>
		private void frmMain_Load(object sender, System.EventArgs e)
		{
			m_AMC = new garnobex.Rs232_AMC();
			m_bMonitorOnly = false;

			ntfWELNELIO.Visible = false;
			mnuViewDNC.Enabled = true;
			
			m_AInfo = new AssemblyInfo();
			m_Registry = new pritatra_registry.CAXYZReg();
			m_arLines = null;

			System.Drawing.Color c = Color.White;
			m_Pen = new System.Drawing.Pen(c);

			// The form starts at 520 by 400 pixels.
			System.Drawing.Size szTarget = new Size(520, 400);
			Size = szTarget;

			ViewMachineParamaters();
			
			btnSend.Enabled = false;
			btnUpdate.Enabled = false;
			SetButtonPushed(1);

			m_DSA = new galtarex.CDSA();
			m_CentAccel = new galtarex.CCentAccel();
 
			RemoveDebugControls();

			DisplayMachineParameters();

			txtDownloadFolder.Text = m_AMC.strDNCDownloadFolder;
			txtDNCFileExtension.Text = m_AMC.strDNCFileExtension;
  			// Last, because setting the extension text above enabled Apply through its TextChanged
  			// handler.
  			btnDNCApplyFileExtension.Enabled = false;
		}

		/// <summary>
		/// While a DNC program runs, the form is not restored; otherwise the tray icon is hidden,
		/// the form shown, and DNC mode switched off.
		/// </summary>
		private void ntfWELNELIO_DoubleClick(object sender, System.EventArgs e)
		{
			if (m_DNC.DNCRunning)
			{
				string strMsg = String.Format("Cannot switch from DNC mode to AMC File mode.\r\nDNC mode is currently running File({0}) ", System.IO.Path.GetFileName(m_DNC.Filename));
				string strCaption = "Switch to AMC File Mode Restricted";
				System.Windows.Forms.MessageBox.Show(this,strMsg,strCaption, MessageBoxButtons.OK, MessageBoxIcon.Error);
			}
			else
			{
				ntfWELNELIO.Visible = false;
				this.Show();
				DNCOff();
			}
		}

		/// <summary>
		/// With a DNC program running, the user must confirm with OK before the form closes; Cancel
		/// leaves the form, the tray icon and DNC mode as they are.
		/// </summary>
		void Shutdown()
		{
			DialogResult dlgResult;

			if (m_DNC.DNCRunning)
			{
				string strMsg = "Switching from DNC mode to AMC File mode \r\nwhen DNC run is in progress may fail.\r\n\r\nPress Cancel. And wait for run to complete\r\nor abort the program from the AMC subconsole.\r\n\r\nIf the DNC program cannot be completed or aborted \r\nPress OK to continue switching to AMC File Mode.";
				string strCaption = "Switch to AMC File Mode Warning";
				dlgResult = System.Windows.Forms.MessageBox.Show(this,strMsg,strCaption, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
			}
			else
			{
				dlgResult = DialogResult.OK;
			}

			if (dlgResult == DialogResult.OK)
			{
				ntfWELNELIO.Visible = false;
				this.Close();
			}
		}

		private void mnuCtxExit_Click(object sender, System.EventArgs e)
		{
			Shutdown();
		}

		/// <summary>
		/// The flag is set before the timer starts so ticks go to the monitor handler, and the port
		/// is closed and reopened so monitoring starts on the current port number. On failure only
		/// the timer is stopped, and the flag stays true.
		/// </summary>
		private void btnMonitor_Click(object sender, System.EventArgs e)
		{
			try 
			{
				m_bMonitorOnly = true;
				m_CtrlTimerRs232 = new ctrlTimerRS232(m_AMC);
				txtMonitorFolder.Text = m_CtrlTimerRs232.GetMonitorFolder();
				
				m_AMC.Close();
				m_AMC.OpenAMC(m_nPort);
				// The timer keeps reading the port, through the window's own message loop, until
				// DNC mode takes it over or is switched off, or the window closes.
				tmrReadCommPort.Interval = 100;
				tmrReadCommPort.Enabled = true;
			}
			catch (Exception)
			{
				System.Windows.Forms.MessageBox.Show("Unable to communicate with Modem");
				tmrReadCommPort.Enabled = false;
			}
		}

		private void btnSetMonitorFolder_Click(object sender, System.EventArgs e)
		{
			// The folder can only be chosen after Monitor has created the reader.
			if (m_CtrlTimerRs232 != null)
			{
				m_CtrlTimerRs232.SetMonitorFolder();
				txtMonitorFolder.Text = m_CtrlTimerRs232.GetMonitorFolder();
			}
		}

		private void btnSaveLog_Click(object sender, System.EventArgs e)
		{
			// Without a monitor session there is no data to save, and the click does nothing.
			if (m_CtrlTimerRs232 != null)
			{
				m_CtrlTimerRs232.SaveData();
			}
		}

		private void txtMonitorFolder_TextChanged(object sender, System.EventArgs e)
		{
		
		}
	}
}
