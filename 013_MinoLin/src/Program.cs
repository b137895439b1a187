using System;
using System.Windows.Forms;

namespace MinoLin
{
	internal static class Program
	{
		/// <summary>
		/// Runs the one switch given as the first argument; Form1 ends the process in its constructor.
		/// </summary>
		[STAThread]
		private static void Main(string[] args)
		{
			Application.EnableVisualStyles();
			Application.SetCompatibleTextRenderingDefault(false);
			if (args.Length > 0)
			{
				Application.Run(new Form1(args[0]));
			}
			else
			{
				Application.Run(new Form1());
			}
		}
	}
}
