using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace welnelio
{
	/// <summary>
	/// Summary description for frmTaskProgress.
	/// </summary>
	public class frmTaskProgress : System.Windows.Forms.Form
	{
		/// <summary>
		/// Both bars are public so the caller can update them directly. Step is 1, so each
		/// PerformStep advances the bar by one.
		/// </summary>
		public System.Windows.Forms.ProgressBar progressBar;
		public System.Windows.Forms.StatusBar statusBar;
		private System.ComponentModel.Container components = null;
		
		public frmTaskProgress()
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
			this.statusBar = new System.Windows.Forms.StatusBar();
			this.progressBar = new System.Windows.Forms.ProgressBar();
			this.SuspendLayout();
			// 
			// statusBar
			// 
			this.statusBar.Location = new System.Drawing.Point(0, 16);
			this.statusBar.Name = "statusBar";
			this.statusBar.Size = new System.Drawing.Size(336, 22);
			this.statusBar.SizingGrip = false;
			this.statusBar.TabIndex = 0;
			// 
			// progressBar
			// 
			this.progressBar.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.progressBar.Location = new System.Drawing.Point(0, -7);
			this.progressBar.Name = "progressBar";
			this.progressBar.Size = new System.Drawing.Size(336, 23);
			this.progressBar.Step = 1;
			this.progressBar.TabIndex = 1;
			// 
			// frmTaskProgress
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(336, 38);
			this.ControlBox = false;
			this.Controls.Add(this.progressBar);
			this.Controls.Add(this.statusBar);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmTaskProgress";
			this.Text = "frmTaskProgress";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
