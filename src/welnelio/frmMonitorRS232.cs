/*
 * Monitors a serial port in a dialog window. Clicking Monitor builds a new ctrlTimerRS232 around
 * the shared Rs232_AMC link and gives it the monitor text box. It then reopens the port whose
 * number is stored in the registry and starts the timer, whose ticks are forwarded to that
 * controller. Save and Set Folder act only after a Monitor click has created the controller. The
 * link, assembly info and registry objects are made in the Load handler, and closing the window
 * stops the timer and closes the port.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

using System.Diagnostics;

using garnobex;

namespace welnelio
{
	/// <summary>
	/// Summary description for frmMonitorRS232.
	/// </summary>
	public class frmMonitorRS232 : System.Windows.Forms.Form
	{
        /// <summary>
        /// Holds the port number read from the registry; it is read again on every Monitor click,
        /// so a change made in Port Settings applies to the next click.
        /// </summary>
        int m_nPort = 0;
        int m_nFlashID = 0;
        string m_strMachineName;

        /// <summary>
        /// Created in the Load handler; GetPortNumber reads through it with the assembly title as
        /// the key, so it can't run before the form loads.
        /// </summary>
        private pritatra_registry.CAXYZReg m_Registry;
        private AssemblyInfo m_AInfo;
        /// <summary>
        /// Null until the first Monitor click, and each click replaces it with a new instance,
        /// which is why the tick, Save and Set Folder handlers check it for null first.
        /// </summary>
        private ctrlTimerRS232 m_CtrlTimerRs232;

        private System.Windows.Forms.TextBox txtMonitor;
        private Rs232_AMC m_AMC;
        
		private System.Windows.Forms.Button btnMonitorRS232;
		private System.Windows.Forms.Button btnModBusHelp;
        private System.Windows.Forms.Timer tmrReadCommPort;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.StatusBar statusBar;
        private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button btnMonitorReturn;
        private System.Windows.Forms.Button btnAMCPortSettings;
		private System.Windows.Forms.Button btnMonitorSave;
		private System.Windows.Forms.Button btnMonitorSetFolder;
		private System.Windows.Forms.TextBox txtMonitorFolder;


        public frmMonitorRS232()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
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
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.btnMonitorRS232 = new System.Windows.Forms.Button();
            this.btnMonitorReturn = new System.Windows.Forms.Button();
            this.btnModBusHelp = new System.Windows.Forms.Button();
            this.btnMonitorSetFolder = new System.Windows.Forms.Button();
            this.btnMonitorSave = new System.Windows.Forms.Button();
            this.tmrReadCommPort = new System.Windows.Forms.Timer(this.components);
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.btnAMCPortSettings = new System.Windows.Forms.Button();
            this.txtMonitorFolder = new System.Windows.Forms.TextBox();
            this.txtMonitor = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // btnMonitorRS232
            // 
            this.btnMonitorRS232.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnMonitorRS232.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMonitorRS232.Location = new System.Drawing.Point(40, 24);
            this.btnMonitorRS232.Name = "btnMonitorRS232";
            this.btnMonitorRS232.Size = new System.Drawing.Size(150, 23);
            this.btnMonitorRS232.TabIndex = 30;
            this.btnMonitorRS232.Text = "Monitor (Char)";
            this.btnMonitorRS232.Click += new System.EventHandler(this.btnMonitorRS232_Click);
            // 
            // btnMonitorReturn
            // 
            this.btnMonitorReturn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnMonitorReturn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMonitorReturn.Location = new System.Drawing.Point(40, 218);
            this.btnMonitorReturn.Name = "btnMonitorReturn";
            this.btnMonitorReturn.Size = new System.Drawing.Size(150, 23);
            this.btnMonitorReturn.TabIndex = 28;
            this.btnMonitorReturn.Text = "Return";
            this.btnMonitorReturn.Click += new System.EventHandler(this.btnMonitorReturn_Click);
            // 
            // btnModBusHelp
            // 
            this.btnModBusHelp.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnModBusHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnModBusHelp.Location = new System.Drawing.Point(40, 186);
            this.btnModBusHelp.Name = "btnModBusHelp";
            this.btnModBusHelp.Size = new System.Drawing.Size(150, 23);
            this.btnModBusHelp.TabIndex = 27;
            this.btnModBusHelp.Text = "Help";
            // 
            // btnMonitorSetFolder
            // 
            this.btnMonitorSetFolder.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnMonitorSetFolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMonitorSetFolder.Location = new System.Drawing.Point(40, 152);
            this.btnMonitorSetFolder.Name = "btnMonitorSetFolder";
            this.btnMonitorSetFolder.Size = new System.Drawing.Size(150, 23);
            this.btnMonitorSetFolder.TabIndex = 25;
            this.btnMonitorSetFolder.Text = "Set Folder";
            this.btnMonitorSetFolder.Click += new System.EventHandler(this.btnMonitorSetFolder_Click);
            // 
            // btnMonitorSave
            // 
            this.btnMonitorSave.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnMonitorSave.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnMonitorSave.Location = new System.Drawing.Point(40, 120);
            this.btnMonitorSave.Name = "btnMonitorSave";
            this.btnMonitorSave.Size = new System.Drawing.Size(150, 23);
            this.btnMonitorSave.TabIndex = 24;
            this.btnMonitorSave.Text = "Save";
            this.btnMonitorSave.Click += new System.EventHandler(this.btnMonitorSave_Click);
            // 
            // tmrReadCommPort
            // 
            this.tmrReadCommPort.Tick += new System.EventHandler(this.tmrReadCommPort_Tick);
            // 
            // progressBar
            // 
            this.progressBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.progressBar.Location = new System.Drawing.Point(0, 260);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(512, 10);
            this.progressBar.TabIndex = 32;
            // 
            // statusBar
            // 
            this.statusBar.Location = new System.Drawing.Point(0, 270);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(512, 16);
            this.statusBar.SizingGrip = false;
            this.statusBar.TabIndex = 31;
            // 
            // btnAMCPortSettings
            // 
            this.btnAMCPortSettings.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnAMCPortSettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAMCPortSettings.Location = new System.Drawing.Point(40, 88);
            this.btnAMCPortSettings.Name = "btnAMCPortSettings";
            this.btnAMCPortSettings.Size = new System.Drawing.Size(150, 23);
            this.btnAMCPortSettings.TabIndex = 33;
            this.btnAMCPortSettings.Text = "Port Settings";
            this.btnAMCPortSettings.Click += new System.EventHandler(this.btnAMCPortSettings_Click);
            // 
            // txtMonitorFolder
            // 
            this.txtMonitorFolder.Location = new System.Drawing.Point(232, 24);
            this.txtMonitorFolder.Name = "txtMonitorFolder";
            this.txtMonitorFolder.Size = new System.Drawing.Size(248, 20);
            this.txtMonitorFolder.TabIndex = 34;
            this.txtMonitorFolder.Text = "Monitor Folder";
            // 
            // txtMonitor
            // 
            this.txtMonitor.AccessibleDescription = "TextBox to display information and status.";
            this.txtMonitor.AccessibleName = "Status TextBox";
            this.txtMonitor.Location = new System.Drawing.Point(232, 56);
            this.txtMonitor.Multiline = true;
            this.txtMonitor.Name = "txtMonitor";
            this.txtMonitor.ReadOnly = true;
            this.txtMonitor.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.txtMonitor.Size = new System.Drawing.Size(248, 192);
            this.txtMonitor.TabIndex = 35;
            this.txtMonitor.Text = "";
            // 
            // frmMonitorRS232
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(512, 286);
            this.Controls.Add(this.txtMonitor);
            this.Controls.Add(this.txtMonitorFolder);
            this.Controls.Add(this.btnAMCPortSettings);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.statusBar);
            this.Controls.Add(this.btnMonitorRS232);
            this.Controls.Add(this.btnMonitorReturn);
            this.Controls.Add(this.btnModBusHelp);
            this.Controls.Add(this.btnMonitorSetFolder);
            this.Controls.Add(this.btnMonitorSave);
            this.Name = "frmMonitorRS232";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "frmMonitorRS232";
            this.Load += new System.EventHandler(this.frmMonitorRS232_Load);
            this.Closed += new System.EventHandler(this.frmMonitorRS232_Closed);
            this.ResumeLayout(false);

        }

        private int GetPortNumber()
        {
            // Defaults to COM1 when no port is stored
            object oData = 1;
            // The stored object under "CommPort" is converted to an int; the default object is
            // only the fallback passed to the read.
            return Convert.ToInt32(m_Registry.ReadRegistry(m_AInfo.Title, "CommPort", oData));
        }

        private void EnableButtons(bool bFlag)
        {
            btnMonitorRS232.Enabled = bFlag;
        }

        private void TryConnectMachine()
        {
            progressBar.Hide();
            statusBar.Show();
            EnableButtons(false);
            statusBar.Text = "Connecting to Table. Please Wait...";
            m_nPort = GetPortNumber();
            m_AMC.uFlashID = 0;
            m_AMC.ReadMachineParam(m_nPort);
            m_nFlashID = (int)m_AMC.uFlashID;
            if (m_nFlashID > 0)
            {
                m_strMachineName = m_AMC.MachineName;
                Text = string.Format("Machine Name [{0}]  Flash ID [{1:X4}]", m_strMachineName, m_nFlashID);
                EnableButtons(true);
            }
            else
            {
                Text = string.Format("{0} (No Connection)", m_AInfo.Title);
                EnableButtons(false);
            }
            statusBar.Text = "";
            statusBar.Hide();
        }
 
        private void frmMonitorRS232_Load(object sender, System.EventArgs e)
        {
            // The form must be shown with an owner, since the owner's icon is copied here.
            Icon = Owner.Icon;
            // These three objects are created here rather than in the constructor, so the handlers
            // below depend on Load having run first.
            m_AMC = new Rs232_AMC();
            m_AInfo = new AssemblyInfo();
            m_Registry = new pritatra_registry.CAXYZReg();
        }

        private void btnAMCPortSettings_Click(object sender, System.EventArgs e)
        {
            frmCommPortSettings f = new frmCommPortSettings();
            // The dialog is modal, so this form waits until it closes; any port it stores is read
            // by the next Monitor click.
            f.ShowDialog(this);
        }

        private void MonitorRS232(object sender, System.EventArgs e)
        {

            try
            {
                // Releases a port left open by an earlier Monitor click before it is opened again,
                // possibly at a different number.
                m_AMC.Close();

                m_nPort = GetPortNumber();
                m_AMC.OpenAMC(m_nPort);

                // The timer keeps reading the port, through the window's own message loop, until
                // the window closes (Return or its close box), which stops it and closes the port;
                // the next Monitor click starts afresh.
                tmrReadCommPort.Enabled = true;
            }

            catch (Exception)
            {
                // A failure in closing, reading the port number or opening lands here; the timer
                // is stopped and the link closed, so no tick reads a port that isn't open.
                MessageBox.Show("Unable to communicate with Modem");
                tmrReadCommPort.Enabled = false; // Stop monitor
                m_AMC.Close();
            }
        }

        private void btnMonitorRS232_Click(object sender, System.EventArgs e)
        {
            // The controller gets its output box before MonitorRS232 enables the timer, so it is
            // set up before the first tick.
            txtMonitor.Clear();
            m_CtrlTimerRs232 = new ctrlTimerRS232(m_AMC);
            txtMonitorFolder.Text = m_CtrlTimerRs232.GetMonitorFolder();
            m_CtrlTimerRs232.txtMonitor = txtMonitor;
            MonitorRS232(sender, e);
        }

        private void btnMonitorBinary_Click(object sender, System.EventArgs e)
        {
        }

        private void tmrReadCommPort_Tick(object sender, System.EventArgs e)
        {
            // Ticks before any Monitor click find no controller and do nothing.
            if (m_CtrlTimerRs232 != null)
                m_CtrlTimerRs232.tmrReadCommPort_Tick(sender, e);
        }

        private void btnMonitorSave_Click(object sender, System.EventArgs e)
        {
            if (m_CtrlTimerRs232 != null)
                m_CtrlTimerRs232.SaveData();
        }
 
        private void btnMonitorSetFolder_Click(object sender, System.EventArgs e)
        {
            if (m_CtrlTimerRs232 != null)
            {
                m_CtrlTimerRs232.SetMonitorFolder();
                // The box is refreshed from the controller after the folder is set, so it shows
                // the folder the controller now holds.
                txtMonitorFolder.Text = m_CtrlTimerRs232.GetMonitorFolder();
            }
        }

        private void btnMonitorReturn_Click(object sender, System.EventArgs e)
        {
            Trace.WriteLine("Exit");
            // Stopping the timer before Close keeps ticks from running while the window shuts; the
            // Closed handler also closes the port.
            tmrReadCommPort.Enabled = false;
            Close();
        }

        private void frmMonitorRS232_Closed(object sender, System.EventArgs e)
        {
            // Monitoring ends with the window: the timer stops and the port is released.
            tmrReadCommPort.Enabled = false;
            // m_AMC is created in Load, so this close relies on the form having loaded.
            m_AMC.Close();
        }
	}
}
