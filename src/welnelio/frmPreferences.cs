/*
 * A preferences dialog that keeps one setting, the command line download folder, in the registry
 * under the assembly title. The constructor fills the box from the registry, Browse replaces the
 * box text with a chosen folder, and Apply writes the box text back under the same value name.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using pritatra_registry;

namespace welnelio
{
	/// <summary>
	/// Summary description for frmPreferences.
	/// </summary>
	public class frmPreferences : System.Windows.Forms.Form
	{
		#region members
		// Registry
		private CAXYZReg m_Registry;

		// Version information
		private AssemblyInfo m_AInfo;

		private System.Windows.Forms.Button btnDefaultFolder;
		private System.Windows.Forms.FolderBrowserDialog folderBrowserDialog;
		private System.Windows.Forms.TextBox txtDownloadFolder;
		private System.Windows.Forms.Button btnApplyCommPort;
		private System.Windows.Forms.GroupBox grpDowloadFolder;
		private System.ComponentModel.Container components = null;
		#endregion

		public frmPreferences()
		{
			InitializeComponent();
			// ReadRegistry needs the text box, the title and the registry object, so it must run
			// after InitializeComponent and both of these.
			m_AInfo = new AssemblyInfo();
			m_Registry = new CAXYZReg();
			ReadRegistry();
		}

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
				// The dialog is not held by components, so it is disposed here; after Browse
				// clicks this is the last instance created.
				this.folderBrowserDialog.Dispose();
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
			this.txtDownloadFolder = new System.Windows.Forms.TextBox();
			this.btnDefaultFolder = new System.Windows.Forms.Button();
			this.folderBrowserDialog = new System.Windows.Forms.FolderBrowserDialog();
			this.btnApplyCommPort = new System.Windows.Forms.Button();
			this.grpDowloadFolder = new System.Windows.Forms.GroupBox();
			this.grpDowloadFolder.SuspendLayout();
			this.SuspendLayout();
			// 
			// txtDownloadFolder
			// 
			this.txtDownloadFolder.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.txtDownloadFolder.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.txtDownloadFolder.Location = new System.Drawing.Point(24, 32);
			this.txtDownloadFolder.Name = "txtDownloadFolder";
			this.txtDownloadFolder.Size = new System.Drawing.Size(224, 20);
			this.txtDownloadFolder.TabIndex = 1;
			this.txtDownloadFolder.Text = "Download Folder";
			// 
			// btnDefaultFolder
			// 
			this.btnDefaultFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
			this.btnDefaultFolder.Location = new System.Drawing.Point(264, 31);
			this.btnDefaultFolder.Name = "btnDefaultFolder";
			this.btnDefaultFolder.Size = new System.Drawing.Size(72, 23);
			this.btnDefaultFolder.TabIndex = 2;
			this.btnDefaultFolder.Text = "Browse...";
			this.btnDefaultFolder.Click += new System.EventHandler(this.btnDefaultFolder_Click);
			// 
			// btnApplyCommPort
			// 
			this.btnApplyCommPort.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.btnApplyCommPort.DialogResult = System.Windows.Forms.DialogResult.OK;
			this.btnApplyCommPort.Location = new System.Drawing.Point(155, 120);
			this.btnApplyCommPort.Name = "btnApplyCommPort";
			this.btnApplyCommPort.Size = new System.Drawing.Size(83, 23);
			this.btnApplyCommPort.TabIndex = 4;
			this.btnApplyCommPort.Text = "Apply";
			this.btnApplyCommPort.Click += new System.EventHandler(this.btnApplyCommPort_Click);
			// 
			// grpDowloadFolder
			// 
			this.grpDowloadFolder.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.grpDowloadFolder.Controls.Add(this.txtDownloadFolder);
			this.grpDowloadFolder.Controls.Add(this.btnDefaultFolder);
			this.grpDowloadFolder.Location = new System.Drawing.Point(16, 24);
			this.grpDowloadFolder.Name = "grpDowloadFolder";
			this.grpDowloadFolder.Size = new System.Drawing.Size(352, 72);
			this.grpDowloadFolder.TabIndex = 5;
			this.grpDowloadFolder.TabStop = false;
			this.grpDowloadFolder.Text = "Command Line Download Folder";
			// 
			// frmPreferences
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(392, 158);
			this.Controls.Add(this.btnApplyCommPort);
			this.Controls.Add(this.grpDowloadFolder);
			this.MaximizeBox = false;
			this.MaximumSize = new System.Drawing.Size(800, 200);
			this.MinimizeBox = false;
			this.MinimumSize = new System.Drawing.Size(400, 112);
			this.Name = "frmPreferences";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Preferences";
			this.grpDowloadFolder.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion


		// read Registry 
		private void ReadRegistry()
		{
			object objTemp;
			objTemp = this.txtDownloadFolder.Text;
			// The box's current text, the designer placeholder at construction, is passed as the
			// third argument.
			this.txtDownloadFolder.Text = m_Registry.ReadRegistry(m_AInfo.Title, "Download Folder", objTemp);
		}

		// change the Download Folder
		private void btnDefaultFolder_Click(object sender, System.EventArgs e)
		{
			// A fresh dialog replaces the designer instance on every click; the one it replaces is
			// disposed, and the last one is disposed with the form.
			this.folderBrowserDialog.Dispose();
			this.folderBrowserDialog = new FolderBrowserDialog();
			if(this.folderBrowserDialog.ShowDialog(this) == DialogResult.OK)
			{
				// set the default directory
				this.txtDownloadFolder.Text = this.folderBrowserDialog.SelectedPath;
			}
		}

		/// <summary>
		/// The button also carries DialogResult.OK, so in a modal dialog this click writes the
		/// folder and the form then closes.
		/// </summary>
		private void btnApplyCommPort_Click(object sender, System.EventArgs e)
		{
			object objTemp;
			// write the download folder to the registry
			objTemp = this.txtDownloadFolder.Text;
			// The title and value name match ReadRegistry, so the next dialog opens showing this
			// text.
			m_Registry.WriteRegistry(m_AInfo.Title, "Download Folder", objTemp);
		}
	}
}
