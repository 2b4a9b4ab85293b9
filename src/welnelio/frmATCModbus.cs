using System;
using System.Drawing;
using System.Windows.Forms;
using garnobex;
using pritatra_registry;

using System.Diagnostics;

namespace welnelio
{
	/// <summary>
	/// Summary description for frmATCModbus.
	/// </summary>
	public partial class frmATCModbus : System.Windows.Forms.Form
	{
		int							m_nPort;
		int							m_nFlashID;
		string						m_strMachineName;
		CAXYZReg					m_Registry;
		AssemblyInfo				m_AInfo;
		Rs232_MODBUS				m_Rs232MODBUS;

		private System.Windows.Forms.Label lblDeviceAddress;
		private System.Windows.Forms.TextBox txtToolSpacing;
		private System.Windows.Forms.NumericUpDown nudDeviceAddress;
		private System.Windows.Forms.TextBox txtModBusOperation;
		private System.Windows.Forms.TextBox txtAMCCommand;
		private System.Windows.Forms.ComboBox cbxToolLoaded;
		private System.Windows.Forms.StatusBar statusComm;
		private System.Windows.Forms.Button btnMonitorAMCATC;
		private elretix.CModBusATC m_ModBusATC;
		private System.Windows.Forms.Timer tmrReadCommPort;
		private System.Windows.Forms.Button btnAMCPortSettings;
		private System.Windows.Forms.Button btnRunATCModBus;
		private System.Windows.Forms.Button btnMonitorReturn;
		private System.Windows.Forms.Button btnModBusHelp;
		private System.Windows.Forms.Button btnMonitorSetFolder;
		private System.Windows.Forms.Button btnMonitorSave;
        private System.ComponentModel.IContainer components;
		private System.Windows.Forms.CheckBox chkJawsOpen;
		private System.Windows.Forms.Label lblToolLoaded;
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.Label lblT1toSensorXOffset;
		private System.Windows.Forms.TextBox txtT1toSensorXOffset;
		private System.Windows.Forms.TextBox txtT1toSensorYOffset;
		private System.Windows.Forms.Label lblT1toSensorYOffset;
		private System.Windows.Forms.TextBox txtT1toSensorZOffset;
		private System.Windows.Forms.Label lblT1toSensorZOffset;
		private System.Windows.Forms.CheckBox chkDoorOpen;
		private System.Windows.Forms.CheckBox chkBrushFootOpen;
		private System.Windows.Forms.Panel panelATC;
		private System.Windows.Forms.Label lblToolSpacing;
		#region constructor/destructor/ dialog initialization
		public frmATCModbus()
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
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if( components != null )
					components.Dispose();
			}
			base.Dispose(disposing);
		}
		#endregion
		#endregion
		#region get com port number
		int GetPortNumber()
		{
			return(Convert.ToInt32(m_Registry.ReadRegistry(m_AInfo.Title, "CommPort", 1)));
		}
		#endregion
		#region btn Closed for comm port change
		private void btnAMCPortSettings_Click(object sender, System.EventArgs e)
		{
			frmCommPortSettings PortClosed = new frmCommPortSettings();
			PortClosed.ShowDialog(this);
		}
		#endregion
		#region load
		private void frmATCModbus_Load(object sender, System.EventArgs e)
		{
			// Owner.Icon throws NullReferenceException unless this form is shown with an owner,
			// e.g. ShowDialog(parent).
			Icon = Owner.Icon;
			// These objects exist only after Load, so the run buttons depend on the form having
			// been shown.
			m_Registry		= new CAXYZReg();
			m_Rs232MODBUS	= new Rs232_MODBUS();
			m_AInfo			= new AssemblyInfo();
		}
		#endregion
		#region update
		/// <summary>
		/// This hides Control.Update, so the call in RunATCModBus reaches this method. Before the
		/// first run m_ModBusATC is null and nothing is shown.
		/// </summary>
		private void Update()
		{
			if (m_ModBusATC != null)
			{
				this.Text							= string.Format("{0}:{1}", m_ModBusATC.OperationName, m_ModBusATC.Sequence);
				// Throws ArgumentOutOfRangeException if the address falls outside the control's
				// Minimum..Maximum.
				nudDeviceAddress.Value				= (decimal)m_ModBusATC.DeviceAddress;
				// Setting Checked raises chkJawsOpen_CheckedChanged when the value changes, which
				// writes JawsOpen back to m_ModBusATC.
				chkJawsOpen.Checked					= m_ModBusATC.JawsOpen;
				// ToolLoaded must be -1 or a valid item index, or SelectedIndex throws.
				cbxToolLoaded.SelectedIndex			= m_ModBusATC.ToolLoaded;
				// Offsets are shown to three decimals, e.g. 1.5 becomes "1.500".
				txtT1toSensorXOffset.Text			= m_ModBusATC.T1ToSensorXOffset.ToString("0.000");
				txtT1toSensorYOffset.Text			= m_ModBusATC.T1ToSensorYOffset.ToString("0.000");
				txtT1toSensorZOffset.Text			= m_ModBusATC.T1ToSensorZOffset.ToString("0.000");
				txtToolSpacing.Text					= m_ModBusATC.ToolSpacing.ToString("0.000");
				chkDoorOpen.Checked					= m_ModBusATC.DoorOpen;
				chkBrushFootOpen.Checked			= m_ModBusATC.BrushFootOpen;
				txtModBusOperation.Text				= string.Format("{0}:{1}", m_ModBusATC.Sequence, m_ModBusATC.SubOperationName);
				txtAMCCommand.Text					= m_ModBusATC.AMCCommand;
				statusComm.Text						= m_ModBusATC.CurrentRequest;
			}
		}
		#endregion

		private void RunATCModBus(object sender, System.EventArgs e)
		{
			try
			{
				// Convert.ToInt32 throws on a non-numeric stored port value; the catch below
				// reports it as a communication failure.
				m_nPort			= GetPortNumber();
				m_ModBusATC		= new elretix.CModBusATC(m_Rs232MODBUS, tmrReadCommPort);
				// Closes the port before opening it, so a run always opens it afresh.
				m_Rs232MODBUS.Close();
				m_Rs232MODBUS.OpenModBus(m_nPort);
				// A Windows Forms timer cannot tick faster than the system timer resolution, so 1
				// ms means as often as possible.
				tmrReadCommPort.Interval	= 1;
				tmrReadCommPort.Enabled		= true;
				Update();
				// Sleep blocks the UI thread, so no tick runs during it; DoEvents then lets a
				// queued tick reach the ATC before the port closes.
				System.Threading.Thread.Sleep(200);
                System.Windows.Forms.Application.DoEvents();
				m_Rs232MODBUS.Close();
			}
			catch (Exception)
			{
				MessageBox.Show("Unable to communicate...");
			}
			finally
			{
				// Runs on success and on failure, so the timer never keeps ticking after a run.
				ResetDisplay();
				tmrReadCommPort.Enabled		= false;
			}
		}

		private void btnMonitorAMCATC_Click(object sender, System.EventArgs e)
		{
			RunATCModBus(sender, e);
		}

		private void btnRunATCModBus_Click(object sender, System.EventArgs e)
		{
			RunATCModBus(sender, e);
		}

		private void btnMonitorSave_Click(object sender, System.EventArgs e)
		{

		}

		private void btnMonitorSetFolder_Click(object sender, System.EventArgs e)
		{

		}

		private void btnMonitorReturn_Click(object sender, System.EventArgs e)
		{
			// Stops the timer before closing so no tick reaches m_ModBusATC while the form goes
			// away.
			tmrReadCommPort.Enabled		= false;
			Close();
		}

		private void btnModBusHelp_Click(object sender, System.EventArgs e)
		{

		}

		private void tmrReadCommPort_Tick(object sender, System.EventArgs e)
		{
			try
			{
				// Exceptions from the ATC tick do not propagate; they trigger a display refresh
				// instead.
				m_ModBusATC.tmrReadCommPort_Tick(sender, e);
			}

			catch (Exception)
			{
				Trace.WriteLine("Message received and Processed");
				Update();
			}
		}

		private void chkJawsOpen_CheckedChanged(object sender, System.EventArgs e)
		{
			if (m_ModBusATC != null)
			{
				m_ModBusATC.JawsOpen	= chkJawsOpen.Checked;
			}
		}
	}
}
