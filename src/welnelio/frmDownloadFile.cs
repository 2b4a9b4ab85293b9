using System.Drawing;
using System.IO;
using System.Windows.Forms;
using System.ComponentModel;

namespace welnelio
{
    /// <summary>
    /// Summary description for frmDownloadFile.
    /// </summary>
    public class frmDownloadFile : System.Windows.Forms.Form
    {
        private System.ComponentModel.Container components = null;
        #region constructor/destructor/ dialog initialization
        public frmDownloadFile()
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
            // components stays null because nothing is created in InitializeComponent.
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
            // 
            // frmDownloadFile
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Name = "frmDownloadFile";
            this.Text = "Download File";

        }
        #endregion

    }
}
