/*
 * Service window that sends ModBus requests over one serial port to an inverter (Inverter tab) and
 * to a second device (ATC tab). Load reads the port number from the registry and fills the address
 * and RPM boxes. Each inverter step builds its request with elretix.CInverter, sends it with
 * ModBusBinCommand into a 256-byte buffer, and turns CInverter's check of the reply into a bool.
 * The steps are chained so that a failed step stops the later ones. Monitor instead hands the same
 * serial object to elretix.CModBus and has a timer pump it.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;


namespace welnelio
{
    /// <summary>
    /// Service form for the inverter and tool changer. Each action opens the serial port on
    /// m_nPort, runs its requests, and closes the port again; Monitor leaves it open and read
    /// until the window closes or another action closes it.
    /// </summary>
    public class frmModeModBus : System.Windows.Forms.Form
    {
        /// <summary>
        /// Provides the Title under which Load looks up the CommPort registry value.
        /// </summary>
        private AssemblyInfo m_AInfo;
        private pritatra_registry.CAXYZReg m_Registry;
        private garnobex.Rs232_MODBUS m_Rs232MODBUS;
        /// <summary>
        /// Stays null until Monitor is clicked. The timer tick calls into it, and the tick only
        /// runs after Monitor has enabled the timer.
        /// </summary>
        private elretix.CModBus m_ModBus;
        /// <summary>
        /// Serial port number. Load sets it from the registry, and every handler passes it to
        /// OpenModBus.
        /// </summary>
        private int m_nPort;
        /// <summary>
        /// Last byte that parsed from txtDevAddr. It is restored into the box when new text fails
        /// to parse.
        /// </summary>
        private byte m_bDevAddr;
        /// <summary>
        /// Last integer parsed from txtMaxRPM. btnInitRPM_Click parses the box text again rather
        /// than reading this field.
        /// </summary>
        private int m_nMaxRPM;
        private int m_nSetRPM;

        #region " Windows Constructor"
        public frmModeModBus()
        {
            // This call is required by the Windows Form Designer.
            InitializeComponent();
        }

        #endregion

        #region " Required by the Windows Form Designer"
        //required by the windows form designer
        private System.Windows.Forms.Button btnModBusReturn;
        private System.Windows.Forms.TextBox txtDevAddr;
        private System.Windows.Forms.Button btnInitModBus;
        private System.Windows.Forms.Button btnInitRPM;
        private System.Windows.Forms.Button btnSetSpindleForward;
        private System.Windows.Forms.Button btnSetSpindleReverse;
        private System.Windows.Forms.TextBox txtMaxRPM;
        private System.Windows.Forms.Button btnSetSpindleOff;
        private System.Windows.Forms.TextBox txtSetRPM;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabInverter;
        private System.Windows.Forms.TabPage tabATC;
        private System.Windows.Forms.Label lblAddress;
        private System.Windows.Forms.Button btnOpenJaw;
        private System.Windows.Forms.Button btnCloseJaw;
        private System.Windows.Forms.Button btnCheckToolEngaged;
        private System.Windows.Forms.TextBox txtATCDeviceAddress;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Button btnModBus3;
        private System.Windows.Forms.Button btnModBusHelp;
        private System.Windows.Forms.Button btnModBusSendFile;
        private System.Windows.Forms.Button btnModBus2;
        private System.Windows.Forms.Button btnModBus1;
        private System.Windows.Forms.Button btnModeBusMonitor;
        /// <summary>
        /// Created with the components container, so disposing the form also disposes this timer.
        /// Only Monitor enables it.
        /// </summary>
        System.Windows.Forms.Timer tmrReadCommPort;

        //required by the windows form designer
        private System.ComponentModel.IContainer components;

        //note: the following procedure is required by the windows form designer
        //it can be modified using the windows form designer.
        //do not modify it using the code editor.

        protected override void Dispose(bool disposing)
        {
            // Only a Dispose(true) call disposes the designer container (and with it the timer). A
            // call from finalization passes straight to the base class.
            if (disposing)
            {
                if ((components != null))
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// All three spindle buttons share btnSetSpindle_Click, which tells them apart by sender.
        /// The TextChanged handlers are attached after each box gets its placeholder text, so they
        /// do not fire during construction.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this.btnModBus3 = new System.Windows.Forms.Button();
            this.btnModBusReturn = new System.Windows.Forms.Button();
            this.btnModBusHelp = new System.Windows.Forms.Button();
            this.btnModBusSendFile = new System.Windows.Forms.Button();
            this.btnModBus2 = new System.Windows.Forms.Button();
            this.btnModBus1 = new System.Windows.Forms.Button();
            this.btnModeBusMonitor = new System.Windows.Forms.Button();
            this.tmrReadCommPort = new System.Windows.Forms.Timer(this.components);
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.txtSetRPM = new System.Windows.Forms.TextBox();
            this.btnSetSpindleOff = new System.Windows.Forms.Button();
            this.btnSetSpindleReverse = new System.Windows.Forms.Button();
            this.btnSetSpindleForward = new System.Windows.Forms.Button();
            this.btnInitRPM = new System.Windows.Forms.Button();
            this.btnInitModBus = new System.Windows.Forms.Button();
            this.txtMaxRPM = new System.Windows.Forms.TextBox();
            this.txtDevAddr = new System.Windows.Forms.TextBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabATC = new System.Windows.Forms.TabPage();
            this.btnCheckToolEngaged = new System.Windows.Forms.Button();
            this.btnCloseJaw = new System.Windows.Forms.Button();
            this.btnOpenJaw = new System.Windows.Forms.Button();
            this.txtATCDeviceAddress = new System.Windows.Forms.TextBox();
            this.lblAddress = new System.Windows.Forms.Label();
            this.tabInverter = new System.Windows.Forms.TabPage();
            this.tabControl1.SuspendLayout();
            this.tabATC.SuspendLayout();
            this.tabInverter.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnModBus3
            // 
            this.btnModBus3.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnModBus3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnModBus3.Location = new System.Drawing.Point(24, 152);
            this.btnModBus3.Name = "btnModBus3";
            this.btnModBus3.Size = new System.Drawing.Size(130, 23);
            this.btnModBus3.TabIndex = 22;
            // 
            // btnModBusReturn
            // 
            this.btnModBusReturn.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnModBusReturn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnModBusReturn.Location = new System.Drawing.Point(24, 216);
            this.btnModBusReturn.Name = "btnModBusReturn";
            this.btnModBusReturn.Size = new System.Drawing.Size(130, 23);
            this.btnModBusReturn.TabIndex = 21;
            this.btnModBusReturn.Text = "Return";
            this.btnModBusReturn.Click += new System.EventHandler(this.btnModBusExit_Click);
            // 
            // btnModBusHelp
            // 
            this.btnModBusHelp.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnModBusHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnModBusHelp.Location = new System.Drawing.Point(24, 184);
            this.btnModBusHelp.Name = "btnModBusHelp";
            this.btnModBusHelp.Size = new System.Drawing.Size(130, 23);
            this.btnModBusHelp.TabIndex = 20;
            this.btnModBusHelp.Text = "Help";
            // 
            // btnModBusSendFile
            // 
            this.btnModBusSendFile.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnModBusSendFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnModBusSendFile.Location = new System.Drawing.Point(24, 24);
            this.btnModBusSendFile.Name = "btnModBusSendFile";
            this.btnModBusSendFile.Size = new System.Drawing.Size(130, 23);
            this.btnModBusSendFile.TabIndex = 19;
            this.btnModBusSendFile.Text = "Send";
            this.btnModBusSendFile.Click += new System.EventHandler(this.btnModBusSendFile_Click);
            // 
            // btnModBus2
            // 
            this.btnModBus2.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnModBus2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnModBus2.Location = new System.Drawing.Point(24, 120);
            this.btnModBus2.Name = "btnModBus2";
            this.btnModBus2.Size = new System.Drawing.Size(130, 23);
            this.btnModBus2.TabIndex = 18;
            // 
            // btnModBus1
            // 
            this.btnModBus1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnModBus1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnModBus1.Location = new System.Drawing.Point(24, 88);
            this.btnModBus1.Name = "btnModBus1";
            this.btnModBus1.Size = new System.Drawing.Size(130, 23);
            this.btnModBus1.TabIndex = 17;
            // 
            // btnModeBusMonitor
            // 
            this.btnModeBusMonitor.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnModeBusMonitor.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnModeBusMonitor.Location = new System.Drawing.Point(24, 56);
            this.btnModeBusMonitor.Name = "btnModeBusMonitor";
            this.btnModeBusMonitor.Size = new System.Drawing.Size(130, 23);
            this.btnModeBusMonitor.TabIndex = 23;
            this.btnModeBusMonitor.Text = "Monitor";
            this.btnModeBusMonitor.Click += new System.EventHandler(this.btnModeBusMonitor_Click);
            // 
            // tmrReadCommPort
            // 
            this.tmrReadCommPort.Tick += new System.EventHandler(this.tmrReadCommPort_Tick);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(168, 104);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(49, 16);
            this.label3.TabIndex = 28;
            this.label3.Text = "Set RPM";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(168, 72);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(54, 16);
            this.label2.TabIndex = 27;
            this.label2.Text = "Max RPM";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(168, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(46, 16);
            this.label1.TabIndex = 26;
            this.label1.Text = "Address";
            // 
            // txtSetRPM
            // 
            this.txtSetRPM.Location = new System.Drawing.Point(240, 104);
            this.txtSetRPM.MaxLength = 4;
            this.txtSetRPM.Name = "txtSetRPM";
            this.txtSetRPM.Size = new System.Drawing.Size(80, 20);
            this.txtSetRPM.TabIndex = 25;
            this.txtSetRPM.Text = "Set RPM";
            this.txtSetRPM.TextChanged += new System.EventHandler(this.txtSetRPM_TextChanged);
            // 
            // btnSetSpindleOff
            // 
            this.btnSetSpindleOff.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSetSpindleOff.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSetSpindleOff.Location = new System.Drawing.Point(24, 152);
            this.btnSetSpindleOff.Name = "btnSetSpindleOff";
            this.btnSetSpindleOff.Size = new System.Drawing.Size(130, 23);
            this.btnSetSpindleOff.TabIndex = 24;
            this.btnSetSpindleOff.Text = "Set Spindle Off";
            this.btnSetSpindleOff.Click += new System.EventHandler(this.btnSetSpindle_Click);
            // 
            // btnSetSpindleReverse
            // 
            this.btnSetSpindleReverse.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSetSpindleReverse.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSetSpindleReverse.Location = new System.Drawing.Point(24, 120);
            this.btnSetSpindleReverse.Name = "btnSetSpindleReverse";
            this.btnSetSpindleReverse.Size = new System.Drawing.Size(130, 23);
            this.btnSetSpindleReverse.TabIndex = 23;
            this.btnSetSpindleReverse.Text = "Set Spindle Reverse";
            this.btnSetSpindleReverse.Click += new System.EventHandler(this.btnSetSpindle_Click);
            // 
            // btnSetSpindleForward
            // 
            this.btnSetSpindleForward.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnSetSpindleForward.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnSetSpindleForward.Location = new System.Drawing.Point(24, 88);
            this.btnSetSpindleForward.Name = "btnSetSpindleForward";
            this.btnSetSpindleForward.Size = new System.Drawing.Size(130, 23);
            this.btnSetSpindleForward.TabIndex = 22;
            this.btnSetSpindleForward.Text = "Set Spindle Forward";
            this.btnSetSpindleForward.Click += new System.EventHandler(this.btnSetSpindle_Click);
            // 
            // btnInitRPM
            // 
            this.btnInitRPM.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnInitRPM.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnInitRPM.Location = new System.Drawing.Point(24, 48);
            this.btnInitRPM.Name = "btnInitRPM";
            this.btnInitRPM.Size = new System.Drawing.Size(130, 23);
            this.btnInitRPM.TabIndex = 21;
            this.btnInitRPM.Text = "Init RPM";
            this.btnInitRPM.Click += new System.EventHandler(this.btnInitRPM_Click);
            // 
            // btnInitModBus
            // 
            this.btnInitModBus.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnInitModBus.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnInitModBus.Location = new System.Drawing.Point(24, 16);
            this.btnInitModBus.Name = "btnInitModBus";
            this.btnInitModBus.Size = new System.Drawing.Size(130, 23);
            this.btnInitModBus.TabIndex = 20;
            this.btnInitModBus.Text = "Init ModBus";
            this.btnInitModBus.Click += new System.EventHandler(this.btnInitModBus_Click);
            // 
            // txtMaxRPM
            // 
            this.txtMaxRPM.Location = new System.Drawing.Point(240, 72);
            this.txtMaxRPM.MaxLength = 4;
            this.txtMaxRPM.Name = "txtMaxRPM";
            this.txtMaxRPM.Size = new System.Drawing.Size(80, 20);
            this.txtMaxRPM.TabIndex = 1;
            this.txtMaxRPM.Text = "Maximum RPM";
            this.txtMaxRPM.TextChanged += new System.EventHandler(this.txtMaxRPM_TextChanged);
            // 
            // txtDevAddr
            // 
            this.txtDevAddr.Location = new System.Drawing.Point(240, 32);
            this.txtDevAddr.MaxLength = 2;
            this.txtDevAddr.Name = "txtDevAddr";
            this.txtDevAddr.Size = new System.Drawing.Size(80, 20);
            this.txtDevAddr.TabIndex = 0;
            this.txtDevAddr.Text = "Device Address";
            this.txtDevAddr.TextChanged += new System.EventHandler(this.txtDevAddr_TextChanged);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabATC);
            this.tabControl1.Controls.Add(this.tabInverter);
            this.tabControl1.Location = new System.Drawing.Point(184, 16);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(352, 224);
            this.tabControl1.TabIndex = 25;
            // 
            // tabATC
            // 
            this.tabATC.Controls.Add(this.btnCheckToolEngaged);
            this.tabATC.Controls.Add(this.btnCloseJaw);
            this.tabATC.Controls.Add(this.btnOpenJaw);
            this.tabATC.Controls.Add(this.txtATCDeviceAddress);
            this.tabATC.Controls.Add(this.lblAddress);
            this.tabATC.Location = new System.Drawing.Point(4, 22);
            this.tabATC.Name = "tabATC";
            this.tabATC.Size = new System.Drawing.Size(344, 198);
            this.tabATC.TabIndex = 1;
            this.tabATC.Text = "ATC";
            // 
            // btnCheckToolEngaged
            // 
            this.btnCheckToolEngaged.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCheckToolEngaged.Location = new System.Drawing.Point(8, 136);
            this.btnCheckToolEngaged.Name = "btnCheckToolEngaged";
            this.btnCheckToolEngaged.Size = new System.Drawing.Size(128, 23);
            this.btnCheckToolEngaged.TabIndex = 31;
            this.btnCheckToolEngaged.Text = "Check Tool Engaged";
            this.btnCheckToolEngaged.Click += new System.EventHandler(this.btnCheckToolEngaged_Click);
            // 
            // btnCloseJaw
            // 
            this.btnCloseJaw.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnCloseJaw.Location = new System.Drawing.Point(8, 104);
            this.btnCloseJaw.Name = "btnCloseJaw";
            this.btnCloseJaw.Size = new System.Drawing.Size(128, 23);
            this.btnCloseJaw.TabIndex = 30;
            this.btnCloseJaw.Text = "Close Jaw";
            this.btnCloseJaw.Click += new System.EventHandler(this.btnCloseJaw_Click);
            // 
            // btnOpenJaw
            // 
            this.btnOpenJaw.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.btnOpenJaw.Location = new System.Drawing.Point(8, 72);
            this.btnOpenJaw.Name = "btnOpenJaw";
            this.btnOpenJaw.Size = new System.Drawing.Size(128, 23);
            this.btnOpenJaw.TabIndex = 29;
            this.btnOpenJaw.Text = "Open Jaw";
            this.btnOpenJaw.Click += new System.EventHandler(this.btnOpenJaw_Click);
            // 
            // txtATCDeviceAddress
            // 
            this.txtATCDeviceAddress.Location = new System.Drawing.Point(112, 16);
            this.txtATCDeviceAddress.MaxLength = 2;
            this.txtATCDeviceAddress.Name = "txtATCDeviceAddress";
            this.txtATCDeviceAddress.Size = new System.Drawing.Size(80, 20);
            this.txtATCDeviceAddress.TabIndex = 27;
            this.txtATCDeviceAddress.Text = "Device Address";
            // 
            // lblAddress
            // 
            this.lblAddress.AutoSize = true;
            this.lblAddress.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lblAddress.Location = new System.Drawing.Point(24, 16);
            this.lblAddress.Name = "lblAddress";
            this.lblAddress.Size = new System.Drawing.Size(46, 16);
            this.lblAddress.TabIndex = 28;
            this.lblAddress.Text = "Address";
            // 
            // tabInverter
            // 
            this.tabInverter.Controls.Add(this.btnSetSpindleForward);
            this.tabInverter.Controls.Add(this.btnSetSpindleOff);
            this.tabInverter.Controls.Add(this.btnInitModBus);
            this.tabInverter.Controls.Add(this.btnSetSpindleReverse);
            this.tabInverter.Controls.Add(this.btnInitRPM);
            this.tabInverter.Controls.Add(this.txtMaxRPM);
            this.tabInverter.Controls.Add(this.txtDevAddr);
            this.tabInverter.Controls.Add(this.label3);
            this.tabInverter.Controls.Add(this.label2);
            this.tabInverter.Controls.Add(this.label1);
            this.tabInverter.Controls.Add(this.txtSetRPM);
            this.tabInverter.Location = new System.Drawing.Point(4, 22);
            this.tabInverter.Name = "tabInverter";
            this.tabInverter.Size = new System.Drawing.Size(344, 198);
            this.tabInverter.TabIndex = 0;
            this.tabInverter.Text = "Inverter";
            // 
            // frmModeModBus
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(544, 268);
            this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.btnModeBusMonitor);
            this.Controls.Add(this.btnModBus3);
            this.Controls.Add(this.btnModBusReturn);
            this.Controls.Add(this.btnModBusHelp);
            this.Controls.Add(this.btnModBusSendFile);
            this.Controls.Add(this.btnModBus2);
            this.Controls.Add(this.btnModBus1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "frmModeModBus";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "ModBus";
            this.Load += new System.EventHandler(this.frmModeModBus_Load);
            this.Closed += new System.EventHandler(this.frmModeModBus_Closed);
            this.tabControl1.ResumeLayout(false);
            this.tabATC.ResumeLayout(false);
            this.tabInverter.ResumeLayout(false);
            this.ResumeLayout(false);

        }
    #endregion

        private void frmModeModBus_Load(System.Object sender, System.EventArgs e)
        {
            // Reading Owner.Icon needs the form to be shown with an owner; a null Owner throws
            // here.
            Icon = Owner.Icon;
            m_Registry = new pritatra_registry.CAXYZReg();
            m_Rs232MODBUS = new garnobex.Rs232_MODBUS();
            m_AInfo = new AssemblyInfo();
            m_nPort = 1;
            // The current m_nPort, 1, is passed as the default. The returned string must parse as
            // an int on the next line, or Load throws.
            string sPort = m_Registry.ReadRegistry(m_AInfo.Title, "CommPort", m_nPort);
            m_nPort = System.Convert.ToInt32(sPort);
            m_bDevAddr = 17;
            m_nMaxRPM = 3000;
            m_nSetRPM = 3000;
            // Setting these texts fires the TextChanged handlers, which parse the new values back
            // into the same fields. The ATC box starts with the inverter's address.
            txtDevAddr.Text = string.Format("{0}", m_bDevAddr);
            txtMaxRPM.Text = string.Format("{0}", m_nMaxRPM);
            txtSetRPM.Text = string.Format("{0}", m_nSetRPM);
            txtATCDeviceAddress.Text = string.Format("{0}", m_bDevAddr);
        }

        private void tmrReadCommPort_Tick(System.Object sender, System.EventArgs e)
        {
            try
            {
                // Any exception from the ModBus reader is swallowed, so the timer keeps ticking
                // every 5 ms.
                m_ModBus.tmrReadCommPort_Tick(sender, e);
            }
            catch (Exception)
            {
            }
        }

        private void btnModeBusMonitor_Click(System.Object sender, System.EventArgs e)
        {
            try
            {
                // The monitor wraps the same Rs232_MODBUS object the buttons use. Because of this,
                // a button that later closes the port also stops the monitor's reads.
                m_ModBus = new elretix.CModBus(m_Rs232MODBUS);
                // The port is closed before it is reopened, so clicking Monitor again does not
                // call OpenModBus on a port this form already has open.
                m_Rs232MODBUS.Close();
                m_Rs232MODBUS.OpenModBus(m_nPort);
                // The timer keeps the port read every 5 ms until the window closes
                // (frmModeModBus_Closed), which stops it and closes the port.
                tmrReadCommPort.Interval = 5;
                tmrReadCommPort.Enabled = true;
                // Blocks the UI thread for 200 ms. The DoEvents call that follows then processes
                // any pending window messages.
                System.Threading.Thread.Sleep(200); //Use Delay to stop thrashing
                System.Windows.Forms.Application.DoEvents();
            }
            catch (Exception)
            {
                MessageBox.Show("Unable to communicate with Modem");
                // On failure the timer is stopped, so the tick never runs against a half-opened
                // port.
                tmrReadCommPort.Enabled = false;
            }
        }

        private void frmModeModBus_Closed(System.Object sender, System.EventArgs e)
        {
            tmrReadCommPort.Enabled = false;
            // Runs for every way the window closes, including the Return button, so the port is
            // released even while Monitor is active.
            m_Rs232MODBUS.Close();
        }

        /// <summary>
        /// Returns a new fixed 13-byte array on each call, so a caller may change its copy freely.
        /// The byte layout matches what ModBusCmd produces.
        /// </summary>
        private byte[] InitModBus()
        {
            byte[] aData = new byte[13];
            aData.Initialize();
            aData[0] = 0x0b;
            aData[1] = 0x10;
            aData[2] = 0x02;
            aData[3] = 0x80;
            aData[4] = 0x00;
            aData[5] = 0x03;
            aData[6] = 0x06;
            aData[7] = 0x00;
            aData[8] = 0x7f;
            aData[9] = 0x00;
            aData[10] = 0x01;
            aData[11] = 0x00;
            aData[12] = 0x01;
            return aData;
        }

        /// <summary>
        /// Frame layout: address, function, start register (high byte, low byte), register count
        /// (high, low), byte count, then bData. For example, start 0x0123, count 2, 4 bytes of data
        /// gives a 11-byte array with aData[2]=0x01, aData[3]=0x23, aData[5]=2, aData[6]=4.
        /// bTotalBytes is written as given and is not derived from bData. No checksum is appended.
        /// </summary>
        private byte[] ModBusCmd(byte bDevAddr, byte bCmd, System.UInt16 uStartRegister, System.UInt16 uTotalReg, byte bTotalBytes, byte[] bData)
        {
            // A null bData throws here. An empty bData yields the 7-byte header alone.
            byte[] aData = new byte[bData.Length + 7];
            aData.Initialize();
            aData[0] = bDevAddr;
            aData[1] = bCmd;
            aData[2] = (byte)(uStartRegister >> 8);
            aData[3] = (byte)uStartRegister;
            aData[4] = (byte)(uTotalReg >> 8);
            aData[5] = (byte)uTotalReg;
            aData[6] = bTotalBytes;
            for (int i = 7; i < aData.Length; i++)
                aData[i] = bData[i - 7];
            return aData;
        }

        private void btnModBusSendFile_Click(System.Object sender, System.EventArgs e)
        {
        }

        private void btnModBusExit_Click(System.Object sender, System.EventArgs e)
        {
            System.Diagnostics.Trace.WriteLine("Exit");
            // The timer is stopped before Close. The Closed handler then stops it again and closes
            // the port.
            tmrReadCommPort.Enabled = false;
            Close();
        }

        private void btnInitModBus_Click(Object sender, System.EventArgs e)
        {
            m_Rs232MODBUS.OpenModBus(m_nPort);
            // The address is parsed from the box text, not from m_bDevAddr. Text outside 0–255
            // throws OverflowException.
            byte bDevAddr = Convert.ToByte(txtDevAddr.Text);
            // The error box appears whichever of InitInverter's three steps failed.
            if (!InitInverter(bDevAddr))
                MessageBox.Show("Inverter did not initialize!!", "ModBus Comm Error", MessageBoxButtons.OK, MessageBoxIcon.Error);
            m_Rs232MODBUS.Close();
        }

        private void btnInitRPM_Click(Object sender, System.EventArgs e)
        {
            m_Rs232MODBUS.OpenModBus(m_nPort);
            string sMessage = "ModBus Comm Error";

            byte bDevAddr = Convert.ToByte(txtDevAddr.Text);
            // Convert.ToUInt16 accepts 0–65535. The box allows four typed digits, so at most 9999
            // can be typed.
            System.UInt16 uRPM = Convert.ToUInt16(txtMaxRPM.Text);
            if (!InitMaxRPM(bDevAddr, uRPM))
                MessageBox.Show("Max RPM din not initialize!!", sMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
            m_Rs232MODBUS.Close();
        }

        private void btnSetSpindle_Click(Object sender, System.EventArgs e)
        {
            byte bDevAddr;
            UInt16 uRPM;
            // Stays 0 if sender is not one of the three spindle buttons.
            UInt16 uCmd = default(UInt16);

            //select the argument for the spindle function code
            if (btnSetSpindleOff == (sender as System.Windows.Forms.Button))
                uCmd = (UInt16)elretix.CInverter.enOutputCommands.stop;
            else if (btnSetSpindleForward == (sender as System.Windows.Forms.Button))
                uCmd = (UInt16)elretix.CInverter.enOutputCommands.forward;
            else if (btnSetSpindleReverse == (sender as System.Windows.Forms.Button))
                uCmd = (UInt16)elretix.CInverter.enOutputCommands.reverse;

            //start the modbus
            m_Rs232MODBUS.OpenModBus(m_nPort);
            string sMessage = "ModBus Comm Error";

            //inverter data info
            bDevAddr = Convert.ToByte(txtDevAddr.Text);
            // The minimum speed clamp is written with the Set RPM value. Only after that does the
            // run or stop command follow.
            uRPM = Convert.ToUInt16(txtSetRPM.Text);

            //make sure the rpm statement completes successfully
            if (InitMinRPM(bDevAddr, uRPM))
            {
                //make sure the control word funcion completes successfully
                if (SetControlWord(bDevAddr, uCmd))
                {
                    //if stopping then wait for the rpm to be zero
                    if (uCmd == (UInt16)elretix.CInverter.enOutputCommands.stop)
                        WaitForSpeedZero(bDevAddr);
                    else
                        WaitForAtSpeed(bDevAddr);
                }
            }
            else
            {
                MessageBox.Show("Min RPM din not initialize!!", sMessage, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            m_Rs232MODBUS.Close();
        }

        private bool InitInverter(byte bDevAddr)
        {
            // Short-circuits in order: mask, then enable command, then enable value 1. A failure
            // stops the later requests from being sent.
            if (SetControlWordMask(bDevAddr))
                if (SetControlWord(bDevAddr, (ushort)elretix.CInverter.enOutputCommands.enable))
                    if (SetControlWordEnable(bDevAddr, 1))
                        return true;
            return false;
        }

        private bool SetControlWordMask(byte bDevAddr)
        {
            byte[] grsCmd;
            byte[] grsResponse;
            elretix.CInverter inverter = new elretix.CInverter();

            //create a control word mask command
            grsCmd = inverter.SetControlWordMask(bDevAddr);

            //create a response buffer
            grsResponse = new byte[256];
            grsResponse.Initialize();

            //send the request to the modem and get the response
            int nBytesRead = m_Rs232MODBUS.ModBusBinCommand(grsCmd, grsResponse);

            //verify the response is correct
            return inverter.Compare(grsCmd, grsResponse, (UInt16)nBytesRead);
        }

        private bool SetControlWord(byte bDevAddr, UInt16 uValue)
        {
            byte[] grsCmd;
            byte[] grsResponse;
            elretix.CInverter inverter = new elretix.CInverter();

            //create a control word command
            grsCmd = inverter.SetControlWord(bDevAddr, uValue);

            //create a response buffer
            grsResponse = new byte[256];
            grsResponse.Initialize();

            //send the request to the modem and get the response
            int nBytesRead = m_Rs232MODBUS.ModBusBinCommand(grsCmd, grsResponse);

            //verify the response is correct
            return inverter.Compare(grsCmd, grsResponse, (UInt16)nBytesRead);
        }

        private bool SetControlWordEnable(byte bDevAddr, UInt16 uValue)
        {
            byte[] grsCmd;
            byte[] grsResponse;
            elretix.CInverter inverter = new elretix.CInverter();

            //create a control word command
            grsCmd = inverter.SetControlWordEnable(bDevAddr, uValue);

            //create a response buffer
            grsResponse = new byte[256];
            grsResponse.Initialize();

            //send the request to the modem and get the response
            int nBytesRead = m_Rs232MODBUS.ModBusBinCommand(grsCmd, grsResponse);

            //verify the response is correct
            return inverter.Compare(grsCmd, grsResponse, (UInt16)nBytesRead);
        }

        //set max rpm
        private bool InitMaxRPM(byte bDevAddr, UInt16 uRPM)
        {
            byte[] grsCmd;
            byte[] grsResponse;
            elretix.CInverter inverter = new elretix.CInverter();

            //create a rpm command
            grsCmd = inverter.SetMaximumSpeedClamp(bDevAddr, uRPM);

            //create a response buffer
            grsResponse = new byte[256];
            grsResponse.Initialize();

            //send the request to the modem and get the response
            int nBytesRead = m_Rs232MODBUS.ModBusBinCommand(grsCmd, grsResponse);

            //verify the response is correct
            return inverter.Compare(grsCmd, grsResponse, (UInt16)nBytesRead);
        }

        //set min rpm
        private bool InitMinRPM(byte bDevAddr, UInt16 uRPM)
        {
            byte[] grsCmd;
            byte[] grsResponse;
            elretix.CInverter inverter = new elretix.CInverter();

            //create a rpm command
            grsCmd = inverter.SetMinimumSpeedClamp(bDevAddr, uRPM);

            //create a response buffer
            grsResponse = new byte[256];
            grsResponse.Initialize();

            //send the request to the modem and get the response
            int nBytesRead = m_Rs232MODBUS.ModBusBinCommand(grsCmd, grsResponse);

            //verify the response is correct
            return inverter.Compare(grsCmd, grsResponse, (UInt16)nBytesRead);
        }

        private bool WaitForSpeedZero(byte bDevAddr)
        {
            byte[] grsCmd;
            byte[] grsResponse;
            elretix.CInverter inverter = new elretix.CInverter();

            //create a zero speed read command
            grsCmd = inverter.ReadAtZeroSpeedIndicator(bDevAddr);

            //create a response buffer
            grsResponse = new byte[256];
            grsResponse.Initialize();

            // Re-sends the same request with no delay and no retry limit for as long as
            // CompareRegisterValue returns 0. The shared response buffer is overwritten on each
            // pass.
            while (true)
            {
                //send the request to the modem and get the response
                int nBytesRead = m_Rs232MODBUS.ModBusBinCommand(grsCmd, grsResponse);

                //verify the response is correct
                int nValue = inverter.CompareRegisterValue(grsCmd, grsResponse, 1, (UInt16)nBytesRead);
                // Maps the comparison result: -1 gives false; 0 polls again; 1 or any other value
                // gives true.
                switch (nValue)
                {
                    case -1:
                        return false;
                    case 0:
                        continue;
                    case 1:
                        return true;
                    default:
                        return true;
                }
            }
        }

        /// <summary>
        /// Polls the at-speed indicator exactly as WaitForSpeedZero polls the zero-speed indicator.
        /// The result mapping is the same.
        /// </summary>
        private bool WaitForAtSpeed(byte bDevAddr)
        {
            byte[] grsCmd;
            byte[] grsResponse;
            elretix.CInverter inverter = new elretix.CInverter();

            //create an at speed read command
            grsCmd = inverter.ReadAtSpeedIndicator(bDevAddr);

            //create a response buffer
            grsResponse = new byte[256];
            grsResponse.Initialize();

            while (true)
            {
                //send the request to the modem and get the response
                int nBytesRead = m_Rs232MODBUS.ModBusBinCommand(grsCmd, grsResponse);

                //verify the response is correct
                int nValue = inverter.CompareRegisterValue(grsCmd, grsResponse, 1, (UInt16)nBytesRead);
                switch (nValue)
                {
                    case -1:
                        return false;
                    case 0:
                        continue;
                    case 1:
                        return true;
                    default:
                        return true;
                }
            }
        }

        private void txtDevAddr_TextChanged(Object sender, System.EventArgs e)
        {
            try
            {
                // Text that is not a byte (empty, letters, over 255) throws, and the catch below
                // puts back the last good value.
                m_bDevAddr = Convert.ToByte(txtDevAddr.Text);
            }
            catch (Exception)
            {
                // Writing the old value raises TextChanged again. That text parses, so the cycle
                // stops after one pass.
                txtDevAddr.Text = string.Format("{0}", m_bDevAddr);
            }
        }

        private void txtMaxRPM_TextChanged(Object sender, System.EventArgs e)
        {
            try
            {
                // Any int is accepted here, even though the Init RPM button later parses the same
                // text as UInt16.
                m_nMaxRPM = Convert.ToInt32(txtMaxRPM.Text);
            }
            catch (Exception)
            {
                txtMaxRPM.Text = string.Format("{0}", m_nMaxRPM);
            }
        }

        private void txtSetRPM_TextChanged(Object sender, System.EventArgs e)
        {
            try
            {
                m_nSetRPM = Convert.ToInt32(txtSetRPM.Text);
            }
            catch (Exception)
            {
                // Restores the last parsed value, for example 3000 after the box is cleared.
                txtSetRPM.Text = string.Format("{0}", m_nSetRPM);
            }
        }

        private void textBox1_TextChanged(object sender, EventArgs e)
        {

        }

        private void btnOpenJaw_Click(object sender, EventArgs e)
        {
            // Uses the ATC address box, not the inverter address. It is read before the port
            // opens, so text that is no address throws with the port still closed.
            byte bDevAddr = Convert.ToByte(txtATCDeviceAddress.Text);
            m_Rs232MODBUS.OpenModBus(m_nPort);

            ushort[] arrRegInputs;
            byte[] bRequest;
            byte[] bResponse;
            // Fourteen zeroed registers are passed. Only the first two are set explicitly, and the
            // jaw buttons differ only in register 1: 0 here, 1 in Close Jaw, 2 in Check Tool.
            arrRegInputs = new ushort[14];
            arrRegInputs.Initialize();
            bResponse = new byte[256];
            bResponse.Initialize();
            arrRegInputs[0] = 0;
            arrRegInputs[1] = 0;
            bRequest = m_Rs232MODBUS.RequestWriteFunction(bDevAddr, arrRegInputs, 3);
            // The reply lands in bResponse but is not inspected, so this handler reports nothing
            // back to the user.
            m_Rs232MODBUS.ModBusBinCommand(bRequest, bResponse);

            m_Rs232MODBUS.Close();
        }

        private void btnCloseJaw_Click(object sender, EventArgs e)
        {
            // Same sequence as Open Jaw: the address is parsed before the port opens. Only
            // register 1 differs.
            byte bDevAddr = Convert.ToByte(txtATCDeviceAddress.Text);
            m_Rs232MODBUS.OpenModBus(m_nPort);

            ushort[] arrRegInputs;
            byte[] bRequest;
            byte[] bResponse;
            arrRegInputs = new ushort[14];
            arrRegInputs.Initialize();
            bResponse = new byte[256];
            bResponse.Initialize();
            arrRegInputs[0] = 0;
            arrRegInputs[1] = 1;
            bRequest = m_Rs232MODBUS.RequestWriteFunction(bDevAddr, arrRegInputs, 3);
            m_Rs232MODBUS.ModBusBinCommand(bRequest, bResponse);

            m_Rs232MODBUS.Close();
        }

        private void btnCheckToolEngaged_Click(object sender, EventArgs e)
        {
            byte bDevAddr = Convert.ToByte(txtATCDeviceAddress.Text);
            m_Rs232MODBUS.OpenModBus(m_nPort);

            byte[] bResponse;
            ushort[] arrRegInputs;
            
            arrRegInputs = new ushort[14];
            arrRegInputs.Initialize();
            bResponse = new byte[256];
            bResponse.Initialize();
            // Register 0 keeps its zero from the new array. Only register 1 is set.
            arrRegInputs[1] = 2;

            byte[] bRequest;
            bRequest = m_Rs232MODBUS.RequestWriteFunction(bDevAddr, arrRegInputs, 3);
            m_Rs232MODBUS.ModBusBinCommand(bRequest, bResponse);

            byte[] bRequest2;
            bRequest2 = m_Rs232MODBUS.RequestReadFunction(bDevAddr, 2);
            // Reuses bResponse for the read reply, overwriting the write reply. The result is not
            // shown before the port closes.
            m_Rs232MODBUS.ModBusBinCommand(bRequest2, bResponse);

            m_Rs232MODBUS.Close();
        }
    }
}
