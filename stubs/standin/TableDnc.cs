// The table's DNC keypad, as the stand-in plays it (see StandIn.cs, Table.cs): once DNC is on
// ('U') it presses File (option file=N, default 1) and Start, asks the PC for the file header,
// shape headers and blocks, checks each reply's length field and CRC, stores and prints the
// program it pulled, then waits for 'u'. Option hold keeps the run open (no 'C') until 'u'.
using System;
using System.Collections.Generic;

namespace StandIn
{
	public partial class Table
	{
		/// <summary>A DNC reply: request code, index and data, after its checks.</summary>
		class DncReply
		{
			public char Request;
			public int Index;
			public byte[] Data;
		}

		partial void OnDncOn()
		{
			int presses = int.Parse(Program.Option("file", "1"));
			DncReply reply = null;
			for (int i = 0; i < presses; i++)
			{
				if ((reply = Ask("KF")) == null)
					return;
				Line.Log(string.Format("file {0} {1}", reply.Index, Line.Text(reply.Data)));
			}
			string name = reply == null ? "" : Line.Text(reply.Data);
			if ((reply = Ask("KSL" + Hex8((uint)(reply == null ? 0 : reply.Index)))) == null)
				return;
			if (reply.Request != 'O')
			{
				Line.Log("load refused " + name);
				WaitForDncOff();
				return;
			}
			List<byte> program = new List<byte>();
			if ((reply = Ask("KSM" + Hex8(0))) == null)
				return;
			Line.Log("file header " + Line.Hex(reply.Data));
			program.AddRange(reply.Data);
			int shape = 0;
			for (;;)
			{
				if ((reply = Ask("KSH" + Hex8((uint)shape))) == null)
					return;
				if (reply.Index == -1)
					break;
				Line.Log(string.Format("shape {0} header {1}", shape, Line.Hex(reply.Data)));
				program.AddRange(reply.Data);
				for (int block = 0; ; block = reply.Index)
				{
					if ((reply = Ask("KSQ" + Hex8((uint)block))) == null)
						return;
					if (reply.Index == -1)
						break;
					Line.Log(string.Format("shape {0} block {1} {2}", shape, block, Line.Hex(reply.Data)));
					program.AddRange(reply.Data);
				}
				shape++;
			}
			if (Program.Options.ContainsKey("hold"))
			{
				Line.Log("holding the run of " + name);
				WaitForDncOff();
				return;
			}
			Line.Write(Line.Frame('d', "KSC" + Hex8(0)));
			files[name] = program.ToArray();
			Line.Log(string.Format("pulled {0} {1} bytes {2}", name, program.Count, Line.Hex(program)));
			WaitForDncOff();
		}

		/// <summary>
		/// Sends a keypad request and returns the PC's reply; other frames go to Command. Null when
		/// DNC went off, the line closed or the reply failed its checks.
		/// </summary>
		DncReply Ask(string request)
		{
			Line.Write(Line.Frame('d', request));
			char code;
			byte[] payload;
			while ((payload = Line.ReadFrame(out code)) != null)
			{
				if (code != 'd')
				{
					Line.Log(string.Format("got {0} [{1}]", code, Line.Text(payload)));
					Command(code, payload, Line.Text(payload));
					if (code == 'u')
						return null;
					continue;
				}
				int length = payload.Length < 10 ? -1 : payload[0] | payload[1] << 8;
				if (length != payload.Length)
				{
					Line.Log(string.Format("bad length {0} of {1} bytes: {2}", length, payload.Length, Line.Hex(payload)));
					return null;
				}
				ushort crc = (ushort)~Crc(payload, length - 2);
				if ((payload[length - 2] | payload[length - 1] << 8) != crc)
				{
					Line.Log("bad CRC " + Line.Hex(payload));
					return null;
				}
				DncReply reply = new DncReply();
				reply.Request = (char)payload[3];
				reply.Index = BitConverter.ToInt32(payload, 4);
				reply.Data = new byte[length - 10];
				Array.Copy(payload, 8, reply.Data, 0, reply.Data.Length);
				Line.Log(string.Format("reply {0}{1} {2}", (char)payload[2], reply.Request, reply.Index));
				return reply;
			}
			return null;
		}

		void WaitForDncOff()
		{
			char code;
			byte[] payload;
			while ((payload = Line.ReadFrame(out code)) != null)
			{
				Line.Log(string.Format("got {0} [{1}]", code, Line.Text(payload)));
				Command(code, payload, Line.Text(payload));
				if (code == 'u')
					return;
			}
		}

		/// <summary>FCRCBlock's CRC: reflected 0x8408 from all ones.</summary>
		static ushort Crc(byte[] data, int count)
		{
			ushort crc = 0xFFFF;
			for (int i = 0; i < count; i++)
			{
				crc ^= data[i];
				for (int bit = 0; bit < 8; bit++)
					crc = (ushort)((crc & 1) != 0 ? (crc >> 1) ^ 0x8408 : crc >> 1);
			}
			return crc;
		}
	}
}
