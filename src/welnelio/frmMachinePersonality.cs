/*
 * Shows and edits the parameters held by a garnobex.Rs232_AMC object for one port, then writes
 * them to the controller's flash. On load, the combos and boxes are filled from m_AMC through
 * getters that take the GetScreenUnit factor. An edit only enables Update; nothing reaches m_AMC
 * until btnMPUpdate_Click copies every box and list cell into it, calls UpdateOSFlash and reads
 * the parameters back. On the Position Settings tab, two lists are edited in place by a combo or a
 * floating text box laid over the clicked cell. The clicked row and column are kept in fields that
 * the editors' key, leave and value handlers read later, so a click must come first. Station
 * labels built while the station list loads become the tool list's position column and the choices
 * of its combo.
 */
using System;
using System.IO;
using System.Drawing;
using System.Diagnostics;
using System.ComponentModel;
using System.Windows.Forms;
using garnobex;

namespace welnelio
{
	/// <summary>
	/// Summary description for frmMachinePersonality.
	/// </summary>
	public partial class frmMachinePersonality : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnMPReturn;
		private System.Windows.Forms.GroupBox grpCalibration;
		private System.Windows.Forms.Button btnBootAMCOS;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.Windows.Forms.ColumnHeader columnHeader1;
		private System.Windows.Forms.ColumnHeader columnHeader2;
		private System.Windows.Forms.ColumnHeader columnHeader3;
		private System.Windows.Forms.ColumnHeader columnHeader4;
		private System.Windows.Forms.TextBox tblvTextBox;
		private System.Windows.Forms.CheckBox chkboxMultipleTools;
		private System.Windows.Forms.ColumnHeader columnHeader5;
		private System.Windows.Forms.ColumnHeader columnHeader6;
		private System.Windows.Forms.ColumnHeader columnHeader7;
		private System.Windows.Forms.ColumnHeader columnHeader8;
		private ListViewCustom.ListViewCustomControl lvToolSettings;
		private ListViewCustom.ListViewCustomControl lvPositionSettings;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.ComboBox cmbToolPosSettings;
		private System.Windows.Forms.Button btnSaveMP;
		private System.Windows.Forms.Button btnLoadMP;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtSeekSensorAccel;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtPlungeAccel;
		private System.Windows.Forms.ComboBox cmbToolType;
		private System.Windows.Forms.TabControl tabMachineParam;
		private System.Windows.Forms.TabPage tabFlashInfo;
		private System.Windows.Forms.ComboBox cmbUnits;
		private System.Windows.Forms.Label lblUnits;
		private System.Windows.Forms.Label lblFlashID;
		private System.Windows.Forms.Label lblOSVersion;
		private System.Windows.Forms.TextBox txtTimeOn;
		private System.Windows.Forms.TextBox txtMachineName;
		private System.Windows.Forms.Label lblDriver;
		private System.Windows.Forms.TextBox txtOSVersion;
		private System.Windows.Forms.Label lblTimeOn;
		private System.Windows.Forms.TextBox txtAMCVersion;
		private System.Windows.Forms.TextBox txtFlashID;
		private System.Windows.Forms.ComboBox cmbDriver;
		private System.Windows.Forms.Label lblAMCVersion;
		private System.Windows.Forms.Label lblMachineName;
		private System.Windows.Forms.Label lblDSAFileVersion;
		private System.Windows.Forms.TextBox txtDSAVersion;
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
		/// <summary>
		/// Enabled by any accepted edit and disabled after a load or an update, so while enabled it
		/// marks changes not yet sent to the controller.
		/// </summary>
		private System.Windows.Forms.Button btnMPUpdate;
		private System.Windows.Forms.Button btnAMCSendHelp;
	
		/// <summary>
		/// Row last clicked in lvPositionSettings, or the last row added by
		/// lvPositionSettings_Load. The tool type combo writes back into this row.
		/// </summary>
		private System.Windows.Forms.ListViewItem m_lvPositionSettingsItem;
		/// <summary>
		/// Row last clicked in lvToolSettings, or row 16 after lvToolSettings_Load;
		/// cmbToolPosSettings and its handlers write back into this row.
		/// </summary>
		private System.Windows.Forms.ListViewItem m_lvToolSettingsItem;
		/// <summary>
		/// Row of either list whose cell tblvTextBox was last opened over; the box writes back into it.
		/// </summary>
		private System.Windows.Forms.ListViewItem m_lvTextBoxItem;
		
		/// <summary>
		/// Column index found by the MouseUp of whichever list was clicked last, shared by both
		/// lists' editors; it equals the column count when the click fell right of the last column.
		/// </summary>
		private int m_nColumnClicked;
		/// <summary>
		/// Controller state given by the caller: LoadMachineParameters reads it, and
		/// btnMPUpdate_Click writes the edited values into it before flashing.
		/// </summary>
		private garnobex.Rs232_AMC m_AMC; 
		/// <summary>
		/// Tool names indexed by the controller's type code plus one, so code -1 is "NO TOOL" and
		/// code 7 is "ATC Router".
		/// </summary>
		private string[] m_strToolType= new string[9];
		/// <summary>
		/// One label per station, such as "1-Router", filled by lvPositionSettings_Load and
		/// UpdatePositionToolType; they are the choices of cmbToolPosSettings and the text of the
		/// tool list's position column. Stations not loaded keep their old text, which is blank at
		/// first.
		/// </summary>
		private string[] m_strPositionToolType = new string[4];

		/// <summary>
		/// Shown in the caption and passed to UpdateOSFlash, ReadMachineParam and DownloadAMCOS.
		/// </summary>
		private int m_nPort;
		private Size m_frmSize; 
		private System.ComponentModel.Container components = null;

