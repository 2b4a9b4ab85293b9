/*
 * Drives the main window through its private handlers and checks its title, enabled tabs, view
 * switching, NC file loading, sending, command-line jobs, dialogs, DNC and each mode window. A
 * Device is opened on port 7 as the table, and port 9 is left without one. Start stores the port
 * in the registry under the assembly title before it builds the form, so each test chooses its
 * connection by that number. NCFile writes the small G-code job that the sends use. Ui reaches
 * private controls and handlers by name, and Ui.OnWindow answers the windows a call opens.
 */
using System;
using System.IO;
using System.Windows.Forms;
using pritatra_registry;
using Xunit;

namespace welnelio.Tests
{
	/// <summary>The main window as Program starts it, against the stand-in table on COM7.</summary>
	public class MainWindowTests
	{
		/// <summary>
		/// Registry key under which the settings here are read and written; the About check expects
		/// the same text as the window's title.
		/// </summary>
		static readonly string Title = new AssemblyInfo().Title;

		/// <summary>
		/// Port 7 is the one with a Device in these tests and port 9 the one without; the empty
		/// string passes no command line.
		/// </summary>
		static frmMain Start(int port)
		{
			new CAXYZReg().WriteRegistry(Title, "CommPort", port);
			frmMain form = new frmMain("");
			form.Show();
			return form;
		}

		static string NCFile(string folder, string name)
		{
			// Creating a folder that already exists does nothing, and the file is overwritten, so
			// a rerun starts from the same content.
			Directory.CreateDirectory(folder);
			string path = Path.Combine(folder, name);
			// Rapid to the origin at Z0.5, plunge to Z-0.1 at F20, then a line, then a clockwise
			// arc from (2,0) to (2,2) about the centre (2,1); a line back to X0, a retract and M30
			// follow, and the arc line is the one later looked for in the editor.
			File.WriteAllText(path, "G90\nG0 X0 Y0 Z0.5\nG1 Z-0.1 F20\nG1 X2 Y0\nG2 X2 Y2 I0 J1\nG1 X0 Y2\nG0 Z0.5\nM30\n");
			return path;
		}

		[Fact]
		public void StartShowsTheTablesMachineOrNoConnection()
		{
			using (new Device(7, "table"))
			using (frmMain form = Start(7))
			{
				// The title is the assembly title followed by the machine name the table reports,
				// in parentheses.
				Assert.Equal(Title + "(ROUTER01)", form.Text);
				Assert.True(Ui.Get<TabControl>(form, "tabMachineParam").Enabled);
				Assert.Equal("10.0", Ui.Get<TextBox>(form, "txtOSVersion").Text);
				Assert.Equal("PRITATRA1", Ui.Get<ComboBox>(form, "cmbDriver").Text);
			}
			// With no Device on port 9, the title reads No Connection and the machine parameter
			// tabs are disabled.
			using (frmMain form = Start(9))
			{
				Assert.Equal(Title + "(No Connection)", form.Text);
				Assert.False(Ui.Get<TabControl>(form, "tabMachineParam").Enabled);
			}
		}

		[Fact]
		public void ViewMenuSwitchesBetweenNCFileParametersAndDNC()
		{
			using (frmMain form = Start(9))
			{
				Ui.Call(form, "mnuViewNCFile_Click");
				Assert.True(Ui.Get<TabControl>(form, "tabFile").Visible && Ui.Get<Button>(form, "btnSend").Visible);
				Assert.False(Ui.Get<TabControl>(form, "tabMachineParam").Visible);
				Ui.Call(form, "mnuViewDNC_Click");
				Assert.True(Ui.Get<TabControl>(form, "tabDNC").Visible && Ui.Get<Button>(form, "btnStartDNC").Visible);
				// The DNC view's groups and their buttons lie inside the window at its start size.
				TabPage page = Ui.Get<TabPage>(form, "tabDNCPreferences");
				// Checks two levels: each group's right edge must lie within the page and each
				// child's right edge within its group; the control's name is the failure message.
				foreach (Control group in page.Controls)
				{
					Assert.True(group.Right <= page.ClientSize.Width, group.Name);
					foreach (Control control in group.Controls)
						Assert.True(control.Right <= group.ClientSize.Width, control.Name);
				}
				Assert.False(Ui.Get<TabControl>(form, "tabFile").Visible);
				Ui.Call(form, "mnuViewParam_Click");
				Assert.True(Ui.Get<TabControl>(form, "tabMachineParam").Visible);
				Assert.False(Ui.Get<TabControl>(form, "tabDNC").Visible);
			}
		}

