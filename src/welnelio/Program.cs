using System;
using System.Windows.Forms;

namespace welnelio
{
	static class Program
	{
		/// <summary>
		/// The arguments form one command line ("-S file", "-SR file", "-SW file"), handed to the
		/// main window before it runs.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			string strCmdLine = string.Join(" ", args);
			frmMain mainForm = new frmMain(strCmdLine);
			if (strCmdLine.Length > 0)
				mainForm.CommandLine(strCmdLine);
			Application.Run(mainForm);
		}
	}
}
