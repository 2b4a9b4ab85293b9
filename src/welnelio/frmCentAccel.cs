/*
 * Loads the centripetal acceleration limits from a CCentAccel into five text boxes and a check
 * box. Apply parses them back, writes them to the registry and closes the form. Return closes
 * without saving.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using galtarex;

namespace welnelio
{
	/// <summary>
	/// Edits the centripetal acceleration settings (CCentAccel) and saves them in the registry;
	/// the caller re-reads them when the dialog closes.
	/// </summary>
	public class frmCentAccel : System.Windows.Forms.Form
	{
		private CCentAccel m_CentAccel;

		private System.Windows.Forms.Label lblMinRadius;
		private System.Windows.Forms.Label lblMaxRadius;
		private System.Windows.Forms.Label lblMinFeedRate;
		private System.Windows.Forms.Label lblMaxFeedRate;
		private System.Windows.Forms.Label lblLinearAccel;
		private System.Windows.Forms.TextBox txtMinRadius;
		private System.Windows.Forms.TextBox txtMaxRadius;
		private System.Windows.Forms.TextBox txtMinFeedRate;
		private System.Windows.Forms.TextBox txtMaxFeedRate;
		private System.Windows.Forms.TextBox txtLinearAccel;
		private System.Windows.Forms.CheckBox chkApplyFlag;
		private System.Windows.Forms.Button btnCentAccelApply;
		private System.Windows.Forms.Button btnCentAccelReturn;

		public frmCentAccel()
		{
			InitializeComponent();

			m_CentAccel = new CCentAccel();
		}

		private void InitializeComponent()
		{
			this.lblMinRadius = new System.Windows.Forms.Label();
			this.lblMaxRadius = new System.Windows.Forms.Label();
			this.lblMinFeedRate = new System.Windows.Forms.Label();
			this.lblMaxFeedRate = new System.Windows.Forms.Label();
			this.lblLinearAccel = new System.Windows.Forms.Label();
			this.txtMinRadius = new System.Windows.Forms.TextBox();
			this.txtMaxRadius = new System.Windows.Forms.TextBox();
			this.txtMinFeedRate = new System.Windows.Forms.TextBox();
			this.txtMaxFeedRate = new System.Windows.Forms.TextBox();
			this.txtLinearAccel = new System.Windows.Forms.TextBox();
			this.chkApplyFlag = new System.Windows.Forms.CheckBox();
			this.btnCentAccelApply = new System.Windows.Forms.Button();
			this.btnCentAccelReturn = new System.Windows.Forms.Button();
			this.SuspendLayout();
			Label[] labels = {this.lblMinRadius, this.lblMaxRadius, this.lblMinFeedRate, this.lblMaxFeedRate, this.lblLinearAccel};
			TextBox[] boxes = {this.txtMinRadius, this.txtMaxRadius, this.txtMinFeedRate, this.txtMaxFeedRate, this.txtLinearAccel};
			string[] texts = {"Minimum Radius", "Maximum Radius", "Minimum Feed Rate", "Maximum Feed Rate", "Linear Acceleration"};
			for (int i = 0; i < labels.Length; i++)
			{
				labels[i].Location = new System.Drawing.Point(16, 16 + 28 * i);
				labels[i].Size = new System.Drawing.Size(128, 20);
				labels[i].Text = texts[i];
				boxes[i].Location = new System.Drawing.Point(152, 16 + 28 * i);
				boxes[i].Size = new System.Drawing.Size(96, 20);
				boxes[i].TabIndex = i;
			}
			this.lblMinRadius.Name = "lblMinRadius";
			this.lblMaxRadius.Name = "lblMaxRadius";
			this.lblMinFeedRate.Name = "lblMinFeedRate";
			this.lblMaxFeedRate.Name = "lblMaxFeedRate";
			this.lblLinearAccel.Name = "lblLinearAccel";
			this.txtMinRadius.Name = "txtMinRadius";
			this.txtMaxRadius.Name = "txtMaxRadius";
			this.txtMinFeedRate.Name = "txtMinFeedRate";
			this.txtMaxFeedRate.Name = "txtMaxFeedRate";
			this.txtLinearAccel.Name = "txtLinearAccel";
			// 
			// chkApplyFlag
			// 
			this.chkApplyFlag.Location = new System.Drawing.Point(16, 156);
			this.chkApplyFlag.Name = "chkApplyFlag";
			this.chkApplyFlag.Size = new System.Drawing.Size(232, 20);
			this.chkApplyFlag.TabIndex = 5;
			this.chkApplyFlag.Text = "Apply Centripetal Acceleration";
			// 
			// btnCentAccelApply
			// 
			this.btnCentAccelApply.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCentAccelApply.Location = new System.Drawing.Point(16, 188);
			this.btnCentAccelApply.Name = "btnCentAccelApply";
			this.btnCentAccelApply.Size = new System.Drawing.Size(96, 23);
			this.btnCentAccelApply.TabIndex = 6;
			this.btnCentAccelApply.Text = "Apply";
			this.btnCentAccelApply.Click += new System.EventHandler(this.btnCentAccelApply_Click);
			// 
			// btnCentAccelReturn
			// 
			this.btnCentAccelReturn.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this.btnCentAccelReturn.Location = new System.Drawing.Point(152, 188);
			this.btnCentAccelReturn.Name = "btnCentAccelReturn";
			this.btnCentAccelReturn.Size = new System.Drawing.Size(96, 23);
			this.btnCentAccelReturn.TabIndex = 7;
			this.btnCentAccelReturn.Text = "Return";
			this.btnCentAccelReturn.Click += new System.EventHandler(this.btnCentAccelReturn_Click);
			// 
			// frmCentAccel
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.ClientSize = new System.Drawing.Size(266, 226);
			this.Controls.AddRange(labels);
			this.Controls.AddRange(boxes);
			this.Controls.AddRange(new System.Windows.Forms.Control[] {this.chkApplyFlag, this.btnCentAccelApply, this.btnCentAccelReturn});
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "frmCentAccel";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Centripetal Acceleration";
			this.Load += new System.EventHandler(this.frmCentAccel_Load);
			this.ResumeLayout(false);
		}

		/// <summary>
		/// Owner must be set before the form loads, since its icon is copied here.
		/// </summary>
		private void frmCentAccel_Load(object sender, System.EventArgs e)
		{
			// application icon
			this.Icon = this.Owner.Icon;

			txtMinRadius.Text = string.Format("{0:0.000}", m_CentAccel.MinRadius);
			txtMaxRadius.Text = string.Format("{0:0.000}", m_CentAccel.MaxRadius);
			txtMinFeedRate.Text = string.Format("{0:0.000}", m_CentAccel.MinFeedRate);
			txtMaxFeedRate.Text = string.Format("{0:0.000}", m_CentAccel.MaxFeedRate);
			txtLinearAccel.Text = string.Format("{0:0.000}", m_CentAccel.LinearAcceleration);
			chkApplyFlag.Checked = m_CentAccel.ApplyFlag;
		}

		/// <summary>
		/// Saves the values and closes; a value that is not a number is reported and nothing is
		/// saved.
		/// </summary>
		private void btnCentAccelApply_Click(object sender, System.EventArgs e)
		{
			// The fields are assigned one at a time, so a bad fourth box leaves the first three
			// already changed. An empty box also throws FormatException.
			try
			{
				m_CentAccel.MinRadius = Convert.ToDouble(txtMinRadius.Text);
				m_CentAccel.MaxRadius = Convert.ToDouble(txtMaxRadius.Text);
				m_CentAccel.MinFeedRate = Convert.ToDouble(txtMinFeedRate.Text);
				m_CentAccel.MaxFeedRate = Convert.ToDouble(txtMaxFeedRate.Text);
				m_CentAccel.LinearAcceleration = Convert.ToDouble(txtLinearAccel.Text);
			}
			catch (FormatException)
			{
				// Reloads every value from the registry, replacing the partial edit before the
				// message.
				m_CentAccel.ReadCentAccelFromRegistry();
				MessageBox.Show("Please enter numbers only.", "Centripetal Acceleration", MessageBoxButtons.OK, MessageBoxIcon.Error);
				return;
			}
			// This runs only after all five numbers parse, so nothing is written on a format
			// error.
			m_CentAccel.ApplyFlag = chkApplyFlag.Checked;
			m_CentAccel.WriteCentAccelToRegistry();
			this.Close();
		}

		/// <summary>
		/// Closes without writing anything.
		/// </summary>
		private void btnCentAccelReturn_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}
	}
}
