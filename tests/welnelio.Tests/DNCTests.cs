using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using galtarex;
using garnobex;
using pritatra_registry;
using Xunit;

namespace welnelio.Tests
{
	public class DNCTests
	{
		const int Port = 6;
		const string Square = "G0 X1 Y1 Z0.5\nG1 Z-0.1 F5\nG1 X3 Y1 F10\nG1 X3 Y3\nG0 Z0.5\n";
		/// <summary>
		/// One registry accessor serves every test; each Folder call overwrites the stored
		/// settings, so no test sees another's folder.
		/// </summary>
		static readonly CAXYZReg Reg = new CAXYZReg();

		/// <summary>A new DNC folder holding the files, stored as the DNC folder with its filter.</summary>
		static string Folder(string filter, params string[] namesAndTexts)
		{
			// A GUID name gives each test an empty folder, so the file order and counts are only
			// those of the files it writes.
			string dir = Path.Combine(Path.GetTempPath(), "dnc" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			// namesAndTexts alternates a file name and its contents, so it must have an even
			// length.
			for (int i = 0; i < namesAndTexts.Length; i += 2)
				File.WriteAllText(Path.Combine(dir, namesAndTexts[i]), namesAndTexts[i + 1]);
			Reg.WriteRegistry(new AssemblyInfo().Title, "CommPort", Port);
			Reg.WriteRegistry("DNC Download Folder", dir);
			Reg.WriteRegistry("DNC File Extension", filter);
			return dir;
		}

		/// <summary>DNC Mode opened from the main window, once it has connected to the table.</summary>
		static frmModeDNC Open(Form owner)
		{
			frmModeDNC form = null;
			if (owner is frmMain)
			{
				// Mode > DNC returns with the window open; a modal one is closed, so the test fails
				// rather than waits.
				Ui.OnWindow(f => f is frmModeDNC, f => { form = (frmModeDNC)f; if (f.Modal) f.Close(); });
				Ui.Call(owner, "mnuModeDNC_Click");
				Assert.True(Ui.Until(() => form != null, 10000) && form.Visible);
			}
			else
			{
				form = new frmModeDNC();
				form.Show(owner);
			}
			Assert.True(Ui.Until(() => form.Text.StartsWith("Machine Name [ROUTER01]") && Ui.Get<Button>(form, "btnDNCModeReturn").Enabled, 10000), form.Text);
			return form;
		}

		/// <summary>Turns DNC on and waits until the stand-in logs text.</summary>
		static void DncOn(frmModeDNC form, Device table, string text)
		{
			Ui.Call(form, "btnDNCModeOn_Click");
			// Turning DNC on hides the form and shows the tray icon before the table answers; the
			// log wait then allows up to 30 s.
			Assert.False(form.Visible);
			Assert.True(Ui.Get<NotifyIcon>(form, "ntfWELNELIO").Visible);
			Assert.True(Ui.Until(() => table.Log.Contains(text), 30000), table.Log);
		}

		/// <summary>CDSA's conversion of the file as the table stores it: file header, then each shape's header and blocks.</summary>
		static string Converted(string path, Rs232_AMC amc)
		{
			CDSA dsa = new CDSA();
			dsa.ConvertToDSA(path, amc, new CCentAccel());
			// The file header comes first, then for each shape its header and its blocks until
			// IsMoreBlock reports none. With the dashes removed, the hex is two characters per
			// byte.
			StringBuilder hex = new StringBuilder(BitConverter.ToString(dsa.GetFileHeader()));
			for (int shape = 0; shape < dsa.GetTotalShapes(); shape++)
			{
				hex.Append(BitConverter.ToString(dsa.GetShapeHeader(shape)));
				for (int block = 0; dsa.IsMoreBlock(shape, block); block++)
					hex.Append(BitConverter.ToString(dsa.GetBlock(shape, block)));
			}
			return hex.ToString().Replace("-", "");
		}

		[Fact]
		public void SelectFolderAndApplyStoreTheFolderAndFilterThatShowNCFilesLists()
		{
			// The stored *.nc folder is only the starting preference; the test then picks a second
			// folder where *.tap matches two of the three files.
			Folder("*.nc", "a.nc", Square);
			string dir = Path.Combine(Path.GetTempPath(), "dnc" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(dir);
			File.WriteAllText(Path.Combine(dir, "part1.tap"), Square);
			File.WriteAllText(Path.Combine(dir, "part22.tap"), Square + Square);
			File.WriteAllText(Path.Combine(dir, "other.nc"), Square);
			using (new Device(Port, "table"))
			using (Form owner = Ui.Owner())
			using (frmModeDNC form = Open(owner))
			{
				Ui.Get<TextBox>(form, "txtDNCFileExtension").Text = "*.tap";
				// PickFolder answers the folder dialog that Select Folder opens.
				Ui.PickFolder(dir);
				Ui.Call(form, "btnDNCSelectFolder_Click");
				Assert.Equal(dir, Ui.Get<TextBox>(form, "txtDNCDownloadFolder").Text);
				Ui.Call(form, "btnDNCPrefApply_Click");
				Assert.Equal(dir, Reg.ReadRegistry("DNC Download Folder", null));
				Assert.Equal("*.tap", Reg.ReadRegistry("DNC File Extension", null));

				List<string> rows = new List<string>();
				// The file list is open while the click below runs, so the rows are read by this
				// timer, which also presses the list's return button.
				System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
				timer.Interval = 200;
				timer.Tick += delegate
				{
					foreach (Form open in Application.OpenForms)
						if (open is frmShowNCFiles && open.Visible)
						{
							timer.Stop();
							foreach (ListViewItem item in Ui.Get<ListView>(open, "lstNCFiles").Items)
								rows.Add(item.Text + " " + item.SubItems[1].Text);
							Ui.Call(open, "btnAMCSendReturn_Click");
							break;
						}
				};
				timer.Start();
				Ui.Call(form, "btnShowNCFiles_Click");
				// Each row is a file name and its size in bytes, in the order Directory.GetFiles
				// returns them; other.nc is filtered out.
				List<string> expected = new List<string>();
				foreach (string file in Directory.GetFiles(dir, "*.tap"))
					expected.Add(Path.GetFileName(file) + " " + new FileInfo(file).Length);
				Assert.Equal(expected, rows);

				// Typing a filter enables Apply again; one that matches nothing there is not stored.
				List<string> boxes = Ui.AnswerBoxes();
				// After a successful Apply the button stays disabled until the filter text
				// changes.
				Assert.False(Ui.Get<Button>(form, "btnDNCPrefApply").Enabled);
				Ui.Get<TextBox>(form, "txtDNCFileExtension").Text = "*.xyz";
				Assert.True(Ui.Get<Button>(form, "btnDNCPrefApply").Enabled);
				Ui.Call(form, "btnDNCPrefApply_Click");
				// *.xyz matches nothing in the folder, so a box appears and the stored filter
				// remains *.tap.
				Assert.StartsWith("NC File Not Found|", boxes[0]);
				Assert.Equal("*.tap", Reg.ReadRegistry("DNC File Extension", null));
			}
		}

		[Fact]
		public void EditFileWithAMissingEditorShowsItsErrorAndTheFileListAgain()
		{
			Folder("*.nc", "a.nc", Square);
			List<string> boxes = Ui.AnswerBoxes();
			using (Form owner = Ui.Owner())
			using (frmShowNCFiles form = new frmShowNCFiles())
			{
				form.Show(owner);
				// ChooseEditor makes Edit File start a path where no program exists.
				Ui.ChooseEditor(Path.Combine(Path.GetTempPath(), "no-such-editor"));
				Ui.Call(form, "btnEditFile_Click");
				Assert.True(Ui.Until(() => boxes.Count > 0, 5000));
				Assert.True(form.Visible);
			}
		}

		[Fact]
		public void ConnectingAtLoadAndAfterPortSettingsRunsOnTheFormsThread()
		{
			Folder("*.nc", "a.nc", Square);
			using (new Device(Port, "table"))
			using (Form owner = Ui.Owner())
			using (frmModeDNC form = new frmModeDNC())
			{
				List<bool> onFormThread = new List<bool>();
				Thread ui = Thread.CurrentThread;
				// The status bar text changes on each connection, so recording the thread of each
				// change shows where the connect work reports back.
				Ui.Get<StatusBar>(form, "statusBar").TextChanged += delegate { onFormThread.Add(Thread.CurrentThread == ui); };
				form.Show(owner);
				// Connecting at load makes two changes; closing port settings makes two more.
				Assert.True(Ui.Until(() => onFormThread.Count == 2, 10000));
				// The port settings dialog is closed as soon as it opens, which starts the second
				// connection.
				Ui.OnWindow(f => f is frmCommPortSettings, f => f.Close());
				Ui.Call(form, "btnAMCPortSettings_Click");
				Assert.True(Ui.Until(() => onFormThread.Count == 4, 10000));
				Assert.Equal(new[] { true, true, true, true }, onFormThread);
				Assert.True(form.Text.StartsWith("Machine Name [ROUTER01]"), form.Text);
			}
		}

		[Fact]
		public void DncModeOnPullsTheFileTheTableSelectsAndDoubleClickReturns()
		{
			string dir = Folder("*.nc", "alpha.nc", Square, "beta.nc", Square + "G0 X5 Y5\nG1 Z-0.2\nG1 X6 Y6\nG0 Z0.5\n",
				"gamma.nc", "G0 X2 Y2\nG1 Z-0.1 F5\nG1 X4 Y2\n", "notes.txt", "x");
			string[] files = Directory.GetFiles(dir, "*.nc");
			using (Device table = new Device(Port, "table file=2"))
			using (frmMain owner = new frmMain(""))
			{
				owner.Show();
				frmModeDNC form = Open(owner);
				DncOn(form, table, "pulled");
				Assert.True(owner.Enabled);
				string name = Path.GetFileNameWithoutExtension(files[2]);
				Assert.Contains("file 1 " + Path.GetFileNameWithoutExtension(files[1]) + "\n", table.Log);
				Assert.Contains("file 2 " + name + "\n", table.Log);
				// The form's AMC holds the table's calibration, so the expected bytes match what
				// was sent.
				string program = Converted(files[2], Ui.Get<Rs232_AMC>(form, "m_AMC"));
				// The log gives name, byte count and hex; the byte count is half the hex length.
				Assert.Contains(string.Format("pulled {0} {1} bytes {2}\n", name, program.Length / 2, program), table.Log);

				CDNC dnc = Ui.Get<CDNC>(form, "m_DNC");
				// The progress labels are read only after the run ends, so they show the last
				// shape and its last block.
				Assert.True(Ui.Until(() => !dnc.DNCRunning, 5000));
				frmDNCDownloadProgress progress = Ui.Get<frmDNCDownloadProgress>(dnc, "frmDownloadProgress");
				CDSA dsa = Ui.Get<CDSA>(dnc, "m_DSA");
				int shapes = dsa.GetTotalShapes();
				Assert.Equal(string.Format("Shape {0} of {0}", shapes), Ui.Get<Label>(progress, "lblShapeStatus").Text);
				Assert.Equal(shapes, Ui.Get<ProgressBar>(progress, "progressBarShape").Value);
				int blocks = dsa.GetTotalBlocks(shapes - 1);
				Assert.Equal(string.Format("Block {0} of {0}", blocks), Ui.Get<Label>(progress, "lblBlockStatus").Text);
				Assert.False(progress.Visible);

				Ui.Call(form, "ntfWELNELIO_DoubleClick");
				Assert.True(table.WaitFor("got u", 5000));
				Assert.True(form.Visible);
				Assert.False(Ui.Get<NotifyIcon>(form, "ntfWELNELIO").Visible);
				Ui.Call(form, "btnDNCModeReturn_Click");
				Assert.True(form.IsDisposed);
			}
		}

		[Fact]
		public void FileStepsWrapAndEachShapeAndTheFileEndWithEOF()
		{
			// 100 zig-zag lines give the first shape more than 80 vertices, so it spans two
			// blocks; a second, short cut follows after a rapid.
			StringBuilder longShape = new StringBuilder("G0 X1 Y1 Z0.5\nG1 Z-0.1 F5\n");
			for (int i = 0; i < 100; i++)
				longShape.AppendFormat("G1 X{0} Y{1}\n", 1 + 0.01 * i, 1 + (i % 2) * 0.5);
			longShape.Append("G0 Z0.5\nG0 X5 Y5\nG1 Z-0.2\nG1 X6 Y6\nG0 Z0.5\n");
			string dir = Folder("*.nc", "one.nc", Square, "two.nc", Square, "three.nc", Square);
			string[] files = Directory.GetFiles(dir, "*.nc");
			// files[1] becomes the long program, so the file that is pulled has two shapes.
			File.WriteAllText(files[1], longShape.ToString());
			using (Device table = new Device(Port, "table file=4"))
			using (Form owner = Ui.Owner())
			using (frmModeDNC form = Open(owner))
			{
				DncOn(form, table, "pulled");
				string log = table.Log;
				// Four steps from index 0 offer 1, 2, then wrap to 0, then 1 again, so files[1] is
				// pulled.
				string[] shown = { files[1], files[2], files[0], files[1] };
				for (int i = 0; i < 4; i++)
					Assert.Contains(string.Format("file {0} {1}", Array.IndexOf(files, shown[i]), Path.GetFileNameWithoutExtension(shown[i])), log);

				CDSA dsa = Ui.Get<CDSA>(Ui.Get<CDNC>(form, "m_DNC"), "m_DSA");
				// The replies the program must send, in order: SO 1 and SP 0 first, SH n (from 1)
				// for each shape, SV n for each block, SV -1 to end a shape, SH -1 to end the
				// file.
				StringBuilder replies = new StringBuilder("reply SO 1\nreply SP 0\n");
				for (int shape = 0; shape < dsa.GetTotalShapes(); shape++)
				{
					replies.AppendFormat("reply SH {0}\n", shape + 1);
					for (int block = 0; dsa.IsMoreBlock(shape, block); block++)
						replies.AppendFormat("reply SV {0}\n", block + 1);
					replies.Append("reply SV -1\n");
				}
				replies.Append("reply SH -1\n");
				// Confirms the long shape really needed a second block.
				Assert.Contains("reply SV 2\n", replies.ToString());
				StringBuilder seen = new StringBuilder();
				// Only lines from the first "reply SO" on are compared, which skips the file
				// stepping before it.
				foreach (string line in log.Substring(log.IndexOf("reply SO")).Split('\n'))
					if (line.StartsWith("reply "))
						seen.Append(line + "\n");
				Assert.Equal(replies.ToString(), seen.ToString());
			}
		}

		[Fact]
		public void WaitsForABlockAndAShapeReturnOnceTheyExist()
		{
			CDSA dsa = new CDSA();
			CDSAShape shape = new CDSAShape(), next = new CDSAShape();
			// Both headers are marked complete, so only the counts of blocks and shapes decide
			// when the waits return.
			shape.HeaderComplete = next.HeaderComplete = true;
			dsa.arShapes.Add(shape);
			shape.arBlocks.Add(new byte[0]);
			// The background thread adds block 1 after 200 ms and shape 1 after another 200 ms;
			// the counts after each wait show it blocked until the item existed.
			new Thread(() => { Thread.Sleep(200); shape.arBlocks.Add(new byte[0]); Thread.Sleep(200); dsa.arShapes.Add(next); }).Start();
			dsa.WaitForBlockReady(0, 1);
			Assert.Equal(2, shape.arBlocks.Count);
			dsa.WaitForShapeHeader(1);
			Assert.Equal(2, dsa.GetTotalShapes());
		}

		[Fact]
		public void AnInvalidValueAnswersTheLoadWithTheFailureReplyAndTheCodesMessage()
		{
			Folder("*.nc", "bad.nc", "G0 X1 Y1\nG1 X1.2.3 Y1 F5\n");
			using (Device table = new Device(Port, "table"))
			using (Form owner = Ui.Owner())
			using (frmModeDNC form = Open(owner))
			{
				List<string> boxes = Ui.AnswerBoxes();
				DncOn(form, table, "load refused bad");
				Assert.Contains("reply SI 0", table.Log);
				Assert.True(Ui.Until(() => boxes.Count > 0, 5000));
				// The box caption is the DNC error title and its text the conversion's message;
				// afterwards DNC is not running and the read progress window is hidden.
				Assert.StartsWith("Invalid NC Parameter Value Found|", boxes[0]);
				Assert.Contains("Error Found at Line Number 2.\r\nInvalid X Value", boxes[0]);
				Assert.False(Ui.Get<CDNC>(form, "m_DNC").DNCRunning);
				Assert.False(Ui.Get<Form>(Ui.Get<CDNC>(form, "m_DNC"), "frmReadProgress").Visible);
			}
		}

		[Fact]
		public void DoubleClickDuringARunWarnsAndStaysInDncMode()
		{
			Folder("*.nc", "square.nc", Square);
			using (Device table = new Device(Port, "table hold"))
			using (Form owner = Ui.Owner())
			using (frmModeDNC form = Open(owner))
			{
				// Two OK answers are queued, one for the restricted box and one for the Exit
				// warning.
				List<string> boxes = Ui.AnswerBoxes(DialogResult.OK, DialogResult.OK);
				// "table hold" keeps the run going, so it is still running when the tray is
				// double-clicked.
				DncOn(form, table, "holding the run of square");
				Assert.True(Ui.Until(() => Ui.Get<CDNC>(form, "m_DNC").DNCRunning, 5000));
				Ui.Call(form, "ntfWELNELIO_DoubleClick");
				Assert.StartsWith("Switch to AMC File Mode Restricted|", boxes[0]);
				Assert.Contains("DNC mode is currently running File(square.nc)", boxes[0]);
				Assert.False(form.Visible);
				// While a run is on, double-click doesn't leave DNC, and nothing reaches the
				// table.
				Assert.DoesNotContain("got u", table.Log);

				// The tray menu's Exit leaves DNC mode after its own warning is confirmed.
				Ui.Call(form, "mnuCtxWELNELIO_Exit_Click");
				Assert.StartsWith("Switch to AMC File Mode Warning|", boxes[1]);
				Assert.True(table.WaitFor("got u", 5000));
				Assert.True(form.Visible);
			}
		}

		[Fact]
		public void ARefusedDncOnReturnsFromTheTrayByDoubleClickOrExit()
		{
			Folder("*.nc", "square.nc", Square);
			using (Device table = new Device(Port, "table refuse=U"))
			using (Form owner = Ui.Owner())
			using (frmModeDNC form = Open(owner))
			{
				DncOn(form, table, "got U");
				Ui.Call(form, "ntfWELNELIO_DoubleClick");
				Assert.True(table.WaitFor("got u", 5000));
				Assert.True(form.Visible);
				DncOn(form, table, "got U");
				Ui.Call(form, "mnuCtxWELNELIO_Exit_Click");
				Assert.True(form.Visible);
				Assert.False(Ui.Get<NotifyIcon>(form, "ntfWELNELIO").Visible);
			}
		}

		[Fact]
		public void AnUnansweredDncOffIsReported()
		{
			Folder("*.nc", "square.nc", Square);
			// "mute=u" leaves DNC off unanswered, so the double-click reports a communication
			// error but still shows the form.
			using (Device table = new Device(Port, "table mute=u"))
			using (Form owner = Ui.Owner())
			using (frmModeDNC form = Open(owner))
			{
				DncOn(form, table, "pulled");
				// The pull must finish first, or the double-click would meet the restricted case
				// instead.
				Assert.True(Ui.Until(() => !Ui.Get<CDNC>(form, "m_DNC").DNCRunning, 5000));
				List<string> boxes = Ui.AnswerBoxes();
				Ui.Call(form, "ntfWELNELIO_DoubleClick");
				Assert.True(Ui.Until(() => boxes.Count > 0, 5000));
				Assert.Contains("Unable to communicate with Table", boxes[0]);
				Assert.True(form.Visible);
			}
		}
	}
}
