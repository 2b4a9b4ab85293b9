/*
 * Opens a serial link to a subconsole and hands its traffic to an Rs232Subconsole object driven by
 * two form timers. Load creates the link, registry and assembly-info objects, so the buttons rely
 * on Load having run first. The subconsole button reads the port number from the registry, opens
 * the link and starts both timers. The timers poll the link and refresh its display until Return
 * stops them and closes the link and the form.
 */
namespace welnelio {
    using pritatra_registry;
    using pritalix;
    using System;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Windows.Forms;

    public class frmSubconsole : Form {
        /// <summary>
        /// Port used by the most recent open, refreshed from the registry on every open.
        /// </summary>
        private int m_nPort;
        private int m_nFlashID;
        private string m_strMachineName;
        private CAXYZReg m_Registry;
        private AssemblyInfo m_AInfo;
        private System.Windows.Forms.Timer tmrWatchRs232;
        private System.Windows.Forms.Timer tmrSendRs232;
        private Rs232Subconsole m_Rs232Subconsole;
        private System.Windows.Forms.Button btnSubconsole;
        private System.Windows.Forms.Button btnSubcKey;
        private System.Windows.Forms.RichTextBox rtxtSubconsole;
        private System.Windows.Forms.Button btnModBusHelp;
        private System.Windows.Forms.ProgressBar progressBar;
        private System.Windows.Forms.StatusBar statusBar;
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Button btnMonitorReturn;
        private System.Windows.Forms.Button btnAMCPortSettings;
        private System.Windows.Forms.Button btnMonitorSave;
        private System.Windows.Forms.Button btnMonitorSetFolder;
        private System.Windows.Forms.TextBox txtMonitorFolder;

        public frmSubconsole() {
            this.InitializeComponent();
        }

        protected override void Dispose(bool disposing) {
            if (disposing && this.components != null) {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            this.btnSubconsole = new System.Windows.Forms.Button();
            this.btnSubcKey = new System.Windows.Forms.Button();
            this.btnMonitorReturn = new System.Windows.Forms.Button();
            this.btnModBusHelp = new System.Windows.Forms.Button();
            this.btnMonitorSetFolder = new System.Windows.Forms.Button();
            this.btnMonitorSave = new System.Windows.Forms.Button();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.statusBar = new System.Windows.Forms.StatusBar();
            this.btnAMCPortSettings = new System.Windows.Forms.Button();
            this.txtMonitorFolder = new System.Windows.Forms.TextBox();
            this.rtxtSubconsole = new System.Windows.Forms.RichTextBox();
            this.tmrWatchRs232 = new System.Windows.Forms.Timer(this.components);
            this.tmrSendRs232 = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            this.btnSubconsole.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnSubconsole.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.btnSubconsole.Location = new System.Drawing.Point(40, 24);
            this.btnSubconsole.Name = "btnSubconsole";
            this.btnSubconsole.Size = new System.Drawing.Size(150, 23);
            this.btnSubconsole.TabIndex = 30;
            this.btnSubconsole.Text = "Subconsole";
            this.btnSubconsole.Click += new System.EventHandler(this.btnSubconsole_Click);
            this.btnSubcKey.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnSubcKey.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.btnSubcKey.Location = new System.Drawing.Point(40, 56);
            this.btnSubcKey.Name = "btnSubcKey";
            this.btnSubcKey.Size = new System.Drawing.Size(150, 23);
            this.btnSubcKey.TabIndex = 29;
            this.btnSubcKey.Text = "Subc Key";
            this.btnMonitorReturn.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnMonitorReturn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.btnMonitorReturn.Location = new System.Drawing.Point(40, 218);
            this.btnMonitorReturn.Name = "btnMonitorReturn";
            this.btnMonitorReturn.Size = new System.Drawing.Size(150, 23);
            this.btnMonitorReturn.TabIndex = 28;
            this.btnMonitorReturn.Text = "Return";
            this.btnMonitorReturn.Click += new System.EventHandler(this.btnMonitorReturn_Click);
            this.btnModBusHelp.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnModBusHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.btnModBusHelp.Location = new System.Drawing.Point(40, 186);
            this.btnModBusHelp.Name = "btnModBusHelp";
            this.btnModBusHelp.Size = new System.Drawing.Size(150, 23);
            this.btnModBusHelp.TabIndex = 27;
            this.btnModBusHelp.Text = "Help";
            this.btnMonitorSetFolder.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnMonitorSetFolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.btnMonitorSetFolder.Location = new System.Drawing.Point(40, 152);
            this.btnMonitorSetFolder.Name = "btnMonitorSetFolder";
            this.btnMonitorSetFolder.Size = new System.Drawing.Size(150, 23);
            this.btnMonitorSetFolder.TabIndex = 25;
            this.btnMonitorSetFolder.Text = "Set Folder";
            this.btnMonitorSetFolder.Click += new System.EventHandler(this.btnMonitorSetFolder_Click);
            this.btnMonitorSave.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnMonitorSave.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.btnMonitorSave.Location = new System.Drawing.Point(40, 120);
            this.btnMonitorSave.Name = "btnMonitorSave";
            this.btnMonitorSave.Size = new System.Drawing.Size(150, 23);
            this.btnMonitorSave.TabIndex = 24;
            this.btnMonitorSave.Text = "Save";
            this.btnMonitorSave.Click += new System.EventHandler(this.btnMonitorSave_Click);
            this.progressBar.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.progressBar.Location = new System.Drawing.Point(0, 260);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new System.Drawing.Size(512, 10);
            this.progressBar.TabIndex = 32;
            this.statusBar.Location = new System.Drawing.Point(0, 270);
            this.statusBar.Name = "statusBar";
            this.statusBar.Size = new System.Drawing.Size(512, 16);
            this.statusBar.SizingGrip = false;
            this.statusBar.TabIndex = 31;
            this.btnAMCPortSettings.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.btnAMCPortSettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, 0);
            this.btnAMCPortSettings.Location = new System.Drawing.Point(40, 88);
            this.btnAMCPortSettings.Name = "btnAMCPortSettings";
            this.btnAMCPortSettings.Size = new System.Drawing.Size(150, 23);
            this.btnAMCPortSettings.TabIndex = 33;
            this.btnAMCPortSettings.Text = "Port Settings";
            this.btnAMCPortSettings.Click += new System.EventHandler(this.btnAMCPortSettings_Click);
            this.txtMonitorFolder.Location = new System.Drawing.Point(232, 24);
            this.txtMonitorFolder.Name = "txtMonitorFolder";
            this.txtMonitorFolder.Size = new System.Drawing.Size(248, 20);
            this.txtMonitorFolder.TabIndex = 34;
            this.txtMonitorFolder.Text = "Monitor Folder";
            this.rtxtSubconsole.Location = new System.Drawing.Point(232, 48);
            this.rtxtSubconsole.Name = "rtxtSubconsole";
            this.rtxtSubconsole.ReadOnly = true;
            this.rtxtSubconsole.ScrollBars = System.Windows.Forms.RichTextBoxScrollBars.ForcedBoth;
            this.rtxtSubconsole.Size = new System.Drawing.Size(248, 192);
            this.rtxtSubconsole.TabIndex = 35;
            this.rtxtSubconsole.Text = "";
            this.tmrWatchRs232.Interval = 2;
            this.tmrWatchRs232.Tick += new System.EventHandler(this.tmrWatchRs232_Tick);
            this.tmrSendRs232.Interval = 2;
            this.tmrSendRs232.Tick += new System.EventHandler(this.tmrSendRs232_Tick);
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(512, 286);
            base.Controls.Add(this.rtxtSubconsole);
            base.Controls.Add(this.txtMonitorFolder);
            base.Controls.Add(this.btnAMCPortSettings);
            base.Controls.Add(this.progressBar);
            base.Controls.Add(this.statusBar);
            base.Controls.Add(this.btnSubconsole);
            base.Controls.Add(this.btnSubcKey);
            base.Controls.Add(this.btnMonitorReturn);
            base.Controls.Add(this.btnModBusHelp);
            base.Controls.Add(this.btnMonitorSetFolder);
            base.Controls.Add(this.btnMonitorSave);
            base.Name = "frmSubconsole";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "frmSubconsole";
            base.Load += new System.EventHandler(this.frmSubconsole_Load);
            base.ResumeLayout(false);
        }

