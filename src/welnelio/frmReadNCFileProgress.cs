/*
 * A small window for showing progress while an NC file is read, with a progress bar docked at the
 * top and a status bar below it. Both controls are public, so the code reading the file sets their
 * values and text directly; the form's own load handler does nothing.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace welnelio
{
    /// <summary>
    /// Summary description for frmReadNCFileProgress.
    /// </summary>
    public class frmReadNCFileProgress : System.Windows.Forms.Form
    {
        /// <summary>
        /// Public so a caller can write status text straight into it.
        /// </summary>
        public System.Windows.Forms.StatusBar statusReadNCFile;
        public System.Windows.Forms.ProgressBar progressReadNCFile;
        private System.ComponentModel.Container components = null;

        #region constructor/destructor/ dialog initialization
        public frmReadNCFileProgress()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }
        #region dispose
        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
                if (components != null)
                    components.Dispose();

            base.Dispose(disposing);
        }
        #endregion
        #endregion
        #region Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.statusReadNCFile = new System.Windows.Forms.StatusBar();
            this.progressReadNCFile = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // statusReadNCFile
            // 
            this.statusReadNCFile.Location = new System.Drawing.Point(0, 22);
            this.statusReadNCFile.Name = "statusReadNCFile";
            this.statusReadNCFile.Size = new System.Drawing.Size(256, 16);
            this.statusReadNCFile.TabIndex = 1;
            // 
            // progressReadNCFile
            // 
            this.progressReadNCFile.Dock = System.Windows.Forms.DockStyle.Top;
            this.progressReadNCFile.Location = new System.Drawing.Point(0, -1);
            this.progressReadNCFile.Name = "progressReadNCFile";
            this.progressReadNCFile.Size = new System.Drawing.Size(256, 23);
            this.progressReadNCFile.TabIndex = 2;
            // 
            // frmReadNCFileProgress
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(256, 38);
            this.Controls.Add(this.progressReadNCFile);
            this.Controls.Add(this.statusReadNCFile);
            this.Name = "frmReadNCFileProgress";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Reading NC File....";
            this.Load += new System.EventHandler(this.frmReadNCFileProgress_Load);
            this.ResumeLayout(false);

        }
        #endregion

        private void frmReadNCFileProgress_Load(object sender, System.EventArgs e)
        {

        }
    }
}
