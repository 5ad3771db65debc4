/*
 * Helpers that run the real main window and the Geraet.exe process for the tests. GeraetStandIn
 * starts that process on its own port path and waits for its ready line. Fenster creates the Tool
 * with saved settings, reaches private controls and handlers by reflection, and keeps the message
 * loop turning while it waits. Meldung combines a UI timer with Warten to read and close message
 * boxes raised by a click. These helpers share static state such as settings, culture and open
 * forms, which is why the assembly runs its tests one at a time.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CO2Sig_Service_Tool.Tests
{
	// Der Geräte-Stand-in an einem eigenen Port, solange der Test läuft
	public sealed class GeraetStandIn : IDisposable
	{
		/// <summary>
		/// Counts the devices started in this process so each one gets a different port.
		/// </summary>
		private static int _nummer;
		private readonly Process _prozess;
		private readonly StringBuilder _ausgabe = new StringBuilder();

		// ===========================================================================================================
		public GeraetStandIn(params string[] optionen)
		{
			// Example: process id 12345 gives 45*10 = 450, so the first port is /dev/ttyUSB650 and
			// the next is /dev/ttyUSB651.
			Port = "/dev/ttyUSB" + (200 + Process.GetCurrentProcess().Id % 100 * 10 + _nummer++);
			var start = new ProcessStartInfo("mono", "\"" + Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Geraet.exe")
				+ "\" --link " + Port + " " + string.Join(" ", optionen));
			start.UseShellExecute = false;
			start.RedirectStandardOutput = true;
			_prozess = Process.Start(start);
			// Output lines arrive on another thread, hence the lock shared with Protokoll.
			_prozess.OutputDataReceived += (sender, e) =>
			{
				lock (_ausgabe)
					_ausgabe.AppendLine(e.Data);
			};
			_prozess.BeginOutputReadLine();
			// The constructor returns only once the process has printed bereit, so callers can
			// connect at once; otherwise it fails after ten seconds.
			Assert.True(Fenster.Warten(() => Protokoll.Contains("bereit"), 10000), "Stand-in startet nicht");
		}

		public string Port { get; private set; }

		public string Protokoll
		{
			get
			{
				lock (_ausgabe)
					return (_ausgabe.ToString());
			}
		}

		// ===========================================================================================================
		public void Dispose()
		{
			// Killing the process leaves the port path behind, so it is deleted after the process
			// has exited.
			_prozess.Kill();
			_prozess.WaitForExit();
			File.Delete(Port);
		}
	}

	// Das Hauptfenster, wie ein Benutzer es bedient
	public static class Fenster
	{
		// ===========================================================================================================
		// Startet das Tool wie Program.Main mit den gespeicherten Einstellungen eines deutschen Rechners
		public static Tool NeuesTool(string logdatei = "", string downloadpfad = "", string updatedatei = "")
		{
			// The German culture makes the tool format numbers with a decimal comma, which the
			// tests compare against.
			CultureInfo.DefaultThreadCurrentCulture = new CultureInfo("de-DE");
			Thread.CurrentThread.CurrentCulture = CultureInfo.DefaultThreadCurrentCulture;
			Properties.Settings.Default.Logdatei = logdatei;
			Properties.Settings.Default.Downloadpfad = downloadpfad;
			Properties.Settings.Default.Updatedatei = updatedatei;
			// Saving before the Tool is created lets it start from these values, with an empty
			// string for any path not given.
			Properties.Settings.Default.Save();
			var tool = new Tool();
			tool.Show();
			Pumpen(100);
			return (tool);
		}

		// ===========================================================================================================
		// Verbindung > Port, dann Start
		public static void Verbinden(Tool tool, string port)
		{
			var menu = Feld<ToolStripMenuItem>(tool, "toolStripComPort");
			// The port list is filled by the mouse-enter handler, so that handler is invoked
			// first; Single then requires exactly one entry with the port's name.
			Aufrufen(tool, "toolStripComPort_MouseEnter", menu, EventArgs.Empty);
			menu.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == port).PerformClick();
			Feld<ToolStripMenuItem>(tool, "startToolStripMenuItem").PerformClick();
		}

		// ===========================================================================================================
		// Nur Knöpfe auf dem sichtbaren Tab lassen sich klicken
		public static void Tab(Tool tool, string name)
		{
			Feld<TabControl>(tool, "tabControl1").SelectedTab = Feld<TabPage>(tool, name);
			// A short pump lets the tab change be processed before the next click.
			Pumpen(50);
		}

		// ===========================================================================================================
		public static T Feld<T>(object objekt, string name)
		{
			// Looks only at fields declared on the object's runtime type; a wrong name makes
			// GetField return null and GetValue throw.
			return ((T)objekt.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic).GetValue(objekt));
		}

		// ===========================================================================================================
		public static object Aufrufen(object objekt, string name, params object[] argumente)
		{
			// The overload is chosen by the runtime types of the arguments, so no argument may be
			// null; with no arguments the parameterless method is found.
			return (objekt.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public,
				null, argumente.Select(a => a.GetType()).ToArray(), null).Invoke(objekt, argumente));
		}

		// ===========================================================================================================
		public static void Pumpen(int ms)
		{
			// A condition that is never true turns Warten into a plain message pump for the given
			// time.
			Warten(() => false, ms);
		}

		// ===========================================================================================================
		// Verarbeitet Fensternachrichten, bis die Bedingung erfüllt ist
		public static bool Warten(Func<bool> bedingung, int ms)
		{
			var ende = DateTime.Now.AddMilliseconds(ms);
			while (DateTime.Now < ende)
			{
				// DoEvents runs pending handlers, such as timer ticks and invokes, before each
				// check.
				Application.DoEvents();
				if (bedingung())
					return (true);
				Thread.Sleep(20);
			}

			// One more check after the deadline, so a condition met during the last sleep still
			// counts.
			return (bedingung());
		}

		// ===========================================================================================================
		// Text der MessageBox, die die Aktion zeigt; die Box wird geschlossen
		public static string Meldung(Action aktion)
		{
			string text = null;
			var timer = new System.Windows.Forms.Timer();
			timer.Interval = 100;
			// A Windows Forms timer ticks on the UI thread, even inside the modal loop of a box
			// opened by aktion, so the box can be found while aktion is still blocked in it.
			timer.Tick += (sender, e) =>
			{
				var box = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
				if (box != null)
				{
					text = Feld<string>(box, "msgbox_text");
					// Closing via Invoke reaches the box's own thread when it was shown from
					// another one.
					box.Invoke(new MethodInvoker(box.Close));
				}
			};
			timer.Start();
			aktion();
			Warten(() => text != null, 5000); // auch eine Meldung aus einem anderen Thread
			timer.Stop();
			// Null if no box appeared within five seconds.
			return (text);
		}
	}
}
