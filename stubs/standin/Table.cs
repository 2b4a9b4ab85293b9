// The router table's controller, as the stand-in plays it (see StandIn.cs).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Text;

namespace StandIn
{
	public partial class Table
	{
		// Machine parameters in the 'P' order, without the name: calibration x y z, size x y z,
		// linear and centripetal acceleration, corner and start pause, feed and plunge rate,
		// units, arc error, minimum length, driver, origin x y z; then the positions' 16 fields
		// and travel rate, seek-sensor and plunge acceleration.
		uint[] param = {
			3276800, 3276800, 5120000, 152796, 76398, 64000, 2000, 320, 2, 3, 34, 797,
			1, 6, 6, 1, 1270, 2000, 0 };
		uint configVer = 900;
		string name = "ROUTER01";
		uint[] positions = { 1, 0, 0, 0, 2, 0, 12000, 0, 3, 0, 0, 6350, 4, 0, 12000, 6350 };
		uint[] extra = { 25, 1500, 1200 };
		uint[] toolHead = { 1, 0, 0 };
		uint[,] tools = new uint[16, 3];
		string[] toolNames = new string[16];
		uint flashId, memWords;
		int blockDelay;
		string osVersion;
		string refuse, mute;
		Dictionary<string, byte[]> files = new Dictionary<string, byte[]>();
		string openName;
		List<byte> openData = new List<byte>();
		List<byte> osImage = new List<byte>();

		partial void OnDncOn();
		partial void StartMonitor();

		public Table()
		{
			flashId = uint.Parse(Program.Option("id", "1234"), NumberStyles.HexNumber);
			memWords = uint.Parse(Program.Option("mem", "100000"));
			blockDelay = int.Parse(Program.Option("delay", "0"));
			osVersion = Program.Option("os", "10.0");
			refuse = Program.Option("refuse", "");
			mute = Program.Option("mute", "");
			for (int i = 0; i < 16; i++)
			{
				tools[i, 0] = (uint)(i % 4);
				tools[i, 1] = (uint)(i + 1);
				tools[i, 2] = (uint)(100 * i);
				toolNames[i] = ("Tool " + (i + 1)).PadRight(15);
			}
		}

		public void Run()
		{
			if (Program.Options.ContainsKey("monitor"))
				StartMonitor();
			char code;
			byte[] payload;
			while ((payload = Line.ReadFrame(out code)) != null)
			{
				string text = Line.Text(payload);
				Line.Log(string.Format("got {0} [{1}]", code, code == 'w' || code == 'o' ? payload.Length + " bytes" : text));
				Command(code, payload, text);
			}
		}

		void Reply(char status, string payload)
		{
			Line.Write(Line.Frame(status, payload));
		}

		uint Used()
		{
			uint bytes = 0;
			foreach (byte[] data in files.Values)
				bytes += (uint)data.Length;
			return (bytes + 1) / 2;
		}

		static string Hex8(uint value)
		{
			return value.ToString("X8");
		}

		static uint Field(string text, int index)
		{
			return uint.Parse(text.Substring(index * 9, 8), NumberStyles.HexNumber);
		}

		public void Command(char code, byte[] payload, string text)
		{
			if (mute.IndexOf(code) >= 0)
				return;
			if (refuse.IndexOf(code) >= 0)
			{
				Reply('N', "");
				return;
			}
			StringBuilder sb = new StringBuilder();
			switch (code)
			{
				case 'I':
					Reply('A', string.Format("{0} {1} {2} {3}", Hex8(flashId), Hex8(0x2A), Hex8(0x0102), Hex8(0x0300)));
					break;
				case 'V':
					Reply('A', osVersion);
					break;
				case 'p':
					for (int i = 0; i < param.Length; i++)
					{
						sb.Append(Hex8(param[i]));
						if (i == 13)
							sb.Append(Hex8(configVer));
					}
					sb.Append(name.PadRight(8).Substring(0, 8));
					foreach (uint value in positions)
						sb.Append(Hex8(value));
					foreach (uint value in extra)
						sb.Append(Hex8(value));
					Reply('A', sb.ToString());
					break;
				case 'P':
					for (int i = 0; i < param.Length; i++)
						param[i] = Field(text, i);
					name = text.Substring(171, 8);
					string rest = text.Substring(180);
					for (int i = 0; i < positions.Length; i++)
						positions[i] = Field(rest, i);
					for (int i = 0; i < extra.Length; i++)
						extra[i] = Field(rest, positions.Length + i);
					Line.Log("machine parameters written, name [" + name + "]");
					Reply('A', "");
					break;
				case 't':
					foreach (uint value in toolHead)
						sb.Append(Hex8(value));
					for (int i = 0; i < 16; i++)
						sb.Append(Hex8(tools[i, 0]) + Hex8(tools[i, 1]) + Hex8(tools[i, 2]) + toolNames[i]);
					Reply('A', sb.ToString());
					break;
				case 'T':
					for (int i = 0; i < 3; i++)
						toolHead[i] = Field(text, i);
					for (int i = 0; i < 16; i++)
					{
						string tool = text.Substring(27 + i * 42, 42);
						for (int j = 0; j < 3; j++)
							tools[i, j] = Field(tool, j);
						toolNames[i] = tool.Substring(27, 15);
					}
					Line.Log("tool info written");
					Reply('A', "");
					break;
				case 'B':
					Reply('A', "B" + Hex8(memWords - Used()) + Hex8((uint)files.Count));
					break;
				case 'F':
					byte[] data;
					if (files.TryGetValue(text, out data))
					{
						uint sum = 0;
						foreach (byte b in data)
							sum += b;
						Reply('A', "F" + Hex8((uint)data.Length) + Hex8(sum));
					}
					else
						Reply('A', "F" + Hex8(0) + Hex8(0));
					break;
				case 'D':
					Line.Log(files.Remove(text) ? "deleted " + text : "no file " + text);
					Reply('A', "");
					break;
				case 'W':
					openName = text;
					openData.Clear();
					Reply('A', "");
					break;
				case 'w':
					if (openName == null)
					{
						Reply('N', "");
						break;
					}
					openData.AddRange(payload);
					System.Threading.Thread.Sleep(blockDelay);
					Reply('A', "");
					break;
				case 'C':
					if (openName != null)
					{
						files[openName] = openData.ToArray();
						Line.Log(string.Format("stored {0} {1} bytes {2}", openName, openData.Count, Line.Hex(openData)));
						openName = null;
					}
					Reply('A', "");
					break;
				case 'X':
					osImage.Clear();
					Line.Log("OS reset");
					Reply('A', "");
					break;
				case 'o':
					osImage.AddRange(payload);
					Reply('A', "");
					break;
				case 'E':
					Line.Log(string.Format("OS image {0} bytes {1}", osImage.Count, Line.Hex(osImage)));
					Reply('A', "");
					break;
				case 'U':
					Reply('A', "U");
					OnDncOn();
					break;
				case 'u':
					Reply('A', "u");
					break;
				case 'm':
					Line.Log("mdi " + text);
					Reply('A', text);
					break;
				default:
					Reply('N', "");
					break;
			}
		}
	}
}
