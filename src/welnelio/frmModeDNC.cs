/*
 * Lets the user choose a folder and file filter for NC files, connects to the table over a serial
 * port, and switches the table into and out of DNC mode. On load it reads the saved folder and
 * extension from Rs232_AMC, falling back to a Samples folder under the current directory, then
 * queues TryConnectMachine. That method reads the machine parameters and enables the DNC actions
 * only when a nonzero flash ID came back and NC files exist. Turning DNC on hides the form behind
 * a tray icon and starts a 100 ms timer whose ticks go to a CDNC object. The tray menu or a
 * double-click restores the form and sends the off command.
 */
using garnobex;
using galtarex;
using pritatra_registry;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Threading;
using System.Windows.Forms;

namespace welnelio
{
  public class frmModeDNC : Form
  {
    private string m_strFullPath;
    private int m_nPort;
    /// <summary>
    /// Flash ID from the last TryConnectMachine. A value above zero counts as a connected table,
    /// and Apply uses it to decide whether to enable the DNC actions.
    /// </summary>
    private int m_nFlashID;
    private string m_strMachineName;
    private CAXYZReg m_Registry;
    private AssemblyInfo m_AInfo;
    private Rs232_AMC m_AMC;
    private bool m_bCancel;
    private CCentAccel m_CentAccel;
    private CDSA m_DSA;
    /// <summary>
    /// Stays null until the table answers SetDNCOn with 'U'. The tray handlers check for null
    /// before reading DNCRunning.
    /// </summary>
    private CDNC m_DNC;
    private Button btnDNCPrefApply;
    private TextBox txtDNCFileExtension;
    private Label label1;
    private TextBox txtDNCDownloadFolder;
    private Label label3;
    private Button btnShowNCFiles;
    private Panel panel1;
    private Button btnCentAccel;
    private StatusBar statusBar;
    private Button btnMachinePersonality;
    private Button btnAMCPortSettings;
    private Button btnAMCSendHelp;
    private Button btnDNCModeReturn;
    private Button btnDNCSelectFolder;
    private Button btnDNCModeOn;
    private IContainer components;
    /// <summary>
    /// Enabled only in SetDNCOn, after m_DNC exists, and stopped first in SetDNCOff.
    /// </summary>
    private System.Windows.Forms.Timer tmrReadCommPort;
    private NotifyIcon ntfWELNELIO;
    private ContextMenu mnuCtxWELNELIO;
    private MenuItem mnuCtxWELNELIO_Exit;

    public frmModeDNC()
    {
      this.m_CentAccel = new CCentAccel();
      this.InitializeComponent();
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && this.components != null)
        this.components.Dispose();
      base.Dispose(disposing);
    }

