// The ModBus RTU devices, as the stand-in plays them (see StandIn.cs). Frames end with their
// CRC-16/ModBus (polynomial 0xA001, start 0xFFFF), low byte first.
//   modbus [addr=17] [refuse=REG,...]: a slave holding the spindle inverter's registers (640 mask,
//     641 control word, 642 output enable, 105/106 maximum/minimum speed clamp; 1002 at zero
//     speed and 1005 at speed turn 1 on the third read after a change) and the tool changer's
//     (written from register 0, register 1 the operation: 0 open jaws, 1 close jaws, 2 is a tool
//     engaged). A write to a refused register gets exception 2 (illegal data address).
//   atc [addr=1]: the table as master asking the PC's tool changer (frmATCModbus) to open and
//     close the jaws, open the door and tell whether a tool is engaged; it repeats a request
//     that gets no answer within a second.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Threading;

namespace StandIn
{
	public static partial class Device
	{
		static partial void RunModBus(string role, ref bool done)
		{
			if (role == "modbus")
				new ModBusSlave().Run();
			else if (role == "atc")
				new ModBusMaster().Run();
			else
				return;
			done = true;
		}
	}

	public static class ModBus
	{
		public static ushort Crc(IList<byte> bytes, int count)
		{
			ushort crc = 0xFFFF;
			for (int i = 0; i < count; i++)
			{
				crc ^= bytes[i];
				for (int j = 0; j < 8; j++)
					crc = (ushort)((crc & 1) != 0 ? (crc >> 1) ^ 0xA001 : crc >> 1);
			}
			return crc;
		}

		public static bool CrcFits(IList<byte> frame)
		{
			int n = frame.Count;
			return n > 2 && Crc(frame, n - 2) == (frame[n - 2] | frame[n - 1] << 8);
		}

		/// <summary>Writes the frame with its CRC.</summary>
		public static void Send(List<byte> frame)
		{
			ushort crc = Crc(frame, frame.Count);
			frame.Add((byte)crc);
			frame.Add((byte)(crc >> 8));
			Line.Write(frame.ToArray());
		}

		public static int Word(IList<byte> frame, int at)
		{
			return frame[at] << 8 | frame[at + 1];
		}
	}

	public class ModBusSlave
	{
		byte addr = byte.Parse(Program.Option("addr", "17"));
		List<string> refused = new List<string>(Program.Option("refuse", "").Split(','));
		Dictionary<int, ushort> reg = new Dictionary<int, ushort>();
		ushort[] atc = new ushort[14];
		bool jawsOpen = true;
		string spindle = "stopped";
		int ramp;

		public void Run()
		{
			reg[105] = 24000;
			List<byte> frame;
			while ((frame = ReadRequest()) != null)
			{
				if (!ModBus.CrcFits(frame))
				{
					Line.Log("bad CRC " + Line.Hex(frame));
					continue;
				}
				Line.Log("got " + Line.Hex(frame));
				if (frame[0] != addr)
					continue;
				int start = ModBus.Word(frame, 2), count = ModBus.Word(frame, 4);
				List<byte> reply = frame.GetRange(0, 2);
				if (frame[1] == 0x03)
				{
					reply.Add((byte)(2 * count));
					string values = "";
					for (int i = 0; i < count; i++)
					{
						ushort value = Read(start + i);
						reply.Add((byte)(value >> 8));
						reply.Add((byte)value);
						values += " " + value;
					}
					Line.Log("read " + start + ":" + values);
				}
				else if (refused.Contains("" + start))
				{
					reply[1] |= 0x80;
					reply.Add(2);
					Line.Log("refused " + start);
				}
				else
				{
					reply = frame.GetRange(0, 6);
					for (int i = 0; i < count; i++)
					{
						reg[start + i] = (ushort)ModBus.Word(frame, 7 + 2 * i);
						Line.Log("register " + (start + i) + " = " + reg[start + i]);
					}
					if (start == 0)
						ToolChanger();
					else
						Inverter();
				}
				ModBus.Send(reply);
			}
		}

