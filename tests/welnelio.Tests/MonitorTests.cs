/*
 * Tests the RS-232 monitor: the window, its ctrlTimerRS232 reader and the TemporaryFile logs. They
 * run against a Device on port 7 set to "table monitor", which prints a short job. Monitor waits
 * until the Device has printed the whole job, then shows the window, sets the read timer and
 * clicks Monitor, so each test starts with text waiting on the port. The assertions look into the
 * reader's private collections of text, I/O, position and speed lines. Other tests parse position
 * lines directly, save and delete the log files, and check the message shown when nothing is on
 * the port.
 */
using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using jalvirel;
using pritatra_registry;
using Xunit;

namespace welnelio.Tests
{
	public class MonitorTests
	{
		/// <summary>
		/// The position log the job must produce: each change of X Y Z once, formatted to three
		/// decimals, in the order the table reports them.
		/// </summary>
		static readonly string[] Positions = {
			"0.000 0.000 -0.125", "0.000 0.000 -0.250", "0.500 0.000 -0.250", "1.000 0.000 -0.250",
			"1.500 0.000 -0.250", "2.000 0.000 -0.250", "2.000 0.500 -0.250", "2.000 1.000 -0.250",
			"1.500 1.000 -0.250", "1.000 1.000 -0.250", "0.500 1.000 -0.250", "0.000 1.000 -0.250",
			"0.000 0.500 -0.250", "0.000 0.000 -0.250", "0.000 0.000 -0.125", "0.000 0.000 0.000" };

		/// <summary>
		/// Shows the monitor window on port n, clicks Monitor once the table's job has printed and
		/// pumps the window until the job's end is shown; the port is read every interval ms.
		/// </summary>
		static frmMonitorRS232 Monitor(Form owner, Device table, int interval = 100)
		{
			new CAXYZReg().WriteRegistry(new AssemblyInfo().Title, "CommPort", table.Port);
			// The job is printed before the window exists, so the monitor reads what is already
			// waiting on the port.
			Assert.True(table.WaitFor("monitor Job end", 20000));
			frmMonitorRS232 form = new frmMonitorRS232();
			form.Show(owner);
			Application.DoEvents();
			// Set after Show and before the click that starts reading.
			Ui.Get<Timer>(form, "tmrReadCommPort").Interval = interval;
			Ui.Call(form, "btnMonitorRS232_Click");
			// The result is not asserted here; callers compare the text themselves.
			Ui.Until(() => Ui.Get<TextBox>(form, "txtMonitor").Text.EndsWith("Job end\r\n"), 5000);
			return form;
		}

		[Fact]
		public void MonitorShowsTheTextAndCollectsPositionChanges()
		{
			using (Device table = new Device(7, "table monitor"))
			using (Form owner = Ui.Owner())
			using (frmMonitorRS232 form = Monitor(owner, table))
			{
				// Only the four text and I/O lines must appear in the box, each ending in \r\n,
				// while position and speed lines stay out.
				Assert.Equal("Job start\r\nI OUT=01\r\nI OUT=00\r\nJob end\r\n", Ui.Get<TextBox>(form, "txtMonitor").Text);
				ctrlTimerRS232 ctrl = Ui.Get<ctrlTimerRS232>(form, "m_CtrlTimerRs232");
				Assert.Equal(Positions, Ui.Get<StringCollection>(ctrl, "m_pscPosition").Cast<string>());
			}
		}

		[Fact]
		public void MonitorKeepsReadingAfterTheClickUntilReturn()
		{
			using (Device table = new Device(7, "table monitor"))
			using (Form owner = Ui.Owner())
			using (frmMonitorRS232 form = Monitor(owner, table, 400))
			{
				// The port is first read 400 ms after the click, as text the table sends later.
				Assert.EndsWith("Job end\r\n", Ui.Get<TextBox>(form, "txtMonitor").Text);
				Ui.ReturnButton(form).PerformClick();
				// Return must close the AMC port, leaving m_Port null.
				Assert.Null(Ui.Get<System.IO.Ports.SerialPort>(Ui.Get<garnobex.Rs232_AMC>(form, "m_AMC"), "m_Port"));
			}
		}

		[Fact]
		public void MonitorTickReturnsWhenTheTableGoesAway()
		{
			// Not in a using block, because the test disposes it while the window is still open.
			Device table = new Device(7, "table monitor");
			using (Form owner = Ui.Owner())
			using (frmMonitorRS232 form = Monitor(owner, table))
			{
				table.Dispose();
				// The tick runs on its own thread with a time bound, so that one that never returns
				// fails the test instead of hanging the run; closing the form closes the port.
				ctrlTimerRS232 ctrl = Ui.Get<ctrlTimerRS232>(form, "m_CtrlTimerRs232");
				// Called directly with a null sender, outside the form's timer.
				System.Threading.Thread tick = new System.Threading.Thread(() => ctrl.tmrReadCommPort_Tick(null, EventArgs.Empty));
				tick.IsBackground = true;
				tick.Start();
				Assert.True(tick.Join(5000));
			}
		}

		[Fact]
		public void MainWindowMonitorLogsTheTextAndIOLines()
		{
			// Stored before the form is built; the Device is opened only after the form is shown.
			new CAXYZReg().WriteRegistry(new AssemblyInfo().Title, "CommPort", 7);
			using (frmMain form = new frmMain(""))
			{
				form.Show();
				using (Device table = new Device(7, "table monitor"))
				{
					Assert.True(table.WaitFor("monitor Job end", 20000));
					Ui.Call(form, "btnMonitor_Click");
					ctrlTimerRS232 ctrl = Ui.Get<ctrlTimerRS232>(form, "m_CtrlTimerRs232");
					// Waits up to 5 s for Job end in the monitor collection; the return value is
					// not checked.
					Ui.Until(() => Ui.Get<StringCollection>(ctrl, "m_pscMonitor").Contains("Job end"), 5000);
					// m_pscICFile must hold the job's text and I/O lines without any position or
					// speed lines.
					Assert.Equal(new[] { "Job start", "I OUT=01", "I OUT=00", "Job end" }, Ui.Get<StringCollection>(ctrl, "m_pscICFile").Cast<string>());
				}
			}
		}