    private void InitializeComponent()
    {
      this.components = new System.ComponentModel.Container();
      ResourceManager resourceManager = new ResourceManager(typeof (frmModeDNC));
      this.btnMachinePersonality = new Button();
      this.btnAMCPortSettings = new Button();
      this.btnDNCSelectFolder = new Button();
      this.btnAMCSendHelp = new Button();
      this.btnDNCModeReturn = new Button();
      this.btnDNCModeOn = new Button();
      this.tmrReadCommPort = new System.Windows.Forms.Timer(this.components);
      this.ntfWELNELIO = new NotifyIcon(this.components);
      this.mnuCtxWELNELIO = new ContextMenu();
      this.mnuCtxWELNELIO_Exit = new MenuItem();
      this.btnDNCPrefApply = new Button();
      this.txtDNCFileExtension = new TextBox();
      this.label1 = new Label();
      this.txtDNCDownloadFolder = new TextBox();
      this.label3 = new Label();
      this.btnShowNCFiles = new Button();
      this.panel1 = new Panel();
      this.statusBar = new StatusBar();
      this.btnCentAccel = new Button();
      this.panel1.SuspendLayout();
      this.SuspendLayout();
      this.btnMachinePersonality.FlatStyle = FlatStyle.System;
      this.btnMachinePersonality.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte) 0);
      this.btnMachinePersonality.Location = new Point(16, 86);
      this.btnMachinePersonality.Name = "btnMachinePersonality";
      this.btnMachinePersonality.Size = new Size(150, 23);
      this.btnMachinePersonality.TabIndex = 33;
      this.btnMachinePersonality.Text = "Machine Personality";
      this.btnMachinePersonality.Click += new EventHandler(this.btnMachinePersonality_Click);
      this.btnAMCPortSettings.FlatStyle = FlatStyle.System;
      this.btnAMCPortSettings.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte) 0);
      this.btnAMCPortSettings.Location = new Point(16, 52);
      this.btnAMCPortSettings.Name = "btnAMCPortSettings";
      this.btnAMCPortSettings.Size = new Size(150, 23);
      this.btnAMCPortSettings.TabIndex = 32;
      this.btnAMCPortSettings.Text = "Port Settings";
      this.btnAMCPortSettings.Click += new EventHandler(this.btnAMCPortSettings_Click);
      this.btnDNCSelectFolder.FlatStyle = FlatStyle.System;
      this.btnDNCSelectFolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte) 0);
      this.btnDNCSelectFolder.Location = new Point(16, 18);
      this.btnDNCSelectFolder.Name = "btnDNCSelectFolder";
      this.btnDNCSelectFolder.Size = new Size(150, 23);
      this.btnDNCSelectFolder.TabIndex = 28;
      this.btnDNCSelectFolder.Text = "Select Folder";
      this.btnDNCSelectFolder.Click += new EventHandler(this.btnDNCSelectFolder_Click);
      this.btnAMCSendHelp.Enabled = false;
      this.btnAMCSendHelp.FlatStyle = FlatStyle.System;
      this.btnAMCSendHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte) 0);
      this.btnAMCSendHelp.Location = new Point(16, 154);
      this.btnAMCSendHelp.Name = "btnAMCSendHelp";
      this.btnAMCSendHelp.Size = new Size(150, 23);
      this.btnAMCSendHelp.TabIndex = 29;
      this.btnAMCSendHelp.Text = "Help";
      this.btnAMCSendHelp.Visible = false;
      this.btnDNCModeReturn.FlatStyle = FlatStyle.System;
      this.btnDNCModeReturn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte) 0);
      this.btnDNCModeReturn.Location = new Point(16, 188);
      this.btnDNCModeReturn.Name = "btnDNCModeReturn";
      this.btnDNCModeReturn.Size = new Size(150, 23);
      this.btnDNCModeReturn.TabIndex = 30;
      this.btnDNCModeReturn.Text = "Return";
      this.btnDNCModeReturn.Click += new EventHandler(this.btnDNCModeReturn_Click);
      this.btnDNCModeOn.FlatStyle = FlatStyle.System;
      this.btnDNCModeOn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte) 0);
      this.btnDNCModeOn.Location = new Point(32, 176);
      this.btnDNCModeOn.Name = "btnDNCModeOn";
      this.btnDNCModeOn.Size = new Size(280, 23);
      this.btnDNCModeOn.TabIndex = 37;
      this.btnDNCModeOn.Text = "Set DNC Mode On";
      this.btnDNCModeOn.Click += new EventHandler(this.btnDNCModeOn_Click);
      this.tmrReadCommPort.Tick += new EventHandler(this.tmrReadCommPort_Tick);
      this.ntfWELNELIO.ContextMenu = this.mnuCtxWELNELIO;
      this.ntfWELNELIO.Icon = (Icon) resourceManager.GetObject("ntfWELNELIO.Icon");
      this.ntfWELNELIO.Text = "notifyIcon1";
      this.ntfWELNELIO.DoubleClick += new EventHandler(this.ntfWELNELIO_DoubleClick);
      this.mnuCtxWELNELIO.MenuItems.AddRange(new MenuItem[] { this.mnuCtxWELNELIO_Exit });
      this.mnuCtxWELNELIO_Exit.Index = 0;
      this.mnuCtxWELNELIO_Exit.Text = "Exit";
      this.mnuCtxWELNELIO_Exit.Click += new EventHandler(this.mnuCtxWELNELIO_Exit_Click);
      this.btnDNCPrefApply.FlatStyle = FlatStyle.System;
      this.btnDNCPrefApply.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte) 0);
      this.btnDNCPrefApply.Location = new Point(32, 128);
      this.btnDNCPrefApply.Name = "btnDNCPrefApply";
      this.btnDNCPrefApply.Size = new Size(120, 21);
      this.btnDNCPrefApply.TabIndex = 41;
      this.btnDNCPrefApply.Text = "Apply";
      this.btnDNCPrefApply.Click += new EventHandler(this.btnDNCPrefApply_Click);
      this.txtDNCFileExtension.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte) 0);
      this.txtDNCFileExtension.Location = new Point(200, 64);
      this.txtDNCFileExtension.Name = "txtDNCFileExtension";
      this.txtDNCFileExtension.Size = new Size(104, 20);
      this.txtDNCFileExtension.TabIndex = 39;
      this.txtDNCFileExtension.Text = "";
      this.txtDNCFileExtension.TextChanged += new EventHandler(this.txtDNCFileExtension_TextChanged);
      this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte) 0);
      this.label1.Location = new Point(24, 64);
      this.label1.Name = "label1";
      this.label1.Size = new Size(152, 16);
      this.label1.TabIndex = 38;
      this.label1.Text = "Using this File Search Filter:";
      this.txtDNCDownloadFolder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte) 0);
      this.txtDNCDownloadFolder.Location = new Point(32, 32);
      this.txtDNCDownloadFolder.MaxLength = 8;
      this.txtDNCDownloadFolder.Name = "txtDNCDownloadFolder";
      this.txtDNCDownloadFolder.ReadOnly = true;
      this.txtDNCDownloadFolder.Size = new Size(272, 20);
      this.txtDNCDownloadFolder.TabIndex = 37;
      this.txtDNCDownloadFolder.Text = "";
      this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte) 0);
      this.label3.Location = new Point(24, 16);
      this.label3.Name = "label3";
      this.label3.Size = new Size(176, 16);
      this.label3.TabIndex = 36;
      this.label3.Text = "Select NC Files from this folder:";
      this.btnShowNCFiles.FlatStyle = FlatStyle.System;
      this.btnShowNCFiles.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte) 0);
      this.btnShowNCFiles.Location = new Point(192, 128);
      this.btnShowNCFiles.Name = "btnShowNCFiles";
      this.btnShowNCFiles.Size = new Size(120, 21);
      this.btnShowNCFiles.TabIndex = 40;
      this.btnShowNCFiles.Text = "Show NC Files";
      this.btnShowNCFiles.Click += new EventHandler(this.btnShowNCFiles_Click);
      this.panel1.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
      this.panel1.BorderStyle = BorderStyle.FixedSingle;
      this.panel1.Controls.Add(this.btnDNCModeOn);
      this.panel1.Controls.Add(this.btnShowNCFiles);
      this.panel1.Controls.Add(this.btnDNCPrefApply);
      this.panel1.Controls.Add(this.txtDNCDownloadFolder);
      this.panel1.Controls.Add(this.txtDNCFileExtension);
      this.panel1.Controls.Add(this.label1);
      this.panel1.Controls.Add(this.label3);
      this.panel1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte) 0);
      this.panel1.Location = new Point(192, 8);
      this.panel1.Name = "panel1";
      this.panel1.Size = new Size(336, 224);
      this.panel1.TabIndex = 31;
      this.statusBar.Location = new Point(0, 244);
      this.statusBar.Name = "statusBar";
      this.statusBar.Size = new Size(542, 16);
      this.statusBar.SizingGrip = false;
      this.statusBar.TabIndex = 38;
      this.statusBar.Text = "statusBar1";
      this.btnCentAccel.FlatStyle = FlatStyle.System;
      this.btnCentAccel.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte) 0);
      this.btnCentAccel.Location = new Point(16, 120);
      this.btnCentAccel.Name = "btnCentAccel";
      this.btnCentAccel.Size = new Size(150, 23);
      this.btnCentAccel.TabIndex = 42;
      this.btnCentAccel.Text = "Centripetal Acceleration";
      this.btnCentAccel.Visible = false;
      this.btnCentAccel.Click += new EventHandler(this.btnCentAccel_Click);
      this.AutoScaleBaseSize = new Size(6, 13);
      this.ClientSize = new Size(542, 260);
      this.Controls.Add(this.statusBar);
      this.Controls.Add(this.panel1);
      this.Controls.Add(this.btnMachinePersonality);
      this.Controls.Add(this.btnAMCPortSettings);
      this.Controls.Add(this.btnDNCSelectFolder);
      this.Controls.Add(this.btnAMCSendHelp);
      this.Controls.Add(this.btnDNCModeReturn);
      this.Controls.Add(this.btnCentAccel);
      this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25f, FontStyle.Bold, GraphicsUnit.Point, (byte) 0);
      this.FormBorderStyle = FormBorderStyle.Fixed3D;
      this.MaximizeBox = false;
      this.MinimizeBox = false;
      this.Name = "frmModeDNC";
      this.StartPosition = FormStartPosition.CenterParent;
      this.Text = "DNC Mode";
      this.Closing += new CancelEventHandler(this.frmModeDNC_Closing);
      this.Load += new EventHandler(this.frmModeDNC_Load);
      this.panel1.ResumeLayout(false);
      this.ResumeLayout(false);
    }

    private int GetPortNumber()
    {
      // Reads the CommPort value stored under the assembly title, passing 1 as the third argument.
      // Convert.ToInt32 throws if the stored value is not numeric.
      return Convert.ToInt32(this.m_Registry.ReadRegistry(this.m_AInfo.Title, "CommPort", 1));
    }

    private void EnableButtons(bool bFlag)
    {
      // These actions need both a connected table and matching NC files.
      this.btnDNCModeOn.Enabled = bFlag;
      this.btnMachinePersonality.Enabled = bFlag;
      this.btnShowNCFiles.Enabled = bFlag;
    }

    private void EnableOtherButtons(bool bFlag)
    {
      // These actions work without a connection and are disabled only while a connect is in
      // progress.
      this.btnDNCSelectFolder.Enabled = bFlag;
      this.btnAMCPortSettings.Enabled = bFlag;
      this.btnCentAccel.Enabled = bFlag;
      this.btnDNCModeReturn.Enabled = bFlag;
    }

    private void TryConnectMachine()
    {
      this.statusBar.Show();
      // Both groups stay disabled during the blocking ReadMachineParam, so no click can start
      // another port operation partway through the connect.
      this.EnableButtons(false);
      this.EnableOtherButtons(false);
      this.statusBar.Text = "Connecting to Table. Please Wait...";
      this.m_nPort = this.GetPortNumber();
      // Reset to 0 first, so a failed read leaves 0 instead of an earlier machine's ID.
      this.m_AMC.uFlashID = 0U;
      this.m_AMC.ReadMachineParam(this.m_nPort);
      this.m_nFlashID = (int) this.m_AMC.uFlashID;
      if (this.m_nFlashID > 0)
      {
        this.m_strMachineName = this.m_AMC.MachineName;
        // X4 gives four hex digits, for example a flash ID of 26 shows as "001A".
        this.Text = string.Format("Machine Name [{0}]  Flash ID [{1:X4}]", this.m_strMachineName, this.m_nFlashID);
        if (this.m_AMC.NCFileCountInFolder > 0)
          this.EnableButtons(true);
        else
          this.EnableButtons(false);
      }
      else
      {
        this.Text = string.Format("{0} (No Connection)", this.m_AInfo.Title);
        this.EnableButtons(false);
      }
      this.statusBar.Text = "";
      this.statusBar.Hide();
      this.EnableOtherButtons(true);
    }

    private void frmModeDNC_Load(object sender, EventArgs e)
    {
      // Owner must be set by the caller, because its icon is read here.
      this.Icon = this.Owner.Icon;
      this.m_AMC = new Rs232_AMC();
      this.m_AInfo = new AssemblyInfo();
      this.m_Registry = new CAXYZReg();
      this.m_DSA = new CDSA();
      this.txtDNCFileExtension.Text = this.m_AMC.strDNCFileExtension;
      if (System.IO.Directory.Exists(this.m_AMC.strDNCDownloadFolder))
        this.txtDNCDownloadFolder.Text = this.m_AMC.strDNCDownloadFolder;
      else
        this.txtDNCDownloadFolder.Text = Environment.CurrentDirectory + "\\Samples";
      // When matching files exist, the folder is written back and file watching starts. Otherwise
      // only a message is shown and the stored folder is left as it was.
      if (this.m_AMC.GetNCFileCountInFolder(this.txtDNCDownloadFolder.Text, this.txtDNCFileExtension.Text) > 0)
      {
        this.m_AMC.strDNCDownloadFolder = this.txtDNCDownloadFolder.Text;
        this.btnDNCPrefApply.Enabled = true;
        this.m_AMC.WatchFileChanges();
      }
      else
      {
        MessageBox.Show("NC file with this Extension Not Found.\r\nChange Folder or File Extension\r\n", "NC File Not Found", MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
      this.btnDNCPrefApply.Enabled = false;
      // Queued on the form's own thread, since TryConnectMachine sets the controls and the title.
      this.BeginInvoke(new TaskDelegate(this.TryConnectMachine));
    }

    private void btnDNCSelectFolder_Click(object sender, EventArgs e)
    {
      FolderBrowserDialog folderBrowserDialog = new FolderBrowserDialog();
      // A missing folder is replaced with Samples so the dialog opens at a usable path.
      if (!System.IO.Directory.Exists(this.txtDNCDownloadFolder.Text))
        this.txtDNCDownloadFolder.Text = Environment.CurrentDirectory + "\\Samples";
      if (this.txtDNCDownloadFolder.Text != "")
        folderBrowserDialog.SelectedPath = this.txtDNCDownloadFolder.Text;
      folderBrowserDialog.Description = "Select the path to the folder where the NC files will be selected.";
      if (folderBrowserDialog.ShowDialog(this) != DialogResult.OK)
        return;
      // The chosen folder is accepted only if it holds files matching the current filter. It is
      // not saved until Apply.
      if (this.m_AMC.GetNCFileCountInFolder(folderBrowserDialog.SelectedPath, this.txtDNCFileExtension.Text) > 0)
      {
        this.txtDNCDownloadFolder.Text = folderBrowserDialog.SelectedPath;
        this.btnDNCPrefApply.Enabled = true;
      }
      else
      {
        MessageBox.Show("NC file with this Extension Not Found.\r\nChange Folder or File Extension\r\n", "NC File Not Found", MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
    }

    private void txtDNCFileExtension_TextChanged(object sender, EventArgs e)
    {
      // Any edit to the filter enables Apply. The filter itself is checked only when Apply is
      // clicked.
      this.btnDNCPrefApply.Enabled = true;
    }

    private void btnDNCPrefApply_Click(object sender, EventArgs e)
    {
      // The folder and filter are saved together only when they match at least one file, and
      // watching then restarts with them. The DNC actions follow m_nFlashID, since applying does
      // not reconnect.
      if (this.m_AMC.GetNCFileCountInFolder(this.txtDNCDownloadFolder.Text, this.txtDNCFileExtension.Text) > 0)
      {
        this.m_AMC.strDNCDownloadFolder = this.txtDNCDownloadFolder.Text;
        this.m_AMC.strDNCFileExtension = this.txtDNCFileExtension.Text;
        this.btnDNCPrefApply.Enabled = false;
        this.m_AMC.WatchFileChanges();
        if (this.m_nFlashID > 0)
          this.EnableButtons(true);
        else
          this.EnableButtons(false);
      }
      else
      {
        MessageBox.Show("NC file with this Extension Not Found.\r\nChange Folder or File Extension\r\n", "NC File Not Found", MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
    }

    private void btnDNCModeOn_Click(object sender, EventArgs e)
    {
      // The form is hidden before the mode command is sent. If the table refuses, the form stays
      // hidden and only the tray icon can bring it back.
      this.Hide();
      this.ntfWELNELIO.Visible = true;
      this.ntfWELNELIO.Text = "PRITATRA DNC";
      this.SetDNCOn();
    }

    private void SetDNCOn()
    {
      try
      {
        // The fourth reply character 'U' means the table accepted the command. Any other character
        // returns without creating m_DNC or starting the timer. A reply shorter than four
        // characters throws and ends in the message below.
        if (this.m_AMC.SetDNCMode(this.m_nPort, 1)[3] != 'U')
          return;
        this.m_DNC = new CDNC(this.m_AMC);
        // The port is polled every 100 ms through the CDNC tick handler.
        this.tmrReadCommPort.Interval = 100;
        this.tmrReadCommPort.Enabled = true;
        Thread.Sleep(200);
        Application.DoEvents();
      }
      catch (Exception)
      {
        MessageBox.Show("Unable to communicate with Table");
      }
    }

    private void SetDNCOff()
    {
      this.tmrReadCommPort.Enabled = false;
      // The timer is stopped first so no tick reads the port while the mode command and its reply
      // use it. The port is closed only when the fourth reply character is 'u'; no reply or a
      // shorter one ends in the message below.
      try
      {
        if (this.m_AMC.SetDNCMode(this.m_nPort, 0)[3] != 'u')
          return;
        this.m_AMC.Close();
      }
      catch (Exception)
      {
        MessageBox.Show("Unable to communicate with Table");
      }
    }

    private void tmrReadCommPort_Tick(object sender, EventArgs e)
    {
      // m_DNC is always assigned before the timer is enabled, so it is set whenever a tick
      // arrives.
      this.m_DNC.tmrReadCommPort_Tick(sender, e);
    }

    private void mnuCtxWELNELIO_Exit_Click(object sender, EventArgs e)
    {
      // m_DNC is created only in SetDNCOn after a 'U' reply; without it no run is in progress.
      // During a run, leaving DNC mode needs an OK from the user; otherwise it proceeds at once.
      if (this.m_DNC != null && this.m_DNC.DNCRunning)
      {
        if (MessageBox.Show(this, "Switching from DNC mode to AMC File mode \r\nwhen DNC run is in progress may fail.\r\n\r\nPress Cancel. And wait for run to complete\r\nor abort the program from the AMC subconsole.\r\n\r\nIf the DNC program cannot be completed or aborted \r\nPress OK to continue switching to AMC File Mode.", "Switch to AMC File Mode Warning", MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation) != DialogResult.OK)
          return;
        this.ntfWELNELIO.Visible = false;
        this.Show();
        this.SetDNCOff();
      }
      else
      {
        this.ntfWELNELIO.Visible = false;
        this.Show();
        this.SetDNCOff();
      }
    }

    private void ntfWELNELIO_DoubleClick(object sender, EventArgs e)
    {
      if (this.m_DNC != null && this.m_DNC.DNCRunning)
      {
        // A double-click never leaves DNC mode during a run and names the running file instead.
        // Only the tray Exit item allows an override.
        MessageBox.Show(this, string.Format("Cannot switch from DNC mode to AMC File mode.\r\nDNC mode is currently running File({0}) ", System.IO.Path.GetFileName(this.m_DNC.Filename)), "Switch to AMC File Mode Restricted", MessageBoxButtons.OK, MessageBoxIcon.Hand);
      }
      else
      {
        this.ntfWELNELIO.Visible = false;
        this.Show();
        this.SetDNCOff();
      }
    }

    private void btnAMCPortSettings_Click(object sender, EventArgs e)
    {
      new frmCommPortSettings(this.m_AMC).ShowDialog(this);
      // Reconnects after the dialog closes so the port chosen there is used, queued on the form's
      // own thread as at load.
      this.BeginInvoke(new TaskDelegate(this.TryConnectMachine));
    }

    private void btnMachinePersonality_Click(object sender, EventArgs e)
    {
      this.Hide();
      // The form is hidden while the dialog is open. Afterwards the title is rebuilt from the
      // MachineName now held by m_AMC, using the flash ID from the last connect.
      new frmMachinePersonality(this.m_nPort, this.m_AMC).ShowDialog(this);
      this.m_strMachineName = this.m_AMC.MachineName;
      this.Text = string.Format("Machine Name [{0}]  Flash ID [{1:X4}]", this.m_strMachineName, this.m_nFlashID);
      this.BringToFront();
      this.Show();
    }

    private void btnDNCModeReturn_Click(object sender, EventArgs e)
    {
      // Closing from here does not send the DNC off command.
      this.ntfWELNELIO.Visible = false;
      this.Close();
    }

    private void btnShowNCFiles_Click(object sender, EventArgs e)
    {
      frmShowNCFiles dlgShowNCFiles = new frmShowNCFiles();
      this.Hide();
      dlgShowNCFiles.ShowDialog(this);
      this.BringToFront();
      this.Show();
    }

    private void btnCentAccel_Click(object sender, EventArgs e)
    {
      frmCentAccel dlgCentAccel = new frmCentAccel();
      this.Hide();
      dlgCentAccel.ShowDialog(this);
      this.BringToFront();
      this.Show();
    }

    private void frmModeDNC_Closing(object sender, CancelEventArgs e)
    {
      // Hides the tray icon so it does not remain in the notification area after the form closes.
      this.ntfWELNELIO.Visible = false;
    }

    /// <summary>
    /// A parameterless delegate used with BeginInvoke to queue TryConnectMachine on the form's
    /// thread.
    /// </summary>
    private delegate void TaskDelegate();
  }
}