		[Fact]
		public void OpenedNCFileIsShownConvertedAndSent()
		{
			string path = NCFile(Path.Combine(Path.GetTempPath(), "mainopen"), "part.nc");
			using (Device table = new Device(7, "table"))
			using (frmMain form = Start(7))
			{
				// Typing with no file open converts nothing.
				RichTextBox code = Ui.Get<RichTextBox>(form, "rtxtNCCode");
				code.Text = "G1 X1";
				Button send = Ui.Get<Button>(form, "btnSend");
				int convertedOn = 0;
				// Records which thread changes Send's Enabled state, so that the later assert can
				// require the load result to reach the button on the test's own UI thread.
				send.EnabledChanged += delegate { convertedOn = System.Threading.Thread.CurrentThread.ManagedThreadId; };
				Ui.ChooseFile(Ui.Get<FileDialog>(form, "openFileDialog"), path);
				Ui.Call(form, "mnuOpenFile_Click");
				// Send becomes enabled once the opened file is converted; Until polls for up to
				// 20000 ms and returns whether the condition came true.
				Assert.True(Ui.Until(() => send.Enabled, 20000));
				Assert.Equal(System.Threading.Thread.CurrentThread.ManagedThreadId, convertedOn);
				Assert.Contains("G2 X2 Y2 I0 J1", code.Text);
				Assert.True(Ui.Get<TabControl>(form, "tabFile").Visible);
				// An edit stays in the box and is what is converted and sent.
				code.Text = code.Text.Replace("G1 X0 Y2", "G1 X5 Y2");
				Assert.Contains("G1 X5 Y2", code.Text);
				// No call runs between the edit and this assert, so the text change itself must
				// update m_DSA: nXMTR must equal the edited X5 scaled by the AMC's dXCalib and
				// truncated to int, for example 5 × 1000.4 gives 5002.
				Assert.Equal((int)(Ui.Get<garnobex.Rs232_AMC>(form, "m_AMC").dXCalib * 5), Ui.Get<galtarex.CDSA>(form, "m_DSA").nXMTR);
				Ui.Call(form, "btnSend_Click");
				// Waits up to 10000 ms for the table to log the stored program named after the
				// file, PART from part.nc.
				Assert.True(table.WaitFor("stored PART ", 10000));
			}
		}

		[Fact]
		public void CommandLineSendsFromTheDownloadFolderWithAndWithoutAutorun()
		{
			string folder = Path.Combine(Path.GetTempPath(), "maincmd");
			NCFile(folder, "job.nc");
			// Both settings are written before the form is built, and the command-line file name
			// job.nc is looked up in this Download Folder.
			new CAXYZReg().WriteRegistry(Title, "Download Folder", folder);
			new CAXYZReg().WriteRegistry(Title, "CommPort", 7);
			using (Device table = new Device(7, "table"))
			using (frmMain form = new frmMain("-SR job.nc"))
			{
				form.CommandLine("-SR job.nc");
				// -SR stores the program as %JOB, and -SW stores it as JOB without the percent
				// sign.
				Assert.Contains("stored %JOB ", table.Log);
				form.CommandLine("-SW job.nc");
				Assert.Contains("stored JOB ", table.Log);
				form.CommandLine("-S job.nc");
				// -S must delete JOB and store it again; the condition requires a "stored JOB "
				// after the first "deleted JOB", because the earlier -SW already left one before
				// it.
				Assert.True(Ui.Until(() => table.Log.LastIndexOf("stored JOB ") > table.Log.IndexOf("deleted JOB") && table.Log.Contains("deleted JOB"), 20000));
			}
		}

