/*
 * Shows download progress at two levels: one bar and label for shapes, and another for the blocks
 * within the current shape. A caller sets TotalShapes and TotalBlocks, which set each bar's
 * maximum and reset it to 0, and then sets ShapeNum and BlockNum as items go out. Every setter
 * calls Refresh, so the window repaints at once instead of waiting for the message loop. The
 * Closing handler cancels any close unless m_bCloseDlg is true.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace welnelio
{
    /// <summary>
    /// Summary description for frmDNCDownloadProgress.
    /// </summary>
    public partial class frmDNCDownloadProgress : System.Windows.Forms.Form
    {
        #region member data
        int										m_nTotalShapes;
        int										m_nTotalBlocks;
        int										m_nShapeNum;
        int										m_nBlockNum;
        bool									m_bCloseDlg;
        private System.Windows.Forms.Label lblShapeStatus;
        private System.Windows.Forms.Label lblBlockStatus;
        private System.Windows.Forms.ProgressBar progressBarShape;
        private System.Windows.Forms.ProgressBar progressBarBlock;
        private System.ComponentModel.Container components = null;
        #endregion
        #region constructor/destructor/ dialog initialization
        public frmDNCDownloadProgress()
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
        #region clearing dialog for closing
        public int TotalBlocks
        {
            set
            {
                // Set this for each shape before its BlockNum values, because the new maximum
                // resets the bar to 0; the block label is not rewritten here and keeps its old
                // text until the next BlockNum.
                m_nTotalBlocks						= value; 
                progressBarBlock.Maximum			= value;
                progressBarBlock.Value				= 0;
                progressBarBlock.Show();
                progressBarBlock.Refresh();
                Refresh();
            }
        }

        public int TotalShapes
        {
            set
            {
                m_nTotalShapes						= value;
                progressBarShape.Maximum			= value;
                progressBarShape.Value				= 0;
                lblShapeStatus.Text					= string.Format("Shape 0 of {0}", value);
                Refresh();
            }
        }

        /// <summary>
        /// Shapes sent so far, counted from one.
        /// </summary>
        public int ShapeNum
        {
            set
            {
                m_nShapeNum							= value;
                // The value must lie between the bar's Minimum of 0 and the Maximum set by
                // TotalShapes, or ProgressBar throws ArgumentOutOfRangeException; with 5 shapes, 0
                // to 5 are valid.
                progressBarShape.Value				= value;
                lblShapeStatus.Text					= string.Format("Shape {0} of {1}", m_nShapeNum, m_nTotalShapes);
                Refresh();
            }
        }

        /// <summary>
        /// Blocks of the current shape sent so far, counted from one.
        /// </summary>
        public int BlockNum
        {
            set
            {
                m_nBlockNum							= value;
                // The same range rule applies, bounded by the TotalBlocks of the current shape.
                progressBarBlock.Value				= value;
                lblBlockStatus.Text					= string.Format("Block {0} of {1}", m_nBlockNum, m_nTotalBlocks);
                Refresh();
            }
        }

        private void frmDNCDownloadProgress_Load(object sender, System.EventArgs e)
        {
            // If nothing was set before the form loaded, both counters are still 0 and the label
            // reads Block 0 of 0.
            lblBlockStatus.Text					= string.Format("Block {0} of {1}", m_nBlockNum, m_nTotalBlocks);
        }

        private void frmDNCDownloadProgress_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Every close, the title bar's close button included, is cancelled while m_bCloseDlg
            // is false.
            e.Cancel							= (!m_bCloseDlg);
        }
        #endregion
        #region Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(frmDNCDownloadProgress));
            this.lblShapeStatus = new System.Windows.Forms.Label();
            this.lblBlockStatus = new System.Windows.Forms.Label();
            this.progressBarShape = new System.Windows.Forms.ProgressBar();
            this.progressBarBlock = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // lblShapeStatus
            // 
            this.lblShapeStatus.AutoSize = true;
            this.lblShapeStatus.Location = new System.Drawing.Point(16, 12);
            this.lblShapeStatus.Name = "lblShapeStatus";
            this.lblShapeStatus.Size = new System.Drawing.Size(8, 16);
            this.lblShapeStatus.TabIndex = 0;
            this.lblShapeStatus.Text = "f";
            // 
            // lblBlockStatus
            // 
            this.lblBlockStatus.AutoSize = true;
            this.lblBlockStatus.Location = new System.Drawing.Point(16, 72);
            this.lblBlockStatus.Name = "lblBlockStatus";
            this.lblBlockStatus.Size = new System.Drawing.Size(8, 16);
            this.lblBlockStatus.TabIndex = 5;
            this.lblBlockStatus.Text = "f";
            // 
            // progressBarShape
            // 
            this.progressBarShape.Location = new System.Drawing.Point(11, 32);
            this.progressBarShape.Name = "progressBarShape";
            this.progressBarShape.Size = new System.Drawing.Size(232, 16);
            this.progressBarShape.TabIndex = 6;
            // 
            // progressBarBlock
            // 
            this.progressBarBlock.Location = new System.Drawing.Point(11, 92);
            this.progressBarBlock.Name = "progressBarBlock";
            this.progressBarBlock.Size = new System.Drawing.Size(232, 16);
            this.progressBarBlock.TabIndex = 7;
            // 
            // frmDNCDownloadProgress
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(6, 13);
            this.ClientSize = new System.Drawing.Size(254, 124);
            this.Controls.Add(this.progressBarBlock);
            this.Controls.Add(this.progressBarShape);
            this.Controls.Add(this.lblBlockStatus);
            this.Controls.Add(this.lblShapeStatus);
            this.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmDNCDownloadProgress";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "frmDNCDownloadProgress";
            this.Closing += new System.ComponentModel.CancelEventHandler(this.frmDNCDownloadProgress_Closing);
            this.Load += new System.EventHandler(this.frmDNCDownloadProgress_Load);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
