// Stand-in for the devices on the serial line: the router table's controller, a ModBus
// slave, the table as a ModBus master, and the keypad pendant. It is not the real hardware:
// socat attaches it to a pseudo-terminal (PTY,link=COM1) and it talks on stdin/stdout,
// flushing every write, keeping its own state and printing what it received on stderr.
//   mono standin.exe table [id=HEX] [mem=WORDS] [os=VER] [refuse=LETTERS] [mute=LETTERS]
// See README.md, "Stand-in devices".
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace StandIn
{
	public static class Line
	{
		public const byte SOH = 0x01, ETX = 0x03, EOT = 0x04, ETB = 0x17;
		static Stream input = Console.OpenStandardInput();
		static Stream output = Console.OpenStandardOutput();

		/// <summary>Next byte from the line, or -1 when the line closed.</summary>
		public static int ReadByte()
		{
			byte[] b = new byte[1];
			return input.Read(b, 0, 1) == 1 ? b[0] : -1;
		}

		public static void Write(byte[] bytes)
		{
			output.Write(bytes, 0, bytes.Length);
			output.Flush();
		}

		public static void Log(string text)
		{
			Console.Error.WriteLine(text);
			Console.Error.Flush();
		}

		public static byte Sum(IList<byte> bytes, int count)
		{
			byte sum = 0;
			for (int i = 0; i < count; i++)
				sum += bytes[i];
			return sum;
		}

		/// <summary>SOH code ETX payload ETB hh EOT; hh is the byte sum of SOH..payload.</summary>
		public static byte[] Frame(char code, byte[] payload)
		{
			List<byte> frame = new List<byte>();
			frame.Add(SOH);
			frame.Add((byte)code);
			frame.Add(ETX);
			frame.AddRange(payload);
			string hh = Sum(frame, frame.Count).ToString("X2");
			frame.Add(ETB);
			frame.Add((byte)hh[0]);
			frame.Add((byte)hh[1]);
			frame.Add(EOT);
			return frame.ToArray();
		}

		public static byte[] Frame(char code, string payload)
		{
			return Frame(code, Latin1(payload));
		}

		public static byte[] Latin1(string text)
		{
			byte[] bytes = new byte[text.Length];
			for (int i = 0; i < text.Length; i++)
				bytes[i] = (byte)text[i];
			return bytes;
		}

		public static string Text(byte[] bytes)
		{
			StringBuilder sb = new StringBuilder();
			foreach (byte b in bytes)
				sb.Append((char)b);
			return sb.ToString();
		}

		public static string Hex(IList<byte> bytes)
		{
			StringBuilder sb = new StringBuilder();
			foreach (byte b in bytes)
				sb.Append(b.ToString("X2"));
			return sb.ToString();
		}

		/// <summary>
		/// Reads one SOH..EOT frame: it ends at the EOT whose ETB and checksum fit what came
		/// before, so a binary payload may hold those bytes. Returns code and payload, or null
		/// when the line closed.
		/// </summary>
		public static byte[] ReadFrame(out char code)
		{
			code = '\0';
			int b;
			do
			{
				b = ReadByte();
				if (b < 0)
					return null;
			}
			while (b != SOH);
			List<byte> frame = new List<byte>();
			frame.Add(SOH);
			for (;;)
			{
				b = ReadByte();
				if (b < 0)
					return null;
				frame.Add((byte)b);
				int n = frame.Count;
				if (b == EOT && n >= 7 && frame[n - 4] == ETB && frame[2] == ETX
					&& Sum(frame, n - 4).ToString("X2") == "" + (char)frame[n - 3] + (char)frame[n - 2])
				{
					code = (char)frame[1];
					return frame.GetRange(3, n - 7).ToArray();
				}
			}
		}
	}

	public static class Program
	{
		public static Dictionary<string, string> Options = new Dictionary<string, string>();

		public static string Option(string name, string fallback)
		{
			string value;
			return Options.TryGetValue(name, out value) ? value : fallback;
		}

		public static int Main(string[] args)
		{
			if (args.Length == 0)
			{
				Line.Log("usage: standin.exe table|modbus|atc|pendant [name=value ...]");
				return 2;
			}
			for (int i = 1; i < args.Length; i++)
			{
				int eq = args[i].IndexOf('=');
				if (eq > 0)
					Options[args[i].Substring(0, eq)] = args[i].Substring(eq + 1);
				else
					Options[args[i]] = "";
			}
			Line.Log("stand-in " + args[0] + " ready");
			return Device.Run(args[0]) ? 0 : 2;
		}
	}

	public static partial class Device
	{
		static partial void RunModBus(string role, ref bool done);
		static partial void RunPendant(string role, ref bool done);

		public static bool Run(string role)
		{
			bool done = false;
			if (role == "table")
			{
				new Table().Run();
				return true;
			}
			RunModBus(role, ref done);
			RunPendant(role, ref done);
			if (!done)
				Line.Log("unknown device " + role);
			return done;
		}
	}
}