		/// <summary>Function 0x10 or 0x03 request by its length; null when the line closed.</summary>
		List<byte> ReadRequest()
		{
			List<byte> frame = new List<byte>();
			for (int length = 8; frame.Count < length; )
			{
				int b = Line.ReadByte();
				if (b < 0)
					return null;
				frame.Add((byte)b);
				if (frame.Count == 2 && b != 0x10 && b != 0x03)
				{
					Line.Log("unknown function " + Line.Hex(frame));
					frame.Clear();
				}
				if (frame.Count == 7 && frame[1] == 0x10)
					length = 9 + frame[6];
			}
			return frame;
		}

		ushort Get(int register)
		{
			ushort value;
			return reg.TryGetValue(register, out value) ? value : (ushort)0;
		}

		void ToolChanger()
		{
			switch (Get(1))
			{
			case 0:
				jawsOpen = true;
				break;
			case 1:
				jawsOpen = false;
				break;
			case 2:
				atc[1] = (ushort)(jawsOpen ? 0 : 1);
				Line.Log("tool changer: tool engaged " + atc[1]);
				break;
			}
			atc[0] = 0xFFFF;
			Line.Log("tool changer: jaws " + (jawsOpen ? "open" : "closed"));
		}

		/// <summary>
		/// The control word counts while the output is enabled, through its mask: bit 1 forward,
		/// bit 2 reverse, else stopped. The speed is the minimum clamp, held below the maximum.
		/// </summary>
		void Inverter()
		{
			int word = Get(642) == 1 ? Get(641) & Get(640) : 0;
			string state = (word & 2) != 0 ? "forward" : (word & 4) != 0 ? "reverse" : "stopped";
			if (state != "stopped")
				state += " at " + Math.Min(Get(106), Get(105)) + " rpm";
			if (state != spindle)
			{
				spindle = state;
				ramp = 3;
				Line.Log("spindle turning to " + spindle);
			}
		}

		ushort Read(int register)
		{
			if (register < atc.Length)
				return atc[register];
			if (register != 1002 && register != 1005)
				return Get(register);
			if (ramp > 0 && --ramp == 0)
				Line.Log("spindle " + spindle);
			return (ushort)(ramp == 0 && (register == 1002) == (spindle == "stopped") ? 1 : 0);
		}
	}

	public class ModBusMaster
	{
		byte addr = byte.Parse(Program.Option("addr", "1"));
		BlockingCollection<int> input = new BlockingCollection<int>();

		public void Run()
		{
			Thread reader = new Thread(delegate()
			{
				int b;
				while ((b = Line.ReadByte()) >= 0)
					input.Add(b);
				input.CompleteAdding();
			});
			reader.IsBackground = true;
			reader.Start();
			Ask("open jaws", 0);
			Ask("close jaws", 1);
			Ask("open door", 6);
			Ask("is a tool engaged", 2);
			List<byte> reply = Ask("read state", new List<byte> { addr, 0x03, 0, 0, 0, 14 }, 33);
			Line.Log("tool engaged " + ModBus.Word(reply, 5));
			Line.Log("done");
			reader.Join();
		}

		/// <summary>Writes registers 0..2: 0, the operation, 0.</summary>
		void Ask(string what, int operation)
		{
			Ask(what, new List<byte> { addr, 0x10, 0, 0, 0, 3, 6, 0, 0, 0, (byte)operation, 0, 0 }, 8);
		}

		List<byte> Ask(string what, List<byte> request, int length)
		{
			for (;;)
			{
				int b;
				while (input.TryTake(out b))
					;
				Line.Log("asking: " + what);
				ModBus.Send(new List<byte>(request));
				List<byte> reply = new List<byte>();
				while (reply.Count < length && input.TryTake(out b, 1000))
					reply.Add((byte)b);
				if (reply.Count == length && ModBus.CrcFits(reply) && reply[1] == request[1])
				{
					Line.Log("answer " + Line.Hex(reply));
					return reply;
				}
				if (reply.Count > 0)
					Line.Log("bad answer " + Line.Hex(reply));
				if (input.IsCompleted)
					Environment.Exit(0);
			}
		}
	}
}
