/*
 * Exercises the ModBus mode window, the tool changer window and the Rs232_MODBUS link over port 8.
 * A Device on that port answers either as an inverter ("modbus") or as a table polling a tool
 * changer ("atc"), and logs what it sees. Show stores the port under the assembly title, shows the
 * window owned by a plain owner form and pumps messages once. Each test then calls private click
 * handlers by name and checks the Device log, the window's controls and the message boxes that
 * Ui.AnswerBoxes collects. The last tests call the link and CModBus directly: the CRC, the framed
 * replies and decimal parsing under a comma culture.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using garnobex;
using pritatra_registry;
using Xunit;

namespace welnelio.Tests
{
	public class ModBusTests
	{
		const int Port = 8;

		/// <summary>
		/// The port is written before new T(), so the window is built with port 8 stored; the new()
		/// constraint lets the helper build any parameterless window.
		/// </summary>
		static T Show<T>(Form owner) where T : Form, new()
		{
			new CAXYZReg().WriteRegistry(new AssemblyInfo().Title, "CommPort", Port);
			T form = new T();
			form.Show(owner);
			// Shown and painted before the user clicks.
			Application.DoEvents();
			return form;
		}

		[Fact]
		public void InitModBusAndInitRPMWriteTheInverterRegisters()
		{
			using (Form owner = Ui.Owner())
			using (frmModeModBus form = Show<frmModeModBus>(owner))
			{
				// Collected before the clicks, so each message box they raise is recorded as a
				// "caption|text" string; the first Device must see none.
				var boxes = Ui.AnswerBoxes();
				using (Device inverter = new Device(Port, "modbus"))
				{
					Ui.Call(form, "btnInitModBus_Click");
					Ui.Get<TextBox>(form, "txtMaxRPM").Text = "2400";
					Ui.Call(form, "btnInitRPM_Click");
					// The trailing newline pins the exact value, so "= 1\n" cannot pass on a
					// logged 12 or 127.
					Assert.Contains("register 640 = 127\n", inverter.Log);
					Assert.Contains("register 641 = 1\n", inverter.Log);
					Assert.Contains("register 642 = 1\n", inverter.Log);
					Assert.Contains("register 105 = 2400", inverter.Log);
					Assert.Empty(boxes);
				}
				// A fresh Device on the same port refuses register 105; InitModBus is not run
				// again, and the failed RPM write must raise exactly one error box.
				using (Device inverter = new Device(Port, "modbus refuse=105"))
				{
					Ui.Call(form, "btnInitRPM_Click");
					Assert.Contains("refused 105", inverter.Log);
					Assert.Single(boxes);
					Assert.StartsWith("ModBus Comm Error|", boxes[0]);
					Assert.Contains("Max RPM din not initialize!!", boxes[0]);
				}
			}
		}

		[Fact]
		public void SpindleForwardReverseAndOffWaitForTheInverter()
		{
			using (Form owner = Ui.Owner())
			using (frmModeModBus form = Show<frmModeModBus>(owner))
			using (Device inverter = new Device(Port, "modbus"))
			{
				var boxes = Ui.AnswerBoxes();
				Ui.Call(form, "btnInitModBus_Click");
				Ui.Call(form, "btnInitRPM_Click");
				Ui.Get<TextBox>(form, "txtSetRPM").Text = "1500";
				// One handler serves all three spindle buttons, and the sender passed in selects
				// forward, reverse or off.
				Ui.Call(form, "btnSetSpindle_Click", Ui.Get<Button>(form, "btnSetSpindleForward"), EventArgs.Empty);
				Assert.Contains("spindle forward at 1500 rpm", inverter.Log);
				Ui.Call(form, "btnSetSpindle_Click", Ui.Get<Button>(form, "btnSetSpindleReverse"), EventArgs.Empty);
				Assert.Contains("spindle reverse at 1500 rpm", inverter.Log);
				Ui.Call(form, "btnSetSpindle_Click", Ui.Get<Button>(form, "btnSetSpindleOff"), EventArgs.Empty);
				// Off must write 8 to register 641, the register that InitModBus set to 1.
				Assert.Contains("register 641 = 8\n", inverter.Log);
				Assert.Contains("spindle stopped", inverter.Log);
				Assert.Empty(boxes);
			}
		}

		[Fact]
		public void ToolChangerButtonsOpenAndCloseTheJawsAndCheckTheTool()
		{
			using (Form owner = Ui.Owner())
			using (frmModeModBus form = Show<frmModeModBus>(owner))
			using (Device atc = new Device(Port, "modbus"))
			{
				Ui.Call(form, "btnCloseJaw_Click");
				Assert.Contains("tool changer: jaws closed", atc.Log);
				Ui.Call(form, "btnOpenJaw_Click");
				Assert.EndsWith("tool changer: jaws open\n", atc.Log);
				Ui.Call(form, "btnCloseJaw_Click");
				// EndsWith checks both the order and that nothing followed; the engaged check's
				// request frame is the same one FramesCarryTheModBusCRC logs for a two-register
				// read at address 17.
				Ui.Call(form, "btnCheckToolEngaged_Click");
				Assert.EndsWith("tool changer: tool engaged 1\ntool changer: jaws closed\n"
					+ "got 110300000002C69B\nread 0: 65535 1\n", atc.Log);
				// An empty address must throw FormatException out of the handler, and the port
				// field must still be null afterwards.
				Ui.Get<TextBox>(form, "txtATCDeviceAddress").Text = "";
				Assert.Throws<FormatException>(() => Ui.Call(form, "btnOpenJaw_Click"));
				Assert.Null(Ui.Get<object>(Ui.Get<Rs232_MODBUS>(form, "m_Rs232MODBUS"), "m_Port"));
			}
		}

		[Fact]
		public void MonitorTracesTheBytesOnTheLine()
		{
			// Trace output is captured in memory; the listener is removed in finally so that later
			// tests do not write into this writer.
			StringWriter trace = new StringWriter();
			TextWriterTraceListener listener = new TextWriterTraceListener(trace);
			Trace.Listeners.Add(listener);
			try
			{
				using (Form owner = Ui.Owner())
				using (frmModeModBus form = Show<frmModeModBus>(owner))
				using (Device table = new Device(Port, "atc"))
				{
					// The atc Device logs "asking" once its request is on the line, so the monitor
					// has bytes to read on its first look.
					Assert.True(table.WaitFor("asking", 5000));
					Ui.Call(form, "btnModeBusMonitor_Click");
					// Flush pushes buffered text into the writer before it is searched.
					listener.Flush();
					Assert.Contains("[01][10][00][00][00][03][06][00][00][00][00][00][00][E6][80]", trace.ToString());
					// The table repeats its unanswered request each second, and the monitor goes on reading it.
					int read = trace.ToString().Length;
					Assert.True(Ui.Until(() => { listener.Flush(); return trace.ToString().IndexOf("[01][10]", read) >= 0; }, 3000));
					Ui.Call(form, "btnModBusExit_Click");
					// Exit must stop the read timer and clear the port.
					Assert.False(Ui.Get<System.Windows.Forms.Timer>(form, "tmrReadCommPort").Enabled);
					Assert.Null(Ui.Get<object>(Ui.Get<Rs232_MODBUS>(form, "m_Rs232MODBUS"), "m_Port"));
				}
			}
			finally
			{
				Trace.Listeners.Remove(listener);
			}
		}

		[Fact]
		public void ATCSimulatorAnswersTheTableAndShowsItsState()
		{
			using (Form owner = Ui.Owner())
			using (frmATCModbus form = Show<frmATCModbus>(owner))
			using (Device table = new Device(Port, "atc"))
			{
				// Up to three runs, stopping as soon as the table logs done.
				for (int i = 0; i < 3 && !table.Log.Contains("done"); i++)
					Ui.Call(form, "btnRunATCModBus_Click");
				Assert.Contains("tool engaged 1\ndone", table.Log);
				Assert.False(Ui.Get<CheckBox>(form, "chkJawsOpen").Checked);
				Assert.True(Ui.Get<CheckBox>(form, "chkDoorOpen").Checked);
				Assert.Equal("#2:ModBus Is Tool Engaged", Ui.Get<TextBox>(form, "txtModBusOperation").Text);
				// The window must take its icon from its owner.
				Assert.Same(owner.Icon, form.Icon);
				Ui.Call(form, "btnMonitorReturn_Click");
				Assert.False(form.Visible);
			}
		}

		[Fact]
		public void AddressAndRPMBoxesRefuseBadInput()
		{
			using (Form owner = Ui.Owner())
			using (frmModeModBus form = Show<frmModeModBus>(owner))
			{
				TextBox address = Ui.Get<TextBox>(form, "txtDevAddr");
				TextBox max = Ui.Get<TextBox>(form, "txtMaxRPM");
				TextBox set = Ui.Get<TextBox>(form, "txtSetRPM");
				// An out-of-range 300 must reset the box to 17, and an unparsable x must keep the
				// last good value, 12.
				address.Text = "300";
				Assert.Equal("17", address.Text);
				address.Text = "12";
				address.Text = "x";
				Assert.Equal("12", address.Text);
				// Non-numeric or empty RPM boxes must fall back to 3000.
				max.Text = "RPM";
				Assert.Equal("3000", max.Text);
				set.Text = "";
				Assert.Equal("3000", set.Text);
				Assert.Same(owner.Icon, form.Icon);
				Ui.Call(form, "btnModBusExit_Click");
				Assert.False(form.Visible);
			}
		}

		[Fact]
		public void PositionValuesKeepTheirDotUnderACommaCulture()
		{
			CultureInfo culture = Thread.CurrentThread.CurrentCulture;
			// Under de-DE the comma is the decimal mark and the dot groups digits, so a
			// culture-dependent parse would read 1.5 as 15; the original culture is restored in
			// finally.
			Thread.CurrentThread.CurrentCulture = new CultureInfo("de-DE");
			try
			{
				Assert.Equal(1.5, (double)Ui.Call(new elretix.CModBus(new Rs232_MODBUS()), "GetValue", "X1.5 Y2.0 Z0.25 ", 'X'));
			}
			finally
			{
				Thread.CurrentThread.CurrentCulture = culture;
			}
		}

		[Fact]
		public void FramesCarryTheModBusCRC()
		{
			Rs232_MODBUS modbus = new Rs232_MODBUS();
			// GetCRC covers the given count of bytes, here all six of the request.
			Assert.Equal(0xCDC5, modbus.GetCRC(new byte[] { 0x01, 0x03, 0x00, 0x00, 0x00, 0x0A }, 6));
			using (Device slave = new Device(Port, "modbus"))
			{
				byte[] response = new byte[256];
				modbus.OpenModBus(Port);
				// A write of three registers to address 17 must get an 8-byte echo: six header
				// bytes, where 0x11 is 17, plus a two-byte CRC.
				Assert.Equal(8, modbus.ModBusBinCommand(modbus.RequestWriteFunction(17, new ushort[] { 0, 1, 0 }, 3), response));
				Assert.Equal("11-10-00-00-00-03", BitConverter.ToString(response, 0, 6));
				// The CRC travels low byte first, so response[6] is the low byte and response[7]
				// the high byte.
				Assert.Equal(modbus.GetCRC(response, 6), response[6] | response[7] << 8);
				// A read of two registers must answer with 9 bytes: address, function, byte count
				// 4, four data bytes and the CRC (1+1+1+4+2).
				Assert.Equal(9, modbus.ModBusBinCommand(modbus.RequestReadFunction(17, 2), response));
				Assert.Equal("11-03-04-FF-FF-00-00", BitConverter.ToString(response, 0, 7));
				// Nothing answers at address 5, so the call must return 0 bytes.
				Assert.Equal(0, modbus.ModBusBinCommand(modbus.RequestReadFunction(5, 2), response));
				modbus.Close();
				// The Device logs each request in hex, CRC included; the string is split only for
				// readability.
				Assert.Contains("got 11100000000306000000010000" + "89D0\n", slave.Log);
				Assert.Contains("got 110300000002C69B\n", slave.Log);
			}
		}
	}
}
