using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using System.Windows.Forms;
using pritalix;
using pritatra_registry;
using Xunit;

namespace welnelio.Tests
{
	public class PendantTests
	{
		static readonly string Title = new AssemblyInfo().Title;
		static readonly CAXYZReg Reg = new CAXYZReg();

		/// <summary>
		/// Opens the pendant (frmSubconsole, Subconsole) on port 5, where the stand-in presses keys,
		/// in a working folder holding part1.nc..part3.nc (or the first files of them), with the
		/// table on port 6. check runs once the keys are sent, with the names in the order the loop
		/// lists them.
		/// </summary>
		static void Pendant(string keys, Action<Device, Device, string[]> check, int files = 3)
		{
			string cwd = Environment.CurrentDirectory, root = Device.Root;
			string folder = Path.Combine(Path.GetTempPath(), "pendant" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(folder);
			Environment.CurrentDirectory = folder;
			try
			{
				for (int i = 1; i <= files; i++)
					File.WriteAllText("part" + i + ".nc", "G0 X1 Y1\nG1 X2 Y" + i + " F100\n");
				string[] names = Directory.GetFiles(folder, "*.nc");
				for (int i = 0; i < names.Length; i++)
					names[i] = Path.GetFileNameWithoutExtension(names[i]);
				using (Device pendant = new Device(5, "pendant keys=" + keys))
				using (Device table = new Device(6, "table"))
				using (Form owner = Ui.Owner())
				using (frmSubconsole form = new frmSubconsole())
				{
					Reg.WriteRegistry(Title, "CommPort", 5);
					form.Show(owner);
					Application.DoEvents();
					// The link reads the port when it opens; from its first display write on (before
					// any key) the registry's port is the table's.
					System.Windows.Forms.Timer send = Ui.Get<System.Windows.Forms.Timer>(form, "tmrSendRs232");
					EventHandler toTable = null;
					toTable = delegate { Reg.WriteRegistry(Title, "CommPort", 6); send.Tick -= toTable; };
					send.Tick += toTable;
					Ui.Call(form, "btnSubconsole_Click");
					Assert.True(Ui.Until(() => pendant.Log.Contains("keys sent"), 30000));
					check(pendant, table, names);
					Ui.Call(form, "btnMonitorReturn_Click");
				}
			}
			finally
			{
				Environment.CurrentDirectory = cwd;
			}
		}

		/// <summary>The display texts the pendant received, repeats of one text counted once.</summary>
		static List<string> Displays(Device pendant)
		{
			List<string> texts = new List<string>();
			foreach (Match m in Regex.Matches(pendant.Log, @"display \[(.*)\]"))
				if (texts.Count == 0 || texts[texts.Count - 1] != m.Groups[1].Value)
					texts.Add(m.Groups[1].Value);
			return texts;
		}

		[Fact]
		public void FileKeysStepThroughTheNcFilesOnTheFollowingG()
		{
			// A lone F waits for its G; H G turns the direction without a step; back from 0 wraps.
			Pendant("FFGFGHGFGFGFG", (pendant, table, names) =>
			{
				Func<int, string> shown = n => string.Format("(T1) {0} {1} Ready ", names[n], n);
				Assert.True(Ui.Until(() => Displays(pendant).Count == 6, 30000));
				Assert.Equal(new[] { shown(0), shown(1), shown(2), shown(1), shown(0), shown(2) }, Displays(pendant));
			});
		}

		[Fact]
		public void WithoutNcFilesTheLoopShowsNoNameAndStartRunsNothing()
		{
			Pendant("FGSG", (pendant, table, names) =>
			{
				Assert.Equal(new[] { "(T1)  0 Ready " }, Displays(pendant));
				Assert.DoesNotContain("got W", table.Log);
			}, 0);
		}

		[Fact]
		public void StartRunsTheShownFileOnTheTable()
		{
			Pendant("FGSG", (pendant, table, names) =>
			{
				Assert.True(Ui.Until(() => table.Log.Contains("stored %" + names[1].ToUpper() + " "), 30000));
				Assert.DoesNotContain("stored %" + names[0].ToUpper(), table.Log);
				// Converted in the table's counts: its parameters are read before the upload.
				Assert.InRange(table.Log.IndexOf("got p"), 0, table.Log.IndexOf("got W"));
			});
		}

		[Fact]
		public void FunctionSixMovesTheHeadOnTheTable()
		{
			// X 1 MINUS 5 is 1.5 (the first MINUS after a digit is the point); Y 2 MINUS 0 5 is 2.05;
			// Z: MINUS before a digit does nothing, the second MINUS negates: -0.5.
			Pendant("NG6GEG" + "1GHG5GEG" + "2GHG0G5GEG" + "HG0GHG5GHGEG", (pendant, table, names) =>
			{
				Assert.True(Ui.Until(() => table.Log.Contains("mdi "), 30000));
				Assert.Contains("mdi G0 X1.500 Y2.050 Z-0.500", table.Log);
				Assert.Contains("Function 6 ", Displays(pendant));
				Assert.Contains("Enter Z? -0.500 ", Displays(pendant));
			});
		}

		[Fact]
		public void FunctionOneEntersAnIntegerAndADecimal()
		{
			SubconsoleCtrl.TempInteger = 7;
			// The first digit replaces the shown 7, the next is appended, MINUS negates; then 1.25.
			Pendant("NG1GEG" + "2G5GHGEG" + "1GHG2G5GEG", (pendant, table, names) =>
			{
				Assert.True(Ui.Until(() => SubconsoleCtrl.TempDouble == 1.25, 30000));
				Assert.Equal(-25, SubconsoleCtrl.TempInteger);
				List<string> shown = Displays(pendant);
				int n = shown.IndexOf("Enter Integer? 7 ");
				Assert.Equal(new[] { "Enter Integer? 2 ", "Enter Integer? 25 ", "Enter Integer? -25 " }, shown.GetRange(n + 1, 3));
				Assert.Contains("Enter Double? 1.250 ", shown);
			});
		}

		/// <summary>Shows the ICUT window on the registry's port and waits for its connection.</summary>
		static frmICUTInterface Icut(Form owner, int port)
		{
			Reg.WriteRegistry(Title, "CommPort", port);
			frmICUTInterface form = new frmICUTInterface();
			form.Show(owner);
			Assert.True(Ui.Until(() => form.Text != "frmICUTInterface", 30000));
			return form;
		}

		[Fact]
		public void IcutSetPortNumberStoresThePortOnlyWhenTheTableAnswers()
		{
			using (new Device(7, "table"))
			using (Form owner = Ui.Owner())
			using (frmICUTInterface form = Icut(owner, 9))
			{
				TextBox port = Ui.Get<TextBox>(form, "textPortNumber");
				Assert.Equal("9", port.Text);
				port.Text = "7";
				Ui.Call(form, "btnSetPortNumber_Click");
				Assert.Equal("7", Reg.ReadRegistry(Title, "CommPort", null));
				port.Text = "8";
				Ui.Call(form, "btnSetPortNumber_Click");
				Assert.Equal("7", Reg.ReadRegistry(Title, "CommPort", null));
				Assert.Equal("7", port.Text);
				port.Text = "";
				Ui.Call(form, "btnSetPortNumber_Click");
				Assert.Equal("7", port.Text);
			}
		}

		[Fact]
		public void IcutSendsAMoveAGCodeLineAndAFile()
		{
			string nc = Path.GetTempFileName();
			File.WriteAllText(nc, "G0 X1 Y1\nG1 X2 Y2 F100\n");
			using (Device table = new Device(7, "table"))
			using (Form owner = Ui.Owner())
			using (frmICUTInterface form = Icut(owner, 7))
			{
				Assert.Equal("Machine[ROUTER01]  ID[1234]", form.Text);
				// X is typed key by key over its placeholder: a negative value starts with a lone "-".
				TextBox x = Ui.Get<TextBox>(form, "textAbsX");
				x.SelectAll();
				foreach (char c in "-10")
					x.SelectedText = c.ToString();
				Ui.Get<TextBox>(form, "textAbsY").Text = "20.5";
				Assert.True(Ui.Get<Button>(form, "btnSend").Enabled);
				Ui.Call(form, "btnSend_Click");
				Assert.Contains("mdi G1 X-10.000 Y20.500 F400", table.Log);
				CultureInfo culture = Thread.CurrentThread.CurrentCulture;
				Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
				try
				{
					Ui.Get<TextBox>(form, "textAbsY").Text = "-3,25";
					Ui.Call(form, "btnSend_Click");
				}
				finally
				{
					Thread.CurrentThread.CurrentCulture = culture;
				}
				Assert.Contains("mdi G1 X-10.000 Y-3.250 F400", table.Log);

				TextBox gcode = Ui.Get<TextBox>(form, "textGCODE");
				Ui.Call(form, "textGCODE_Enter");
				gcode.Text = "G1 X1 Y2 F100";
				Ui.Call(form, "textGCODE_Leave");
				Assert.True(Ui.Get<Button>(form, "btnSendGCode").Enabled);
				Ui.Call(form, "btnSendGCode_Click");
				Match move = Regex.Match(table.Log, "mdi (M[0-9A-F]{8} [0-9A-F]{8} [0-9A-F]{8} )");
				Assert.True(move.Success);
				Assert.Contains(move.Groups[1].Value, Ui.Get<TextBox>(form, "txtAMCResponse").Text);

				Ui.Get<TextBox>(form, "textFilename").Text = nc;
				Ui.Call(form, "btnSendFile_Click");
				Assert.Contains("stored ICut ", table.Log);
			}
		}
	}
}