		[Fact]
		public void PositionLinesAreParsedAndOnlyChangesLogged()
		{
			// Built over a new Rs232_AMC, and ProcessPositionData is called without opening a
			// port.
			ctrlTimerRS232 ctrl = new ctrlTimerRS232(new garnobex.Rs232_AMC());
			// Of these four lines, only two must reach the log: the zero line and the exact repeat
			// add nothing, while Z0.3 differs from Z0.25.
			foreach (string line in new[] { "P X0 Y0 Z0 ", "P X12.5 Y-3 Z0.25 ", "P X12.5 Y-3 Z0.25 ", "P X12.5 Y-3 Z0.3 " })
				Ui.Call(ctrl, "ProcessPositionData", line);
			Assert.Equal(new[] { "12.500 -3.000 0.250", "12.500 -3.000 0.300" }, Ui.Get<StringCollection>(ctrl, "m_pscPosition").Cast<string>());
		}

		[Fact]
		public void SetFolderThenSaveWritesTheLogsWithTheirHeaders()
		{
			// A GUID in the folder name keeps each run apart from earlier ones.
			string dir = Path.Combine(Path.GetTempPath(), "monitor7-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			using (Device table = new Device(7, "table monitor"))
			using (Form owner = Ui.Owner())
			using (frmMonitorRS232 form = Monitor(owner, table))
			using (Timer ok = new Timer())
			{
				ctrlTimerRS232 ctrl = Ui.Get<ctrlTimerRS232>(form, "m_CtrlTimerRs232");
				// The folder is preset so that pressing OK in the browse dialog accepts it.
				Ui.Get<TemporaryFile>(ctrl, "m_tempMonitor").folderBrowserDialog.SelectedPath = dir;
				ok.Interval = 300;
				// The browse dialog blocks the set-folder call, so this timer ticks every 300 ms
				// inside its message loop, finds the visible window by its title and clicks OK.
				ok.Tick += delegate
				{
					foreach (Form f in Application.OpenForms)
						if (f.Text == "Browse For Folder" && f.Visible)
						{
							foreach (Control c in f.Controls)
								if (c.Text == "OK")
									((Button)c).PerformClick();
							break;
						}
				};
				ok.Start();
				Ui.Call(form, "btnMonitorSetFolder_Click");
				Assert.Equal(dir, Ui.Get<TextBox>(form, "txtMonitorFolder").Text);
				Ui.Call(form, "btnMonitorSave_Click");
			}
			string[] monitor = File.ReadAllLines(Path.Combine(dir, "Monitor.txt"));
			// Monitor.txt starts with its header and then holds every line, position and speed
			// lines included; only the first five are compared, and 31 lines in all are required.
			Assert.Equal(new[] { "Monitor", "Job start", "P X0.000 Y0.000 Z0.000 ", "I OUT=01", "F30.0" }, new ArraySegment<string>(monitor, 0, 5));
			Assert.Equal(31, monitor.Length);
			// Position.txt must be the header X Y Z followed by the 16 positions above.
			Assert.Equal("X Y Z\n" + string.Join("\n", Positions), string.Join("\n", File.ReadAllLines(Path.Combine(dir, "Position.txt"))));
			// Only the speed lines, F30.0, F120.0 and F30.0, under the header Speed.
			Assert.Equal(new[] { "Speed", "F30.0", "F120.0", "F30.0" }, File.ReadAllLines(Path.Combine(dir, "Speed.txt")));
			Assert.Equal(new[] { "IC", "Job start", "I OUT=01", "I OUT=00", "Job end" }, File.ReadAllLines(Path.Combine(dir, "IC.txt")));
			// The recursive delete removes the four logs along with the folder.
			Directory.Delete(dir, true);
		}

		[Fact]
		public void DeleteTempFileDeletesTheSavedLog()
		{
			string dir = Path.Combine(Path.GetTempPath(), "monitor-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			// Log name and header line; SaveData of an empty collection must still create a file,
			// which DeleteTempFile must then remove.
			TemporaryFile log = new TemporaryFile("Position", "X Y Z");
			log.SetMonitorFolder(dir);
			log.SaveData(new StringCollection());
			log.DeleteTempFile();
			Assert.Empty(Directory.GetFiles(dir));
			// Non-recursive delete, which throws if any file is left.
			Directory.Delete(dir);
		}

		[Fact]
		public void MonitorWithNothingOnThePortSaysSo()
		{
			File.Delete("COM9");
			new CAXYZReg().WriteRegistry(new AssemblyInfo().Title, "CommPort", 9);
			using (Form owner = Ui.Owner())
			using (frmMonitorRS232 form = new frmMonitorRS232())
			{
				form.Show(owner);
				// Answered with OK; the record is "caption|text" and may contain more parts, so
				// the message must have a bar on each side.
				var boxes = Ui.AnswerBoxes(DialogResult.OK);
				Ui.Call(form, "btnMonitorRS232_Click");
				Assert.Single(boxes);
				Assert.Contains("|Unable to communicate with Modem|", boxes[0]);
			}
		}
	}
}
