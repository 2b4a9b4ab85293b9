using System;
using System.Drawing;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using garnobex;
using Xunit;

namespace welnelio.Tests
{
	public class MachinePersonalityTests
	{
		/// <summary>
		/// Shown joins these in this order after the driver and units combos, and Held follows the
		/// same order.
		/// </summary>
		static readonly string[] Fields = { "txtOSVersion", "txtFlashID", "txtTimeOn", "txtAMCVersion", "txtDSAVersion",
			"txtMachineName", "txtXCalibration", "txtYCalibration", "txtZCalibration", "txtXSize", "txtYSize", "txtZSize",
			"txtXOrigin", "txtYOrigin", "txtLinear", "txtCentripetal", "txtSeekSensorAccel", "txtPlungeAccel",
			"txtMinLine", "txtArcError", "txtCornerPause", "txtStartPause", "txtTravelRate", "txtFeedRate", "txtPlungeRate" };

		// What the stand-in table holds, as the form shows it in mm; then a line per station and per tool.
		static readonly string Held = "PRITATRA1|mm/min|10.0|4660|42|258|768|ROUTER01|50.000|50.000|312.500|"
			+ "3055.920|1527.960|204.800|25.400|40.000|5.000|16.000|3.750|3.000|0.120|0.120|0.059|0.088|800.000|588.235|75.012"
			+ "\n1;Drill;0.000;0.000;\n2;Plasma;240.000;0.000;\n3;Air Tool;0.000;127.000;\n4;ATM Router;240.000;127.000;"
			+ Tools("1-Drill", "2-Plasma", "3-Air Tool", "4-ATM Router");

		/// <summary>
		/// Sixteen tools cycle through the four stations, with names padded to 15 characters and
		/// values 0.32 × index; tool 6 is "2-Plasma", "Tool 6" plus nine spaces, and 1.600.
		/// </summary>
		static string Tools(params string[] positions)
		{
			string s = "";
			for (int i = 0; i < 16; i++)
				s += string.Format("\n{0};{1};{2};{3:0.000};", i + 1, positions[i % 4], ("Tool " + (i + 1)).PadRight(15), 0.32 * i);
			return s;
		}

		/// <summary>Opens the form as AMC Send does: on the machine parameters read from the table.</summary>
		static frmMachinePersonality Open(Form owner, out Rs232_AMC amc)
		{
			// The form is built on amc after ReadMachineParam has filled it from the table.
			amc = new Rs232_AMC();
			amc.ReadMachineParam(7);
			frmMachinePersonality form = new frmMachinePersonality(7, amc);
			form.Show(owner);
			return form;
		}

		/// <summary>Every tab's values; the Position Settings tab is selected to show its lists.</summary>
		static string Shown(frmMachinePersonality form)
		{
			string s = Ui.Get<ComboBox>(form, "cmbDriver").Text + "|" + Ui.Get<ComboBox>(form, "cmbUnits").Text;
			foreach (string field in Fields)
				s += "|" + Ui.Get<TextBox>(form, field).Text;
			Ui.Get<TabControl>(form, "tabMachineParam").SelectedTab = Ui.Get<TabPage>(form, "tabPositionSettings");
			// DoEvents lets the tab change take effect before the lists are read.
			Application.DoEvents();
			foreach (string list in new[] { "lvPositionSettings", "lvToolSettings" })
				foreach (ListViewItem item in Ui.Get<ListView>(form, list).Items)
				{
					// Each list row becomes a new line with each cell followed by ';', the format
					// of Held's station and tool lines.
					s += "\n";
					foreach (ListViewItem.ListViewSubItem sub in item.SubItems)
						s += sub.Text + ";";
				}
			return s;
		}

		/// <summary>Clicks a cell of one of the lists, which opens its editor.</summary>
		static void Click(frmMachinePersonality form, string list, int row, int column)
		{
			ListView lv = Ui.Get<ListView>(form, list);
			Rectangle bounds = lv.Items[row].Bounds;
			// x lands 5 pixels into the wanted column, after the widths of all earlier columns; y
			// is the row's middle.
			int x = 5;
			for (int i = 0; i < column; i++)
				x += lv.Columns[i].Width;
			// The MouseUp handler is called directly with those coordinates, as a click would
			// reach it.
			Ui.Call(form, list + "_MouseUp", lv, new MouseEventArgs(MouseButtons.Left, 1, x, bounds.Y + bounds.Height / 2, 0));
		}

		static string[] Written(Device table)
		{
			return Regex.Match(table.Log, "got P \\[(.*)\\]").Groups[1].Value.Split(' ');
		}

		[Fact]
		public void OpeningShowsWhatTheTableHolds()
		{
			using (new Device(7, "table"))
			using (Form owner = Ui.Owner())
			{
				Rs232_AMC amc;
				using (frmMachinePersonality form = Open(owner, out amc))
				{
					Assert.Equal("Machine Personality at Port 7", form.Text);
					Assert.Equal(Held, Shown(form));
					Assert.True(Ui.Get<CheckBox>(form, "chkboxMultipleTools").Checked);
				}
			}
		}

