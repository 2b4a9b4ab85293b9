/*
 * Lets the user choose and test a serial port number for a machine connection and load an OS file
 * onto it. On Load the stored port is read from the registry into the text box, and a connection
 * is tried at once. Each attempt goes through the shared AMC object. A successful attempt sets the
 * window title, saves the port and enables Boot OS. The Owner must be set before the form loads,
 * because Load copies its icon.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace welnelio
{
	public partial class frmCommPortSettings : System.Windows.Forms.Form
	{
		private pritatra_registry.CAXYZReg  m_Registry;
		private AssemblyInfo            m_AInfo;
		private garnobex.Rs232_AMC      m_AMC;
		private bool                    m_bCancel;

		private System.Windows.Forms.TextBox txtCommPort;
		private System.Windows.Forms.Button btnApplyCommPort;
		private System.Windows.Forms.Button btnBootOS;
		private System.Windows.Forms.StatusBar statusBar;
		private System.Windows.Forms.ProgressBar progressBar;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.ComponentModel.Container components;

		/// <summary>
		/// Opened without an AMC object (Port Settings of the main, Monitor, ATC ModBus and
		/// Subconsole windows) it makes its own, which Load's TryConnectMachine uses.
		/// </summary>
		public frmCommPortSettings()
		{
			InitializeComponent();

			m_AMC = new garnobex.Rs232_AMC();
		}

		/// <summary>
		/// Reuses the caller's object, so connection attempts and downloads act on that shared
		/// instance.
		/// </summary>
		public frmCommPortSettings(garnobex.Rs232_AMC AMC)
		{
			InitializeComponent();

			m_AMC = AMC;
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
		private void InitializeComponent()
		{
			this.txtCommPort = new System.Windows.Forms.TextBox();
			this.btnApplyCommPort = new System.Windows.Forms.Button();
			this.btnBootOS = new System.Windows.Forms.Button();
			this.statusBar = new System.Windows.Forms.StatusBar();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.SuspendLayout();
			// 
			// txtCommPort
			// 
			this.txtCommPort.Anchor = ((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right);
			this.txtCommPort.Location = new System.Drawing.Point(144, 24);
			this.txtCommPort.Name = "txtCommPort";
			this.txtCommPort.Size = new System.Drawing.Size(80, 20);
			this.txtCommPort.TabIndex = 0;
			this.txtCommPort.Text = "Comm Port";
			this.txtCommPort.TextChanged += new System.EventHandler(this.txtCommPort_TextChanged);
			// 
			// btnApplyCommPort
			// 
			this.btnApplyCommPort.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnApplyCommPort.Enabled = false;
			this.btnApplyCommPort.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnApplyCommPort.Location = new System.Drawing.Point(16, 24);
			this.btnApplyCommPort.Name = "btnApplyCommPort";
			this.btnApplyCommPort.Size = new System.Drawing.Size(96, 23);
			this.btnApplyCommPort.TabIndex = 2;
			this.btnApplyCommPort.Text = "Set Comm Port";
			this.btnApplyCommPort.Click += new System.EventHandler(this.btnApplyCommPort_Click);
			// 
			// btnBootOS
			// 
			this.btnBootOS.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnBootOS.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnBootOS.Location = new System.Drawing.Point(16, 64);
			this.btnBootOS.Name = "btnBootOS";
			this.btnBootOS.Size = new System.Drawing.Size(96, 23);
			this.btnBootOS.TabIndex = 3;
			this.btnBootOS.Text = "Boot OS";
			this.btnBootOS.Click += new System.EventHandler(this.btnBootOS_Click);
			// 
			// statusBar
			// 
			this.statusBar.Location = new System.Drawing.Point(0, 110);
			this.statusBar.Name = "statusBar";
			this.statusBar.Size = new System.Drawing.Size(264, 22);
			this.statusBar.TabIndex = 4;
			this.statusBar.Text = "statusBar";
			// 
			// progressBar
			// 
			this.progressBar.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.progressBar.Location = new System.Drawing.Point(0, 98);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(264, 12);
			this.progressBar.TabIndex = 5;
			// 
			// frmCommPortSettings
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 13);
			this.ClientSize = new System.Drawing.Size(264, 132);
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.statusBar);
			this.Controls.Add(this.btnBootOS);
			this.Controls.Add(this.btnApplyCommPort);
			this.Controls.Add(this.txtCommPort);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmCommPortSettings";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Comm Port Settings";
			this.Load += new System.EventHandler(this.frmCommPortSettings_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void ReadRegistry()
		{
			int nDefaultValue = 1;

			// Falls back to port 1 when the registry holds no value.
			nDefaultValue = Convert.ToInt32(m_Registry.ReadRegistry(m_AInfo.Title, "CommPort", nDefaultValue));

			txtCommPort.Text = nDefaultValue.ToString();
		}

		private void btnApplyCommPort_Click(object sender, System.EventArgs e)
		{
			TryConnectMachine();
		}

		private void TryConnectMachine()
		{
			string sTitleBarStatus = "";

			int nCommPort = Convert.ToInt32(txtCommPort.Text);

			// Boxed because WriteRegistry takes an object.
			object rkCommPort = nCommPort;
			sTitleBarStatus = m_AMC.TryConnectMachine(nCommPort, progressBar, statusBar);

			if(string.IsNullOrEmpty(sTitleBarStatus))
			{
				this.Text = string.Format("{0} (No Connection)", m_AInfo.Title);
			}
			else
			{
				this.Text = sTitleBarStatus;
				m_Registry.WriteRegistry(m_AInfo.Title, "CommPort", rkCommPort);
				btnBootOS.Enabled = true;
			}

			// Apply stays disabled until the text changes again.
			btnApplyCommPort.Enabled = false;
		}

		private void frmCommPortSettings_Load(object sender, System.EventArgs e)
		{
			this.Icon = this.Owner.Icon;

			m_AInfo = new AssemblyInfo();
			m_Registry	 = new pritatra_registry.CAXYZReg();

			ReadRegistry();

			// Setting the text in ReadRegistry fires TextChanged, which enables Apply, so Apply is
			// disabled again here.
			btnApplyCommPort.Enabled = false;
			btnBootOS.Enabled        = false;
			statusBar.Visible        = false;
			progressBar.Visible      = false;

			TryConnectMachine();
		}

		private void btnBootOS_Click(object sender, System.EventArgs e)
		{
			if(openFileDialog.ShowDialog(this) != DialogResult.OK)
				return;
			btnBootOS.Enabled = false;
			m_AMC.DownloadAMCOS(Convert.ToInt32(txtCommPort.Text), m_AMC.dUnits, openFileDialog.FileName, progressBar, statusBar);
			// Reconnects to refresh the title, and re-enables Boot OS only on success.
			TryConnectMachine();
		}

		private void txtCommPort_TextChanged(object sender, System.EventArgs e)
		{
			int i;
			
			try
			{
				i = Convert.ToInt32(txtCommPort.Text);
				btnApplyCommPort.Enabled = true;
			}
			catch(Exception)
			{
				// For input such as "x", the text reverts to the stored port. That nested
				// TextChanged enables Apply, and the next line disables it.
				ReadRegistry();
				btnApplyCommPort.Enabled = false;
			}
		}

	}
}