		/// <summary>
		/// Stores the port and controller before InitializeComponent; nothing is read from m_AMC
		/// until the Load event.
		/// </summary>
		public frmMachinePersonality(int nPortID, garnobex.Rs232_AMC AMC)
		{
			m_strToolType[0] = "NO TOOL";
			m_strToolType[1] = "Router";
			m_strToolType[2] = "Drill";
			m_strToolType[3] = "Plasma";
			m_strToolType[4] = "Air Tool";
			m_strToolType[5] = "ATM Router";
			m_strToolType[6] = "Engraver";
			m_strToolType[7] = "Studwelder";
			m_strToolType[8] = "ATC Router";

			// [ A1 ~ A4 ]
			m_strPositionToolType[0] = "";  
			m_strPositionToolType[1] = "";
			m_strPositionToolType[2] = "";
			m_strPositionToolType[3] = "";

			m_nPort = nPortID;
			m_AMC = AMC;

			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
			// Taken right after InitializeComponent, so it is the designer's size; every resize
			// sets the form to this size or to this size plus 150 pixels of height.
			m_frmSize = this.Size;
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.tabMachineParam = new System.Windows.Forms.TabControl();
			this.tabFlashInfo = new System.Windows.Forms.TabPage();
			this.cmbUnits = new System.Windows.Forms.ComboBox();
			this.lblUnits = new System.Windows.Forms.Label();
			this.lblFlashID = new System.Windows.Forms.Label();
			this.lblOSVersion = new System.Windows.Forms.Label();
			this.txtTimeOn = new System.Windows.Forms.TextBox();
			this.txtMachineName = new System.Windows.Forms.TextBox();
			this.lblDriver = new System.Windows.Forms.Label();
			this.txtOSVersion = new System.Windows.Forms.TextBox();
			this.lblTimeOn = new System.Windows.Forms.Label();
			this.txtAMCVersion = new System.Windows.Forms.TextBox();
			this.txtFlashID = new System.Windows.Forms.TextBox();
			this.cmbDriver = new System.Windows.Forms.ComboBox();
			this.lblAMCVersion = new System.Windows.Forms.Label();
			this.lblMachineName = new System.Windows.Forms.Label();
			this.lblDSAFileVersion = new System.Windows.Forms.Label();
			this.txtDSAVersion = new System.Windows.Forms.TextBox();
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
			this.lblPlungeRate = new System.Windows.Forms.Label();
			this.txtPlungeRate = new System.Windows.Forms.TextBox();
			this.lblTravelRate = new System.Windows.Forms.Label();
			this.txtTravelRate = new System.Windows.Forms.TextBox();
			this.lblFeedRate = new System.Windows.Forms.Label();
			this.txtFeedRate = new System.Windows.Forms.TextBox();
			this.lblCentripetal = new System.Windows.Forms.Label();
			this.txtCentripetal = new System.Windows.Forms.TextBox();
			this.lblLinear = new System.Windows.Forms.Label();
			this.txtLinear = new System.Windows.Forms.TextBox();
			this.grpPlotResolution = new System.Windows.Forms.GroupBox();
			this.grpMaxSpeeds = new System.Windows.Forms.GroupBox();
			this.grpAcceleration = new System.Windows.Forms.GroupBox();
			this.label2 = new System.Windows.Forms.Label();
			this.txtPlungeAccel = new System.Windows.Forms.TextBox();
			this.txtSeekSensorAccel = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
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
			this.txtZCalibration = new System.Windows.Forms.TextBox();
			this.txtYCalibration = new System.Windows.Forms.TextBox();
			this.txtXCalibration = new System.Windows.Forms.TextBox();
			this.grpCalibration = new System.Windows.Forms.GroupBox();
			this.lblYCalibration = new System.Windows.Forms.Label();
			this.lblXCalibration = new System.Windows.Forms.Label();
			this.lblZCalibration = new System.Windows.Forms.Label();
			this.tabPositionSettings = new System.Windows.Forms.TabPage();
			this.cmbToolPosSettings = new System.Windows.Forms.ComboBox();
			this.tblvTextBox = new System.Windows.Forms.TextBox();
			this.cmbToolType = new System.Windows.Forms.ComboBox();
			this.lvToolSettings = new ListViewCustom.ListViewCustomControl();
			this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
			this.panel1 = new System.Windows.Forms.Panel();
			this.lvPositionSettings = new ListViewCustom.ListViewCustomControl();
			this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
			this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
			this.chkboxMultipleTools = new System.Windows.Forms.CheckBox();
			this.btnMPUpdate = new System.Windows.Forms.Button();
			this.btnBootAMCOS = new System.Windows.Forms.Button();
			this.btnSaveMP = new System.Windows.Forms.Button();
			this.btnLoadMP = new System.Windows.Forms.Button();
			this.btnAMCSendHelp = new System.Windows.Forms.Button();
			this.btnMPReturn = new System.Windows.Forms.Button();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.tabMachineParam.SuspendLayout();
			this.tabFlashInfo.SuspendLayout();
			this.tabMotion.SuspendLayout();
			this.grpPause.SuspendLayout();
			this.grpAcceleration.SuspendLayout();
			this.tabCalibration.SuspendLayout();
			this.grpCalibration.SuspendLayout();
			this.tabPositionSettings.SuspendLayout();
			this.SuspendLayout();
			// 
			// tabMachineParam
			// 
			this.tabMachineParam.Controls.Add(this.tabFlashInfo);
			this.tabMachineParam.Controls.Add(this.tabMotion);
			this.tabMachineParam.Controls.Add(this.tabCalibration);
			this.tabMachineParam.Controls.Add(this.tabPositionSettings);
			this.tabMachineParam.Dock = System.Windows.Forms.DockStyle.Right;
			this.tabMachineParam.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.tabMachineParam.ItemSize = new System.Drawing.Size(58, 18);
			this.tabMachineParam.Location = new System.Drawing.Point(140, 0);
			this.tabMachineParam.Name = "tabMachineParam";
			this.tabMachineParam.RightToLeft = System.Windows.Forms.RightToLeft.No;
			this.tabMachineParam.SelectedIndex = 0;
			this.tabMachineParam.Size = new System.Drawing.Size(400, 260);
			this.tabMachineParam.TabIndex = 32;
			this.tabMachineParam.SelectedIndexChanged += new System.EventHandler(this.tabMachineParam_SelectedIndexChanged);
			// 
			// tabFlashInfo
			// 
			this.tabFlashInfo.Controls.Add(this.cmbUnits);
			this.tabFlashInfo.Controls.Add(this.lblUnits);
			this.tabFlashInfo.Controls.Add(this.lblFlashID);
			this.tabFlashInfo.Controls.Add(this.lblOSVersion);
			this.tabFlashInfo.Controls.Add(this.txtTimeOn);
			this.tabFlashInfo.Controls.Add(this.txtMachineName);
			this.tabFlashInfo.Controls.Add(this.lblDriver);
			this.tabFlashInfo.Controls.Add(this.txtOSVersion);
			this.tabFlashInfo.Controls.Add(this.lblTimeOn);
			this.tabFlashInfo.Controls.Add(this.txtAMCVersion);
			this.tabFlashInfo.Controls.Add(this.txtFlashID);
			this.tabFlashInfo.Controls.Add(this.cmbDriver);
			this.tabFlashInfo.Controls.Add(this.lblAMCVersion);
			this.tabFlashInfo.Controls.Add(this.lblMachineName);
			this.tabFlashInfo.Controls.Add(this.lblDSAFileVersion);
			this.tabFlashInfo.Controls.Add(this.txtDSAVersion);
			this.tabFlashInfo.Location = new System.Drawing.Point(4, 22);
			this.tabFlashInfo.Name = "tabFlashInfo";
			this.tabFlashInfo.Size = new System.Drawing.Size(392, 234);
			this.tabFlashInfo.TabIndex = 0;
			this.tabFlashInfo.Text = "Flash Info";
			// 
			// cmbUnits
			// 
			this.cmbUnits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbUnits.ItemHeight = 13;
			this.cmbUnits.Items.AddRange(new object[] {
															  "inches/min",
															  "mm/min",
															  "cm/min"});
			this.cmbUnits.Location = new System.Drawing.Point(296, 120);
			this.cmbUnits.Name = "cmbUnits";
			this.cmbUnits.Size = new System.Drawing.Size(88, 21);
			this.cmbUnits.TabIndex = 30;
			this.cmbUnits.SelectedIndexChanged += new System.EventHandler(this.cmbUnits_SelectedIndexChanged);
			// 
			// lblUnits
			// 
			this.lblUnits.AutoSize = true;
			this.lblUnits.Location = new System.Drawing.Point(192, 120);
			this.lblUnits.Name = "lblUnits";
			this.lblUnits.Size = new System.Drawing.Size(31, 16);
			this.lblUnits.TabIndex = 28;
			this.lblUnits.Text = "Units";
			// 
			// lblFlashID
			// 
			this.lblFlashID.AutoSize = true;
			this.lblFlashID.Location = new System.Drawing.Point(8, 96);
			this.lblFlashID.Name = "lblFlashID";
			this.lblFlashID.Size = new System.Drawing.Size(48, 16);
			this.lblFlashID.TabIndex = 1;
			this.lblFlashID.Text = "Flash ID";
			// 
			// lblOSVersion
			// 
			this.lblOSVersion.AutoSize = true;
			this.lblOSVersion.Location = new System.Drawing.Point(8, 72);
			this.lblOSVersion.Name = "lblOSVersion";
			this.lblOSVersion.Size = new System.Drawing.Size(64, 16);
			this.lblOSVersion.TabIndex = 24;
			this.lblOSVersion.Text = "OS Version";
			// 
			// txtTimeOn
			// 
			this.txtTimeOn.Location = new System.Drawing.Point(96, 120);
			this.txtTimeOn.Name = "txtTimeOn";
			this.txtTimeOn.ReadOnly = true;
			this.txtTimeOn.Size = new System.Drawing.Size(88, 20);
			this.txtTimeOn.TabIndex = 2;
			this.txtTimeOn.Text = "Time On";
			// 
			// txtMachineName
			// 
			this.txtMachineName.Location = new System.Drawing.Point(96, 48);
			this.txtMachineName.MaxLength = 8;
			this.txtMachineName.Name = "txtMachineName";
			this.txtMachineName.Size = new System.Drawing.Size(88, 20);
			this.txtMachineName.TabIndex = 31;
			this.txtMachineName.Text = "Machine Name";
			this.txtMachineName.TextChanged += new System.EventHandler(this.txtMachineName_TextChanged);
			// 
			// lblDriver
			// 
			this.lblDriver.AutoSize = true;
			this.lblDriver.Location = new System.Drawing.Point(192, 96);
			this.lblDriver.Name = "lblDriver";
			this.lblDriver.Size = new System.Drawing.Size(36, 16);
			this.lblDriver.TabIndex = 26;
			this.lblDriver.Text = "Driver";
			// 
			// txtOSVersion
			// 
			this.txtOSVersion.Location = new System.Drawing.Point(96, 72);
			this.txtOSVersion.Name = "txtOSVersion";
			this.txtOSVersion.ReadOnly = true;
			this.txtOSVersion.Size = new System.Drawing.Size(88, 20);
			this.txtOSVersion.TabIndex = 23;
			this.txtOSVersion.Text = "OS Version";
			// 
			// lblTimeOn
			// 
			this.lblTimeOn.AutoSize = true;
			this.lblTimeOn.Location = new System.Drawing.Point(8, 120);
			this.lblTimeOn.Name = "lblTimeOn";
			this.lblTimeOn.Size = new System.Drawing.Size(49, 16);
			this.lblTimeOn.TabIndex = 3;
			this.lblTimeOn.Text = "Time On";
			// 
			// txtAMCVersion
			// 
			this.txtAMCVersion.Location = new System.Drawing.Point(296, 48);
			this.txtAMCVersion.Name = "txtAMCVersion";
			this.txtAMCVersion.ReadOnly = true;
			this.txtAMCVersion.Size = new System.Drawing.Size(88, 20);
			this.txtAMCVersion.TabIndex = 19;
			this.txtAMCVersion.Text = "AMC Version";
			// 
			// txtFlashID
			// 
			this.txtFlashID.Location = new System.Drawing.Point(96, 96);
			this.txtFlashID.Name = "txtFlashID";
			this.txtFlashID.ReadOnly = true;
			this.txtFlashID.Size = new System.Drawing.Size(88, 20);
			this.txtFlashID.TabIndex = 0;
			this.txtFlashID.Text = "Flash ID";
			// 
			// cmbDriver
			// 
			this.cmbDriver.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cmbDriver.ItemHeight = 13;
			this.cmbDriver.Items.AddRange(new object[] {
														   "No Drives Installed",
														   "PRITATRA1",
														   "PRITATRA2",
														   "MultiCam Hybrid",
														   "Phased Drives",
														   "AMP or IMP Drives"});
			this.cmbDriver.Location = new System.Drawing.Point(296, 96);
			this.cmbDriver.Name = "cmbDriver";
			this.cmbDriver.Size = new System.Drawing.Size(88, 21);
			this.cmbDriver.TabIndex = 29;
			this.cmbDriver.SelectedIndexChanged += new System.EventHandler(this.cmbDriver_SelectedIndexChanged);
			// 
			// lblAMCVersion
			// 
			this.lblAMCVersion.AutoSize = true;
			this.lblAMCVersion.Location = new System.Drawing.Point(192, 48);
			this.lblAMCVersion.Name = "lblAMCVersion";
			this.lblAMCVersion.Size = new System.Drawing.Size(73, 16);
			this.lblAMCVersion.TabIndex = 20;
			this.lblAMCVersion.Text = "AMC Version";
			// 
			// lblMachineName
			// 
			this.lblMachineName.AutoSize = true;
			this.lblMachineName.Location = new System.Drawing.Point(8, 48);
			this.lblMachineName.Name = "lblMachineName";
			this.lblMachineName.Size = new System.Drawing.Size(83, 16);
			this.lblMachineName.TabIndex = 32;
			this.lblMachineName.Text = "Machine Name";
			// 
			// lblDSAFileVersion
			// 
			this.lblDSAFileVersion.AutoSize = true;
			this.lblDSAFileVersion.Location = new System.Drawing.Point(192, 72);
			this.lblDSAFileVersion.Name = "lblDSAFileVersion";
			this.lblDSAFileVersion.Size = new System.Drawing.Size(94, 16);
			this.lblDSAFileVersion.TabIndex = 22;
			this.lblDSAFileVersion.Text = "DSA File Version";
			// 
			// txtDSAVersion
			// 
			this.txtDSAVersion.Location = new System.Drawing.Point(296, 72);
			this.txtDSAVersion.Name = "txtDSAVersion";
			this.txtDSAVersion.ReadOnly = true;
			this.txtDSAVersion.Size = new System.Drawing.Size(88, 20);
			this.txtDSAVersion.TabIndex = 21;
			this.txtDSAVersion.Text = "DSA File Version";
			// 
			// tabMotion
			// 
			this.tabMotion.Controls.Add(this.lblCornerPause);
			this.tabMotion.Controls.Add(this.txtCornerPause);
			this.tabMotion.Controls.Add(this.grpPause);
			this.tabMotion.Controls.Add(this.lblArcError);
			this.tabMotion.Controls.Add(this.txtArcError);
			this.tabMotion.Controls.Add(this.lblMinLine);
			this.tabMotion.Controls.Add(this.txtMinLine);
			this.tabMotion.Controls.Add(this.lblPlungeRate);
			this.tabMotion.Controls.Add(this.txtPlungeRate);
			this.tabMotion.Controls.Add(this.lblTravelRate);
			this.tabMotion.Controls.Add(this.txtTravelRate);
			this.tabMotion.Controls.Add(this.lblFeedRate);
			this.tabMotion.Controls.Add(this.txtFeedRate);
			this.tabMotion.Controls.Add(this.lblCentripetal);
			this.tabMotion.Controls.Add(this.txtCentripetal);
			this.tabMotion.Controls.Add(this.lblLinear);
			this.tabMotion.Controls.Add(this.txtLinear);
			this.tabMotion.Controls.Add(this.grpPlotResolution);
			this.tabMotion.Controls.Add(this.grpMaxSpeeds);
			this.tabMotion.Controls.Add(this.grpAcceleration);
			this.tabMotion.Location = new System.Drawing.Point(4, 22);
			this.tabMotion.Name = "tabMotion";
			this.tabMotion.Size = new System.Drawing.Size(392, 234);
			this.tabMotion.TabIndex = 1;
			this.tabMotion.Text = "Motion";
			this.tabMotion.Visible = false;
			// 
			// lblCornerPause
			// 
			this.lblCornerPause.AutoSize = true;
			this.lblCornerPause.Location = new System.Drawing.Point(19, 167);
			this.lblCornerPause.Name = "lblCornerPause";
			this.lblCornerPause.Size = new System.Drawing.Size(77, 16);
			this.lblCornerPause.TabIndex = 94;
			this.lblCornerPause.Text = "Corner Pause";
			this.lblCornerPause.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtCornerPause
			// 
			this.txtCornerPause.Location = new System.Drawing.Point(101, 165);
			this.txtCornerPause.Name = "txtCornerPause";
			this.txtCornerPause.Size = new System.Drawing.Size(72, 20);
			this.txtCornerPause.TabIndex = 93;
			this.txtCornerPause.Text = " ";
			this.txtCornerPause.TextChanged += new System.EventHandler(this.txtCornerPause_TextChanged);
			// 
			// grpPause
			// 
			this.grpPause.Controls.Add(this.txtStartPause);
			this.grpPause.Controls.Add(this.lblStartPause);
			this.grpPause.Location = new System.Drawing.Point(8, 144);
			this.grpPause.Name = "grpPause";
			this.grpPause.Size = new System.Drawing.Size(176, 80);
			this.grpPause.TabIndex = 95;
			this.grpPause.TabStop = false;
			this.grpPause.Text = "Pause (sec)";
			// 
			// txtStartPause
			// 
			this.txtStartPause.Location = new System.Drawing.Point(92, 51);
			this.txtStartPause.Name = "txtStartPause";
			this.txtStartPause.Size = new System.Drawing.Size(72, 20);
			this.txtStartPause.TabIndex = 96;
			this.txtStartPause.Text = "Start Pause";
			this.txtStartPause.TextChanged += new System.EventHandler(this.txtStartPause_TextChanged);
			// 
			// lblStartPause
			// 
			this.lblStartPause.AutoSize = true;
			this.lblStartPause.Location = new System.Drawing.Point(10, 51);
			this.lblStartPause.Name = "lblStartPause";
			this.lblStartPause.Size = new System.Drawing.Size(66, 16);
			this.lblStartPause.TabIndex = 97;
			this.lblStartPause.Text = "Start Pause";
			this.lblStartPause.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// lblArcError
			// 
			this.lblArcError.AutoSize = true;
			this.lblArcError.Location = new System.Drawing.Point(232, 72);
			this.lblArcError.Name = "lblArcError";
			this.lblArcError.Size = new System.Drawing.Size(51, 16);
			this.lblArcError.TabIndex = 92;
			this.lblArcError.Text = "Arc Error";
			this.lblArcError.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtArcError
			// 
			this.txtArcError.Location = new System.Drawing.Point(296, 72);
			this.txtArcError.Name = "txtArcError";
			this.txtArcError.Size = new System.Drawing.Size(72, 20);
			this.txtArcError.TabIndex = 91;
			this.txtArcError.Text = "Arc Error";
			this.txtArcError.TextChanged += new System.EventHandler(this.txtArcError_TextChanged);
			// 
			// lblMinLine
			// 
			this.lblMinLine.AutoSize = true;
			this.lblMinLine.Location = new System.Drawing.Point(232, 40);
			this.lblMinLine.Name = "lblMinLine";
			this.lblMinLine.Size = new System.Drawing.Size(49, 16);
			this.lblMinLine.TabIndex = 89;
			this.lblMinLine.Text = "Min Line";
			this.lblMinLine.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtMinLine
			// 
			this.txtMinLine.Location = new System.Drawing.Point(296, 40);
			this.txtMinLine.Name = "txtMinLine";
			this.txtMinLine.Size = new System.Drawing.Size(72, 20);
			this.txtMinLine.TabIndex = 88;
			this.txtMinLine.Text = "Minimum Line";
			this.txtMinLine.TextChanged += new System.EventHandler(this.txtMinLine_TextChanged);
			// 
			// lblPlungeRate
			// 
			this.lblPlungeRate.AutoSize = true;
			this.lblPlungeRate.Location = new System.Drawing.Point(215, 192);
			this.lblPlungeRate.Name = "lblPlungeRate";
			this.lblPlungeRate.Size = new System.Drawing.Size(69, 16);
			this.lblPlungeRate.TabIndex = 87;
			this.lblPlungeRate.Text = "Plunge Rate";
			// 
			// txtPlungeRate
			// 
			this.txtPlungeRate.Location = new System.Drawing.Point(295, 192);
			this.txtPlungeRate.Name = "txtPlungeRate";
			this.txtPlungeRate.Size = new System.Drawing.Size(72, 20);
			this.txtPlungeRate.TabIndex = 86;
			this.txtPlungeRate.Text = "PlungeRate";
			this.txtPlungeRate.TextChanged += new System.EventHandler(this.txtPlungeRate_TextChanged);
			// 
			// lblTravelRate
			// 
			this.lblTravelRate.AutoSize = true;
			this.lblTravelRate.Location = new System.Drawing.Point(223, 168);
			this.lblTravelRate.Name = "lblTravelRate";
			this.lblTravelRate.Size = new System.Drawing.Size(62, 16);
			this.lblTravelRate.TabIndex = 85;
			this.lblTravelRate.Text = "TravelRate";
			// 
			// txtTravelRate
			// 
			this.txtTravelRate.Location = new System.Drawing.Point(295, 160);
			this.txtTravelRate.Name = "txtTravelRate";
			this.txtTravelRate.Size = new System.Drawing.Size(72, 20);
			this.txtTravelRate.TabIndex = 84;
			this.txtTravelRate.Text = "Travel Rate";
			this.txtTravelRate.TextChanged += new System.EventHandler(this.txtTravelRate_TextChanged);
			// 
			// lblFeedRate
			// 
			this.lblFeedRate.AutoSize = true;
			this.lblFeedRate.Location = new System.Drawing.Point(223, 136);
			this.lblFeedRate.Name = "lblFeedRate";
			this.lblFeedRate.Size = new System.Drawing.Size(59, 16);
			this.lblFeedRate.TabIndex = 82;
			this.lblFeedRate.Text = "Feed Rate";
			// 
			// txtFeedRate
			// 
			this.txtFeedRate.Location = new System.Drawing.Point(295, 136);
			this.txtFeedRate.Name = "txtFeedRate";
			this.txtFeedRate.Size = new System.Drawing.Size(72, 20);
			this.txtFeedRate.TabIndex = 81;
			this.txtFeedRate.Text = "Feed Rate";
			this.txtFeedRate.TextChanged += new System.EventHandler(this.txtFeedRate_TextChanged);
			// 
			// lblCentripetal
			// 
			this.lblCentripetal.AutoSize = true;
			this.lblCentripetal.Location = new System.Drawing.Point(31, 58);
			this.lblCentripetal.Name = "lblCentripetal";
			this.lblCentripetal.Size = new System.Drawing.Size(62, 16);
			this.lblCentripetal.TabIndex = 71;
			this.lblCentripetal.Text = "Centripetal";
			this.lblCentripetal.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtCentripetal
			// 
			this.txtCentripetal.Location = new System.Drawing.Point(104, 58);
			this.txtCentripetal.Name = "txtCentripetal";
			this.txtCentripetal.Size = new System.Drawing.Size(72, 20);
			this.txtCentripetal.TabIndex = 70;
			this.txtCentripetal.Text = "Centripetal";
			this.txtCentripetal.TextChanged += new System.EventHandler(this.txtCentripetal_TextChanged);
			// 
			// lblLinear
			// 
			this.lblLinear.AutoSize = true;
			this.lblLinear.Location = new System.Drawing.Point(54, 32);
			this.lblLinear.Name = "lblLinear";
			this.lblLinear.Size = new System.Drawing.Size(37, 16);
			this.lblLinear.TabIndex = 68;
			this.lblLinear.Text = "Linear";
			this.lblLinear.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtLinear
			// 
			this.txtLinear.Location = new System.Drawing.Point(104, 32);
			this.txtLinear.Name = "txtLinear";
			this.txtLinear.Size = new System.Drawing.Size(72, 20);
			this.txtLinear.TabIndex = 67;
			this.txtLinear.Text = "Linear";
			this.txtLinear.TextChanged += new System.EventHandler(this.txtLinear_TextChanged);
			// 
			// grpPlotResolution
			// 
			this.grpPlotResolution.Location = new System.Drawing.Point(192, 16);
			this.grpPlotResolution.Name = "grpPlotResolution";
			this.grpPlotResolution.Size = new System.Drawing.Size(192, 88);
			this.grpPlotResolution.TabIndex = 90;
			this.grpPlotResolution.TabStop = false;
			this.grpPlotResolution.Text = "Plot Resolution (inches)";
			// 
			// grpMaxSpeeds
			// 
			this.grpMaxSpeeds.Location = new System.Drawing.Point(192, 112);
			this.grpMaxSpeeds.Name = "grpMaxSpeeds";
			this.grpMaxSpeeds.Size = new System.Drawing.Size(192, 112);
			this.grpMaxSpeeds.TabIndex = 83;
			this.grpMaxSpeeds.TabStop = false;
			this.grpMaxSpeeds.Text = "Maximum Speeds (inch/min)";
			// 
			// grpAcceleration
			// 
			this.grpAcceleration.Controls.Add(this.label2);
			this.grpAcceleration.Controls.Add(this.txtPlungeAccel);
			this.grpAcceleration.Controls.Add(this.txtSeekSensorAccel);
			this.grpAcceleration.Controls.Add(this.label1);
			this.grpAcceleration.Location = new System.Drawing.Point(8, 16);
			this.grpAcceleration.Name = "grpAcceleration";
			this.grpAcceleration.Size = new System.Drawing.Size(176, 120);
			this.grpAcceleration.TabIndex = 69;
			this.grpAcceleration.TabStop = false;
			this.grpAcceleration.Text = "Acceleration (inches)";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(40, 92);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(41, 16);
			this.label2.TabIndex = 99;
			this.label2.Text = "Plunge";
			this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// txtPlungeAccel
			// 
			this.txtPlungeAccel.Location = new System.Drawing.Point(94, 92);
			this.txtPlungeAccel.Name = "txtPlungeAccel";
			this.txtPlungeAccel.Size = new System.Drawing.Size(72, 20);
			this.txtPlungeAccel.TabIndex = 98;
			this.txtPlungeAccel.Text = "Plunge";
			this.txtPlungeAccel.TextChanged += new System.EventHandler(this.txtPlungeAccel_TextChanged);
			// 
			// txtSeekSensorAccel
			// 
			this.txtSeekSensorAccel.Location = new System.Drawing.Point(96, 67);
			this.txtSeekSensorAccel.Name = "txtSeekSensorAccel";
			this.txtSeekSensorAccel.Size = new System.Drawing.Size(72, 20);
			this.txtSeekSensorAccel.TabIndex = 96;
			this.txtSeekSensorAccel.Text = "Seek Sensor";
			this.txtSeekSensorAccel.TextChanged += new System.EventHandler(this.txtSeekSensorAccel_TextChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(15, 67);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(71, 16);
			this.label1.TabIndex = 97;
			this.label1.Text = "Seek Sensor";
			this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			// 
			// tabCalibration
			// 
			this.tabCalibration.Controls.Add(this.label5);
			this.tabCalibration.Controls.Add(this.txtYOrigin);
			this.tabCalibration.Controls.Add(this.label6);
			this.tabCalibration.Controls.Add(this.txtXOrigin);
			this.tabCalibration.Controls.Add(this.grpHomePosition);
			this.tabCalibration.Controls.Add(this.lblZSize);
			this.tabCalibration.Controls.Add(this.txtZSize);
			this.tabCalibration.Controls.Add(this.lblYSize);
			this.tabCalibration.Controls.Add(this.txtYSize);
			this.tabCalibration.Controls.Add(this.lblXSize);
			this.tabCalibration.Controls.Add(this.txtXSize);
			this.tabCalibration.Controls.Add(this.grpSize);
			this.tabCalibration.Controls.Add(this.txtZCalibration);
			this.tabCalibration.Controls.Add(this.txtYCalibration);
			this.tabCalibration.Controls.Add(this.txtXCalibration);
			this.tabCalibration.Controls.Add(this.grpCalibration);
			this.tabCalibration.Location = new System.Drawing.Point(4, 22);
			this.tabCalibration.Name = "tabCalibration";
			this.tabCalibration.Size = new System.Drawing.Size(392, 234);
			this.tabCalibration.TabIndex = 2;
			this.tabCalibration.Text = "Calibration";
			this.tabCalibration.Visible = false;
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(152, 192);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(12, 16);
			this.label5.TabIndex = 85;
			this.label5.Text = "Y";
			// 
			// txtYOrigin
			// 
			this.txtYOrigin.Location = new System.Drawing.Point(176, 184);
			this.txtYOrigin.Name = "txtYOrigin";
			this.txtYOrigin.Size = new System.Drawing.Size(64, 20);
			this.txtYOrigin.TabIndex = 84;
			this.txtYOrigin.Text = "X Origin";
			this.txtYOrigin.TextChanged += new System.EventHandler(this.txtYOrigin_TextChanged);
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(152, 160);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(12, 16);
			this.label6.TabIndex = 82;
			this.label6.Text = "X";
			// 
			// txtXOrigin
			// 
			this.txtXOrigin.Location = new System.Drawing.Point(176, 160);
			this.txtXOrigin.Name = "txtXOrigin";
			this.txtXOrigin.Size = new System.Drawing.Size(64, 20);
			this.txtXOrigin.TabIndex = 81;
			this.txtXOrigin.Text = "X Origin";
			this.txtXOrigin.TextChanged += new System.EventHandler(this.txtXOrigin_TextChanged);
			// 
			// grpHomePosition
			// 
			this.grpHomePosition.Location = new System.Drawing.Point(128, 136);
			this.grpHomePosition.Name = "grpHomePosition";
			this.grpHomePosition.Size = new System.Drawing.Size(144, 88);
			this.grpHomePosition.TabIndex = 83;
			this.grpHomePosition.TabStop = false;
			this.grpHomePosition.Text = "Home Position (inches)";
			// 
			// lblZSize
			// 
			this.lblZSize.AutoSize = true;
			this.lblZSize.Location = new System.Drawing.Point(232, 96);
			this.lblZSize.Name = "lblZSize";
			this.lblZSize.Size = new System.Drawing.Size(11, 16);
			this.lblZSize.TabIndex = 80;
			this.lblZSize.Text = "Z";
			// 
			// txtZSize
			// 
			this.txtZSize.Location = new System.Drawing.Point(256, 96);
			this.txtZSize.Name = "txtZSize";
			this.txtZSize.Size = new System.Drawing.Size(96, 20);
			this.txtZSize.TabIndex = 79;
			this.txtZSize.Text = "Size";
			this.txtZSize.TextChanged += new System.EventHandler(this.txtZSize_TextChanged);
			// 
			// lblYSize
			// 
			this.lblYSize.AutoSize = true;
			this.lblYSize.Location = new System.Drawing.Point(232, 72);
			this.lblYSize.Name = "lblYSize";
			this.lblYSize.Size = new System.Drawing.Size(12, 16);
			this.lblYSize.TabIndex = 78;
			this.lblYSize.Text = "Y";
			// 
			// txtYSize
			// 
			this.txtYSize.Location = new System.Drawing.Point(256, 68);
			this.txtYSize.Name = "txtYSize";
			this.txtYSize.Size = new System.Drawing.Size(96, 20);
			this.txtYSize.TabIndex = 77;
			this.txtYSize.Text = "Size";
			this.txtYSize.TextChanged += new System.EventHandler(this.txtYSize_TextChanged);
			// 
			// lblXSize
			// 
			this.lblXSize.AutoSize = true;
			this.lblXSize.Location = new System.Drawing.Point(232, 40);
			this.lblXSize.Name = "lblXSize";
			this.lblXSize.Size = new System.Drawing.Size(12, 16);
			this.lblXSize.TabIndex = 75;
			this.lblXSize.Text = "X";
			// 
			// txtXSize
			// 
			this.txtXSize.Location = new System.Drawing.Point(256, 40);
			this.txtXSize.Name = "txtXSize";
			this.txtXSize.Size = new System.Drawing.Size(96, 20);
			this.txtXSize.TabIndex = 74;
			this.txtXSize.Text = "Size";
			this.txtXSize.TextChanged += new System.EventHandler(this.txtXSize_TextChanged);
			// 
			// grpSize
			// 
			this.grpSize.Location = new System.Drawing.Point(216, 16);
			this.grpSize.Name = "grpSize";
			this.grpSize.Size = new System.Drawing.Size(160, 112);
			this.grpSize.TabIndex = 76;
			this.grpSize.TabStop = false;
			this.grpSize.Text = "Size (inches)";
			// 
			// txtZCalibration
			// 
			this.txtZCalibration.Location = new System.Drawing.Point(72, 96);
			this.txtZCalibration.Name = "txtZCalibration";
			this.txtZCalibration.Size = new System.Drawing.Size(96, 20);
			this.txtZCalibration.TabIndex = 72;
			this.txtZCalibration.Text = "Calibration";
			this.txtZCalibration.TextChanged += new System.EventHandler(this.txtZCalibration_TextChanged);
			// 
			// txtYCalibration
			// 
			this.txtYCalibration.Location = new System.Drawing.Point(72, 68);
			this.txtYCalibration.Name = "txtYCalibration";
			this.txtYCalibration.Size = new System.Drawing.Size(96, 20);
			this.txtYCalibration.TabIndex = 70;
			this.txtYCalibration.Text = "Calibration";
			this.txtYCalibration.TextChanged += new System.EventHandler(this.txtYCalibration_TextChanged);
			// 
			// txtXCalibration
			// 
			this.txtXCalibration.Location = new System.Drawing.Point(72, 40);
			this.txtXCalibration.Name = "txtXCalibration";
			this.txtXCalibration.Size = new System.Drawing.Size(96, 20);
			this.txtXCalibration.TabIndex = 67;
			this.txtXCalibration.Text = "Calibration";
			this.txtXCalibration.TextChanged += new System.EventHandler(this.txtXCalibration_TextChanged);
			// 
			// grpCalibration
			// 
			this.grpCalibration.Controls.Add(this.lblYCalibration);
			this.grpCalibration.Controls.Add(this.lblXCalibration);
			this.grpCalibration.Controls.Add(this.lblZCalibration);
			this.grpCalibration.Location = new System.Drawing.Point(32, 16);
			this.grpCalibration.Name = "grpCalibration";
			this.grpCalibration.Size = new System.Drawing.Size(160, 112);
			this.grpCalibration.TabIndex = 69;
			this.grpCalibration.TabStop = false;
			this.grpCalibration.Text = "Calibration (steps/inches)";
			// 
			// lblYCalibration
			// 
			this.lblYCalibration.AutoSize = true;
			this.lblYCalibration.Location = new System.Drawing.Point(16, 56);
			this.lblYCalibration.Name = "lblYCalibration";
			this.lblYCalibration.Size = new System.Drawing.Size(12, 16);
			this.lblYCalibration.TabIndex = 71;
			this.lblYCalibration.Text = "Y";
			// 
			// lblXCalibration
			// 
			this.lblXCalibration.AutoSize = true;
			this.lblXCalibration.Location = new System.Drawing.Point(16, 24);
			this.lblXCalibration.Name = "lblXCalibration";
			this.lblXCalibration.Size = new System.Drawing.Size(12, 16);
			this.lblXCalibration.TabIndex = 68;
			this.lblXCalibration.Text = "X";
			// 
			// lblZCalibration
			// 
			this.lblZCalibration.AutoSize = true;
			this.lblZCalibration.Location = new System.Drawing.Point(16, 80);
			this.lblZCalibration.Name = "lblZCalibration";
			this.lblZCalibration.Size = new System.Drawing.Size(11, 16);
			this.lblZCalibration.TabIndex = 73;
			this.lblZCalibration.Text = "Z";
			// 
			// tabPositionSettings
			// 
			this.tabPositionSettings.Controls.Add(this.cmbToolPosSettings);
			this.tabPositionSettings.Controls.Add(this.tblvTextBox);
			this.tabPositionSettings.Controls.Add(this.cmbToolType);
			this.tabPositionSettings.Controls.Add(this.lvToolSettings);
			this.tabPositionSettings.Controls.Add(this.panel1);
			this.tabPositionSettings.Controls.Add(this.lvPositionSettings);
			this.tabPositionSettings.Controls.Add(this.chkboxMultipleTools);
			this.tabPositionSettings.Location = new System.Drawing.Point(4, 22);
			this.tabPositionSettings.Name = "tabPositionSettings";
			this.tabPositionSettings.Size = new System.Drawing.Size(392, 234);
			this.tabPositionSettings.TabIndex = 4;
			this.tabPositionSettings.Text = "Position Settings";
			this.tabPositionSettings.Visible = false;
			// 
			// cmbToolPosSettings
			// 
			this.cmbToolPosSettings.Location = new System.Drawing.Point(96, 104);
			this.cmbToolPosSettings.Name = "cmbToolPosSettings";
			this.cmbToolPosSettings.Size = new System.Drawing.Size(121, 21);
			this.cmbToolPosSettings.TabIndex = 7;
			this.cmbToolPosSettings.Text = "cmbToolPosSettings";
			this.cmbToolPosSettings.Visible = false;
			this.cmbToolPosSettings.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbToolPosSettings_KeyPress);
			this.cmbToolPosSettings.SelectedValueChanged += new System.EventHandler(this.cmbToolPosSettings_SelectedValueChanged);
			this.cmbToolPosSettings.Leave += new System.EventHandler(this.cmbToolPosSettings_Leave);
			// 
			// tblvTextBox
			// 
			this.tblvTextBox.Location = new System.Drawing.Point(280, 0);
			this.tblvTextBox.Name = "tblvTextBox";
			this.tblvTextBox.TabIndex = 3;
			this.tblvTextBox.Text = "textBox1";
			this.tblvTextBox.Visible = false;
			this.tblvTextBox.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.tblvTextBox_KeyPress);
			this.tblvTextBox.Leave += new System.EventHandler(this.tblvTextBox_Leave);
			// 
			// cmbToolType
			// 
			this.cmbToolType.Location = new System.Drawing.Point(104, 0);
			this.cmbToolType.Name = "cmbToolType";
			this.cmbToolType.Size = new System.Drawing.Size(121, 21);
			this.cmbToolType.TabIndex = 2;
			this.cmbToolType.Text = "cmbToolType";
			this.cmbToolType.Visible = false;
			this.cmbToolType.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.cmbToolType_KeyPress);
			this.cmbToolType.SelectedValueChanged += new System.EventHandler(this.cmbToolType_SelectedValueChanged);
			this.cmbToolType.Leave += new System.EventHandler(this.cmbToolType_Leave);
			// 
			// lvToolSettings
			// 
			this.lvToolSettings.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																							  this.columnHeader5,
																							  this.columnHeader6,
																							  this.columnHeader7,
																							  this.columnHeader8});
			this.lvToolSettings.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lvToolSettings.FullRowSelect = true;
			this.lvToolSettings.GridLines = true;
			this.lvToolSettings.Location = new System.Drawing.Point(0, 120);
			this.lvToolSettings.Name = "lvToolSettings";
			this.lvToolSettings.Size = new System.Drawing.Size(392, 114);
			this.lvToolSettings.TabIndex = 5;
			this.lvToolSettings.View = System.Windows.Forms.View.Details;
			this.lvToolSettings.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lvToolSettings_MouseUp);
			// 
			// columnHeader5
			// 
			this.columnHeader5.Text = "Tool";
			this.columnHeader5.Width = 80;
			// 
			// columnHeader6
			// 
			this.columnHeader6.Text = "Position";
			this.columnHeader6.Width = 80;
			// 
			// columnHeader7
			// 
			this.columnHeader7.Text = "Description";
			this.columnHeader7.Width = 127;
			// 
			// columnHeader8
			// 
			this.columnHeader8.Text = "Tool Tip";
			this.columnHeader8.Width = 100;
			// 
			// panel1
			// 
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(0, 104);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(392, 16);
			this.panel1.TabIndex = 6;
			// 
			// lvPositionSettings
			// 
			this.lvPositionSettings.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																								 this.columnHeader1,
																								 this.columnHeader2,
																								 this.columnHeader3,
																								 this.columnHeader4});
			this.lvPositionSettings.Dock = System.Windows.Forms.DockStyle.Top;
			this.lvPositionSettings.FullRowSelect = true;
			this.lvPositionSettings.GridLines = true;
			this.lvPositionSettings.Location = new System.Drawing.Point(0, 24);
			this.lvPositionSettings.Name = "lvPositionSettings";
			this.lvPositionSettings.Size = new System.Drawing.Size(392, 80);
			this.lvPositionSettings.TabIndex = 1;
			this.lvPositionSettings.View = System.Windows.Forms.View.Details;
			this.lvPositionSettings.MouseUp += new System.Windows.Forms.MouseEventHandler(this.lvPositionSettings_MouseUp);
			// 
			// columnHeader1
			// 
			this.columnHeader1.Text = "Position";
			this.columnHeader1.Width = 80;
			// 
			// columnHeader2
			// 
			this.columnHeader2.Text = "Tool Type";
			this.columnHeader2.Width = 100;
			// 
			// columnHeader3
			// 
			this.columnHeader3.Text = "X Offset";
			this.columnHeader3.Width = 90;
			// 
			// columnHeader4
			// 
			this.columnHeader4.Text = "Y Offset";
			this.columnHeader4.Width = 90;
			// 
			// chkboxMultipleTools
			// 
			this.chkboxMultipleTools.Dock = System.Windows.Forms.DockStyle.Top;
			this.chkboxMultipleTools.Location = new System.Drawing.Point(0, 0);
			this.chkboxMultipleTools.Name = "chkboxMultipleTools";
			this.chkboxMultipleTools.Size = new System.Drawing.Size(392, 24);
			this.chkboxMultipleTools.TabIndex = 4;
			this.chkboxMultipleTools.Text = "Multiple Tools";
			this.chkboxMultipleTools.CheckedChanged += new System.EventHandler(this.chkboxMultipleTools_CheckedChanged);
			// 
			// btnMPUpdate
			// 
			this.btnMPUpdate.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnMPUpdate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnMPUpdate.Location = new System.Drawing.Point(16, 37);
			this.btnMPUpdate.Name = "btnMPUpdate";
			this.btnMPUpdate.Size = new System.Drawing.Size(100, 23);
			this.btnMPUpdate.TabIndex = 33;
			this.btnMPUpdate.Text = "Update";
			this.btnMPUpdate.Click += new System.EventHandler(this.btnMPUpdate_Click);
			// 
			// btnBootAMCOS
			// 
			this.btnBootAMCOS.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnBootAMCOS.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnBootAMCOS.Location = new System.Drawing.Point(16, 139);
			this.btnBootAMCOS.Name = "btnBootAMCOS";
			this.btnBootAMCOS.Size = new System.Drawing.Size(100, 23);
			this.btnBootAMCOS.TabIndex = 38;
			this.btnBootAMCOS.Text = "Boot AMC OS";
			this.btnBootAMCOS.Visible = false;
			this.btnBootAMCOS.Click += new System.EventHandler(this.btnBootAMCOS_Click);
			// 
			// btnSaveMP
			// 
			this.btnSaveMP.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnSaveMP.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnSaveMP.Location = new System.Drawing.Point(16, 105);
			this.btnSaveMP.Name = "btnSaveMP";
			this.btnSaveMP.Size = new System.Drawing.Size(100, 23);
			this.btnSaveMP.TabIndex = 37;
			this.btnSaveMP.Text = "Save MP";
			this.btnSaveMP.Visible = false;
			this.btnSaveMP.Click += new System.EventHandler(this.btnSaveMP_Click);
			// 
			// btnLoadMP
			// 
			this.btnLoadMP.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnLoadMP.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnLoadMP.Location = new System.Drawing.Point(16, 71);
			this.btnLoadMP.Name = "btnLoadMP";
			this.btnLoadMP.Size = new System.Drawing.Size(100, 23);
			this.btnLoadMP.TabIndex = 36;
			this.btnLoadMP.Text = "Load MP";
			this.btnLoadMP.Visible = false;
			this.btnLoadMP.Click += new System.EventHandler(this.btnLoadMP_Click);
			// 
			// btnAMCSendHelp
			// 
			this.btnAMCSendHelp.Enabled = false;
			this.btnAMCSendHelp.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnAMCSendHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnAMCSendHelp.Location = new System.Drawing.Point(16, 173);
			this.btnAMCSendHelp.Name = "btnAMCSendHelp";
			this.btnAMCSendHelp.Size = new System.Drawing.Size(100, 23);
			this.btnAMCSendHelp.TabIndex = 34;
			this.btnAMCSendHelp.Text = "Help";
			// 
			// btnMPReturn
			// 
			this.btnMPReturn.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnMPReturn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnMPReturn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnMPReturn.Location = new System.Drawing.Point(16, 207);
			this.btnMPReturn.Name = "btnMPReturn";
			this.btnMPReturn.Size = new System.Drawing.Size(100, 23);
			this.btnMPReturn.TabIndex = 35;
			this.btnMPReturn.Text = "Return";
			// 
			// frmMachinePersonality
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(540, 260);
			this.Controls.Add(this.btnMPUpdate);
			this.Controls.Add(this.btnBootAMCOS);
			this.Controls.Add(this.btnSaveMP);
			this.Controls.Add(this.btnLoadMP);
			this.Controls.Add(this.btnAMCSendHelp);
			this.Controls.Add(this.btnMPReturn);
			this.Controls.Add(this.tabMachineParam);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmMachinePersonality";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Machine Personality";
			this.Load += new System.EventHandler(this.frmMachinePersonality_Load);
			this.tabMachineParam.ResumeLayout(false);
			this.tabFlashInfo.ResumeLayout(false);
			this.tabMotion.ResumeLayout(false);
			this.grpPause.ResumeLayout(false);
			this.grpAcceleration.ResumeLayout(false);
			this.tabCalibration.ResumeLayout(false);
			this.grpCalibration.ResumeLayout(false);
			this.tabPositionSettings.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		/// <summary>
		/// Gives the factor for the units picked in cmbUnits: 1 for inches/min, 25.4 for mm/min and
		/// 2.54 for cm/min; every numeric getter here is called with it.
		/// </summary>
		private double GetScreenUnit()
		{
			double dScreenUnit;
			//  pritatra amc default unit inch/min, cm/wmin, mm/min
			switch(cmbUnits.SelectedIndex)
			{
				case 0:  
					dScreenUnit = 1;
					break;
				case 1:
					dScreenUnit = 25.4;  //mm
					break;
				case 2:
					dScreenUnit = 2.54;  //cm
					break;
				// With nothing selected (index -1) the factor is 1, the same as inches.
				default:
					dScreenUnit = 1;
					break;
			}
			return dScreenUnit;
		}
		/// <summary>
		/// Refills every field from m_AMC in the units now picked, each with three decimals, so
		/// 12.3456 shows as "12.346". Setting each Text raises that box's TextChanged handler,
		/// which enables Update; the last line turns Update off again, so a fresh load shows no
		/// pending change.
		/// </summary>
		private void LoadMachineParameters()
		{
            txtMachineName.Text = m_AMC.MachineName;
            txtOSVersion.Text = m_AMC.OSVersion;
            txtFlashID.Text = Convert.ToString(m_AMC.uFlashID);
            txtTimeOn.Text = Convert.ToString(m_AMC.uTimeOn);
            txtAMCVersion.Text = Convert.ToString(m_AMC.uAMCVer);
            txtDSAVersion.Text = Convert.ToString(m_AMC.uDSAVer);
			double dXCalib = m_AMC.GetXCalib(GetScreenUnit());
			txtXCalibration.Text = dXCalib.ToString("0.000");

			double dYCalib = m_AMC.GetYCalib(GetScreenUnit());	
			txtYCalibration.Text = dYCalib.ToString("0.000");	
							
			double dZCalib = m_AMC.GetZCalib(GetScreenUnit());	
			txtZCalibration.Text = dZCalib.ToString("0.000");	
							
			double dXSize = m_AMC.GetXSize(GetScreenUnit());	
			txtXSize.Text = dXSize.ToString("0.000");	
							
			double dYSize = m_AMC.GetYSize(GetScreenUnit());	
			txtYSize.Text = dYSize.ToString("0.000");	
							
			double dZSize = m_AMC.GetZSize(GetScreenUnit());	
			txtZSize.Text = dZSize.ToString("0.000");	

			double dXOrigin = m_AMC.GetXOrigin(GetScreenUnit());
			txtXOrigin.Text = dXOrigin.ToString("0.000");

			double dYOrigin = m_AMC.GetYOrigin(GetScreenUnit());
			txtYOrigin.Text = dYOrigin.ToString("0.000");

			double dLinearAccel = m_AMC.GetLinearAccel(GetScreenUnit());
			txtLinear.Text = dLinearAccel.ToString("0.000");

			double dCentripetalAccel = m_AMC.GetCentripetalAccel(GetScreenUnit());
			txtCentripetal.Text = dCentripetalAccel.ToString("0.000");


			double dSeekSensorAccel = m_AMC.GetSeekSensorAccel(GetScreenUnit());
			txtSeekSensorAccel.Text = dSeekSensorAccel.ToString("0.000");

			double dPlungeAccel = m_AMC.GetPlungeAccel(GetScreenUnit());
			txtPlungeAccel.Text = dPlungeAccel.ToString("0.000");

			double dMinLineLength = m_AMC.GetMinLineLength(GetScreenUnit());
			txtMinLine.Text = dMinLineLength.ToString("0.000");

			double dArcError = m_AMC.GetArcError(GetScreenUnit());
			txtArcError.Text = dArcError.ToString("0.000");

			double dCornerPause = m_AMC.GetCornerPause(GetScreenUnit());
			txtCornerPause.Text = dCornerPause.ToString("0.000");

			double dStartPause = m_AMC.GetStartPause(GetScreenUnit());
			txtStartPause.Text = dStartPause.ToString("0.000");

			double dTravelRate = m_AMC.GetTravelRate(GetScreenUnit());
			txtTravelRate.Text = dTravelRate.ToString("0.000");
			
			double dFeedRate = m_AMC.GetFeedRate(GetScreenUnit());
			txtFeedRate.Text = dFeedRate.ToString("0.000");

			double dPlungeRate = m_AMC.GetPlungeRate(GetScreenUnit());
			txtPlungeRate.Text = dPlungeRate.ToString("0.000");

			// A change of Checked raises chkboxMultipleTools_CheckedChanged, which reloads the
			// lists; the call below reloads them anyway, as Checked may keep its value.
			chkboxMultipleTools.Checked = m_AMC.IsMultipleTools;

			// Rebuilds the station and tool lists from m_AMC, so edits in them that were not sent
			// are replaced.
			lvPositionAndToolSettings_Load();

			UpdateLabel();
			
			// Undoes any 150 pixel growth made by lvPositionAndToolSettings_Load, whichever tab is
			// selected.
			this.Size = m_frmSize;
			btnMPUpdate.Enabled = false;
        }

		/// <summary>
		/// Rebuilds the 16 tool rows: tool number from 1, station label, description and tool tip
		/// depth in the units shown. Visible reads false while the tab page that holds the list is
		/// not displayed, so a call from another tab leaves the rows unchanged;
		/// tabMachineParam_SelectedIndexChanged reloads them when Position Settings is chosen.
		/// </summary>
		private void lvToolSettings_Load()
		{
			if(lvToolSettings.Visible == true)
			{
				lvToolSettings.Items.Clear();
				for(int i=0;i<16;i++)
				{
					string[] str = new string[4];
					str[0]=string.Format("{0}",(i+1));
					// A stored position outside the four entries of m_strPositionToolType goes back
					// to the first station, in m_AMC as well, as lvToolSettings_Reset does.
					if(m_AMC.GetToolPosition(i)<0 || m_AMC.GetToolPosition(i)>3)
						m_AMC.SetToolPosition(0,i);
					// A stored position of 2 shows m_strPositionToolType[2], for example
					// "3-Drill"; that entry is blank if only one station has been loaded so far.
					str[1]=string.Format("{0}",m_strPositionToolType[m_AMC.GetToolPosition(i)]);
					str[2]=string.Format("{0}",m_AMC.GetToolDescription(i));
					// The depth getter takes the Z calibration, m_AMC.dZCalib, as well as the
					// screen factor.
					double dDepth = m_AMC.GetToolBitDepth(i, m_AMC.dZCalib, GetScreenUnit());
					str[3]=string.Format("{0:0.000}",dDepth);
					// After the loop, m_lvToolSettingsItem holds the last row, tool 16, until a
					// click replaces it.
					m_lvToolSettingsItem = new ListViewItem(str);
					lvToolSettings.Items.Add(m_lvToolSettingsItem);
				}
			}
		}

		/// <summary>
		/// Rebuilds one row per station, from 0 to nMaxPosition-1, and refreshes
		/// m_strPositionToolType only for those stations.
		/// </summary>
		private void lvPositionSettings_Load(int nMaxPosition)
		{
            lvPositionSettings.Items.Clear();
            for (int i = 0; i < nMaxPosition; i++)
            {
                string[] str = new string[4];
				
				str[0]=string.Format("{0}",(i+1));

                //  Current Station Offset 
                m_AMC.nToolPosition = i;
                // m_AMC.nToolPosition is set just before this line, so nToolType and the offset
                // getters are read for station i. Type code -1 maps to index 0, "NO TOOL", and
                // code 2 maps to m_strToolType[3], "Plasma"; the code must lie in -1 to 7.
                str[1] = string.Format("{0}", m_strToolType[m_AMC.nToolType + 1]);
                // Station index 0 with type code 2 gives "1-Plasma".
                m_strPositionToolType[i] = string.Format("{0}-{1}", (i + 1), m_strToolType[m_AMC.nToolType + 1]);

                double dPosXOffSet = m_AMC.GetPosXOffSet(GetScreenUnit());
                str[2] = string.Format("{0:0.000}", dPosXOffSet);
                double dPosYOffSet = m_AMC.GetPosYOffSet(GetScreenUnit());
                str[3] = string.Format("{0:0.000}", dPosYOffSet);
                // After the loop, m_lvPositionSettingsItem holds the last station row, until a
                // click replaces it.
                m_lvPositionSettingsItem = new ListViewItem(str);
                lvPositionSettings.Items.Add(m_lvPositionSettingsItem);
            }
		}

        private void frmMachinePersonality_Load(object sender, System.EventArgs e)
        {
			// The form needs an owner, since Owner is read here with no null check.
			this.Icon = this.Owner.Icon;
            this.Text = string.Format("Machine Personality at Port {0}", m_nPort);
            // Setting these raises the combos' SelectedIndexChanged handlers, which enable Update;
            // the units handler already loads the fields. LoadMachineParameters runs again below,
            // and it ends with Update disabled.
            cmbDriver.SelectedIndex = m_AMC.nDriver;
            cmbUnits.SelectedIndex = m_AMC.nUnits;
            LoadMachineParameters();
        }

		/// <summary>
		/// Sets the group captions from m_AMC.nUnits, not from the combo; nUnits changes only in
		/// btnMPUpdate_Click. A value other than 0, 1 or 2 leaves the captions as they are.
		/// </summary>
		private void UpdateLabel()
		{
			switch(m_AMC.nUnits)
			{
				case 1:  //mm
					grpCalibration.Text = "Calibration (steps/mm)";
					grpSize.Text = "Size (mm)";
					grpHomePosition.Text = "Home Position (mm)";
					grpAcceleration.Text = "Acceleration (mm)";
					grpPlotResolution.Text = "Plot Resolution (mm)";
					grpMaxSpeeds.Text = "Maximum Speeds (mm/min)";
					break;
				case 2:
					grpCalibration.Text = "Calibration (steps/cm)";
					grpSize.Text = "Size (cm)";
					grpHomePosition.Text = "Home Position (cm)";
					grpAcceleration.Text = "Acceleration (cm)";
					grpPlotResolution.Text = "Plot Resolution (cm)";
					grpMaxSpeeds.Text = "Maximum Speeds (cm/min)";
					break;
				case 0:
					grpCalibration.Text = "Calibration (steps/inches)";
					grpSize.Text = "Size (inches)";
					grpHomePosition.Text = "Home Position (inches)";
					grpAcceleration.Text = "Acceleration (inches)";
					grpPlotResolution.Text = "Plot Resolution (inches)";
					grpMaxSpeeds.Text = "Maximum Speeds (inch/min)";
					break;
			}
		}		

		/// <summary>
		/// Sends every value on the form to the controller. Answering No discards the edits by
		/// reloading from m_AMC. With Yes, the fields and the cells of both lists are copied into
		/// m_AMC, written with UpdateOSFlash and read back with ReadMachineParam, while the caption
		/// and button text show progress.
		/// </summary>
		private void btnMPUpdate_Click(object sender, System.EventArgs e)
		{
			string strCaption = "Subconsole Status";
			if (MessageBox.Show("Check Subconsole Display.\r\nMust be in non-prompt display.\r\n"+
				"  - File Display for File Mode\r\n"+
				"  - Position Display for Position Mode\r\n"+
				"Press Yes to continue the update.\r\n",strCaption,MessageBoxButtons.YesNo,MessageBoxIcon.Question) != DialogResult.Yes)
			{
				// Reloading replaces the unsent edits with m_AMC's values, and Update ends
				// disabled.
				LoadMachineParameters();
				btnMPUpdate.Enabled = false;				
				return;
			}
			
			// Return, the dialog's OK button, stays disabled until the update is done; Update
			// stays disabled afterwards, as nothing is left to send.
			btnMPReturn.Enabled = false;
			btnMPUpdate.Enabled = false;
			string strButtonText = btnMPUpdate.Text;
			btnMPUpdate.Text = "Updating...";
			string strMPText = Text;
			Text = "Updating "+strMPText;

			// Values go into m_AMC as shown, in the units picked, with no scaling here.
			m_AMC.nDriver = cmbDriver.SelectedIndex;
			m_AMC.MachineName = txtMachineName.Text;
			m_AMC.nUnits = cmbUnits.SelectedIndex;
			m_AMC.dXCalib = Convert.ToDouble(txtXCalibration.Text);
			m_AMC.dYCalib = Convert.ToDouble(txtYCalibration.Text);
			m_AMC.dZCalib = Convert.ToDouble(txtZCalibration.Text);
			m_AMC.dXSize =  Convert.ToDouble(txtXSize.Text);	
			m_AMC.dYSize = Convert.ToDouble(txtYSize.Text);	
			m_AMC.dZSize = Convert.ToDouble(txtZSize.Text);	
			m_AMC.dXOrigin = Convert.ToDouble(txtXOrigin.Text);
			m_AMC.dYOrigin = Convert.ToDouble(txtYOrigin.Text);
			m_AMC.dLinearAccel = Convert.ToDouble(txtLinear.Text);
			m_AMC.dCentripetalAccel = Convert.ToDouble(txtCentripetal.Text);
			m_AMC.dSeekSensorAccel = Convert.ToDouble(txtSeekSensorAccel.Text);
			m_AMC.dPlungeAccel = Convert.ToDouble(txtPlungeAccel.Text);
			m_AMC.dMinLineLength = Convert.ToDouble(txtMinLine.Text);
			m_AMC.dArcError = Convert.ToDouble(txtArcError.Text);
			m_AMC.dFeedRate = Convert.ToDouble(txtFeedRate.Text);
			m_AMC.dTravelRate = Convert.ToDouble(txtTravelRate.Text);
			m_AMC.dPlungeRate = Convert.ToDouble(txtPlungeRate.Text);
			m_AMC.dCornerPause = Convert.ToDouble(txtCornerPause.Text);
			m_AMC.dStartPause = Convert.ToDouble(txtStartPause.Text);
			m_AMC.IsMultipleTools = chkboxMultipleTools.Checked;
			
			Trace.WriteLine("Tool Position Settings");
			int i;
			// Station rows are written in list order, so row i becomes station i.
			for (i=0;i<lvPositionSettings.Items.Count;i++)
			{
				ListViewItem item = lvPositionSettings.Items[i];
				for (int j=0;j<item.SubItems.Count;j++)
				{
					Trace.WriteLine(string.Format("{0}",item.SubItems[j].Text));
				}
				// The station is selected before its type and offsets are written, the same order
				// lvPositionSettings_Load uses to read them.
				m_AMC.nToolPosition = i;
				// The cell text is looked up in m_strToolType and one is taken off the index: "NO
				// TOOL" gives -1, "Router" gives 0 and "ATC Router" gives 7.
				m_AMC.nToolType = System.Convert.ToInt32(Array.IndexOf(m_strToolType,item.SubItems[1].Text))-1;
				// dXCalib and dYCalib now hold the calibration in the units shown, as the offsets
				// are, so the offsets are not scaled again.
				double dX = Convert.ToDouble(item.SubItems[2].Text);
				m_AMC.SetPosXOffSet(dX, 1);
				double dY = Convert.ToDouble(item.SubItems[3].Text);
				m_AMC.SetPosYOffSet(dY, 1);
			}

			// none multitool has position 1 - 4 , clear all
            if (i < 4)
            {
                // Stations after the listed rows, 1 to 3 when only one station is shown, are set
                // to no tool with zero offsets; zero stays zero whatever the factor.
                for (; i < 4; i++)
                {
                    m_AMC.nToolPosition = i;
                    m_AMC.nToolType = -1;
                    m_AMC.SetPosXOffSet(0, GetScreenUnit());
                    m_AMC.SetPosYOffSet(0, GetScreenUnit());
                }
            }

            Trace.WriteLine("Tool Settings");
			// Each tool row writes its station, description and tool tip depth; the tool index is
			// the row index.
			for(i=0;i<lvToolSettings.Items.Count;i++)
			{
				ListViewItem item = lvToolSettings.Items[i];
				Trace.WriteLine(string.Format("Tool#{0}",i));
				for (int j=0;j<item.SubItems.Count;j++)
				{
					Trace.WriteLine(string.Format("sub={0} {1}",j,item.SubItems[j].Text));
				}
				// Only the first character of the station label is read: "3-Drill" gives 3, stored
				// as station index 2. So a label must begin with one digit from 1 to 4.
				int k = Convert.ToInt32(item.SubItems[1].Text.Substring(0,1));
				Trace.WriteLine(string.Format("Tool[{0}] Pos[{1}] Str[{2}]",i,k,item.SubItems[1].Text));
				m_AMC.SetToolPosition(k-1,i);
				string strDesc = item.SubItems[2].Text;
				m_AMC.SetToolDescription(strDesc,i);
				// The tool tip is in the units shown, as dZCalib now is, so it is not scaled again.
				m_AMC.SetToolBitDepth(Convert.ToDouble(item.SubItems[3].Text), i, m_AMC.dZCalib, 1);
			}
			
			m_AMC.UpdateOSFlash(m_nPort, 1);	
			// m_AMC now holds the values in the units shown; reading the table back restores the
			// inch values the getters expect, for this form and the mode window that shares m_AMC.
			m_AMC.ReadMachineParam(m_nPort);
			string strCaption1 = "Subconsole Status ";
			MessageBox.Show("Check Subconsole Display.\r\nWait for Flash Update.\r\nWait for Machine Seek Sensor.\r\nMust be in non-prompt display.\r\n"+
				"  - File Display for File Mode\r\n  - Position Display for Position Mode\r\n",
				strCaption1,MessageBoxButtons.OK,MessageBoxIcon.Warning);

			// Restores the text saved before the update, then re-enables Return; Update stays off
			// until the next edit.
			btnMPUpdate.Text = strButtonText;
			Text = strMPText;
			btnMPReturn.Enabled = true;
		}

		/// <summary>
		/// Changing the driver only marks a pending change; the value is read when Update is sent.
		/// </summary>
		private void cmbDriver_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			btnMPUpdate.Enabled = true;
		}

		/// <summary>
		/// Switching units reloads every field from m_AMC in the new units, which replaces unsent
		/// edits in the boxes and lists. UpdateLabel follows m_AMC.nUnits, which is only set when
		/// Update is sent.
		/// </summary>
		private void cmbUnits_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateLabel();
			LoadMachineParameters();
			btnMPUpdate.Enabled = true;
		}

		/// <summary>
		/// The designer caps the name at 8 characters.
		/// </summary>
		private void txtMachineName_TextChanged(object sender, System.EventArgs e)
		{
			btnMPUpdate.Enabled = true;
		}

		private void txtXCalibration_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				double dXCalib = Convert.ToDouble(txtXCalibration.Text);
				btnMPUpdate.Enabled = true;
			}
			catch(Exception)
			{
				// The value restored uses the same screen factor as LoadMachineParameters, so it
				// matches what a reload would show.
				double dXCalib = m_AMC.GetXCalib(GetScreenUnit());
				txtXCalibration.Text = dXCalib.ToString("0.000");
			}
		}

		/// <summary>
		/// Y calibration, with the same accept-or-restore rule as the X box.
		/// </summary>
		private void txtYCalibration_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				double dYCalib = Convert.ToDouble(txtYCalibration.Text);
				btnMPUpdate.Enabled = true;
			}
			catch(Exception)
			{
				double dYCalib = m_AMC.GetYCalib(GetScreenUnit());
				txtYCalibration.Text = dYCalib.ToString("0.000");
			}
		}

		/// <summary>
		/// Z calibration; the value typed here is also the calibration that btnMPUpdate_Click later
		/// passes to SetToolBitDepth.
		/// </summary>
		private void txtZCalibration_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				double dZCalib = Convert.ToDouble(txtZCalibration.Text);
				btnMPUpdate.Enabled = true;
			}
			catch(Exception)
			{
				double dZCalib = m_AMC.GetZCalib(GetScreenUnit());
				txtZCalibration.Text = dZCalib.ToString("0.000");
			}
		}

		/// <summary>
		/// X size, with the same accept-or-restore rule.
		/// </summary>
		private void txtXSize_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				double dXSize = Convert.ToDouble(txtXSize.Text);
				btnMPUpdate.Enabled = true;
			}
			catch(Exception)
			{
				double dXSize =  m_AMC.GetXSize(GetScreenUnit());	
				txtXSize.Text = dXSize.ToString("0.000");
			}
		}

		/// <summary>
		/// Y size, with the same accept-or-restore rule.
		/// </summary>
		private void txtYSize_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				double dYSize = Convert.ToDouble(txtYSize.Text);
				btnMPUpdate.Enabled = true;
			}
			catch(Exception)
			{
				double dYSize =  m_AMC.GetYSize(GetScreenUnit());	
				txtYSize.Text = dYSize.ToString("0.000");
			}
		}

		/// <summary>
		/// Z size, with the same accept-or-restore rule.
		/// </summary>
		private void txtZSize_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				double dZSize = Convert.ToDouble(txtZSize.Text);
				btnMPUpdate.Enabled = true;
			}
			catch(Exception)
			{
				double dZSize =  m_AMC.GetZSize(GetScreenUnit());	
				txtZSize.Text = dZSize.ToString("0.000");
			}
		}

		/// <summary>
		/// X home position, with the same accept-or-restore rule.
		/// </summary>
		private void txtXOrigin_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				double dXOrigin = Convert.ToDouble(txtXOrigin.Text);
				btnMPUpdate.Enabled = true;
			}
			catch(Exception)
			{
				double dXOrigin =  m_AMC.GetXOrigin(GetScreenUnit());	
				txtXOrigin.Text = dXOrigin.ToString("0.000");
			}
		}

		/// <summary>
		/// Y home position, with the same accept-or-restore rule.
		/// </summary>
		private void txtYOrigin_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				double dYOrigin = Convert.ToDouble(txtYOrigin.Text);
				btnMPUpdate.Enabled = true;
			}
			catch(Exception)
			{
				double dYOrigin =  m_AMC.GetYOrigin(GetScreenUnit());	
				txtYOrigin.Text = dYOrigin.ToString("0.000");
			}
		}

		/// <summary>
		/// Linear acceleration, with the same accept-or-restore rule.
		/// </summary>
		private void txtLinear_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				double dLinearAccel = Convert.ToDouble(txtLinear.Text);
				btnMPUpdate.Enabled = true;
			}
			catch(Exception)
			{
				double dLinearAccel =  m_AMC.GetLinearAccel(GetScreenUnit());	
				txtLinear.Text = dLinearAccel.ToString("0.000");
			}
		}

		/// <summary>
		/// Seek sensor acceleration, with the same accept-or-restore rule.
		/// </summary>
		private void txtSeekSensorAccel_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				double dSeekSensorAccel = Convert.ToDouble(txtSeekSensorAccel.Text);
				btnMPUpdate.Enabled = true;
			}
			catch(Exception)
			{
				double dSeekSensorAccel =  m_AMC.GetSeekSensorAccel(GetScreenUnit());	
				txtSeekSensorAccel.Text = dSeekSensorAccel.ToString("0.000");
			}
		}

		/// <summary>
		/// Centripetal acceleration, with the same accept-or-restore rule.
		/// </summary>
		private void txtCentripetal_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				double dCentripetalAccel = Convert.ToDouble(txtCentripetal.Text);
				btnMPUpdate.Enabled = true;
			}
			catch(Exception)
			{
				double dCentripetalAccel =  m_AMC.GetCentripetalAccel(GetScreenUnit());	
				txtCentripetal.Text = dCentripetalAccel.ToString("0.000");
			}
		}

		/// <summary>
		/// Minimum line length, with the same accept-or-restore rule.
		/// </summary>
		private void txtMinLine_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				double dMinLineLength = Convert.ToDouble(txtMinLine.Text);
				btnMPUpdate.Enabled = true;
			}
			catch(Exception)
			{
				double dMinLineLength =  m_AMC.GetMinLineLength(GetScreenUnit());	
				txtMinLine.Text = dMinLineLength.ToString("0.000");
			}
		}

		/// <summary>
		/// Arc error, with the same accept-or-restore rule.
		/// </summary>
		private void txtArcError_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				double dArcError = Convert.ToDouble(txtArcError.Text);
				btnMPUpdate.Enabled = true;
			}
			catch(Exception)
			{
				double dArcError =  m_AMC.GetArcError(GetScreenUnit());	
				txtArcError.Text = dArcError.ToString("0.000");
			}
		}

		/// <summary>
		/// Feed rate, with the same accept-or-restore rule.
		/// </summary>
		private void txtFeedRate_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				double dFeedRate = Convert.ToDouble(txtFeedRate.Text);
				btnMPUpdate.Enabled = true;
			}
			catch(Exception)
			{
				double dFeedRate =  m_AMC.GetFeedRate(GetScreenUnit());	
				txtFeedRate.Text = dFeedRate.ToString("0.000");
			}
		}

		/// <summary>
		/// Travel rate, with the same accept-or-restore rule.
		/// </summary>
		private void txtTravelRate_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				double dTravelRate = Convert.ToDouble(txtTravelRate.Text);
				btnMPUpdate.Enabled = true;
			}
			catch(Exception)
			{
				double dTravelRate =  m_AMC.GetTravelRate(GetScreenUnit());	
				txtTravelRate.Text = dTravelRate.ToString("0.000");
			}			
		}

		/// <summary>
		/// Plunge rate, with the same accept-or-restore rule.
		/// </summary>
		private void txtPlungeRate_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				double dPlungeRate = Convert.ToDouble(txtPlungeRate.Text);
				btnMPUpdate.Enabled = true;
			}
			catch(Exception)
			{
				double dPlungeRate =  m_AMC.GetPlungeRate(GetScreenUnit());	
				txtPlungeRate.Text = dPlungeRate.ToString("0.000");
			}						
		}

		/// <summary>
		/// Corner pause, with the same accept-or-restore rule.
		/// </summary>
		private void txtCornerPause_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				double dCornerPause = Convert.ToDouble(txtCornerPause.Text);
				btnMPUpdate.Enabled = true;
			}
			catch(Exception)
			{
				double dCornerPause =  m_AMC.GetCornerPause(GetScreenUnit());	
				txtCornerPause.Text = dCornerPause.ToString("0.000");
			}						
		}

		/// <summary>
		/// Start pause, with the same accept-or-restore rule.
		/// </summary>
		private void txtStartPause_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				double dStartPause = Convert.ToDouble(txtStartPause.Text);
				btnMPUpdate.Enabled = true;
			}
			catch(Exception)
			{
				double dStartPause =  m_AMC.GetStartPause(GetScreenUnit());	
				txtStartPause.Text = dStartPause.ToString("0.000");
			}						

		}

		/// <summary>
		/// Picking a type writes it into the clicked cell and rebuilds that station's label. It
		/// then rebuilds the tool rows, so their position column shows the new label.
		/// </summary>
		private void cmbToolType_SelectedValueChanged(object sender, System.EventArgs e)
		{
			m_lvPositionSettingsItem.SubItems[m_nColumnClicked].Text = cmbToolType.Text;
			UpdatePositionToolType();
			lvToolSettings_Reset();
			cmbToolType.Visible = false;
			btnMPUpdate.Enabled = true;
		}

		/// <summary>
		/// Leaving only hides the combo; typed text that was not committed is dropped.
		/// </summary>
		private void cmbToolType_Leave(object sender, System.EventArgs e)
		{
			cmbToolType.Visible = false;
		}
		/// <summary>
		/// Commits cmbToolType's text to the cell at m_lvPositionSettingsItem and m_nColumnClicked,
		/// both set by the last click, and rebuilds that station's label.
		/// </summary>
		private void UpdatePositionToolType()
		{
			// Typed text that is not one of the combo's tool types restores the cell's value.
			if(cmbToolType.Items.IndexOf(cmbToolType.Text) < 0)
			{
				cmbToolType.Text = m_lvPositionSettingsItem.SubItems[m_nColumnClicked].Text;
				return;
			}
			m_lvPositionSettingsItem.SubItems[m_nColumnClicked].Text = cmbToolType.Text;
			int nPos = m_lvPositionSettingsItem.Index;
			// Index in m_strToolType minus one gives the controller's type code; for example,
			// "Router" gives 0.
			int nType = Convert.ToInt32(Array.IndexOf(m_strToolType,cmbToolType.Text))-1;
			int k = nPos+1;
			// Row index 1 with "Drill" gives "2-Drill".
			m_strPositionToolType[nPos]=string.Format("{0}-{1}",k,m_strToolType[nType+1]);
			btnMPUpdate.Enabled = true;
			Trace.WriteLine(string.Format("Position {0} Tool Type {1}",nPos,nType));
		}
		/// <summary>
		/// Enter commits through UpdatePositionToolType but leaves the tool rows as they are; Esc
		/// puts the cell's text back in the combo and hides it.
		/// </summary>
		private void cmbToolType_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			switch(Convert.ToInt32(e.KeyChar))
			{
				case 13: // enter
					UpdatePositionToolType();
					cmbToolType.Visible = false;
					break;
				case 27: // esc
					cmbToolType.Text = m_lvPositionSettingsItem.SubItems[m_nColumnClicked].Text;
					cmbToolType.Visible = false;
					break;
			}
		}
		/// <summary>
		/// A tool's description is kept as text, padded or cut to the 15 characters the table
		/// holds. Other cells take numbers, written back with three decimals, so "1.5" becomes
		/// "1.500". Rejected text restores the cell's value. The box is hidden either way.
		/// </summary>
		private void ValidateTexBox()
		{
			try
			{
				string strText = tblvTextBox.Text.PadRight(15).Substring(0,15);
				// m_nColumnClicked may have been set by either list, so the row's ListView decides
				// whether the cell is the description column.
				if(m_lvTextBoxItem.ListView != lvToolSettings || m_nColumnClicked != 2)
					strText = string.Format("{0:0.000}",Convert.ToDouble(tblvTextBox.Text));
				m_lvTextBoxItem.SubItems[m_nColumnClicked].Text = strText;
				btnMPUpdate.Enabled = true;
				tblvTextBox.Visible = false;			
			}
			catch(Exception)
			{
				// Rejected text is replaced with the cell's text, so the next opening starts from
				// the stored value.
				tblvTextBox.Text = m_lvTextBoxItem.SubItems[m_nColumnClicked].Text;
				tblvTextBox.Visible = false;			
			}	
		}

		/// <summary>
		/// Moving focus away commits the edit, just as Enter does.
		/// </summary>
		private void tblvTextBox_Leave(object sender, System.EventArgs e)
		{
			ValidateTexBox();
		}

		private void tblvTextBox_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			switch(Convert.ToInt32(e.KeyChar))
			{
				case 13: // enter
					ValidateTexBox();
					break;
				case 27: // esc
					// Esc drops the edit and leaves the cell unchanged.
					tblvTextBox.Text = m_lvTextBoxItem.SubItems[m_nColumnClicked].Text;
					tblvTextBox.Visible = false;
					break;
			}
		}

		/// <summary>
		/// Opens an editor over the clicked cell of the station list: the tool type combo for
		/// column 1, the floating text box for the X and Y offsets. The row and column are stored
		/// for the editor's handlers.
		/// </summary>
		private void lvPositionSettings_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Test to see if the item is located where the user clicked.
			m_lvPositionSettingsItem = lvPositionSettings.GetItemAt(e.X, e.Y);
			if(m_lvPositionSettingsItem != null)
			{
				// If ClickedItem is null, no item is at the location
 				// where the user clicked.
				Rectangle rw = m_lvPositionSettingsItem.Bounds;
				Trace.WriteLine(string.Format("e->X={0}",e.X));
				Trace.WriteLine(string.Format("ClickedItem.X={0}",rw.X));
				Trace.WriteLine(string.Format("ClickedItem.Left={0}",rw.Left));
				int nColumnNum = lvPositionSettings.Columns.Count;
				int nColumnWidth = 0;
				m_nColumnClicked = 0;
				// Adds column widths until the click falls inside one. With widths 80, 100, 90 and
				// 90 and e.X at 150, the sum 80 is passed and 180 is not, so column 1 is chosen.
				while(m_nColumnClicked<nColumnNum)
				{
					nColumnWidth += lvPositionSettings.Columns[m_nColumnClicked].Width;
					if(e.X < nColumnWidth)
						break;
					m_nColumnClicked++;
				}
				int col = m_nColumnClicked;	
				int i;
                switch (col)
                {
                    case 0:
                        break;
                    // The combo opens only while column 0's right edge is still at or right of the
                    // list's left edge.
                    case 1:
                        // for last visable area horizontaly scrolling
                        if (lvPositionSettings.Columns[0].Width + rw.Left >= 0)
                        {
                            // A negative Left means the list is scrolled horizontally; the width
                            // is then set from what is still visible of column 0.
                            if (rw.Left < 0)
                            {
                                if (lvPositionSettings.Columns[0].Width + rw.Left > lvPositionSettings.Width)
                                {
                                    rw.Width = lvPositionSettings.Width;
                                    rw.X = 0;
                                }
                                else
                                {
                                    rw.Width = lvPositionSettings.Columns[0].Width + rw.Left;
                                    rw.X = 2;
                                }

                            }
                            else // for scrollbar not for any  horizontal scrolling
                            {
                                // Unscrolled, the editor takes the clicked column's width,
                                // starting 2 pixels in.
                                if (lvPositionSettings.Columns[0].Width > lvPositionSettings.Width)
                                    rw.Width = lvPositionSettings.Width;
                                else
                                {
                                    rw.Width = lvPositionSettings.Columns[1].Width;
                                    rw.X = 2;
                                }
                            }

                            // panel
                            rw.Y = lvPositionSettings.Top + rw.Y;

                            // lvPositionSettings
                            rw.X = lvPositionSettings.Left + rw.X;
                            // Item bounds are relative to the list, so the list's Top and Left
                            // move the editor into the tab page that holds both. The earlier
                            // columns' widths then reach the cell: unscrolled, 2 + 80 gives 82 for
                            // the Tool Type cell.
                            for (i = 0; i < m_nColumnClicked; i++)
                            {
                                rw.X = lvPositionSettings.Columns[i].Width + rw.X;
                            }

                            cmbToolType.Bounds = rw;
                            cmbToolType.Text = m_lvPositionSettingsItem.SubItems[m_nColumnClicked].Text;
                            cmbToolType.Items.Clear();
                            cmbToolType.Items.AddRange(m_strToolType);
                            // "ATC Router" is offered only for the first station, and the first
                            // station cannot be set to "NO TOOL".
                            if (m_lvPositionSettingsItem.Index != 0)
                                cmbToolType.Items.Remove("ATC Router");
                            else
                                cmbToolType.Items.RemoveAt(0);

                            cmbToolType.Visible = true;
                            cmbToolType.BringToFront();
                            cmbToolType.Focus();
                        }
                        break;
                    case 2:
                    case 3:
                        // The first station's offsets are not editable; only rows 2 to 4 open the
                        // text box.
                        if (m_lvPositionSettingsItem.Index > 0)
                        {
                            if (lvPositionSettings.Columns[0].Width + rw.Left >= 0)
                            {

                                if (rw.Left < 0)
                                {
                                    if (lvPositionSettings.Columns[0].Width + rw.Left > lvPositionSettings.Width)
                                    {
                                        rw.Width = lvPositionSettings.Width;
                                        rw.X = 0;
                                    }
                                    else
                                    {
                                        rw.Width = lvPositionSettings.Columns[0].Width + rw.Left;
                                        rw.X = 2;
                                    }

                                }
                                else // for scrollbar not for any  horizontal scrolling
                                {
                                    if (lvPositionSettings.Columns[0].Width > lvPositionSettings.Width)
                                        rw.Width = lvPositionSettings.Width;
                                    else
                                    {
                                        rw.Width = lvPositionSettings.Columns[m_nColumnClicked].Width;
                                        rw.X = 2;
                                    }

                                }

                                rw.Y = lvPositionSettings.Top + rw.Y;
                                rw.X = lvPositionSettings.Left + rw.X;
                                for (i = 0; i < m_nColumnClicked; i++)
                                {
                                    rw.X = lvPositionSettings.Columns[i].Width + rw.X;
                                }

                                // Records the row for ValidateTexBox, which writes back into it.
                                tblvTextBox.Bounds = rw;
                                m_lvTextBoxItem = m_lvPositionSettingsItem;
                                tblvTextBox.Text = m_lvPositionSettingsItem.SubItems[m_nColumnClicked].Text;
                                tblvTextBox.Visible = true;
                                tblvTextBox.BringToFront();
                                tblvTextBox.Focus();
                            }
                        }
                        break;
				}

			}
		}
		/// <summary>
		/// Shows one station without Multiple Tools and four with it. The form grows by 150 pixels
		/// of height only when the box is checked.
		/// </summary>
		private void lvPositionAndToolSettings_Load()
		{
			if(chkboxMultipleTools.Checked == true)
			{
				lvToolSettings.Visible = true;
			}
			else
			{
				lvToolSettings.Visible = false;
			}
			
			int nPositionNum;
			if(chkboxMultipleTools.Checked == false)
			{
				nPositionNum = 1;
			}
			else
			{
				nPositionNum = 4;
			}

			if(chkboxMultipleTools.Checked == true)
			{
				this.Size = new Size(m_frmSize.Width, m_frmSize.Height+150);
			}
			else
			{
				this.Size = m_frmSize;
			}

			// Stations are loaded first because the tool rows read the station labels they build.
			lvPositionSettings_Load(nPositionNum);
			lvToolSettings_Load();
		}

		private void chkboxMultipleTools_CheckedChanged(object sender, System.EventArgs e)
		{
			try
			{
				lvPositionAndToolSettings_Load();	
			}
			catch(Exception)
			{
				// Any exception while reloading falls back to lvToolSettings_Reset, which moves
				// out-of-range tool positions to the first station and rebuilds the tool rows.
				lvToolSettings_Reset();
			}
			btnMPUpdate.Enabled = true;
		}

		/// <summary>
		/// Matches the tab by its caption. Choosing Position Settings reloads both lists from
		/// m_AMC, replacing unsent edits in them; with Multiple Tools unchecked that reload also
		/// takes the form back to m_frmSize.
		/// </summary>
		private void tabMachineParam_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			if(this.tabMachineParam.SelectedTab.Text=="Position Settings")
			{
				this.Size = new Size(m_frmSize.Width, m_frmSize.Height+150);
				lvPositionAndToolSettings_Load();
			}
			else
			{
				this.Size = m_frmSize;
			}
		}

		/// <summary>
		/// Opens an editor over the clicked cell of the tool list: the station combo for column 1,
		/// the text box for description and tool tip. The row and column are stored for the
		/// editor's handlers.
		/// </summary>
		private void lvToolSettings_MouseUp(object sender, System.Windows.Forms.MouseEventArgs e)
		{
			// Test to see if the item is located where the user clicked.
			m_lvToolSettingsItem = lvToolSettings.GetItemAt(e.X, e.Y);
			if(m_lvToolSettingsItem != null)
			{
				// If ClickedItem is null, no item is at the location
 				// where the user clicked.
				Rectangle rw = m_lvToolSettingsItem.Bounds;
				Trace.WriteLine(string.Format("e->X={0}",e.X));
				Trace.WriteLine(string.Format("ClickedItem.X={0}",rw.X));
				Trace.WriteLine(string.Format("ClickedItem.Left={0}",rw.Left));
				int nColumnNum = lvToolSettings.Columns.Count;
				int nColumnWidth = 0;
				m_nColumnClicked = 0;
				while(m_nColumnClicked<nColumnNum)
				{
					nColumnWidth += lvToolSettings.Columns[m_nColumnClicked].Width;
					if(e.X < nColumnWidth)
						break;
					m_nColumnClicked++;
				}
				
				int i;
				switch(m_nColumnClicked)
				{
					case 0: // text can't be chanaged
						break;
					// Tool 1 keeps its station; only rows 2 to 16 open the combo.
					case 1: // can't change Tool Position for Tool 1
						if(m_lvToolSettingsItem.Index >= 1)
						{
						// for last visable area horizontaly scrolling
						if(lvToolSettings.Columns[0].Width+rw.Left >=0)
						{
							if (rw.Left < 0)
							{
								if(lvToolSettings.Columns[0].Width + rw.Left > lvToolSettings.Width)
								{
									rw.Width = lvToolSettings.Width;
									rw.X = 0;
								}
								else
								{
									rw.Width = lvToolSettings.Columns[0].Width+rw.Left;
									rw.X = 2;
								}

							}
							else // for scrollbar not for any  horizontal scrolling
							{
								if(lvToolSettings.Columns[0].Width > lvToolSettings.Width)
									rw.Width = lvToolSettings.Width;
								else
								{
									rw.Width = lvToolSettings.Columns[1].Width;
									rw.X = 2;
								}

							}
							
							// panel	
							rw.Y = lvToolSettings.Top+rw.Y;

							// lvToolSettings
							rw.X = lvToolSettings.Columns[0].Width + lvToolSettings.Left + rw.X;

							// Column 1 needs only column 0's width added to reach its left edge:
							// unscrolled, 2 + 80 gives 82.
							cmbToolPosSettings.Bounds = rw;
							cmbToolPosSettings.Text = m_lvToolSettingsItem.SubItems[m_nColumnClicked].Text;
							cmbToolPosSettings.Items.Clear();
							// The choices are the four station labels, some of them blank when
							// only one station has been loaded.
							cmbToolPosSettings.Items.AddRange(m_strPositionToolType);
							cmbToolPosSettings.Visible = true;
							cmbToolPosSettings.BringToFront();
							cmbToolPosSettings.Focus();
						}
						}
						break;
					case 2:
					case 3: // Tool Tip
						// Tool 1's description and tool tip are not editable either.
						if(m_lvToolSettingsItem.Index > 0)
						{
						// for last visable area horizontaly scrolling
						if(lvToolSettings.Columns[0].Width+rw.Left >=0)
						{
							if (rw.Left < 0)
							{
								if(lvToolSettings.Columns[0].Width + rw.Left > lvToolSettings.Width)
								{
									rw.Width = lvToolSettings.Width;
									rw.X = 0;
								}
								else
								{
									rw.Width = lvToolSettings.Columns[0].Width+rw.Left;
									rw.X = 2;
								}

							}
							else // for scrollbar not for any  horizontal scrolling
							{
								if(lvToolSettings.Columns[0].Width > lvToolSettings.Width)
									rw.Width = lvToolSettings.Width;
								else
								{
									rw.Width = lvToolSettings.Columns[m_nColumnClicked].Width;
									rw.X = 2;
								}

							}
							
							rw.Y = lvToolSettings.Top+rw.Y;
							rw.X = lvToolSettings.Left+rw.X;
							for(i=0;i<m_nColumnClicked;i++)
							{
								rw.X = lvToolSettings.Columns[i].Width+rw.X;
							}

							tblvTextBox.Bounds = rw;
							// Records the row for ValidateTexBox, which tells this list apart from
							// the station list by its ListView.
							m_lvTextBoxItem = m_lvToolSettingsItem;
							tblvTextBox.Text = m_lvToolSettingsItem.SubItems[m_nColumnClicked].Text;
							tblvTextBox.Visible = true;
							tblvTextBox.BringToFront();
							tblvTextBox.Focus();
						}
						}
						break;
				}
			}
		}

		/// <summary>
		/// Picking only hides the combo; the cell is written in the Leave handler.
		/// </summary>
		private void cmbToolPosSettings_SelectedValueChanged(object sender, System.EventArgs e)
		{
			cmbToolPosSettings.Visible = false;
		}

		/// <summary>
		/// Enter hides the combo and leaves the commit to Leave; Esc first puts the cell's text
		/// back, so Leave finds no difference.
		/// </summary>
		private void cmbToolPosSettings_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
		{
			switch(Convert.ToInt32(e.KeyChar))
			{
				case 13: // enter
					cmbToolPosSettings.Visible = false;
					break;
				case 27: // esc
					cmbToolPosSettings.Text = m_lvToolSettingsItem.SubItems[m_nColumnClicked].Text;
					cmbToolPosSettings.Visible = false;
					break;
			}
		}

		/// <summary>
		/// Writes only when the combo's text differs from the cell.
		/// </summary>
		private void cmbToolPosSettings_Leave(object sender, System.EventArgs e)
		{
			if(string.Compare(m_lvToolSettingsItem.SubItems[m_nColumnClicked].Text,cmbToolPosSettings.Text)!=0)
			{
				UpdateToolPosSettings();
			}
		}

		/// <summary>
		/// The text is stored as it is, with no check against the labels; btnMPUpdate_Click later
		/// reads its first character as the station number.
		/// </summary>
		private void UpdateToolPosSettings()
		{
			m_lvToolSettingsItem.SubItems[m_nColumnClicked].Text = cmbToolPosSettings.Text;
			btnMPUpdate.Enabled = true;
			Trace.WriteLine(string.Format("Tool {0} Position {1}",m_lvToolSettingsItem.Index,cmbToolPosSettings.Text));
		}

		/// <summary>
		/// Rebuilds the tool rows with lvToolSettings_Load. A stored tool position outside the four
		/// stations goes back to the first station, in m_AMC as well, so this does not throw.
		/// </summary>
		private void lvToolSettings_Reset()
		{
			for(int i=0;i<16;i++)
			{
				if(m_AMC.GetToolPosition(i)<0 || m_AMC.GetToolPosition(i)>3)
					m_AMC.SetToolPosition(0,i);
			}
			lvToolSettings_Load();
		}

		private void btnLoadMP_Click(object sender, System.EventArgs e)
		{
		}

		private void btnSaveMP_Click(object sender, System.EventArgs e)
		{
		}

		/// <summary>
		/// Boots the table with an OS image as Port Settings' Boot OS does; the tool info and
		/// machine parameters are written back in the table's units.
		/// </summary>
		private void btnBootAMCOS_Click(object sender, System.EventArgs e)
		{
			// A cancelled file dialog leaves the controller untouched.
			if(openFileDialog.ShowDialog(this) != DialogResult.OK)
				return;
			btnBootAMCOS.Enabled = false;
			// The progress form is shown without blocking; its bar and status bar go to
			// DownloadAMCOS and it is closed once the call returns.
			frmTaskProgress frmProgress = new frmTaskProgress();
			frmProgress.Text = btnBootAMCOS.Text;
			frmProgress.Show(this);
			// The controller's own units value, m_AMC.dUnits, is passed rather than the units
			// picked on this form.
			m_AMC.DownloadAMCOS(m_nPort, m_AMC.dUnits, openFileDialog.FileName, frmProgress.progressBar, frmProgress.statusBar);
			frmProgress.Close();
			btnBootAMCOS.Enabled = true;
		}

		/// <summary>
		/// Plunge acceleration, with the same accept-or-restore rule as the other numeric boxes.
		/// </summary>
		private void txtPlungeAccel_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				double dPlungeAccel = Convert.ToDouble(txtPlungeAccel.Text);
				btnMPUpdate.Enabled = true;
			}
			catch(Exception)
			{
				double dPlungeAccel =  m_AMC.GetPlungeAccel(GetScreenUnit());	
				txtPlungeAccel.Text = dPlungeAccel.ToString("0.000");
			}
		}
    }
}
