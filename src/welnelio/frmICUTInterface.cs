using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.Threading;
using garnobex;
using galtarex;
using pritatra_registry;
using quadetix;
using System.IO.Ports;

namespace welnelio
{
	/// <summary>
	/// Summary description for frmICUTInterface.
	/// </summary>
	public partial class frmICUTInterface : System.Windows.Forms.Form
	{
		/// <summary>
		/// Form for sending single moves, single G-code lines and whole files to the machine, and
		/// showing the reply. The text boxes hold their placeholder text ("AbsX", "AbsY") until the
		/// user enters a value.
		/// </summary>
		MDIMode m_MDIMode;
		string m_strParseGCode;
		string m_strFullPath;
		int	m_nPort;
		int m_nFlashID;
		string m_strMachineName;
		CAXYZReg m_Registry;
		CDNC m_DNC;
		AssemblyInfo m_AInfo;
		Rs232_AMC m_AMC;
		bool m_bCancel;
		CCentAccel m_CentAccel;
		CDSA m_DSA;

		private System.Windows.Forms.StatusBar statusBar;
		private System.Windows.Forms.Button btnSend;
		private System.Windows.Forms.TextBox txtAMCResponse;
		private System.Windows.Forms.TextBox textAbsY;
		private System.Windows.Forms.TextBox textAbsX;
		private System.Windows.Forms.TextBox textGCODE;
		private System.Windows.Forms.Button btnSendGCode;
		private System.Windows.Forms.Button btnSendFile;
		private System.Windows.Forms.TextBox textPortNumber;
		private System.Windows.Forms.Button btnSetPortNumber;
		private System.Windows.Forms.TextBox textFilename;
		private System.Windows.Forms.Button btnHelp;
		private System.Windows.Forms.Panel pnlBorder;
		private System.ComponentModel.Container components = null;

