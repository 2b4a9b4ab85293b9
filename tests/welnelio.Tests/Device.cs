using System;
using System.Diagnostics;
using System.IO;
using System.Threading;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace welnelio.Tests
{
	/// <summary>
	/// A stand-in device of stubs/ attached by socat as COM{port} in the working folder.
	/// </summary>
	public sealed class Device : IDisposable
	{
		public static readonly string Root = FindRoot();
		readonly Process m_Socat;
		readonly string m_Log, m_Link;
		public readonly int Port;

		public Device(int port, string args)
		{
			Port = port;
			string link = m_Link = Path.Combine(Environment.CurrentDirectory, "COM" + port);
			m_Log = Path.Combine(Environment.CurrentDirectory, "COM" + port + ".log");
			File.Delete(link);
			File.WriteAllText(m_Log, "");
			string standin = Path.Combine(Root, "stubs", "standin.exe");
			ProcessStartInfo psi = new ProcessStartInfo("sh",
				string.Format("-c \"exec socat PTY,link={0},raw,echo=0 EXEC:'mono {1} {2}' 2>>{3}\"", link, standin, args, m_Log));
			psi.UseShellExecute = false;
			m_Socat = Process.Start(psi);
			for (int i = 0; i < 100 && !Log.Contains("ready"); i++)
				Thread.Sleep(100);
			Assert.Contains("ready", Log);
		}

		/// <summary>What the device printed on stderr so far.</summary>
		public string Log
		{
			get
			{
				using (FileStream fs = new FileStream(m_Log, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
					return new StreamReader(fs).ReadToEnd();
			}
		}

		/// <summary>Waits until the log holds text.</summary>
		public bool WaitFor(string text, int milliseconds)
		{
			for (int i = 0; i < milliseconds / 50 && !Log.Contains(text); i++)
				Thread.Sleep(50);
			return Log.Contains(text);
		}

		public void Dispose()
		{
			try { m_Socat.Kill(); m_Socat.WaitForExit(2000); } catch (Exception) { }
			// A killed socat leaves its link, which would lead to the next pseudo-terminal given
			// the same number.
			File.Delete(m_Link);
		}

		static string FindRoot()
		{
			string dir = Environment.CurrentDirectory;
			while (!File.Exists(Path.Combine(dir, "welnelio.csproj")))
				dir = Path.GetDirectoryName(dir);
			return dir;
		}
	}
}