		[Fact]
		public void UpdateWritesEditsOfEveryTabAndReopeningShowsThem()
		{
			using (Device table = new Device(7, "table"))
			using (Form owner = Ui.Owner())
			{
				Rs232_AMC amc;
				string edited;
				using (frmMachinePersonality form = Open(owner, out amc))
				{
					// Edits on every tab: two text fields, a station type, a tool's station, and a
					// tool's name and value.
					Ui.Get<TextBox>(form, "txtYCalibration").Text = "25.000";
					Ui.Get<TextBox>(form, "txtTravelRate").Text = "625.000";
					Shown(form);
					// Row 1, column 1 is station 2's type; choosing Engraver also renames the
					// tools' "2-Plasma" to "2-Engraver".
					Click(form, "lvPositionSettings", 1, 1);
					Ui.Get<ComboBox>(form, "cmbToolType").SelectedItem = "Engraver";
					Click(form, "lvToolSettings", 4, 1);
					ComboBox positions = Ui.Get<ComboBox>(form, "cmbToolPosSettings");
					Assert.True(positions.Visible);
					// Index 2 is the third station, so tool 5 goes from "1-Drill" to "3-Air Tool".
					positions.SelectedIndex = 2;
					Ui.Call(form, "cmbToolPosSettings_Leave");
					TextBox cell = Ui.Get<TextBox>(form, "tblvTextBox");
					Click(form, "lvToolSettings", 5, 2);
					cell.Text = "Router bit";
					// Enter commits the name cell; the value cell below is committed by leaving it
					// and shown as 2.400.
					Ui.Call(form, "tblvTextBox_KeyPress", cell, new KeyPressEventArgs('\r'));
					Click(form, "lvToolSettings", 5, 3);
					cell.Text = "2.4";
					Ui.Call(form, "tblvTextBox_Leave");
					edited = Shown(form);
					var boxes = Ui.AnswerBoxes(DialogResult.Yes);
					Ui.Call(form, "btnMPUpdate_Click");
					// Update asks to confirm, answered Yes, and shows one more box; the log then
					// holds both the tool and the parameter write.
					Assert.Equal(2, boxes.Count);
				}
				Assert.Contains("tool info written", table.Log);
				Assert.Contains("machine parameters written", table.Log);
				string expected = Held.Replace("|50.000|50.000|", "|50.000|25.000|").Replace("800.000", "625.000")
					.Replace("\n2;Plasma;", "\n2;Engraver;").Replace("2-Plasma", "2-Engraver").Replace("\n5;1-Drill;", "\n5;3-Air Tool;")
					.Replace("Tool 6         ;1.600;", "Router bit     ;2.400;");
				Assert.Equal(expected, edited);
				Assert.Contains("Tool 4         00000002 00000005 ", table.Log);
				// A new form on the same amc shows the edits, so Update kept them in amc as well
				// as on the table.
				using (frmMachinePersonality form = new frmMachinePersonality(7, amc))
				{
					form.Show(owner);
					Assert.Equal(expected, Shown(form));
				}
			}
		}

		[Fact]
		public void OtherUnitsConvertWhatIsShownAndWriteTheSameLengths()
		{
			using (Device table = new Device(7, "table"))
			using (Form owner = Ui.Owner())
			{
				Rs232_AMC amc;
				string inches = "PRITATRA1|inches/min|10.0|4660|42|258|768|ROUTER01|1270.000|1270.000|7937.500|120.312|60.156|8.063|1.000|1.575|";
				using (frmMachinePersonality form = Open(owner, out amc))
				{
					// Index 0 is inches: shown lengths are divided by 25.4, so 3055.920 mm becomes
					// 120.312 and 240 mm becomes 9.449, while 50 steps/mm becomes 1270 steps/inch.
					Ui.Get<ComboBox>(form, "cmbUnits").SelectedIndex = 0;
					string shown = Shown(form);
					Assert.StartsWith(inches, shown);
					Assert.Contains("\n2;Plasma;9.449;0.000;\n3;Air Tool;0.000;5.000;", shown);
					Ui.AnswerBoxes(DialogResult.Yes);
					Ui.Call(form, "btnMPUpdate_Click");
				}
				string[] p = Written(table);
				// Calibration in steps per inch, then the same sizes, units 0, arc error and
				// minimum line, origin, and the stations' offsets.
				Assert.Equal("04F60000 04F60000 07C06000 000254DC 00012A6E 0000FA00", string.Join(" ", p, 0, 6));
				// The sizes are written in steps in either unit: 3055.920 mm × 50 steps/mm =
				// 152796 = 0x254DC, and 1527.960 × 50 = 76398 = 0x12A6E.
				Assert.Equal("00000000 00000006 00000006", string.Join(" ", p, 12, 3));
				// Origins in steps: 25.400 × 50 = 1270 = 0x4F6 and 40.000 × 50 = 2000 = 0x7D0.
				Assert.Equal("000004F6 000007D0 00000000 ROUTER01", string.Join(" ", p, 16, 4));
				// 240 mm × 50 = 12000 = 0x2EE0 and 127 mm × 50 = 6350 = 0x18CE, the offsets of
				// stations 2 and 3.
				Assert.Equal("00000002 00000000 00002EE0 00000000 00000003 00000000 00000000 000018CE", string.Join(" ", p, 24, 8));
				using (frmMachinePersonality form = new frmMachinePersonality(7, amc))
				{
					form.Show(owner);
					Assert.StartsWith(inches, Shown(form));
				}
			}
		}

