/*
 * Lets the user choose an editor program, prefilling the path that CDefaultSettings reads on load.
 * OK stays disabled while the path box is empty. OK writes the path back through CDefaultSettings
 * and then closes the form with DialogResult.OK. Cancel closes the form through the button's own
 * DialogResult.
 */
using System;
using System.Windows.Forms;
using pritatra_registry;

namespace welnelio
{
	/// <summary>
	/// Chooses the external NC editor's program and stores it through CDefaultSettings; the
	/// caller starts the editor after OK.
	/// </summary>
	public partial class frmSelectEditor : System.Windows.Forms.Form
	{
		private CDefaultSettings m_Settings;

		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtEditorPath;
		private System.Windows.Forms.Button btnBrowse;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.OpenFileDialog openFileDialog;
		private System.ComponentModel.Container components;

		public frmSelectEditor()
		{
			InitializeComponent();

			m_Settings = new CDefaultSettings();
		}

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
			this.label1 = new System.Windows.Forms.Label();
			this.txtEditorPath = new System.Windows.Forms.TextBox();
			this.btnBrowse = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.btnCancel = new System.Windows.Forms.Button();
			this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
			this.SuspendLayout();
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(16, 16);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(200, 16);
			this.label1.TabIndex = 0;
			this.label1.Text = "Edit with this Program:";
			// 
			// txtEditorPath
			// 
			this.txtEditorPath.Location = new System.Drawing.Point(16, 36);
			this.txtEditorPath.Name = "txtEditorPath";
			this.txtEditorPath.Size = new System.Drawing.Size(280, 20);
			this.txtEditorPath.TabIndex = 1;
			this.txtEditorPath.Text = "";
			this.txtEditorPath.TextChanged += new System.EventHandler(this.txtEditorPath_TextChanged);
			// 
			// btnBrowse
			// 
			this.btnBrowse.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnBrowse.Location = new System.Drawing.Point(304, 34);
			this.btnBrowse.Name = "btnBrowse";
			this.btnBrowse.Size = new System.Drawing.Size(80, 23);
			this.btnBrowse.TabIndex = 2;
			this.btnBrowse.Text = "Browse";
			this.btnBrowse.Click += new System.EventHandler(this.btnBrowse_Click);
			// 
			// btnOK
			// 
			this.btnOK.Enabled = false;
			this.btnOK.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnOK.Location = new System.Drawing.Point(216, 72);
			this.btnOK.Name = "btnOK";
			this.btnOK.Size = new System.Drawing.Size(80, 23);
			this.btnOK.TabIndex = 3;
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// btnCancel
			// 
			this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btnCancel.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCancel.Location = new System.Drawing.Point(304, 72);
			this.btnCancel.Name = "btnCancel";
			this.btnCancel.Size = new System.Drawing.Size(80, 23);
			this.btnCancel.TabIndex = 4;
			this.btnCancel.Text = "Cancel";
			// 
			// openFileDialog
			// 
			this.openFileDialog.Filter = "Programs (*.exe)|*.exe|All Files (*.*)|*.*";
			this.openFileDialog.Title = "Select the NC Editor";
			// 
			// frmSelectEditor
			// 
			this.AcceptButton = this.btnOK;
			this.AutoScaleBaseSize = new System.Drawing.Size(6, 13);
			this.CancelButton = this.btnCancel;
			this.ClientSize = new System.Drawing.Size(400, 110);
			this.Controls.Add(this.btnCancel);
			this.Controls.Add(this.btnOK);
			this.Controls.Add(this.btnBrowse);
			this.Controls.Add(this.txtEditorPath);
			this.Controls.Add(this.label1);
			this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmSelectEditor";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Select NC Editor";
			this.Load += new System.EventHandler(this.frmSelectEditor_Load);
			this.ResumeLayout(false);

		}
		#endregion

		private void frmSelectEditor_Load(object sender, System.EventArgs e)
		{
			// The editor chosen before is offered again, so OK alone reuses it.
			m_Settings.ReadNCEditorPath();
			// Setting Text raises TextChanged, so a stored non-empty path enables OK at once.
			txtEditorPath.Text = m_Settings.NCEditorPath;
		}

		private void btnBrowse_Click(object sender, System.EventArgs e)
		{
			// If the file dialog is cancelled, the path already in the box is kept.
			if(openFileDialog.ShowDialog(this) == DialogResult.OK)
				txtEditorPath.Text = openFileDialog.FileName;
		}

		private void txtEditorPath_TextChanged(object sender, System.EventArgs e)
		{
			// Only an empty string disables OK; the path is not checked for existence.
			btnOK.Enabled = txtEditorPath.Text != "";
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			// The path is saved before DialogResult is set, because setting DialogResult closes
			// the modal form.
			m_Settings.NCEditorPath = txtEditorPath.Text;
			m_Settings.WriteNCEditorPath();
			this.DialogResult = DialogResult.OK;
		}
	}
}
