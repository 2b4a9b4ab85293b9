/*
 * Exercises the serial link to the table and the forms built on it, always against a Device opened
 * on port 7 whose option string sets how it answers. Each Device lives only inside its using
 * block. The form test reaches private controls and click handlers through the Ui helpers and
 * checks the stored CommPort registry value. The Rs232_AMC tests check what the table reports, the
 * order of the boot download, how the machine parts read back their Value lines, and how refusing
 * or mute tables are reported.
 */
using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using garnobex;
using pritatra_registry;
using quadetix;
using Xunit;

namespace welnelio.Tests
{
	public class SerialLineTests
	{
		[Fact]
		public void PortSettingsStoresThePortOnlyWhenTheTableAnswers()
		{
			// Seeds the stored port with 1, so the later read of 7 can only come from the apply.
			CAXYZReg reg = new CAXYZReg();
			string title = new AssemblyInfo().Title;
			reg.WriteRegistry(title, "CommPort", 1);
			using (Form owner = Ui.Owner())
			using (frmCommPortSettings form = new frmCommPortSettings())
			{
				using (new Device(7, "table"))
				{
					form.Show(owner);
					Ui.Get<TextBox>(form, "txtCommPort").Text = "7";
					Ui.Call(form, "btnApplyCommPort_Click");
					// With the table answering, the form title carries the machine name and ID
					// read from it.
					Assert.Equal("Machine[ROUTER01]  ID[1234]", form.Text);
					Assert.Equal("7", reg.ReadRegistry(title, "CommPort", null));
				}
				// Nothing answers on port 9 once the Device is disposed, so the title falls back
				// to No Connection and the stored port stays 7.
				Ui.Get<TextBox>(form, "txtCommPort").Text = "9";
				Ui.Call(form, "btnApplyCommPort_Click");
				Assert.Equal(title + " (No Connection)", form.Text);
				Assert.Equal("7", reg.ReadRegistry(title, "CommPort", null));
			}
		}

		[Fact]
		public void BootOSSendsTheImageThenRewritesToolsAndParameters()
		{
			byte[] image = new byte[600];
			// The fill wraps past 255, e.g. i = 40 gives 280, stored as 24, so the log check
			// covers every byte value pattern.
			for (int i = 0; i < image.Length; i++)
				image[i] = (byte)(i * 7);
			string path = Path.GetTempFileName();
			File.WriteAllBytes(path, image);
			using (Device table = new Device(7, "table"))
			using (ProgressBar bar = new ProgressBar())
			using (StatusBar status = new StatusBar())
			{
				Rs232_AMC amc = new Rs232_AMC();
				amc.ReadMachineParam(7);
				amc.DownloadAMCOS(7, amc.dUnits, path, bar, status);
				string log = table.Log;
				// BitConverter writes uppercase hex pairs joined by dashes, and removing the
				// dashes gives one run of hex.
				Assert.Contains("OS image 600 bytes " + BitConverter.ToString(image).Replace("-", ""), log);
				int boot = log.IndexOf("got E");
				// The log must show X, then E, then T, then P.
				Assert.True(log.IndexOf("got X") < boot && boot < log.IndexOf("got T") && log.IndexOf("got T") < log.IndexOf("got P"));
				Assert.Equal(3, bar.Maximum);
			}
		}

		[Fact]
		public void ReadMachineParamFillsWhatTheTableHolds()
		{
			using (new Device(7, "table"))
			{
				Rs232_AMC amc = new Rs232_AMC();
				amc.ReadMachineParam(7);
				Assert.Equal("ROUTER01", amc.MachineName);
				Assert.Equal("10.0", amc.OSVersion);
				Assert.Equal(3276800, amc.nXCalib);
				Assert.Equal(5120000, amc.nZCalib);
				Assert.Equal(76398, amc.nYSize);
				Assert.Equal(1270, amc.nXOrigin);
				Assert.Equal(34, amc.nIntRate);
				// 3276800 / 65536 is 50, so dXCalib should be 25.4 * 50 = 1270, compared to 6
				// decimal places.
				Assert.Equal(25.4 * 3276800 / 65536, amc.dXCalib, 6);
				// Tool position 3 selects the entry whose type and Y offset the next two asserts
				// read.
				amc.nToolPosition = 3;
				Assert.Equal(4, amc.nToolType);
				Assert.Equal(6350, amc.nPosYOffSet);
				Assert.Equal(3, amc.GetToolPosition(15));
			}
		}

		[Fact]
		public void MachinePartsReadBackTheSpacedLineTheirGetterWrites()
		{
			PositionSettings positions = new PositionSettings();
			positions.SetToolType(3, 1);
			positions.SetXOffset(0x2EEF, 2);
			positions.SetYOffset(0x18CF, 3);
			object[] parts = {
				new AccelFactor { nLinear = 0x21, nCentripetal = 0x14F },
				new Calibration { nx = 0x32214F, ny = -0x32214F, nz = 0x4EBD7F },
				new Origin { nx = 0x4F6, ny = 0x7DF, nz = 0x1F },
				new Pause { nCorner = 0x2F, nStart = 0x3F },
				new Speed { nIntRate = 0x22, nVSpeed = 0x31F },
				new TableSize { nx = 0x254DF, ny = 0x12A6F, nz = 0xFA0F },
				new UnitsAndResolution { nUnits = 2, nArcError = 0x1F, nConfigVer = 0x38F, nMinLength = 0x2F, nDriverType = 3 },
				new AccelFactorExtra { nSeekSensorAccel = 0x1F, nPlungeAccel = 0x5DF },
				positions };
			// Each part's Value string is written into a fresh instance and must read back
			// unchanged.
			foreach (object part in parts)
			{
				PropertyInfo value = part.GetType().GetProperty("Value");
				string line = (string)value.GetValue(part);
				object copy = Activator.CreateInstance(part.GetType());
				value.SetValue(copy, line);
				Assert.Equal(line, (string)value.GetValue(copy));
			}
		}

		[Fact]
		public void ATableWithoutOSOrSilentIsNotAMachine()
		{
			using (new Device(7, "table refuse=V"))
				Assert.Equal("Machine Connected [No OS]", new Rs232_AMC().TryConnectMachine(7, null, null));
			using (new Device(7, "table mute=I"))
				Assert.Equal("", new Rs232_AMC().TryConnectMachine(7, null, null));
			using (new Device(7, "table mute=p"))
			{
				Rs232_AMC amc = new Rs232_AMC();
				amc.OpenAMC(7);
				// With the table mute to p, the command returns null.
				Assert.Null(amc.AMCCommand('p'));
				amc.Close();
			}
		}
	}
}
