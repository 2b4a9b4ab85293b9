/*
 * A form lists the files in a folder, with each file's name and size. The folder and the file
 * pattern are read from the registry on every access. Selecting a row looks the folder up again
 * and keeps the full path at the row's index. Edit File hides the form and asks for an editor in a
 * modal dialog. On OK it starts the configured editor on the kept path, waits for the editor to
 * exit, and then shows the form again.
 */
using System;
using System.Drawing;
using System.Diagnostics;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace welnelio
{
	/// <summary>
	/// Summary description for frmShowNCFiles.
	/// </summary>
	public partial class frmShowNCFiles : System.Windows.Forms.Form
	{
		private System.Windows.Forms.Button btnShowConversion;
		private System.Windows.Forms.Button btnAMCSendHelp;
		private System.Windows.Forms.Button btnAMCSendReturn;
		private System.Windows.Forms.Button btn4;
		private System.Windows.Forms.Button btnEditFile;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.ListView lstNCFiles;
		private System.Windows.Forms.ColumnHeader colFilename;
		private System.Windows.Forms.ColumnHeader colFileSize;
		
		
		
		/// <summary>
		/// Full path of the last selected row, set by lstNCFiles_SelectedIndexChanged and passed to
		/// the editor by btnEditFile_Click; null until a row is selected.
		/// </summary>
		private string m_strFullPath;
		private System.Windows.Forms.Button btnSendDNCFile;

		private System.ComponentModel.Container components = null;

		public frmShowNCFiles()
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
				if (components != null) 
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
			this.btnSendDNCFile = new System.Windows.Forms.Button();
			this.btnShowConversion = new System.Windows.Forms.Button();
			this.btnAMCSendHelp = new System.Windows.Forms.Button();
			this.btnAMCSendReturn = new System.Windows.Forms.Button();
			this.btn4 = new System.Windows.Forms.Button();
			this.btnEditFile = new System.Windows.Forms.Button();
			this.panel1 = new System.Windows.Forms.Panel();
			this.lstNCFiles = new System.Windows.Forms.ListView();
			this.colFilename = new System.Windows.Forms.ColumnHeader();
			this.colFileSize = new System.Windows.Forms.ColumnHeader();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnSendDNCFile
			// 
			this.btnSendDNCFile.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnSendDNCFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnSendDNCFile.Location = new System.Drawing.Point(32, 104);
			this.btnSendDNCFile.Name = "btnSendDNCFile";
			this.btnSendDNCFile.Size = new System.Drawing.Size(150, 23);
			this.btnSendDNCFile.TabIndex = 31;
			this.btnSendDNCFile.Text = "Send/ Run DNC File";
			this.btnSendDNCFile.Click += new System.EventHandler(this.btnSendDNCFile_Click);
			// 
			// btnShowConversion
			// 
			this.btnShowConversion.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnShowConversion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnShowConversion.Location = new System.Drawing.Point(32, 72);
			this.btnShowConversion.Name = "btnShowConversion";
			this.btnShowConversion.Size = new System.Drawing.Size(150, 23);
			this.btnShowConversion.TabIndex = 30;
			this.btnShowConversion.Text = "Show Conversion";
			this.btnShowConversion.Visible = false;
			this.btnShowConversion.Click += new System.EventHandler(this.btnShowConversion_Click);
			// 
			// btnAMCSendHelp
			// 
			this.btnAMCSendHelp.Enabled = false;
			this.btnAMCSendHelp.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnAMCSendHelp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnAMCSendHelp.Location = new System.Drawing.Point(32, 168);
			this.btnAMCSendHelp.Name = "btnAMCSendHelp";
			this.btnAMCSendHelp.Size = new System.Drawing.Size(150, 23);
			this.btnAMCSendHelp.TabIndex = 28;
			this.btnAMCSendHelp.Text = "Help";
			// 
			// btnAMCSendReturn
			// 
			this.btnAMCSendReturn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnAMCSendReturn.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnAMCSendReturn.Location = new System.Drawing.Point(32, 200);
			this.btnAMCSendReturn.Name = "btnAMCSendReturn";
			this.btnAMCSendReturn.Size = new System.Drawing.Size(150, 23);
			this.btnAMCSendReturn.TabIndex = 29;
			this.btnAMCSendReturn.Text = "Return";
			this.btnAMCSendReturn.Click += new System.EventHandler(this.btnAMCSendReturn_Click);
			// 
			// btn4
			// 
			this.btn4.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btn4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btn4.Location = new System.Drawing.Point(32, 136);
			this.btn4.Name = "btn4";
			this.btn4.Size = new System.Drawing.Size(150, 23);
			this.btn4.TabIndex = 27;
			this.btn4.Visible = false;
			// 
			// btnEditFile
			// 
			this.btnEditFile.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnEditFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.btnEditFile.Location = new System.Drawing.Point(32, 40);
			this.btnEditFile.Name = "btnEditFile";
			this.btnEditFile.Size = new System.Drawing.Size(150, 23);
			this.btnEditFile.TabIndex = 32;
			this.btnEditFile.Text = "Edit File";
			this.btnEditFile.Click += new System.EventHandler(this.btnEditFile_Click);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.lstNCFiles);
			this.panel1.Location = new System.Drawing.Point(208, 16);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(296, 256);
			this.panel1.TabIndex = 33;
			// 
			// lstNCFiles
			// 
			this.lstNCFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
																						 this.colFilename,
																						 this.colFileSize});
			this.lstNCFiles.Dock = System.Windows.Forms.DockStyle.Fill;
			this.lstNCFiles.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lstNCFiles.Location = new System.Drawing.Point(0, 0);
			this.lstNCFiles.Name = "lstNCFiles";
			this.lstNCFiles.Size = new System.Drawing.Size(296, 256);
			this.lstNCFiles.TabIndex = 1;
			this.lstNCFiles.View = System.Windows.Forms.View.Details;
			this.lstNCFiles.SelectedIndexChanged += new System.EventHandler(this.lstNCFiles_SelectedIndexChanged);
			// 
			// colFilename
			// 
			this.colFilename.Text = "Filename";
			this.colFilename.Width = 180;
			// 
			// colFileSize
			// 
			this.colFileSize.Text = "Size";
			this.colFileSize.Width = 100;
			// 
			// frmShowNCFiles
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(522, 286);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.btnSendDNCFile);
			this.Controls.Add(this.btnShowConversion);
			this.Controls.Add(this.btnAMCSendHelp);
			this.Controls.Add(this.btnAMCSendReturn);
			this.Controls.Add(this.btn4);
			this.Controls.Add(this.btnEditFile);
			this.Name = "frmShowNCFiles";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "frmShowNCFiles";
			this.Load += new System.EventHandler(this.frmShowNCFiles_Load);
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		#region Registry Settings


		private string ReadRegistry(string ValueName)
		{
			// Each call makes a new registry helper, so nothing is cached between reads; the
			// second argument is passed as null.
			return new pritatra_registry.CAXYZReg().ReadRegistry(ValueName,null);
		}


		private void WriteRegistry(string ValueName, string strValue)
		{
			new pritatra_registry.CAXYZReg().WriteRegistry(ValueName, strValue);
		}


		////////////////////////////////////////////////////////////////////
		// Key: DNC Download Folder - The Folder where DNC uploads
		private string strDNCDownloadFolder
		{
			// Read afresh on every get, so a registry change shows up on the next folder listing.
			get 
			{
				return ReadRegistry("DNC Download Folder");
			}
			set
			{
				WriteRegistry("DNC Download Folder", value);
			}

		}

		////////////////////////////////////////////////////////////////////
		// Key: DNC File Extension - The file Extension When DNC uploads
		private string strDNCFileExtension
		{
			get 
			{
				string sReg = ReadRegistry("DNC File Extension");
				// When the value is absent, the pattern falls back to "*.nc", so a folder holding
				// a.nc and b.txt lists only a.nc.
				if(null == sReg)
				{
					sReg = "*.nc";
				}
				return sReg;
			}
			set 
			{
				WriteRegistry("DNC File Extension", value);
			}
									
		}


		////////////////////////////////////////////////////////////////////
		// Number of NC files in the download folder
		private int NCFileCountInFolder
		{
			get 
			{
				// Counts matching files with the same folder and pattern as the list, e.g. two .nc
				// files give 2.
				string[] strFiles	= Directory.GetFiles(strDNCDownloadFolder, strDNCFileExtension);
				return strFiles.Length;
			}
		}




		#endregion


		private void btnEditFile_Click(object sender, System.EventArgs e)
		{
			// The form stays hidden through both the editor choice and the editor run.
			this.Hide();
			if(new frmSelectEditor().ShowDialog(this) ==  DialogResult.OK)
			{
				pritatra_registry.CDefaultSettings oIni = new  pritatra_registry.CDefaultSettings();
				// The editor path is loaded only after the dialog closes with OK, so a choice made
				// in that dialog is used.
				oIni.ReadNCEditorPath();
				ProcessStartInfo psi = new ProcessStartInfo(oIni.NCEditorPath);
				psi.WindowStyle = ProcessWindowStyle.Maximized;
				// need the " "  because of spaces in path name..."C:\Program Files\PRITATRA\Editor.exe"  c:\spaces file name.nc
				psi.Arguments = string.Format(@"""{0}""", m_strFullPath);
				// An editor that cannot be started is reported, and the form is shown again below.
				try
				{
					using (Process p = Process.Start(psi))
					{
						// Both waits block the form's thread until the editor closes, so the form
						// comes back only afterwards.
						p.WaitForInputIdle();
						p.WaitForExit();
					}
				}
				catch (Exception exc)
				{
					MessageBox.Show(exc.Message, "NC Editor Not Started", MessageBoxButtons.OK, MessageBoxIcon.Error);
				}
			}
			// Reached after a cancel, a failed start or the editor's exit alike.
			this.BringToFront();
			this.Show();
			
		}

		private void lstNCFiles_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			int nWhich			= lstNCFiles.FocusedItem.Index;
			string[] strFiles	= Directory.GetFiles(strDNCDownloadFolder, strDNCFileExtension);
			// The focused row's index selects from a fresh listing, e.g. row 2 takes the third
			// path GetFiles returns.
			m_strFullPath		= strFiles[nWhich];
			System.Diagnostics.Trace.WriteLine(string.Format("Index={0} {1}", nWhich, m_strFullPath));
		}

		/// <summary>
		/// Rows follow GetFiles' order, as lstNCFiles_SelectedIndexChanged maps a row back by index.
		/// </summary>
		private void frmShowNCFiles_Load(object sender, System.EventArgs e)
		{
			foreach (string strFile in Directory.GetFiles(strDNCDownloadFolder, strDNCFileExtension))
			{
				ListViewItem lvi	= new ListViewItem(Path.GetFileName(strFile));
				// The size column shows FileInfo.Length in bytes as a plain number, e.g. 1536.
				lvi.SubItems.Add(new FileInfo(strFile).Length.ToString());
				lstNCFiles.Items.Add(lvi);
			}
		}

		private void btnAMCSendReturn_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		private void btnShowConversion_Click(object sender, System.EventArgs e)
		{
			
		}

		private void btnSendDNCFile_Click(object sender, System.EventArgs e)
		{
		}

	}
}