		[Fact]
		public void BootAMCOSWritesTheParametersBackInTheTablesUnits()
		{
			string image = System.IO.Path.GetTempFileName();
			// A 300-byte image of zeros; only its sending matters here.
			System.IO.File.WriteAllBytes(image, new byte[300]);
			using (Device table = new Device(7, "table"))
			using (Form owner = Ui.Owner())
			{
				Rs232_AMC amc;
				using (frmMachinePersonality form = Open(owner, out amc))
				{
					// Inches are picked but not written, so the table still holds millimetres.
					Ui.Get<ComboBox>(form, "cmbUnits").SelectedIndex = 0;
					Ui.ChooseFile(Ui.Get<FileDialog>(form, "openFileDialog"), image);
					Ui.Call(form, "btnBootAMCOS_Click");
				}
				Assert.Contains("got E", table.Log);
				// Re-reading from the table shows what the boot wrote, not the copy already in
				// amc.
				amc.ReadMachineParam(7);
				using (frmMachinePersonality form = new frmMachinePersonality(7, amc))
				{
					form.Show(owner);
					// Up to the seek sensor acceleration, which the table keeps as a power of two.
					Assert.StartsWith(Held.Substring(0, Held.IndexOf("|3.750|")), Shown(form));
				}
			}
		}

		[Fact]
		public void InvalidEntriesAreRefused()
		{
			using (new Device(7, "table"))
			using (Form owner = Ui.Owner())
			{
				Rs232_AMC amc;
				using (frmMachinePersonality form = Open(owner, out amc))
				{
					TextBox calibration = Ui.Get<TextBox>(form, "txtXCalibration");
					// "5O.1" holds a letter O, so the box goes back to 50.000.
					calibration.Text = "5O.1";
					Assert.Equal("50.000", calibration.Text);
					Shown(form);
					ListView stations = Ui.Get<ListView>(form, "lvPositionSettings");
					ComboBox type = Ui.Get<ComboBox>(form, "cmbToolType");
					Click(form, "lvPositionSettings", 1, 1);
					type.Text = "Lathe";
					// "Lathe" is not a tool type, so Enter hides the combo and station 2 stays
					// Plasma.
					Ui.Call(form, "cmbToolType_KeyPress", type, new KeyPressEventArgs('\r'));
					Assert.False(type.Visible);
					Assert.Equal("Plasma", stations.Items[1].SubItems[1].Text);
					TextBox cell = Ui.Get<TextBox>(form, "tblvTextBox");
					Click(form, "lvPositionSettings", 1, 2);
					Assert.True(cell.Visible);
					cell.Text = "2x";
					// "2x" is refused the same way and leaves 240.000; "100" is accepted when the
					// cell is left and shown to three places.
					Ui.Call(form, "tblvTextBox_KeyPress", cell, new KeyPressEventArgs('\r'));
					Assert.False(cell.Visible);
					Assert.Equal("240.000", stations.Items[1].SubItems[2].Text);
					Click(form, "lvPositionSettings", 1, 2);
					cell.Text = "100";
					Ui.Call(form, "tblvTextBox_Leave");
					Assert.Equal("100.000", stations.Items[1].SubItems[2].Text);
				}
			}
		}

		[Fact]
		public void AStoredToolPositionOutOfRangeResetsToTheFirstStation()
		{
			using (new Device(7, "table"))
			using (Form owner = Ui.Owner())
			{
				// As the table may report it at the start, and later while the form is open.
				Rs232_AMC amc = new Rs232_AMC();
				amc.ReadMachineParam(7);
				// Position 9 lies beyond the four stations; Held shows tool 5 at "1-Drill", so a
				// form matching Held means the value was reset to the first station.
				amc.SetToolPosition(9, 4);
				using (frmMachinePersonality form = new frmMachinePersonality(7, amc))
				{
					form.Show(owner);
					Assert.Equal(Held, Shown(form));
					amc.SetToolPosition(9, 4);
					CheckBox multiple = Ui.Get<CheckBox>(form, "chkboxMultipleTools");
					// Turning Multiple Tools off and on again rereads the positions, which resets
					// the value set while the form is open to 0.
					multiple.Checked = false;
					multiple.Checked = true;
					Assert.Equal(0, amc.GetToolPosition(4));
					Assert.Equal(Held, Shown(form));
				}
			}
		}
	}
}
