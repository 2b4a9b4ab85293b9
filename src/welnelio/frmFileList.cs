/*
 * Lists the files in the DNC download folder that match the DNC file extension, each with its size
 * in bytes, in a details-view list. Both settings are read through a new CAXYZReg on every access.
 * The extension falls back to *.nc when the registry returns null, but the folder has no fallback.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using pritatra_registry;
using System.IO;

namespace welnelio
{
    /// <summary>
    /// Summary description for frmFileList.
    /// </summary>
    public partial class frmFileList : System.Windows.Forms.Form
    {
        private System.Windows.Forms.ListView lstNCFiles;
        private System.Windows.Forms.ColumnHeader colFilename;
        private System.Windows.Forms.ColumnHeader colFileSize;
        private System.ComponentModel.Container components = null;

        #region constructor/destructor/ dialog initialization
        public frmFileList()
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
            this.lstNCFiles = new System.Windows.Forms.ListView();
            this.colFilename = new System.Windows.Forms.ColumnHeader();
            this.colFileSize = new System.Windows.Forms.ColumnHeader();
            this.SuspendLayout();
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
            this.lstNCFiles.Size = new System.Drawing.Size(292, 266);
            this.lstNCFiles.TabIndex = 0;
            this.lstNCFiles.View = System.Windows.Forms.View.Details;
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
            // frmFileList
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.ClientSize = new System.Drawing.Size(292, 266);
            this.Controls.Add(this.lstNCFiles);
            this.Name = "frmFileList";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "NC File List";
            this.Load += new System.EventHandler(this.frmFileList_Load);
            this.ResumeLayout(false);

        }
        #endregion

        #region get/set registry keys
        string ReadRegistry(string ValueName)
        {
            CAXYZReg Reg		= new CAXYZReg();
            return(Reg.ReadRegistry(ValueName, null));
        }

        void WriteRegistry(string ValueName, string strValue)
        {
            CAXYZReg Reg		= new CAXYZReg();
            Reg.WriteRegistry(ValueName, strValue);
        }

        string strDNCDownloadFolder
        {
            // Each get reads the registry again, so a value changed elsewhere is picked up on the
            // next access.
            get{return(ReadRegistry("DNC Download Folder"));}
            set{WriteRegistry("DNC Download Folder", value);}
        }

        string strDNCFileExtension
        {
            get
            {
                string strTemp				= ReadRegistry("DNC File Extension");
                if (null==strTemp)
                {
                    // Used when ReadRegistry returns null, as when no extension is stored;
                    // GetFiles then matches names ending in .nc.
                    strTemp					= "*.nc";
                }
                return(strTemp);
            }

            set{WriteRegistry("DNC File Extension", value);}
        }

        int NCFileCountInFolder
        {
            get
            {
                string strFolder	= strDNCDownloadFolder;
                string strFileExt	= strDNCFileExtension;
                // GetFiles throws if the folder is null, empty or missing, and it does not search
                // subfolders.
                string[] strFiles	= Directory.GetFiles(strFolder, strFileExt);
                return(strFiles.Length);
            }
        }
        #endregion

        /// <summary>
        /// Rows follow GetFiles' order, so a row's index is the file's index in the folder.
        /// </summary>
        private void frmFileList_Load(object sender, System.EventArgs e)
        {
            // The folder and the extension are each read from the registry once for this loop.
            foreach (string strFile in Directory.GetFiles(strDNCDownloadFolder, strDNCFileExtension))
            {
                ListViewItem lvi			= new ListViewItem(Path.GetFileName(strFile));
                // Size in bytes as a plain integer, so a 2 KB file shows as 2048.
                lvi.SubItems.Add(new FileInfo(strFile).Length.ToString());
                lstNCFiles.Items.Add(lvi);
            }
        }
    }
}
