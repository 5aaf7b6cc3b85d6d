/*
 * Entry point that enables visual styles and runs MyForm as the main window.
 */
using System;
using System.Windows.Forms;

namespace SimuU
{
	static class Program
	{
		[STAThread]
		static void Main()
		{
			Application.EnableVisualStyles();
			Application.Run(new MyForm());
		}
	}
}
