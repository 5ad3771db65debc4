/*
 * Runs the WinForms message loop on an STA thread, with a new Tool form as the main window.
 */
using System;
using System.Windows.Forms;

namespace CO2Sig_Service_Tool
{
	internal static class Program
	{
		// ===========================================================================================================
		[STAThread]
		private static void Main()
		{
			Application.Run(new Tool());
		}
	}
}
