// The router table's controller running a job and printing monitor text on the line, as the
// stand-in plays it with the option `monitor` (see StandIn.cs). From the start its head moves
// along the job's path, one sample every 40 ms, and it prints (each line ending in CR LF):
// a position line "P X0.000 Y0.000 Z0.000 " per sample (the same one again while it dwells at a
// corner), a speed line "F<feed>" when the feed changes, an I/O line "I OUT=<hex>" when its
// outputs change, and plain text at the job's start and end. Then it stays silent.
using System;
using System.Globalization;
using System.Threading;

namespace StandIn
{
	public partial class Table
	{
		// The job's corners: x, y, z in inches and the feed (inches a minute) to reach them.
		static readonly double[,] job = {
			{ 0, 0, -0.25, 30 }, { 2, 0, -0.25, 120 }, { 2, 1, -0.25, 120 },
			{ 0, 1, -0.25, 120 }, { 0, 0, -0.25, 120 }, { 0, 0, 0, 30 } };
		const double sampleMinutes = 0.25 / 60;
		double[] head = new double[3];
		double feed;
		int outputs;

		partial void StartMonitor()
		{
			Thread thread = new Thread(RunJob);
			thread.IsBackground = true;
			thread.Start();
		}

		void Print(string text)
		{
			Line.Log("monitor " + text);
			Line.Write(Line.Latin1(text + "\r\n"));
		}

		void Sample()
		{
			Print(string.Format(CultureInfo.InvariantCulture, "P X{0:0.000} Y{1:0.000} Z{2:0.000} ", head[0], head[1], head[2]));
			Thread.Sleep(40);
		}

		void RunJob()
		{
			Print("Job start");
			Sample();
			outputs = 1;
			Print("I OUT=" + outputs.ToString("X2"));
			for (int corner = 0; corner < job.GetLength(0); corner++)
			{
				if (job[corner, 3] != feed)
				{
					feed = job[corner, 3];
					Print(string.Format(CultureInfo.InvariantCulture, "F{0:0.0}", feed));
				}
				double[] to = { job[corner, 0], job[corner, 1], job[corner, 2] };
				double left;
				do
				{
					left = Math.Sqrt(Math.Pow(to[0] - head[0], 2) + Math.Pow(to[1] - head[1], 2) + Math.Pow(to[2] - head[2], 2));
					double part = left == 0 ? 0 : Math.Min(1, feed * sampleMinutes / left);
					for (int axis = 0; axis < 3; axis++)
						head[axis] += (to[axis] - head[axis]) * part;
					left -= feed * sampleMinutes;
					Sample();
				}
				while (left > 1e-9);
				Sample();
			}
			outputs = 0;
			Print("I OUT=" + outputs.ToString("X2"));
			Print("Job end");
		}
	}
}