		[Fact]
		public void PortSettingsPreferencesAndAboutDoTheirJob()
		{
			string folder = Path.Combine(Path.GetTempPath(), "mainprefs");
			using (frmMain form = Start(9))
			{
				// Registered before the menu call; the callback fills in the download folder and
				// presses Apply in the preferences window.
				Ui.OnWindow(f => f is frmPreferences, f =>
				{
					Ui.Get<TextBox>(f, "txtDownloadFolder").Text = folder;
					Ui.Get<Button>(f, "btnApplyCommPort").PerformClick();
				});
				Ui.Call(form, "mnuPreferences_Click");
				Assert.Equal(folder, new CAXYZReg().ReadRegistry(Title, "Download Folder", null));

				string about = null;
				// Reads the About labels as "title version" and closes the window so that the menu
				// call can return.
				Ui.OnWindow(f => f is frmAbout, f => { about = Ui.Get<Label>(f, "lblTitle").Text + " " + Ui.Get<Label>(f, "lblVersion").Text; f.Close(); });
				Ui.Call(form, "mnuAbout_Click");
				Assert.Equal(Title + " Version " + typeof(frmMain).Assembly.GetName().Version, about);

				using (new Device(7, "table"))
				{
					string title = null;
					// Matches only a settings window whose title starts with Machine; the expected
					// title has two spaces between the name part and the ID part.
					Ui.OnWindow(f => f is frmCommPortSettings && f.Text.StartsWith("Machine"), f => { title = f.Text; f.Close(); });
					// The form started on port 9, so port 7, which now has a Device, is stored
					// again before Port Settings opens.
					new CAXYZReg().WriteRegistry(Title, "CommPort", 7);
					Ui.Call(form, "mnuPortSettings_Click");
					Assert.Equal("Machine[ROUTER01]  ID[1234]", title);
				}
			}
		}

		[Fact]
		public void DNCViewSetsPreferencesAndTurnsDNCOnAndOff()
		{
			string folder = Path.Combine(Path.GetTempPath(), "maindnc");
			NCFile(folder, "a.nc");
			NCFile(folder, "b.nc");
			using (Device table = new Device(7, "table"))
			using (frmMain form = Start(7))
			{
				Ui.Call(form, "mnuViewDNC_Click");
				Ui.Get<TextBox>(form, "txtDownloadFolder").Text = folder;
				Ui.Get<TextBox>(form, "txtDNCFileExtension").Text = "*.nc";
				Ui.Call(form, "btnDNCApplyFileExtension_Click");
				// Read through the two-argument overload, without the title, unlike the other
				// settings here.
				Assert.Equal(folder, new CAXYZReg().ReadRegistry("DNC Download Folder", null));

				Button dnc = Ui.Get<Button>(form, "btnStartDNC");
				Assert.Equal("Set DNC On", dnc.Text);
				dnc.PerformClick();
				Assert.Equal("Set DNC Off", dnc.Text);
				// With DNC on, the table must pull b within 30 s; a.nc and b.nc both sit in the
				// folder.
				Assert.True(Ui.Until(() => table.Log.Contains("pulled b "), 30000));
				dnc.PerformClick();
				Assert.Equal("Set DNC On", dnc.Text);
				// Turning DNC off must have sent u to the table by the time the click returns.
				Assert.Contains("got u", table.Log);
			}
		}

		[Fact]
		public void ModeMenuOpensEachModeWindowAndReturnComesBack()
		{
			// Message boxes raised by the mode windows are answered; the returned record is not
			// checked here.
			Ui.AnswerBoxes();
			using (frmMain form = Start(9))
			{
				// handlers[i] and windows[i] belong together, so both arrays must keep the same
				// order and length.
				string[] handlers = { "mnuModeAMCSend_Click", "mnuModeDNC_Click", "mnuModeModBus_Click", "mnuModeATC_Click",
					"mnuModeMonitor_Click", "mnuModeSubconsole_Click", "mnuModeICUT_Click" };
				Type[] windows = { typeof(frmAMCSend), typeof(frmModeDNC), typeof(frmModeModBus), typeof(frmATCModbus),
					typeof(frmMonitorRS232), typeof(frmSubconsole), typeof(frmICUTInterface) };
				for (int i = 0; i < handlers.Length; i++)
				{
					Form opened = null, owner = null;
					// Copied into a local for each iteration because the loop variable i is one
					// variable shared by all the lambdas, which may run after it has moved on.
					Type window = windows[i];
					// Must be in place before Ui.Call, which returns only after a modal window is
					// closed; Return is pressed where the window has one, and otherwise the window
					// is closed.
					Ui.OnWindow(f => f.GetType() == window, f =>
					{
						opened = f;
						owner = f.Owner;
						if (Ui.ReturnButton(f) != null)
							Ui.ReturnButton(f).PerformClick();
						else
							f.Close();
					});
					Ui.Call(form, handlers[i]);
					// DNC is not modal: the call returns with it open.
					Assert.True(Ui.Until(() => opened != null && owner == form && !opened.Visible, 10000), window.Name);
				}
			}
		}
	}
}
