/*
 * Shows a button and a picture box. On form load, the image for the picture box comes from the
 * form's own embedded resources under the name pictureBox1.Image.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;
using System.IO;
using System.Resources;

namespace welnelio
{
    /// <summary>
    /// Summary description for frmDNC.
    /// </summary>
    public partial class frmDNC : System.Windows.Forms.Form
    {
        Assembly _assembly;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.PictureBox pictureBox1;
        Stream _imageStream;

        private System.ComponentModel.Container components = null;
        #region constructor/destructor/ dialog initialization
        public frmDNC()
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
        #region InitializeComponent
        private void InitializeComponent()
        {
            this.button1 = new System.Windows.Forms.Button();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.SuspendLayout();
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(32, 184);
            this.button1.Name = "button1";
            this.button1.TabIndex = 0;
            this.button1.Text = "button1";
            // 
            // pictureBox1
            // 
            this.pictureBox1.Location = new System.Drawing.Point(152, 192);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.TabIndex = 1;
            this.pictureBox1.TabStop = false;
            // 
            // frmDNC
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.button1);
            this.Name = "frmDNC";
            this.Text = "frmDNC";
            this.Load += new System.EventHandler(this.frmDNC_Load);
            this.ResumeLayout(false);

        }
        #endregion

        private void frmDNC_Load(object sender, System.EventArgs e)
        {
            _assembly = Assembly.GetExecutingAssembly();
            // The base name is the class's full name, which must match an embedded .resources
            // name, or GetObject throws MissingManifestResourceException.
            ResourceManager resources = new ResourceManager(typeof(frmDNC).FullName, _assembly);
            // GetObject returns null for a missing name, which leaves the box empty; an object
            // that is not an image makes the cast throw.
            pictureBox1.Image = (Image)resources.GetObject("pictureBox1.Image");
        }
    }
}