        private int GetPortNumber() {
            // The value is read under the assembly title and passed through Convert.ToInt32, so
            // stored "3" gives port 3; a value that cannot convert throws into OpenSubconsole's
            // catch.
            return Convert.ToInt32(this.m_Registry.ReadRegistry(this.m_AInfo.Title, "CommPort", 1));
        }

        private void frmSubconsole_Load(object sender, EventArgs e) {
            // Copies the owner's icon, so the form must be shown with an owner or this line
            // throws.
            base.Icon = base.Owner.Icon;
            this.m_Rs232Subconsole = new Rs232Subconsole();
            this.m_AInfo = new AssemblyInfo();
            this.m_Registry = new CAXYZReg();
        }

        private void btnAMCPortSettings_Click(object sender, EventArgs e) {
            // Modal; a changed port is picked up on the next open, since the port is re-read each
            // time.
            new frmCommPortSettings().ShowDialog(this);
        }

        /// <summary>
        /// The link stays open, read and written by the timers, until Return.
        /// </summary>
        private void OpenSubconsole() {
            try {
                this.m_nPort = this.GetPortNumber();
                this.m_Rs232Subconsole.Open(this.m_nPort);
                this.tmrWatchRs232.Enabled = true;
                this.tmrSendRs232.Enabled = true;
                // Blocks the UI thread for 200 ms, then lets queued messages, including timer
                // ticks, run before returning.
                System.Threading.Thread.Sleep(200);
                Application.DoEvents();
            } catch (Exception) {
                // Any failure in reading the port, opening or the wait lands here and closes the
                // link.
                MessageBox.Show("Unable to communicate with Subconsole");
                this.m_Rs232Subconsole.Close();
            }
        }

        private void btnSubconsole_Click(object sender, EventArgs e) {
            this.OpenSubconsole();
        }

        private void btnMonitorSave_Click(object sender, EventArgs e) {
        }

        private void btnMonitorSetFolder_Click(object sender, EventArgs e) {
        }

        /// <summary>
        /// The timers are stopped and the link closed before the form closes.
        /// </summary>
        private void btnMonitorReturn_Click(object sender, EventArgs e) {
            Trace.WriteLine("Exit");
            // Timers stop before the link closes so no tick runs against a closed link.
            this.tmrWatchRs232.Enabled = false;
            this.tmrSendRs232.Enabled = false;
            this.m_Rs232Subconsole.Close();
            base.Close();
        }

        private void tmrWatchRs232_Tick(object sender, EventArgs e) {
            // Runs on the UI thread, as form timer ticks do.
            this.m_Rs232Subconsole.CheckRs232(sender, e);
        }

        private void tmrSendRs232_Tick(object sender, EventArgs e) {
            this.m_Rs232Subconsole.UpdateDisplayRs232(sender, e);
        }
    }
}
