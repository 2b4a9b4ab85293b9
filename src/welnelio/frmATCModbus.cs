/*
 * Drives a tool changer over a serial Modbus link from a dialog and shows the state it reports. On
 * load the form builds the registry reader, the serial link and the assembly info object. The Run
 * and Monitor buttons both go through RunATCModBus, which reads the port number from the registry
 * and builds a new CModBusATC around the serial link and the form's timer. It then opens the port,
 * lets timer ticks reach that object while messages are pumped, and closes the port. Update copies
 * the object's state into the controls, and the Jaws Open box is the one control here that writes
 * back to it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using garnobex;
using pritatra_registry;

using System.Diagnostics;

namespace welnelio
{
	/// <summary>
	/// Summary description for frmATCModbus.
	/// </summary>
	public partial class frmATCModbus : System.Windows.Forms.Form
	{
		/// <summary>
		/// Port number read from the registry at the start of each run; it stays 0 until the first
		/// run.
		/// </summary>
		int							m_nPort;
		int							m_nFlashID;
		string						m_strMachineName;
		CAXYZReg					m_Registry;
		AssemblyInfo				m_AInfo;
		Rs232_MODBUS				m_Rs232MODBUS;

		private System.Windows.Forms.Label lblDeviceAddress;
		private System.Windows.Forms.TextBox txtToolSpacing;
		private System.Windows.Forms.NumericUpDown nudDeviceAddress;
		private System.Windows.Forms.TextBox txtModBusOperation;
		private System.Windows.Forms.TextBox txtAMCCommand;
		private System.Windows.Forms.ComboBox cbxToolLoaded;
		private System.Windows.Forms.StatusBar statusComm;
		private System.Windows.Forms.Button btnMonitorAMCATC;
		/// <summary>
		/// Null until the first run and replaced by a new instance on every run, which is why
		/// Update and chkJawsOpen_CheckedChanged check it for null.
		/// </summary>
		private elretix.CModBusATC m_ModBusATC;
		private System.Windows.Forms.Timer tmrReadCommPort;
		private System.Windows.Forms.Button btnAMCPortSettings;
		private System.Windows.Forms.Button btnRunATCModBus;
		private System.Windows.Forms.Button btnMonitorReturn;
		private System.Windows.Forms.Button btnModBusHelp;
		private System.Windows.Forms.Button btnMonitorSetFolder;
		private System.Windows.Forms.Button btnMonitorSave;
        private System.ComponentModel.IContainer components;
		private System.Windows.Forms.CheckBox chkJawsOpen;
		private System.Windows.Forms.Label lblToolLoaded;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label lblT1toSensorXOffset;
		private System.Windows.Forms.TextBox txtT1toSensorXOffset;
		private System.Windows.Forms.TextBox txtT1toSensorYOffset;
		private System.Windows.Forms.Label lblT1toSensorYOffset;
		private System.Windows.Forms.TextBox txtT1toSensorZOffset;
		private System.Windows.Forms.Label lblT1toSensorZOffset;
		private System.Windows.Forms.CheckBox chkDoorOpen;
		private System.Windows.Forms.CheckBox chkBrushFootOpen;
		private System.Windows.Forms.Panel panelATC;
		private System.Windows.Forms.Label lblToolSpacing;
		#region constructor/destructor/ dialog initialization
		public frmATCModbus()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}

		#region dispose
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// The timer was created with components as its container, so disposing components also
			// disposes tmrReadCommPort.
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.btnRunATCModBus = new System.Windows.Forms.Button();
			this.btnMonitorAMCATC = new System.Windows.Forms.Button();
			this.btnAMCPortSettings = new System.Windows.Forms.Button();
			this.btnMonitorSave = new System.Windows.Forms.Button();
			this.btnMonitorSetFolder = new System.Windows.Forms.Button();
			this.btnModBusHelp = new System.Windows.Forms.Button();
			this.btnMonitorReturn = new System.Windows.Forms.Button();
			this.tmrReadCommPort = new System.Windows.Forms.Timer(this.components);
			this.statusComm = new System.Windows.Forms.StatusBar();
			this.panelATC = new System.Windows.Forms.Panel();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.lblDeviceAddress = new System.Windows.Forms.Label();
			this.nudDeviceAddress = new System.Windows.Forms.NumericUpDown();
			this.lblToolLoaded = new System.Windows.Forms.Label();
			this.cbxToolLoaded = new System.Windows.Forms.ComboBox();
			this.chkJawsOpen = new System.Windows.Forms.CheckBox();
			this.chkDoorOpen = new System.Windows.Forms.CheckBox();
			this.chkBrushFootOpen = new System.Windows.Forms.CheckBox();
			this.lblT1toSensorXOffset = new System.Windows.Forms.Label();
			this.txtT1toSensorXOffset = new System.Windows.Forms.TextBox();
			this.lblT1toSensorYOffset = new System.Windows.Forms.Label();
			this.txtT1toSensorYOffset = new System.Windows.Forms.TextBox();
			this.lblT1toSensorZOffset = new System.Windows.Forms.Label();
			this.txtT1toSensorZOffset = new System.Windows.Forms.TextBox();
			this.lblToolSpacing = new System.Windows.Forms.Label();
			this.txtToolSpacing = new System.Windows.Forms.TextBox();
			this.txtModBusOperation = new System.Windows.Forms.TextBox();
			this.txtAMCCommand = new System.Windows.Forms.TextBox();
			this.panelATC.SuspendLayout();
			this.groupBox1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.nudDeviceAddress)).BeginInit();
			this.SuspendLayout();
			// 
			// btnRunATCModBus
			// 
			this.btnRunATCModBus.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnRunATCModBus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnRunATCModBus.Location = new System.Drawing.Point(24, 16);
			this.btnRunATCModBus.Name = "btnRunATCModBus";
			this.btnRunATCModBus.Size = new System.Drawing.Size(130, 23);
			this.btnRunATCModBus.TabIndex = 0;
			this.btnRunATCModBus.Text = "Run ATC";
			this.btnRunATCModBus.Click += new System.EventHandler(this.btnRunATCModBus_Click);
			// 
			// btnMonitorAMCATC
			// 
			this.btnMonitorAMCATC.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnMonitorAMCATC.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnMonitorAMCATC.Location = new System.Drawing.Point(24, 48);
			this.btnMonitorAMCATC.Name = "btnMonitorAMCATC";
			this.btnMonitorAMCATC.Size = new System.Drawing.Size(130, 23);
			this.btnMonitorAMCATC.TabIndex = 1;
			this.btnMonitorAMCATC.Text = "Monitor";
			this.btnMonitorAMCATC.Click += new System.EventHandler(this.btnMonitorAMCATC_Click);
			// 
			// btnAMCPortSettings
			// 
			this.btnAMCPortSettings.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnAMCPortSettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnAMCPortSettings.Location = new System.Drawing.Point(24, 80);
			this.btnAMCPortSettings.Name = "btnAMCPortSettings";
			this.btnAMCPortSettings.Size = new System.Drawing.Size(130, 23);
			this.btnAMCPortSettings.TabIndex = 2;
			this.btnAMCPortSettings.Text = "Port Settings";
			this.btnAMCPortSettings.Click += new System.EventHandler(this.btnAMCPortSettings_Click);
			// 
			// btnMonitorSave
			// 
			this.btnMonitorSave.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnMonitorSave.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnMonitorSave.Location = new System.Drawing.Point(24, 112);
			this.btnMonitorSave.Name = "btnMonitorSave";
			this.btnMonitorSave.Size = new System.Drawing.Size(130, 23);
			this.btnMonitorSave.TabIndex = 3;
			this.btnMonitorSave.Text = "Save";
			this.btnMonitorSave.Click += new System.EventHandler(this.btnMonitorSave_Click);
			// 
			// btnMonitorSetFolder
			// 
			this.btnMonitorSetFolder.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnMonitorSetFolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnMonitorSetFolder.Location = new System.Drawing.Point(24, 144);
			this.btnMonitorSetFolder.Name = "btnMonitorSetFolder";
			this.btnMonitorSetFolder.Size = new System.Drawing.Size(130, 23);
			this.btnMonitorSetFolder.TabIndex = 4;
			this.btnMonitorSetFolder.Text = "Set Folder";
			this.btnMonitorSetFolder.Click += new System.EventHandler(this.btnMonitorSetFolder_Click);
			// 
			// btnModBusHelp
			// 
			this.btnModBusHelp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnModBusHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnModBusHelp.Location = new System.Drawing.Point(24, 176);
			this.btnModBusHelp.Name = "btnModBusHelp";
			this.btnModBusHelp.Size = new System.Drawing.Size(130, 23);
			this.btnModBusHelp.TabIndex = 5;
			this.btnModBusHelp.Text = "Help";
			this.btnModBusHelp.Click += new System.EventHandler(this.btnModBusHelp_Click);
			// 
			// btnMonitorReturn
			// 
			this.btnMonitorReturn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.btnMonitorReturn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnMonitorReturn.Location = new System.Drawing.Point(24, 208);
			this.btnMonitorReturn.Name = "btnMonitorReturn";
			this.btnMonitorReturn.Size = new System.Drawing.Size(130, 23);
			this.btnMonitorReturn.TabIndex = 6;
			this.btnMonitorReturn.Text = "Return";
			this.btnMonitorReturn.Click += new System.EventHandler(this.btnMonitorReturn_Click);
			// 
			// tmrReadCommPort
			// 
			this.tmrReadCommPort.Tick += new System.EventHandler(this.tmrReadCommPort_Tick);
			// 
			// statusComm
			// 
			this.statusComm.Location = new System.Drawing.Point(0, 252);
			this.statusComm.Name = "statusComm";
			this.statusComm.Size = new System.Drawing.Size(544, 16);
			this.statusComm.SizingGrip = false;
			this.statusComm.TabIndex = 8;
			// 
			// panelATC
			// 
			this.panelATC.Controls.Add(this.groupBox1);
			this.panelATC.Location = new System.Drawing.Point(168, 8);
			this.panelATC.Name = "panelATC";
			this.panelATC.Size = new System.Drawing.Size(368, 236);
			this.panelATC.TabIndex = 7;
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.lblDeviceAddress);
			this.groupBox1.Controls.Add(this.nudDeviceAddress);
			this.groupBox1.Controls.Add(this.lblToolLoaded);
			this.groupBox1.Controls.Add(this.cbxToolLoaded);
			this.groupBox1.Controls.Add(this.chkJawsOpen);
			this.groupBox1.Controls.Add(this.chkDoorOpen);
			this.groupBox1.Controls.Add(this.chkBrushFootOpen);
			this.groupBox1.Controls.Add(this.lblT1toSensorXOffset);
			this.groupBox1.Controls.Add(this.txtT1toSensorXOffset);
			this.groupBox1.Controls.Add(this.lblT1toSensorYOffset);
			this.groupBox1.Controls.Add(this.txtT1toSensorYOffset);
			this.groupBox1.Controls.Add(this.lblT1toSensorZOffset);
			this.groupBox1.Controls.Add(this.txtT1toSensorZOffset);
			this.groupBox1.Controls.Add(this.lblToolSpacing);
			this.groupBox1.Controls.Add(this.txtToolSpacing);
			this.groupBox1.Controls.Add(this.txtModBusOperation);
			this.groupBox1.Controls.Add(this.txtAMCCommand);
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(368, 236);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Tool Changer";
			// 
			// lblDeviceAddress
			// 
			this.lblDeviceAddress.Location = new System.Drawing.Point(16, 24);
			this.lblDeviceAddress.Name = "lblDeviceAddress";
			this.lblDeviceAddress.Size = new System.Drawing.Size(96, 16);
			this.lblDeviceAddress.Text = "Address";
			// 
			// nudDeviceAddress
			// 
			this.nudDeviceAddress.Location = new System.Drawing.Point(120, 22);
			this.nudDeviceAddress.Maximum = new decimal(new int[] {247, 0, 0, 0});
			this.nudDeviceAddress.Minimum = new decimal(new int[] {1, 0, 0, 0});
			this.nudDeviceAddress.Name = "nudDeviceAddress";
			this.nudDeviceAddress.Size = new System.Drawing.Size(80, 20);
			this.nudDeviceAddress.TabIndex = 1;
			this.nudDeviceAddress.Value = new decimal(new int[] {1, 0, 0, 0});
			// 
			// lblToolLoaded
			// 
			this.lblToolLoaded.Location = new System.Drawing.Point(16, 52);
			this.lblToolLoaded.Name = "lblToolLoaded";
			this.lblToolLoaded.Size = new System.Drawing.Size(96, 16);
			this.lblToolLoaded.Text = "Tool Loaded";
			// 
			// cbxToolLoaded
			// 
			this.cbxToolLoaded.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cbxToolLoaded.Items.AddRange(new object[] {"0", "1", "2", "3", "4", "5", "6", "7", "8", "9"});
			this.cbxToolLoaded.Location = new System.Drawing.Point(120, 50);
			this.cbxToolLoaded.Name = "cbxToolLoaded";
			this.cbxToolLoaded.Size = new System.Drawing.Size(80, 21);
			this.cbxToolLoaded.TabIndex = 2;
			// 
			// chkJawsOpen
			// 
			this.chkJawsOpen.Location = new System.Drawing.Point(224, 22);
			this.chkJawsOpen.Name = "chkJawsOpen";
			this.chkJawsOpen.Size = new System.Drawing.Size(136, 20);
			this.chkJawsOpen.TabIndex = 3;
			this.chkJawsOpen.Text = "Jaws Open";
			this.chkJawsOpen.CheckedChanged += new System.EventHandler(this.chkJawsOpen_CheckedChanged);
			// 
			// chkDoorOpen
			// 
			this.chkDoorOpen.Location = new System.Drawing.Point(224, 46);
			this.chkDoorOpen.Name = "chkDoorOpen";
			this.chkDoorOpen.Size = new System.Drawing.Size(136, 20);
			this.chkDoorOpen.TabIndex = 4;
			this.chkDoorOpen.Text = "Door Open";
			// 
			// chkBrushFootOpen
			// 
			this.chkBrushFootOpen.Location = new System.Drawing.Point(224, 70);
			this.chkBrushFootOpen.Name = "chkBrushFootOpen";
			this.chkBrushFootOpen.Size = new System.Drawing.Size(136, 20);
			this.chkBrushFootOpen.TabIndex = 5;
			this.chkBrushFootOpen.Text = "Brush Foot Open";
			// 
			// lblT1toSensorXOffset
			// 
			this.lblT1toSensorXOffset.Location = new System.Drawing.Point(16, 84);
			this.lblT1toSensorXOffset.Name = "lblT1toSensorXOffset";
			this.lblT1toSensorXOffset.Size = new System.Drawing.Size(104, 16);
			this.lblT1toSensorXOffset.Text = "T1 to Sensor X";
			// 
			// txtT1toSensorXOffset
			// 
			this.txtT1toSensorXOffset.Location = new System.Drawing.Point(120, 82);
			this.txtT1toSensorXOffset.Name = "txtT1toSensorXOffset";
			this.txtT1toSensorXOffset.Size = new System.Drawing.Size(80, 20);
			this.txtT1toSensorXOffset.TabIndex = 6;
			// 
			// lblT1toSensorYOffset
			// 
			this.lblT1toSensorYOffset.Location = new System.Drawing.Point(16, 110);
			this.lblT1toSensorYOffset.Name = "lblT1toSensorYOffset";
			this.lblT1toSensorYOffset.Size = new System.Drawing.Size(104, 16);
			this.lblT1toSensorYOffset.Text = "T1 to Sensor Y";
			// 
			// txtT1toSensorYOffset
			// 
			this.txtT1toSensorYOffset.Location = new System.Drawing.Point(120, 108);
			this.txtT1toSensorYOffset.Name = "txtT1toSensorYOffset";
			this.txtT1toSensorYOffset.Size = new System.Drawing.Size(80, 20);
			this.txtT1toSensorYOffset.TabIndex = 7;
			// 
			// lblT1toSensorZOffset
			// 
			this.lblT1toSensorZOffset.Location = new System.Drawing.Point(16, 136);
			this.lblT1toSensorZOffset.Name = "lblT1toSensorZOffset";
			this.lblT1toSensorZOffset.Size = new System.Drawing.Size(104, 16);
			this.lblT1toSensorZOffset.Text = "T1 to Sensor Z";
			// 
			// txtT1toSensorZOffset
			// 
			this.txtT1toSensorZOffset.Location = new System.Drawing.Point(120, 134);
			this.txtT1toSensorZOffset.Name = "txtT1toSensorZOffset";
			this.txtT1toSensorZOffset.Size = new System.Drawing.Size(80, 20);
			this.txtT1toSensorZOffset.TabIndex = 8;
			// 
			// lblToolSpacing
			// 
			this.lblToolSpacing.Location = new System.Drawing.Point(16, 162);
			this.lblToolSpacing.Name = "lblToolSpacing";
			this.lblToolSpacing.Size = new System.Drawing.Size(104, 16);
			this.lblToolSpacing.Text = "Tool Spacing";
			// 
			// txtToolSpacing
			// 
			this.txtToolSpacing.Location = new System.Drawing.Point(120, 160);
			this.txtToolSpacing.Name = "txtToolSpacing";
			this.txtToolSpacing.Size = new System.Drawing.Size(80, 20);
			this.txtToolSpacing.TabIndex = 9;
			// 
			// txtModBusOperation
			// 
			this.txtModBusOperation.Location = new System.Drawing.Point(16, 200);
			this.txtModBusOperation.Name = "txtModBusOperation";
			this.txtModBusOperation.ReadOnly = true;
			this.txtModBusOperation.Size = new System.Drawing.Size(160, 20);
			this.txtModBusOperation.TabIndex = 10;
			// 
			// txtAMCCommand
			// 
			this.txtAMCCommand.Location = new System.Drawing.Point(184, 200);
			this.txtAMCCommand.Name = "txtAMCCommand";
			this.txtAMCCommand.ReadOnly = true;
			this.txtAMCCommand.Size = new System.Drawing.Size(168, 20);
			this.txtAMCCommand.TabIndex = 11;
			// 
			// frmATCModbus
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(544, 268);
			this.Controls.Add(this.panelATC);
			this.Controls.Add(this.statusComm);
			this.Controls.Add(this.btnRunATCModBus);
			this.Controls.Add(this.btnMonitorAMCATC);
			this.Controls.Add(this.btnAMCPortSettings);
			this.Controls.Add(this.btnMonitorSave);
			this.Controls.Add(this.btnMonitorSetFolder);
			this.Controls.Add(this.btnModBusHelp);
			this.Controls.Add(this.btnMonitorReturn);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Name = "frmATCModbus";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "ATC ModBus";
			this.Load += new System.EventHandler(this.frmATCModbus_Load);
			this.panelATC.ResumeLayout(false);
			this.groupBox1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.nudDeviceAddress)).EndInit();
			this.ResumeLayout(false);
		}
		#endregion
		#region get com port number
		int GetPortNumber()
		{
			// If ReadRegistry returns a value that is not numeric, Convert.ToInt32 throws, and
			// RunATCModBus's catch reports it as a failure to communicate.
			return(Convert.ToInt32(m_Registry.ReadRegistry(m_AInfo.Title, "CommPort", 1)));
		}
		#endregion
		#region btn Closed for comm port change
		private void btnAMCPortSettings_Click(object sender, System.EventArgs e)
		{
			// Nothing here reads the dialog's result, because GetPortNumber reads the port from
			// the registry again at the start of each run; Dispose is needed because a form shown
			// with ShowDialog is not disposed when it closes.
			frmCommPortSettings frmPortSettings = new frmCommPortSettings();
			frmPortSettings.ShowDialog(this);
			frmPortSettings.Dispose();
		}
		#endregion
		#region load
		private void frmATCModbus_Load(object sender, System.EventArgs e)
		{
			// The form must be shown with an owner, or Owner is null and this line throws
			// NullReferenceException.
			Icon = Owner.Icon;
			// These objects last for the form's lifetime, so every run reuses the same serial link
			// object.
			m_Registry		= new CAXYZReg();
			m_Rs232MODBUS	= new Rs232_MODBUS();
			m_AInfo			= new AssemblyInfo();
		}
		#endregion
		#region update
		/// <summary>
		/// Copies the tool changer object's state into the caption and controls; it does nothing
		/// before the first run.
		/// </summary>
		private void Update()
		{
			if (m_ModBusATC != null)
			{
				this.Text							= string.Format("{0}:{1}", m_ModBusATC.OperationName, m_ModBusATC.Sequence);
				// The control accepts only 1 to 247, so an address outside that range throws
				// ArgumentOutOfRangeException.
				nudDeviceAddress.Value				= (decimal)m_ModBusATC.DeviceAddress;
				// When this changes Checked, chkJawsOpen_CheckedChanged fires and writes the same
				// value back to m_ModBusATC.
				chkJawsOpen.Checked					= m_ModBusATC.JawsOpen;
				// The items are "0" to "9" in order, so the index equals the tool number; any
				// value outside 0 to 9, other than -1 for no selection, throws.
				cbxToolLoaded.SelectedIndex			= m_ModBusATC.ToolLoaded;
				// Shows three decimal places, so 12.5 appears as 12.500.
				txtT1toSensorXOffset.Text			= m_ModBusATC.T1ToSensorXOffset.ToString("0.000");
				txtT1toSensorYOffset.Text			= m_ModBusATC.T1ToSensorYOffset.ToString("0.000");
				txtT1toSensorZOffset.Text			= m_ModBusATC.T1ToSensorZOffset.ToString("0.000");
				txtToolSpacing.Text					= m_ModBusATC.ToolSpacing.ToString("0.000");
				chkDoorOpen.Checked					= m_ModBusATC.DoorOpen;
				chkBrushFootOpen.Checked			= m_ModBusATC.BrushFootOpen;
				txtModBusOperation.Text				= string.Format("{0}:{1}", m_ModBusATC.Sequence, m_ModBusATC.SubOperationName);
				txtAMCCommand.Text					= m_ModBusATC.AMCCommand;
				statusComm.Text						= m_ModBusATC.CurrentRequest;
			}
		}
		#endregion
		#region reset display
		/// <summary>
		/// The port is closed after a run, so no later tick brings the display up to date: it
		/// shows the state the run left, and the status bar no longer names a current request.
		/// </summary>
		private void ResetDisplay()
		{
			Update();
			statusComm.Text = "";
		}
		#endregion

		private void RunATCModBus(object sender, System.EventArgs e)
		{
			// Both the Run and Monitor buttons arrive here, so they behave the same.
			try
			{
				m_nPort			= GetPortNumber();
				m_ModBusATC		= new elretix.CModBusATC(m_Rs232MODBUS, tmrReadCommPort);
				// Closing before opening starts every run from a closed port, whatever state the
				// shared link object was left in.
				m_Rs232MODBUS.Close();
				m_Rs232MODBUS.OpenModBus(m_nPort);
				// An interval of 1 asks for ticks as fast as the system allows; these timer
				// messages are handled on this same UI thread.
				tmrReadCommPort.Interval	= 1;
				tmrReadCommPort.Enabled		= true;
				Update();
				// Sleep blocks this thread, so no tick runs while it lasts; pending messages, a
				// queued tick among them, are handled only by the DoEvents call that follows.
				System.Threading.Thread.Sleep(200);
                System.Windows.Forms.Application.DoEvents();
				m_Rs232MODBUS.Close();
			}
			catch (Exception)
			{
				MessageBox.Show("Unable to communicate...");
				m_Rs232MODBUS.Close();
			}
			finally
			{
				// This runs on both success and failure: the display shows what the run left, and
				// the timer is stopped so no later tick reaches m_ModBusATC.
				ResetDisplay();
				tmrReadCommPort.Enabled		= false;
			}
		}

		private void btnMonitorAMCATC_Click(object sender, System.EventArgs e)
		{
			RunATCModBus(sender, e);
		}

		private void btnRunATCModBus_Click(object sender, System.EventArgs e)
		{
			RunATCModBus(sender, e);
		}

		private void btnMonitorSave_Click(object sender, System.EventArgs e)
		{

		}

		private void btnMonitorSetFolder_Click(object sender, System.EventArgs e)
		{

		}

		private void btnMonitorReturn_Click(object sender, System.EventArgs e)
		{
			// Stopping the timer first keeps a tick from running while the form closes.
			tmrReadCommPort.Enabled		= false;
			Close();
		}

		private void btnModBusHelp_Click(object sender, System.EventArgs e)
		{

		}

		private void tmrReadCommPort_Tick(object sender, System.EventArgs e)
		{
			try
			{
				// The timer is enabled only in RunATCModBus after m_ModBusATC has been created, so
				// it is set whenever this runs.
				m_ModBusATC.tmrReadCommPort_Tick(sender, e);
			}

			catch (Exception)
			{
				// A tick that throws is traced, and the controls are then refreshed from the
				// object's state; the exception itself is not shown.
				Trace.WriteLine("Message received and Processed");
				Update();
			}
		}

		private void chkJawsOpen_CheckedChanged(object sender, System.EventArgs e)
		{
			if (m_ModBusATC != null)
			{
				// Sends the user's choice to the tool changer object; before the first run the
				// change is ignored.
				m_ModBusATC.JawsOpen	= chkJawsOpen.Checked;
			}
		}
	}
}
