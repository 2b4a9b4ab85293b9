// The keypad pendant (subconsole), as the stand-in plays it (see StandIn.cs):
//   mono standin.exe pendant keys=LABELS [gap=MS]
// It waits for the first display text, then presses the keys named by their labels in LABELS
// (e.g. keys=FGFG4G), each sent as its pad code in a frame SOH 'c' ETX code ETB hh EOT. A key
// and the G after it go out together as one press, and the next press waits until a display
// text comes back; a key without a G waits gap ms (default 700). It prints each display text.
using System;
using System.Collections.Generic;
using System.Threading;

namespace StandIn
{
	public static partial class Device
	{
		// The labels of the pad codes '0'-'9', 'A'-'G' in order (the PC maps them back).
		const string Labels = "F123S456A789NH0EG";
		static int displays;
		static object sync = new object();

		static partial void RunPendant(string role, ref bool done)
		{
			if (role != "pendant")
				return;
			done = true;
			Thread reader = new Thread(ReadDisplays);
			reader.Start();
			string keys = Program.Option("keys", "");
			int gap = int.Parse(Program.Option("gap", "700"));
			WaitDisplay(0, Timeout.Infinite);
			for (int i = 0; i < keys.Length; i++)
			{
				List<byte> press = new List<byte>(PadFrame(keys[i]));
				if (keys[i] != 'G' && i + 1 < keys.Length && keys[i + 1] == 'G')
					press.AddRange(PadFrame(keys[++i]));
				int seen;
				lock (sync)
					seen = displays;
				Line.Write(press.ToArray());
				Line.Log("pressed " + keys.Substring(0, i + 1));
				if (keys[i] == 'G')
					WaitDisplay(seen, 10000);
				else
					Thread.Sleep(gap);
			}
			Line.Log("keys sent");
			reader.Join();
		}

		static byte[] PadFrame(char label)
		{
			int index = Labels.IndexOf(label);
			return Line.Frame('c', "" + (char)(index < 10 ? '0' + index : 'A' + index - 10));
		}

		static void WaitDisplay(int seen, int milliseconds)
		{
			lock (sync)
				if (displays == seen)
					Monitor.Wait(sync, milliseconds);
		}

		static void ReadDisplays()
		{
			char code;
			byte[] payload;
			while ((payload = Line.ReadFrame(out code)) != null)
			{
				Line.Log(code == 'c' ? "display [" + Line.Text(payload) + "]" : "got " + code + " [" + Line.Text(payload) + "]");
				lock (sync)
				{
					displays++;
					Monitor.PulseAll(sync);
				}
			}
		}
	}
}
