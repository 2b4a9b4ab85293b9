/*
 * Lets the user pick an NC file, convert it into a DSA file and send it over a serial port to a
 * table, under a name of up to eight characters. On load it creates the helper objects and queues
 * TryConnectMachine. TryConnectMachine reads the machine parameters on the port stored in the
 * registry, and a flash ID above zero counts as connected. AMCSendFile converts, writes a
 * temporary file, then opens the port, sends and closes it, while the Return button acts as
 * Cancel. The other buttons hide this form while a child dialog runs, then show it again.
 */
using pritatra_registry;
using galtarex;
using garnobex;

namespace welnelio {
	public partial class frmAMCSend : System.Windows.Forms.Form {
		/// <summary>
		/// Path of the NC file to convert. It is set by the second constructor or by
		/// btnSelectFile_Click, and read by the send, view and edit handlers.
		/// </summary>
		private string m_strFullPath;

		/// <summary>
		/// Port read from the registry in TryConnectMachine, then passed to OpenAMC and to the
		/// Machine Personality dialog.
		/// </summary>
		private int m_nPort;

		/// <summary>
		/// Flash ID from the last connection attempt. The title shows it as four hex digits, for
		/// example 4660 shows as 1234.
		/// </summary>
		private int m_nFlashID;

		private string m_strMachineName;

		private CAXYZReg m_Registry;

		private AssemblyInfo m_AInfo;

		private Rs232_AMC m_AMC;

		private bool m_bCancel;

		/// <summary>
		/// Created before InitializeComponent in both constructors. It is reloaded after
		/// frmCentAccel closes and passed into each conversion.
		/// </summary>
		private CCentAccel m_CentAccel;

		private System.Windows.Forms.Button btnCentAccel;

		private System.Windows.Forms.Button btnSelectFile;

		private System.Windows.Forms.TextBox txtFolder;

		private System.Windows.Forms.Label label2;

		private System.Windows.Forms.TextBox txtNCFilename;

		private System.Windows.Forms.Label label1;

		private System.Windows.Forms.Button btnAMCEditFile;

		private System.Windows.Forms.OpenFileDialog openFileDialog;

		/// <summary>
		/// Holds the shapes of the last conversion. The conversion viewer reads the same object.
		/// </summary>
		private CDSA m_DSA;

		private System.Windows.Forms.Button btnAMCSendReturn;

		private System.Windows.Forms.StatusBar statusBar;

		private System.Windows.Forms.ProgressBar progressBar;

		private System.Windows.Forms.TextBox textBox1;

		private System.Windows.Forms.Button btnShowOutput;

		private System.Windows.Forms.Button btnAMCPortSettings;

		private System.Windows.Forms.Button btnMachinePersonality;

		private System.Windows.Forms.Button btnAMCSendHelp;

		private System.Windows.Forms.Button btnAMCSendFile;

		private System.Windows.Forms.Panel panel1;

		private System.Windows.Forms.TextBox txtAMCFilename;

		private System.Windows.Forms.Label label3;





		private System.ComponentModel.Container components;

		public frmAMCSend()
		{
			this.m_CentAccel = new CCentAccel();
			this.InitializeComponent();
		}

