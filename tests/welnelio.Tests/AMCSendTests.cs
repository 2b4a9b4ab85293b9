/*
 * Drives the AMC send form against a table device on serial port 7 and checks both the form's
 * controls and what the table logged. Each test writes a G-code file to a temp folder and starts a
 * Device with a role and options such as mem=1000 or delay=50. Open stores the port in the
 * registry, shows the form and waits for the connect, and the tests then press buttons by calling
 * their click handlers through Ui. Results come from the table's log text, from the converted
 * program CDSAFile leaves in its temp file, and from the message box texts in the list
 * Ui.AnswerBoxes returns.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using galtarex;
using pritatra_registry;
using Xunit;

namespace welnelio.Tests
{
	/// <summary>AMC Send mode (frmAMCSend) against the stand-in table on COM7.</summary>
	public class AMCSendTests
	{
		/// <summary>
		/// The port the table device is started on; PortSettingsReconnectsOnThePortChosen opens the
		/// form on 9 instead and expects no connection there.
		/// </summary>
		const int Port = 7;

		/// <summary>A G-code program of n square passes.</summary>
		static string NCFile(string name, int n)
		{
			string dir = Path.Combine(Path.GetTempPath(), "amcsend");
			Directory.CreateDirectory(dir);
			string path = Path.Combine(dir, name);
			System.Text.StringBuilder sb = new System.Text.StringBuilder("G90\nG0 X0 Y0 Z0.5\n");
			// Each pass plunges to Z-0.1 and cuts a rectangle whose far X edge is i % 9 plus a
			// half inch, so n=2 gives X0.5 and then X1.5.
			for (int i = 0; i < n; i++)
				sb.AppendFormat("G1 Z-0.1 F20\nG1 X{0}.5 Y0\nG1 X{0}.5 Y2\nG1 X0 Y2\nG1 X0 Y0\nG0 Z0.5\n", i % 9);
			File.WriteAllText(path, sb.ToString() + "M30\n");
			return path;
		}

		static frmAMCSend Open(Form owner, int port)
		{
			// The port is written before the form is created, since
			// PortSettingsReconnectsOnThePortChosen shows the form connecting on the value stored
			// here.
			new CAXYZReg().WriteRegistry(new AssemblyInfo().Title, "CommPort", port);
			frmAMCSend form = new frmAMCSend();
			form.Show(owner);
			// The connect, queued on the form's thread, sets the title, then enables the buttons again.
			Ui.Until(() => form.Text != "Send File - AMC Mode" && Ui.Get<Button>(form, "btnAMCSendReturn").Enabled, 10000);
			return form;
		}

		static void SelectFile(frmAMCSend form, string path)
		{
			Ui.ChooseFile(Ui.Get<FileDialog>(form, "openFileDialog"), path);
			Ui.Call(form, "btnSelectFile_Click");
		}

		static int Count(string text, string part)
		{
			// Splitting on part gives one more piece than there are non-overlapping matches, so
			// "xgot Bygot B" splits into "x", "y" and "", giving 2.
			return text.Split(new[] { part }, StringSplitOptions.None).Length - 1;
		}

		/// <summary>
		/// Presses Send and pumps until the send, queued on the form's thread, has asked for the
		/// memory ('B') and ended.
		/// </summary>
		static void Send(frmAMCSend form, Device table)
		{
			// Counting the 'B' frames before the press lets the wait below see a new one even when
			// an earlier send in the same test logged its own.
			int nAsked = Count(table.Log, "got B");
			Ui.Call(form, "btnAMCSendFile_Click");
			Assert.True(Ui.Until(() => Count(table.Log, "got B") > nAsked, 60000));
			// The send has ended once Return reads Return again and Send is enabled; Assert.True
			// fails the test when Until gives false.
			Assert.True(Ui.Until(() => Ui.Get<Button>(form, "btnAMCSendReturn").Text == "Return" && Ui.Get<Button>(form, "btnAMCSendFile").Enabled, 10000));
		}

		static string Dsa()
		{
			// Upper case matches the hex that Line.Hex writes into the table's log, and the tests
			// read this text as hex, two characters per byte.
			return File.ReadAllText(new CDSAFile().GetTempFilename()).ToUpper();
		}

		[Fact]
		public void SelectAndSendUploadsTheConvertedProgram()
		{
			string path = NCFile("part1.nc", 2);
			using (Device table = new Device(Port, "table"))
			using (Form owner = Ui.Owner())
			using (frmAMCSend form = Open(owner, Port))
			{
				// The name comes from the table's parameters and 1234 from its default id option.
				Assert.Equal("Machine Name [ROUTER01]  Flash ID [1234]", form.Text);
				SelectFile(form, path);
				Assert.Equal("part1.nc", Ui.Get<TextBox>(form, "txtNCFilename").Text);
				Assert.Equal(Path.GetDirectoryName(path), Ui.Get<TextBox>(form, "txtFolder").Text);
				// part1.nc becomes PART1, upper-cased and without its extension.
				Assert.Equal("PART1", Ui.Get<TextBox>(form, "txtAMCFilename").Text);
				Assert.True(Ui.Get<Button>(form, "btnAMCEditFile").Enabled && Ui.Get<Button>(form, "btnShowOutput").Enabled);
				Send(form, table);
				string dsa = Dsa();
				Assert.True(dsa.Length > 0);
				// Table logs the stored name, byte count and hex when 'C' closes the file, so the
				// count must be half the hex length and the hex must match the converted program;
				// the trailing \n makes sure nothing follows the hex.
				Assert.Contains(string.Format("stored PART1 {0} bytes {1}\n", dsa.Length / 2, dsa), table.Log);
			}
		}

		[Fact]
		public void AFileLargerThanTheFreeMemoryIsNotSent()
		{
			string small = NCFile("small.nc", 1), large = NCFile("largefile.nc", 40);
			using (Device table = new Device(Port, "table mem=1000"))
			using (Form owner = Ui.Owner())
			using (frmAMCSend form = Open(owner, Port))
			{
				SelectFile(form, small);
				Send(form, table);
				// Table counts used memory as (bytes + 1) / 2 words over all files, so a 35-byte
				// program uses 18 words; the same rounding is done here from the hex length.
				int nUsed = (Dsa().Length / 2 + 1) / 2;
				SelectFile(form, large);
				// largefile.nc gives LARGEFIL, the name cut to eight characters.
				Assert.Equal("LARGEFIL", Ui.Get<TextBox>(form, "txtAMCFilename").Text);
				// The list is taken before the send, so the box raised during it is collected.
				List<string> boxes = Ui.AnswerBoxes();
				Send(form, table);
				Assert.Single(boxes);
				Assert.StartsWith("Memory Avalable Exceeded|", boxes[0]);
				// Required is the converted size in words, hex length / 4, without rounding, and
				// available is mem=1000 minus the small file's words, which is what Table's 'B'
				// reply reports.
				Assert.Contains(string.Format("Required Memory={0}, Available={1}", Dsa().Length / 4, 1000 - nUsed), boxes[0]);
				Assert.DoesNotContain("got W [LARGEFIL]", table.Log);
			}
		}

		[Fact]
		public void SendingAgainDeletesTheOldFileFirst()
		{
			string path = NCFile("again.nc", 1);
			using (Device table = new Device(Port, "table"))
			using (Form owner = Ui.Owner())
			using (frmAMCSend form = Open(owner, Port))
			{
				SelectFile(form, path);
				Send(form, table);
				// On the first send no 'D' frame reached the table.
				Assert.DoesNotContain("got D", table.Log);
				Send(form, table);
				string log = table.Log;
				int nDeleted = log.IndexOf("deleted AGAIN");
				// LastIndexOf picks the second send's 'W', because the first send logged the same
				// line; the delete must fall between the first store and that second open.
				Assert.True(log.IndexOf("stored AGAIN") < nDeleted && nDeleted < log.LastIndexOf("got W [AGAIN]"));
			}
		}

		[Fact]
		public void CancelStopsTheSend()
		{
			string path = NCFile("cancel.nc", 200);
			// 200 passes and Table's 50 ms pause after each 'w' block keep the transfer running
			// long enough for the cancel to land while blocks are still going out.
			using (Device table = new Device(Port, "table delay=50"))
			using (Form owner = Ui.Owner())
			using (frmAMCSend form = Open(owner, Port))
			{
				SelectFile(form, path);
				List<string> boxes = null;
				// Cancel is pressed while the blocks go out, between the send's own DoEvents.
				Ui.OnWindow(f => f == form && table.Log.Contains("got w"), f =>
				{
					// Yes answers the Terminate Download question that the Return click raises.
					boxes = Ui.AnswerBoxes(DialogResult.Yes);
					Ui.Call(form, "btnAMCSendReturn_Click");
				});
				Send(form, table);
				Assert.StartsWith("Terminate Download|", boxes[0]);
				Assert.Contains("Cancel Sending File?", boxes[0]);
				// The part sent is closed, then deleted: no program of that name stays on the table.
				Assert.True(table.WaitFor("deleted CANCEL", 5000));
				Assert.True(table.Log.IndexOf("stored CANCEL") < table.Log.IndexOf("deleted CANCEL"));
				// A full-size store line would mean the whole program went out despite the cancel.
				Assert.DoesNotContain(string.Format("stored CANCEL {0} bytes", Dsa().Length / 2), table.Log);
				Assert.True(form.Visible);
			}
		}

		[Fact]
		public void EditOpensTheFileInTheEditorChosenOnce()
		{
			// With a space in the name, the record holds the full path only if the editor gets it
			// as a single argument.
			string path = NCFile("edit me.nc", 1);
			string record = Path.Combine(Path.GetTempPath(), "amcsend", "editor.txt");
			string editor = Path.Combine(Path.GetTempPath(), "amcsend", "editor.sh");
			// The editor stays up a moment, as an editor does, for the code's WaitForInputIdle.
			File.WriteAllText(editor, "#!/bin/sh\necho \"$1\" >> '" + record + "'\nsleep 1\n");
			System.Diagnostics.Process.Start("chmod", "+x \"" + editor + "\"").WaitForExit();
			// Clearing the record leaves only this test's launches for the final assert to see.
			File.Delete(record);
			CDefaultSettings settings = new CDefaultSettings();
			settings.WriteNCEditorPath();
			using (Device table = new Device(Port, "table"))
			using (Form owner = Ui.Owner())
			using (frmAMCSend form = Open(owner, Port))
			{
				SelectFile(form, path);
				Ui.ChooseEditor(editor);
				Ui.Call(form, "btnAMCEditFile_Click");
				// The first Edit starts the editor given to ChooseEditor and saves it as the NC
				// editor path, which is read back here.
				settings.ReadNCEditorPath();
				Assert.Equal(editor, settings.NCEditorPath);
				string seen = null;
				// The second Edit shows frmSelectEditor filled with the saved path, and OK starts
				// the editor again.
				Ui.OnWindow(f => f is frmSelectEditor, f =>
				{
					seen = Ui.Get<TextBox>(f, "txtEditorPath").Text;
					Ui.Call(f, "btnOK_Click");
				});
				Ui.Call(form, "btnAMCEditFile_Click");
				Assert.Equal(editor, seen);
				// Cancel on the third Edit starts nothing, so the record holds exactly two lines.
				Ui.OnWindow(f => f is frmSelectEditor, f => ((frmSelectEditor)f).DialogResult = DialogResult.Cancel);
				Ui.Call(form, "btnAMCEditFile_Click");
				Assert.Equal(path + "\n" + path + "\n", File.ReadAllText(record));
				Assert.True(form.Visible);
			}
		}

		[Fact]
		public void EditWithAMissingEditorShowsItsErrorAndTheFormAgain()
		{
			string path = NCFile("missing editor.nc", 1);
			// The list is taken before the form opens, and any box at all satisfies the wait
			// below.
			List<string> boxes = Ui.AnswerBoxes();
			using (Device table = new Device(Port, "table"))
			using (Form owner = Ui.Owner())
			using (frmAMCSend form = Open(owner, Port))
			{
				SelectFile(form, path);
				Ui.ChooseEditor(Path.Combine(Path.GetTempPath(), "no-such-editor"));
				Ui.Call(form, "btnAMCEditFile_Click");
				Assert.True(Ui.Until(() => boxes.Count > 0, 5000));
				Assert.True(form.Visible);
			}
		}

		[Fact]
		public void ShowConversionAndMachinePersonalityOpenFromTheForm()
		{
			string path = NCFile("view.nc", 1);
			using (Device table = new Device(Port, "table"))
			using (Form owner = Ui.Owner())
			using (frmAMCSend form = Open(owner, Port))
			{
				SelectFile(form, path);
				string seen = null;
				Ui.OnWindow(f => f is frmViewDSA, f =>
				{
					seen = Ui.Get<RichTextBox>(f, "rtxtNCCode").Text;
					Ui.Call(f, "btnMPReturn_Click");
				});
				Ui.Call(form, "btnShowOutput_Click");
				// The view form's text must equal the NC file apart from CR characters and
				// trailing whitespace.
				Assert.Equal(File.ReadAllText(path).TrimEnd(), seen.Replace("\r", "").TrimEnd());
				Assert.True(form.Visible);
				Ui.OnWindow(f => f is frmMachinePersonality, f =>
				{
					seen = Ui.Get<TextBox>(f, "txtMachineName").Text;
					f.Close();
				});
				Ui.Call(form, "btnMachinePersonality_Click");
				// The personality form shows the name the table reports, ROUTER01.
				Assert.Equal("ROUTER01", seen);
				Assert.True(form.Visible);
			}
		}

		[Fact]
		public void PortSettingsReconnectsOnThePortChosen()
		{
			using (Device table = new Device(Port, "table"))
			using (Form owner = Ui.Owner())
			using (frmAMCSend form = Open(owner, 9))
			{
				// Only port 7 has a device, so opening on 9 leaves the title marked as unconnected
				// and Machine Personality disabled.
				Assert.Equal(new AssemblyInfo().Title + " (No Connection)", form.Text);
				Assert.False(Ui.Get<Button>(form, "btnMachinePersonality").Enabled);
				Ui.OnWindow(f => f is frmCommPortSettings, f =>
				{
					// The settings form gets 7 and applies it, and the waits below then see the
					// reconnected title and the button enabled.
					Ui.Get<TextBox>(f, "txtCommPort").Text = Port.ToString();
					Ui.Call(f, "btnApplyCommPort_Click");
					f.Close();
				});
				Ui.Call(form, "btnAMCPortSettings_Click");
				Assert.True(Ui.Until(() => form.Text == "Machine Name [ROUTER01]  Flash ID [1234]", 10000));
				Assert.True(Ui.Until(() => Ui.Get<Button>(form, "btnMachinePersonality").Enabled, 5000));
			}
		}
	}
}