		public frmICUTInterface()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
					components.Dispose();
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
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmICUTInterface));
			this.pnlBorder = new System.Windows.Forms.Panel();
			this.textPortNumber = new System.Windows.Forms.TextBox();
			this.textFilename = new System.Windows.Forms.TextBox();
			this.textGCODE = new System.Windows.Forms.TextBox();
			this.textAbsY = new System.Windows.Forms.TextBox();
			this.textAbsX = new System.Windows.Forms.TextBox();
			this.txtAMCResponse = new System.Windows.Forms.TextBox();
			this.btnHelp = new System.Windows.Forms.Button();
			this.statusBar = new System.Windows.Forms.StatusBar();
			this.btnSend = new System.Windows.Forms.Button();
			this.btnSendGCode = new System.Windows.Forms.Button();
			this.btnSendFile = new System.Windows.Forms.Button();
			this.btnSetPortNumber = new System.Windows.Forms.Button();
			this.pnlBorder.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlBorder
			// 
			this.pnlBorder.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
			this.pnlBorder.Controls.Add(this.textPortNumber);
			this.pnlBorder.Controls.Add(this.textFilename);
			this.pnlBorder.Controls.Add(this.textGCODE);
			this.pnlBorder.Controls.Add(this.textAbsY);
			this.pnlBorder.Controls.Add(this.textAbsX);
			this.pnlBorder.Controls.Add(this.txtAMCResponse);
			this.pnlBorder.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.pnlBorder.Location = new System.Drawing.Point(176, 16);
			this.pnlBorder.Name = "pnlBorder";
			this.pnlBorder.Size = new System.Drawing.Size(400, 232);
			this.pnlBorder.TabIndex = 1;
			// 
			// textPortNumber
			// 
			this.textPortNumber.Location = new System.Drawing.Point(32, 168);
			this.textPortNumber.Name = "textPortNumber";
			this.textPortNumber.Size = new System.Drawing.Size(128, 20);
			this.textPortNumber.TabIndex = 6;
			this.textPortNumber.Text = "Port Number";
			// 
			// textFilename
			// 
			this.textFilename.Location = new System.Drawing.Point(32, 120);
			this.textFilename.Name = "textFilename";
			this.textFilename.Size = new System.Drawing.Size(344, 20);
			this.textFilename.TabIndex = 5;
			this.textFilename.Text = "Filename";
			// 
			// textGCODE
			// 
			this.textGCODE.Location = new System.Drawing.Point(32, 48);
			this.textGCODE.Name = "textGCODE";
			this.textGCODE.Size = new System.Drawing.Size(344, 20);
			this.textGCODE.TabIndex = 4;
			this.textGCODE.Text = "GCode";
			this.textGCODE.TextChanged += new System.EventHandler(this.textGCODE_TextChanged);
			this.textGCODE.Leave += new System.EventHandler(this.textGCODE_Leave);
			this.textGCODE.Enter += new System.EventHandler(this.textGCODE_Enter);
			// 
			// textAbsY
			// 
			this.textAbsY.Location = new System.Drawing.Point(176, 16);
			this.textAbsY.Name = "textAbsY";
			this.textAbsY.Size = new System.Drawing.Size(88, 20);
			this.textAbsY.TabIndex = 3;
			this.textAbsY.Text = "AbsY";
			this.textAbsY.TextChanged += new System.EventHandler(this.textAbsY_TextChanged);
			// 
			// textAbsX
			// 
			this.textAbsX.Location = new System.Drawing.Point(32, 16);
			this.textAbsX.Name = "textAbsX";
			this.textAbsX.Size = new System.Drawing.Size(88, 20);
			this.textAbsX.TabIndex = 2;
			this.textAbsX.Text = "AbsX";
			this.textAbsX.TextChanged += new System.EventHandler(this.textAbsX_TextChanged);
			// 
			// txtAMCResponse
			// 
			this.txtAMCResponse.Location = new System.Drawing.Point(32, 80);
			this.txtAMCResponse.Name = "txtAMCResponse";
			this.txtAMCResponse.Size = new System.Drawing.Size(344, 20);
			this.txtAMCResponse.TabIndex = 1;
			this.txtAMCResponse.Text = "response";
			// 
			// btnHelp
			// 
			this.btnHelp.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.btnHelp.Location = new System.Drawing.Point(25, 220);
			this.btnHelp.Name = "btnHelp";
			this.btnHelp.Size = new System.Drawing.Size(120, 23);
			this.btnHelp.TabIndex = 0;
			this.btnHelp.Text = "Help";
			this.btnHelp.Click += new System.EventHandler(this.btnHelp_Click);
			// 
			// statusBar
			// 
			this.statusBar.Location = new System.Drawing.Point(0, 250);
			this.statusBar.Name = "statusBar";
			this.statusBar.Size = new System.Drawing.Size(592, 16);
			this.statusBar.SizingGrip = false;
			this.statusBar.TabIndex = 39;
			this.statusBar.Text = "statusBar1";
			// 
			// btnSend
			// 
			this.btnSend.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnSend.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.btnSend.Location = new System.Drawing.Point(25, 24);
			this.btnSend.Name = "btnSend";
			this.btnSend.Size = new System.Drawing.Size(120, 23);
			this.btnSend.TabIndex = 40;
			this.btnSend.Text = "Send";
			this.btnSend.Click += new System.EventHandler(this.btnSend_Click);
			// 
			// btnSendGCode
			// 
			this.btnSendGCode.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnSendGCode.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.btnSendGCode.Location = new System.Drawing.Point(24, 56);
			this.btnSendGCode.Name = "btnSendGCode";
			this.btnSendGCode.Size = new System.Drawing.Size(120, 23);
			this.btnSendGCode.TabIndex = 41;
			this.btnSendGCode.Text = "Send GCode";
			this.btnSendGCode.Click += new System.EventHandler(this.btnSendGCode_Click);
			// 
			// btnSendFile
			// 
			this.btnSendFile.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnSendFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.btnSendFile.Location = new System.Drawing.Point(24, 136);
			this.btnSendFile.Name = "btnSendFile";
			this.btnSendFile.Size = new System.Drawing.Size(120, 23);
			this.btnSendFile.TabIndex = 42;
			this.btnSendFile.Text = "Send File";
			this.btnSendFile.Click += new System.EventHandler(this.btnSendFile_Click);
			// 
			// btnSetPortNumber
			// 
			this.btnSetPortNumber.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnSetPortNumber.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
			this.btnSetPortNumber.Location = new System.Drawing.Point(24, 184);
			this.btnSetPortNumber.Name = "btnSetPortNumber";
			this.btnSetPortNumber.Size = new System.Drawing.Size(120, 23);
			this.btnSetPortNumber.TabIndex = 43;
			this.btnSetPortNumber.Text = "Set Port Number";
			this.btnSetPortNumber.Click += new System.EventHandler(this.btnSetPortNumber_Click);
			// 
			// frmICUTInterface
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(592, 266);
			this.Controls.Add(this.btnSetPortNumber);
			this.Controls.Add(this.btnSendFile);
			this.Controls.Add(this.btnSendGCode);
			this.Controls.Add(this.btnSend);
			this.Controls.Add(this.statusBar);
			this.Controls.Add(this.btnHelp);
			this.Controls.Add(this.pnlBorder);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.Name = "frmICUTInterface";
			this.Text = "frmICUTInterface";
			this.Load += new System.EventHandler(this.frmICUTInterface_Load);
			this.pnlBorder.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
		
		// try to start the connection with Machine
		private void TryConnectMachine()
		{
			// Set the Title
			this.Text = m_MDIMode.TryConnectMachine(m_AInfo.Title, null, statusBar);
		}


		/// <summary>
		/// Owner must be set before the form is shown, because its icon is copied here.
		/// </summary>
		private void frmICUTInterface_Load(object sender, System.EventArgs e)
		{
			// Actually Load Machine Driver dll and connect
			this.Icon = this.Owner.Icon;

			// Try to grab the file version and modification date
			m_AInfo = new AssemblyInfo();

			m_MDIMode = new MDIMode();

			// Send stays disabled until both X and Y hold numbers (see the TextChanged handlers).
			this.btnSend.Enabled = false;
			this.textFilename.Text = @"D:\ZNC.mm.dd.2004\10-welnelio\TestFile\SQUAREF.NC";

			int nTemp;
			// The port number is looked up by the assembly title, which is the same key passed to
			// every other MDIMode call.
			nTemp = m_MDIMode.GetPortNumber(m_AInfo.Title);
			this.textPortNumber.Text = nTemp.ToString();
			
			// The connection is queued on the form's own thread, so Load returns and the form
			// appears before the machine is asked; the title and status bar are set on that thread.
			this.BeginInvoke(new ThreadStart(TryConnectMachine));
		}

		private void btnHelp_Click(object sender, System.EventArgs e)
		{
		
		}

		private void btnSend_Click(object sender, System.EventArgs e)
		{
			this.btnSend.Enabled = false;
			// Both boxes are parsed with the current culture, so "12,5" or "12.5" is valid
			// depending on locale settings.
			m_MDIMode.SendMDIMove(Convert.ToDouble(textAbsX.Text), Convert.ToDouble(textAbsY.Text), 400.0, m_AInfo.Title);
		}

		// if the contents of the AbsX is changed, validate data
		private void textAbsX_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				// If the double conversion is successful,
				// we can enable the "Send" Button.
				Convert.ToDouble(textAbsX.Text);

				// Y must hold a number too; its placeholder does not parse.
				Convert.ToDouble(textAbsY.Text);
				this.btnSend.Enabled = true;
			}
			catch(Exception excp)
			{
				// Text being typed ("-", an empty box) stays as it is; Send waits for a number.
				this.btnSend.Enabled = false;
			}
		}

		// if the contents of the AbsY is changed, validate data
		private void textAbsY_TextChanged(object sender, System.EventArgs e)
		{
			try
			{
				// If the double conversion is successful,
				// we can enable the "Send" Button.
				Convert.ToDouble(textAbsY.Text);

				Convert.ToDouble(textAbsX.Text);
				this.btnSend.Enabled = true;
			}
			catch(Exception excp)
			{
				this.btnSend.Enabled = false;
			}
		}

		private void textGCODE_TextChanged(object sender, System.EventArgs e)
		{
		
		}

		private void btnSendGCode_Click(object sender, System.EventArgs e)
		{
			// disable the btnSendGCode
			this.btnSendGCode.Enabled = false;
			// Sends the string parsed in textGCODE_Leave, not the raw box text.
			this.txtAMCResponse.Text = m_MDIMode.SendGCode(m_strParseGCode, m_AInfo.Title);
		}

		/// <summary>
		/// The button is disabled while the box has focus, so the user must leave the box, which
		/// triggers parsing, before sending.
		/// </summary>
		private void textGCODE_Enter(object sender, System.EventArgs e)
		{
			// set the button disable
			this.btnSendGCode.Enabled = false;

			// clear the AMC Response Box
			this.txtAMCResponse.Text = "";

			// clear the GCODE entry box
			this.textGCODE.Text = "";
		}

		/// <summary>
		/// GetStrMove throwing means the line was not understood. The button is then left disabled,
		/// so an unparsed line is never sent.
		/// </summary>
		private void textGCODE_Leave(object sender, System.EventArgs e)
		{
			// try to parse
			try
			{
				// set the button disable
				this.btnSendGCode.Enabled = false;

				// get the move string
				this.m_strParseGCode = m_MDIMode.GetStrMove(this.textGCODE.Text);

				// set it back, if no exception 
				this.btnSendGCode.Enabled = true;
			}
			catch(Exception exce)
			{
				// set the button disable
				this.btnSendGCode.Enabled = false;
			}
		}

		/// <summary>
		/// The port is stored only when a machine answers on it; the box then shows the stored port.
		/// </summary>
		private void btnSetPortNumber_Click(object sender, System.EventArgs e)
		{
			// A box that holds no number stores nothing and shows the stored port again.
			int nPort;
			if (int.TryParse(this.textPortNumber.Text, out nPort))
				m_MDIMode.SetRegistryPortNumber(nPort, m_AInfo.Title);
			this.textPortNumber.Text = m_MDIMode.GetPortNumber(m_AInfo.Title).ToString();
		}

		private void btnSendFile_Click(object sender, System.EventArgs e)
		{
			m_MDIMode.AMCSendFile(this.textFilename.Text, "ICut", m_AInfo.Title);
		}
	}
}