		public frmAMCSend(string strFullPath)
		{
			this.m_CentAccel = new CCentAccel();
			this.m_strFullPath = strFullPath;
			this.InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && this.components != null)
			{
				this.components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.btnAMCSendReturn = new System.Windows.Forms.Button();
			this.btnAMCSendHelp = new System.Windows.Forms.Button();
			this.btnAMCSendFile = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.btnAMCEditFile = new System.Windows.Forms.Button();
			this.txtFolder = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.txtNCFilename = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.txtAMCFilename = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.btnShowOutput = new System.Windows.Forms.Button();
			this.btnCentAccel = new System.Windows.Forms.Button();
			this.btnAMCPortSettings = new System.Windows.Forms.Button();
			this.btnMachinePersonality = new System.Windows.Forms.Button();
			this.statusBar = new System.Windows.Forms.StatusBar();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.btnSelectFile = new System.Windows.Forms.Button();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			this.btnAMCSendReturn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnAMCSendReturn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.btnAMCSendReturn.Location = new System.Drawing.Point(16, 192);
			this.btnAMCSendReturn.Name = "btnAMCSendReturn";
			this.btnAMCSendReturn.Size = new System.Drawing.Size(150, 23);
			this.btnAMCSendReturn.TabIndex = 21;
			this.btnAMCSendReturn.Text = "Return";
			this.btnAMCSendReturn.Click += new System.EventHandler(this.btnAMCSendReturn_Click);
			this.btnAMCSendHelp.Enabled = false;
			this.btnAMCSendHelp.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnAMCSendHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.btnAMCSendHelp.Location = new System.Drawing.Point(16, 160);
			this.btnAMCSendHelp.Name = "btnAMCSendHelp";
			this.btnAMCSendHelp.Size = new System.Drawing.Size(150, 23);
			this.btnAMCSendHelp.TabIndex = 20;
			this.btnAMCSendHelp.Text = "Help";
			this.btnAMCSendHelp.Visible = false;
			this.btnAMCSendFile.Enabled = false;
			this.btnAMCSendFile.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnAMCSendFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.btnAMCSendFile.Location = new System.Drawing.Point(24, 184);
			this.btnAMCSendFile.Name = "btnAMCSendFile";
			this.btnAMCSendFile.Size = new System.Drawing.Size(280, 23);
			this.btnAMCSendFile.TabIndex = 16;
			this.btnAMCSendFile.Text = "Send File";
			this.btnAMCSendFile.Click += new System.EventHandler(this.btnAMCSendFile_Click);
			this.panel1.Anchor = (System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right);
			this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.panel1.Controls.Add(this.btnAMCEditFile);
			this.panel1.Controls.Add(this.txtFolder);
			this.panel1.Controls.Add(this.label2);
			this.panel1.Controls.Add(this.txtNCFilename);
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.txtAMCFilename);
			this.panel1.Controls.Add(this.label3);
			this.panel1.Controls.Add(this.btnShowOutput);
			this.panel1.Controls.Add(this.btnAMCSendFile);
			this.panel1.Location = new System.Drawing.Point(192, 16);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(328, 224);
			this.panel1.TabIndex = 22;
			this.btnAMCEditFile.Enabled = false;
			this.btnAMCEditFile.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnAMCEditFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.btnAMCEditFile.Location = new System.Drawing.Point(24, 144);
			this.btnAMCEditFile.Name = "btnAMCEditFile";
			this.btnAMCEditFile.Size = new System.Drawing.Size(130, 23);
			this.btnAMCEditFile.TabIndex = 30;
			this.btnAMCEditFile.Text = "Edit";
			this.btnAMCEditFile.Click += new System.EventHandler(this.btnAMCEditFile_Click);
			this.txtFolder.Location = new System.Drawing.Point(32, 64);
			this.txtFolder.Name = "txtFolder";
			this.txtFolder.ReadOnly = true;
			this.txtFolder.Size = new System.Drawing.Size(264, 20);
			this.txtFolder.TabIndex = 29;
			this.txtFolder.Text = "";
			this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.label2.Location = new System.Drawing.Point(19, 48);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(152, 16);
			this.label2.TabIndex = 28;
			this.label2.Text = "From this Folder:";
			this.txtNCFilename.Location = new System.Drawing.Point(32, 24);
			this.txtNCFilename.Name = "txtNCFilename";
			this.txtNCFilename.ReadOnly = true;
			this.txtNCFilename.Size = new System.Drawing.Size(264, 20);
			this.txtNCFilename.TabIndex = 27;
			this.txtNCFilename.Text = "";
			this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.label1.Location = new System.Drawing.Point(19, 8);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(88, 16);
			this.label1.TabIndex = 26;
			this.label1.Text = "Send this File:";
			this.txtAMCFilename.Location = new System.Drawing.Point(32, 104);
			this.txtAMCFilename.MaxLength = 8;
			this.txtAMCFilename.Name = "txtAMCFilename";
			this.txtAMCFilename.Size = new System.Drawing.Size(264, 20);
			this.txtAMCFilename.TabIndex = 7;
			this.txtAMCFilename.Text = "";
			this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.label3.Location = new System.Drawing.Point(16, 88);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(176, 16);
			this.label3.TabIndex = 6;
			this.label3.Text = "Use this  Filename in AMC";
			this.btnShowOutput.Enabled = false;
			this.btnShowOutput.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnShowOutput.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.btnShowOutput.Location = new System.Drawing.Point(168, 144);
			this.btnShowOutput.Name = "btnShowOutput";
			this.btnShowOutput.Size = new System.Drawing.Size(130, 23);
			this.btnShowOutput.TabIndex = 25;
			this.btnShowOutput.Text = "Show Conversion";
			this.btnShowOutput.Click += new System.EventHandler(this.btnShowOutput_Click);
			this.btnCentAccel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCentAccel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.btnCentAccel.Location = new System.Drawing.Point(16, 128);
			this.btnCentAccel.Name = "btnCentAccel";
			this.btnCentAccel.Size = new System.Drawing.Size(150, 23);
			this.btnCentAccel.TabIndex = 8;
			this.btnCentAccel.Text = "Centripetal Acceleration";
			this.btnCentAccel.Visible = false;
			this.btnCentAccel.Click += new System.EventHandler(this.btnCentAccel_Click);
			this.btnAMCPortSettings.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnAMCPortSettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.btnAMCPortSettings.Location = new System.Drawing.Point(16, 64);
			this.btnAMCPortSettings.Name = "btnAMCPortSettings";
			this.btnAMCPortSettings.Size = new System.Drawing.Size(150, 23);
			this.btnAMCPortSettings.TabIndex = 23;
			this.btnAMCPortSettings.Text = "Port Settings";
			this.btnAMCPortSettings.Click += new System.EventHandler(this.btnAMCPortSettings_Click);
			this.btnMachinePersonality.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnMachinePersonality.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.btnMachinePersonality.Location = new System.Drawing.Point(16, 96);
			this.btnMachinePersonality.Name = "btnMachinePersonality";
			this.btnMachinePersonality.Size = new System.Drawing.Size(150, 23);
			this.btnMachinePersonality.TabIndex = 24;
			this.btnMachinePersonality.Text = "Machine Personality";
			this.btnMachinePersonality.Click += new System.EventHandler(this.btnMachinePersonality_Click);
			this.statusBar.Location = new System.Drawing.Point(0, 268);
			this.statusBar.Name = "statusBar";
			this.statusBar.Size = new System.Drawing.Size(540, 16);
			this.statusBar.SizingGrip = false;
			this.statusBar.TabIndex = 26;
			this.progressBar.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.progressBar.Location = new System.Drawing.Point(0, 258);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(540, 10);
			this.progressBar.TabIndex = 27;
			this.textBox1.Location = new System.Drawing.Point(176, 40);
			this.textBox1.Name = "textBox1";
			this.textBox1.TabIndex = 0;
			this.textBox1.Text = "";
			this.btnSelectFile.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnSelectFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
			this.btnSelectFile.Location = new System.Drawing.Point(16, 32);
			this.btnSelectFile.Name = "btnSelectFile";
			this.btnSelectFile.Size = new System.Drawing.Size(150, 23);
			this.btnSelectFile.TabIndex = 26;
			this.btnSelectFile.Text = "Select File";
			this.btnSelectFile.Click += new System.EventHandler(this.btnSelectFile_Click);
			this.AutoScale = false;
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(540, 284);
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.statusBar);
			this.Controls.Add(this.btnMachinePersonality);
			this.Controls.Add(this.btnAMCPortSettings);
			this.Controls.Add(this.btnAMCSendHelp);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.btnAMCSendReturn);
			this.Controls.Add(this.btnCentAccel);
			this.Controls.Add(this.btnSelectFile);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmAMCSend";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Send File - AMC Mode";
			this.Load += new System.EventHandler(this.frmAMCSend_Load);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Convert.ToInt32 throws if the stored CommPort value is not numeric.
		/// </summary>
		private int GetPortNumber()
		{
			return System.Convert.ToInt32(this.m_Registry.ReadRegistry(this.m_AInfo.Title, "CommPort", 1));
		}

		/// <summary>
		/// Only Machine Personality depends on a live connection; TryConnectMachine turns it on
		/// after a successful read.
		/// </summary>
		private void EnableButtons(bool bFlag)
		{
			this.btnMachinePersonality.Enabled = bFlag;
		}

		/// <summary>
		/// Turned off only while a connection attempt runs, so the user cannot start a second
		/// attempt or close the form during it.
		/// </summary>
		private void EnableOtherButtons(bool bFlag)
		{
			this.btnSelectFile.Enabled = bFlag;
			this.btnAMCPortSettings.Enabled = bFlag;
			this.btnCentAccel.Enabled = bFlag;
			this.btnAMCSendReturn.Enabled = bFlag;
		}

		private void TryConnectMachine()
		{
			this.progressBar.Hide();
			this.statusBar.Show();
			this.EnableButtons(false);
			this.EnableOtherButtons(false);
			this.statusBar.Text = "Connecting to Table. Please Wait...";
			this.m_nPort = this.GetPortNumber();
			// Cleared before the read, so a failed read leaves zero here rather than the ID of a
			// table read earlier.
			this.m_AMC.uFlashID = 0u;
			this.m_AMC.ReadMachineParam(this.m_nPort);
			this.m_nFlashID = (int)this.m_AMC.uFlashID;
			if (this.m_nFlashID > 0)
			{
				this.m_strMachineName = this.m_AMC.MachineName;
				this.Text = string.Format("Machine Name [{0}]  Flash ID [{1:X4}]", this.m_strMachineName, this.m_nFlashID);
				this.EnableButtons(true);
			}
			else
			{
				// With no connection the title falls back to the assembly title, and Machine
				// Personality stays disabled.
				this.Text = string.Format("{0} (No Connection)", this.m_AInfo.Title);
				this.EnableButtons(false);
			}
			this.statusBar.Text = "";
			this.statusBar.Hide();
			this.EnableOtherButtons(true);
		}

		[System.Diagnostics.DebuggerStepThrough()]
		private void frmAMCSend_Load(object sender, System.EventArgs e)
		{
			// Owner must be set, that is, the form shown with an owner, or this line throws
			// because Owner is null.
			this.Icon = this.Owner.Icon;
			this.m_AMC = new Rs232_AMC();
			this.m_AInfo = new AssemblyInfo();
			this.m_Registry = new CAXYZReg();
			this.m_DSA = new CDSA();
			// Connecting is queued on the form's own thread, so Load returns and the form appears
			// before ReadMachineParam talks to the port; TryConnectMachine sets control state there.
			this.BeginInvoke(new TaskDelegate(this.TryConnectMachine));
		}

		private void btnMachinePersonality_Click(object sender, System.EventArgs e)
		{
			this.Hide();
			new frmMachinePersonality(this.m_nPort, this.m_AMC).ShowDialog(this);
			// The dialog gets the same m_AMC, so any name change made there is read back here. The
			// flash ID keeps its earlier value.
			this.m_strMachineName = this.m_AMC.MachineName;
			this.Text = string.Format("Machine Name [{0}]  Flash ID [{1:X4}]", this.m_strMachineName, this.m_nFlashID);
			this.BringToFront();
			this.Show();
		}

		[System.Diagnostics.DebuggerStepThrough()]
		private void QueueAMCSendFile()
		{
			// BeginInvoke queues AMCSendFile on the form's own thread and returns at once, so the
			// click handler does not wait for the send; the send's DoEvents keeps Cancel working.
			this.BeginInvoke(new TaskDelegate(this.AMCSendFile));
		}

		/// <summary>
		/// The order matters: convert into m_DSA, write it to a temporary file, then open the port,
		/// send that file by its temporary name, and close.
		/// </summary>
		private void AMCSendFile()
		{
			this.progressBar.Show();
			this.statusBar.Show();
			this.btnAMCSendFile.Enabled = false;
			this.btnAMCPortSettings.Enabled = false;
			this.btnMachinePersonality.Enabled = false;
			this.btnAMCSendReturn.Text = "Cancel";
			// Removing the control box stops the window from being closed mid-send. The send can
			// then end only through Cancel or completion.
			this.ControlBox = false;
			this.m_DSA.nsMaxDim = (int)DSAMaxDim.xyz;
			// Clearing first stops shapes from an earlier conversion from being sent again.
			this.m_DSA.arShapes.Clear();
			this.m_DSA.ConvertToDSA(this.m_strFullPath, this.m_AMC, this.m_CentAccel, this.progressBar, this.statusBar);
			CDSAFile cDSAFile = new CDSAFile();
			cDSAFile.WriteFile(this.m_DSA, this.progressBar, this.statusBar);
			this.m_AMC.OpenAMC(this.m_nPort);
			this.m_AMC.SendDSAFile(this.txtAMCFilename.Text, cDSAFile.GetTempFilename(), false, this.progressBar, this.statusBar);
			this.m_AMC.Close();
			this.progressBar.Hide();
			this.statusBar.Hide();
			System.Threading.Thread.Sleep(100);
			this.btnAMCSendFile.Enabled = true;
			this.btnAMCPortSettings.Enabled = true;
			this.btnMachinePersonality.Enabled = true;
			this.btnAMCSendReturn.Text = "Return";
			this.ControlBox = true;
		}

		private void btnSelectFile_Click(object sender, System.EventArgs e)
		{
			this.openFileDialog.Filter = "NC Files (*.nc)|*.nc|All Files (*.*)|*.*";
			if (this.openFileDialog.ShowDialog(this) != System.Windows.Forms.DialogResult.OK)
				return;
			this.m_strFullPath = this.openFileDialog.FileName;
			this.txtNCFilename.Text = System.IO.Path.GetFileName(this.m_strFullPath);
			this.txtFolder.Text = System.IO.Path.GetDirectoryName(this.m_strFullPath);
			// MaxLength limits only typing, so the proposed name is cut to the table's 8 characters.
			string strAMCFilename = this.m_AMC.GetAMCFilename(this.m_strFullPath, false);
			// For example, a 12-character proposal keeps its first 8 characters, and a 5-character
			// one is kept whole.
			this.txtAMCFilename.Text = strAMCFilename.Substring(0, System.Math.Min(8, strAMCFilename.Length));
			this.btnAMCSendFile.Enabled = true;
			this.btnAMCEditFile.Enabled = true;
			this.btnShowOutput.Enabled = true;
		}

		private void btnAMCPortSettings_Click(object sender, System.EventArgs e)
		{
			new frmCommPortSettings(this.m_AMC).ShowDialog(this);
			// Reconnects after the dialog closes so the port chosen there is used, queued on the
			// form's own thread as the send is.
			this.BeginInvoke(new TaskDelegate(this.TryConnectMachine));
		}

		private void btnAMCSendFile_Click(object sender, System.EventArgs e)
		{
			this.QueueAMCSendFile();
		}

		private void btnAMCSendReturn_Click(object sender, System.EventArgs e)
		{
			// The button text decides its role, because AMCSendFile renames the button to Cancel
			// for the length of a send.
			if (this.btnAMCSendReturn.Text == "Cancel")
			{
				if (System.Windows.Forms.MessageBox.Show("Cancel Sending File?", "Terminate Download", System.Windows.Forms.MessageBoxButtons.YesNo, System.Windows.Forms.MessageBoxIcon.Hand) == System.Windows.Forms.DialogResult.Yes)
				{
					// Only the cancel request is made here. AMCSendFile still restores the other
					// controls when SendDSAFile returns.
					this.m_AMC.CancelSendDSAFile();
					this.btnAMCSendReturn.Text = "Return";
				}
				this.BringToFront();
			}
			else
			{
				base.Close();
			}
		}

		private void btnShowOutput_Click(object sender, System.EventArgs e)
		{
			// The viewer gets the path, m_AMC and the shared m_DSA.
			frmViewDSA viewDsaForm = new frmViewDSA(this.m_strFullPath, this.m_AMC, this.m_DSA);
			this.Hide();
			viewDsaForm.ShowDialog(this);
			viewDsaForm.Dispose();
			this.BringToFront();
			this.Show();
		}

		private void btnCentAccel_Click(object sender, System.EventArgs e)
		{
			frmCentAccel centAccelForm = new frmCentAccel();
			this.Hide();
			centAccelForm.ShowDialog(this);
			// Reloaded so the next conversion uses any values saved in that dialog.
			this.m_CentAccel.ReadCentAccelFromRegistry();
			this.BringToFront();
			this.Show();
		}

		/// <summary>
		/// The form stays hidden until the editor process exits. While it waits, this handler
		/// blocks the form's thread.
		/// </summary>
		private void btnAMCEditFile_Click(object sender, System.EventArgs e)
		{
			this.Hide();
			if (new frmSelectEditor().ShowDialog(this) == System.Windows.Forms.DialogResult.OK)
			{
				CDefaultSettings cDefaultSettings = new CDefaultSettings();
				cDefaultSettings.ReadNCEditorPath();
				System.Diagnostics.ProcessStartInfo processStartInfo = new System.Diagnostics.ProcessStartInfo(cDefaultSettings.NCEditorPath);
				processStartInfo.WindowStyle = System.Diagnostics.ProcessWindowStyle.Maximized;
				// The path is quoted so that a path with spaces reaches the editor as one
				// argument.
				processStartInfo.Arguments = string.Format("\"{0}\"", this.m_strFullPath);
				// An editor that cannot be started is reported, and the form is shown again below.
				try
				{
					System.Diagnostics.Process process = System.Diagnostics.Process.Start(processStartInfo);
					process.WaitForInputIdle();
					process.WaitForExit();
				}
				catch (System.Exception exc)
				{
					System.Windows.Forms.MessageBox.Show(exc.Message, "NC Editor Not Started", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
				}
			}
			this.BringToFront();
			this.Show();
		}

		/// <summary>
		/// Has no parameters, matching TryConnectMachine and AMCSendFile, which are queued through
		/// BeginInvoke.
		/// </summary>
		private delegate void TaskDelegate();
	}
}
