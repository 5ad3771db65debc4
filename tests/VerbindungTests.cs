/*
 * Drives the tool against a GeraetStandIn device started with command-line options: connecting and
 * disconnecting, live values in fields, terminal and chart, restarting the chart after a time gap,
 * logging to a file, setting the device clock and running a calibration. Most tests connect
 * through Fenster.Verbinden and then poll with Fenster.Warten until the UI or the device protocol
 * shows the expected state. Items[0] of the terminal holds the newest row.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Xunit;

namespace CO2Sig_Service_Tool.Tests
{
	public class VerbindungTests
	{
		// ===========================================================================================================
		[Fact]
		public void Start_LiestVersionUndParameterUndStopSchliesst()
		{
			using (var geraet = new GeraetStandIn("--seriennummer", "SN-4711", "--warn", "900", "--alarm", "1400"))
			using (var tool = Fenster.NeuesTool())
			{
				var start = Fenster.Feld<ToolStripMenuItem>(tool, "startToolStripMenuItem");
				// The click is passed to Fenster.Meldung and its result is compared with the
				// message text; without a port, Start does nothing else.
				Assert.Equal("Zuerst einen Port auswählen!", Fenster.Meldung(start.PerformClick));

				Fenster.Verbinden(tool, geraet.Port);
				// Connecting reads the firmware version into the update log, and reads the serial
				// number and limits given on the device command line into _limitsKunde.
				Assert.Contains("Aktuelle Firmware Version: F_1.4.2-27", Fenster.Feld<ListBox>(tool, "listUpdateLog").Items.Cast<string>());
				var limits = Fenster.Feld<ListAlarmLimits>(tool, "_limitsKunde");
				Assert.Equal(new object[] { "SN-4711", 900, 1400 }, new object[] { limits.Seriennumer, limits.WarnLimit, limits.AlarmLimit });
				Assert.Equal("Stop", start.Text);

				start.PerformClick();
				// A second click on the same item switches it back and closes _comPort.
				Assert.Equal("Start", start.Text);
				Assert.False(Fenster.Feld<CommPort>(tool, "_comPort").IsOpen());
			}
		}

		// ===========================================================================================================
		[Fact]
		public void Livewerte_FuellenFelderTerminalUndGraph()
		{
			// Grenzen über dem Messbereich des Modells: Status immer Betrieb
			using (var geraet = new GeraetStandIn("--intervall", "1", "--warn", "8000", "--alarm", "8100"))
			using (var tool = Fenster.NeuesTool())
			{
				Fenster.Verbinden(tool, geraet.Port);
				var terminal = Fenster.Feld<ListBox>(tool, "terminal");
				// Waiting for two rows makes the chart check below cover more than one point.
				Assert.True(Fenster.Warten(() => terminal.Items.Count >= 2, 10000));

				string zeile = (string)terminal.Items[0];
				var werte = zeile.Split(';');
				// The terminal row must match a line the device logged as sent, with ;B written
				// there as ;R.
				Assert.Contains("gesendet: " + zeile.Replace(";B", ";R"), geraet.Protokoll);
				// Field 0 is the timestamp and field 1 the CO2 value; the date box shows the long
				// form in the current culture.
				Assert.Equal(DateTime.Parse(werte[0]).ToString("dddd, d. MMMM yyyy"), Fenster.Feld<TextBox>(tool, "textDate").Text);
				Assert.Equal(int.Parse(werte[1]).ToString(), Fenster.Feld<TextBox>(tool, "textCO2").Text);
				Assert.Equal("BETRIEB", Fenster.Feld<TextBox>(tool, "textStat").Text);
				var chart = Fenster.Feld<Chart>(tool, "chart1");
				// Every series holds one point per terminal row.
				Assert.All(new[] { "seriesCO2", "seriesTemp", "seriesHum", "seriesPress" },
					name => Assert.Equal(terminal.Items.Count, chart.Series[name].Points.Count));
			}
		}

		// ===========================================================================================================
		// Nach 720 Werten und einer Lücke von mehr als zwei Fensterbreiten beginnt der Graph neu
		[Fact]
		public void Graph_BeginntNachEinerLueckeNeu()
		{
			using (var tool = Fenster.NeuesTool())
			{
				var beginn = new DateTime(2026, 12, 13, 8, 0, 0);
				// 720 values 5 s apart end 3595 s after the start; the next two follow at 4 h and
				// at 4 h plus 5 s, a gap of 10805 s.
				var zeiten = Enumerable.Range(0, 720).Select(i => beginn.AddSeconds(5 * i)).Concat(new[] { beginn.AddHours(4), beginn.AddHours(4).AddSeconds(5) });
				foreach (var zeit in zeiten)
				{
					// Replace gives the line the ;B form that terminal rows have.
					var zeile = new Geraet.Messung { Zeit = zeit, CO2 = 600, Druck = 1000, Feuchte = 40, Temp = 21.5 }.Zeile().Replace(";R", ";B");
					// The line is written into the private field and the handler is called
					// directly, so no serial port is involved.
					tool.GetType().GetField("receivedMeasureLogLine", BindingFlags.Instance | BindingFlags.NonPublic).SetValue(tool, zeile);
					tool.HandleRecievedData(null, EventArgs.Empty);
				}

				var chart = Fenster.Feld<Chart>(tool, "chart1");
				Assert.All(new[] { "seriesCO2", "seriesTemp", "seriesHum", "seriesPress" }, name => Assert.Equal(2, chart.Series[name].Points.Count));
				// Only the two points after the gap remain, and the X axis ends at the last of
				// them, in the OLE automation date units the chart uses.
				Assert.Equal(beginn.AddHours(4).AddSeconds(5).ToOADate(), chart.ChartAreas[0].AxisX.Maximum);
			}
		}

		// ===========================================================================================================
		[Fact]
		public void Logging_SchreibtDieLivezeilenInDieDatei()
		{
			string datei = Path.Combine(Path.GetTempPath(), "logging_" + Guid.NewGuid() + ".csv");
			using (var tool = Fenster.NeuesTool())
			{
				var knopf = Fenster.Feld<Button>(tool, "butLogCtrl");
				Assert.Equal("Bitte wählen Sie zuerst eine Log-Datei aus!", Fenster.Meldung(knopf.PerformClick));
			}

			using (var geraet = new GeraetStandIn("--intervall", "1"))
			using (var tool = Fenster.NeuesTool(datei))
			{
				Fenster.Verbinden(tool, geraet.Port);
				var terminal = Fenster.Feld<ListBox>(tool, "terminal");
				var knopf = Fenster.Feld<Button>(tool, "butLogCtrl");
				knopf.PerformClick();
				Assert.Equal("Logging Stop", knopf.Text);
				Assert.True(Fenster.Warten(() => terminal.Items.Count >= 2, 10000));
				Fenster.Pumpen(300); // die Zeile wird nach der Anzeige geschrieben
				knopf.PerformClick();
				Assert.Equal("Logging Start", knopf.Text);
				// Pumping again gives the last pending write time to finish before the file is
				// read.
				Fenster.Pumpen(300);

				// die ältesten angezeigten Zeilen, so viele, wie während des Loggings kamen
				string inhalt = File.ReadAllText(datei);
				// The file ends with a line break, so Split leaves one empty element: "a\r\nb\r\n"
				// gives three parts and a count of 2.
				int anzahl = inhalt.Split('\n').Length - 1;
				Assert.True(anzahl >= 2);
				// Each logged row ends with \r\n; because the terminal lists the newest row first,
				// Reverse puts the oldest rows in front.
				Assert.Equal(string.Concat(terminal.Items.Cast<string>().Reverse().Take(anzahl).Select(z => z + "\r\n")), inhalt);
			}
		}

		// ===========================================================================================================
		[Fact]
		public void UhrVomPcSetzen_StelltDieGeraeteuhr()
		{
			using (var geraet = new GeraetStandIn("--intervall", "1", "--uhr", "2000-01-01T00:00:00"))
			using (var tool = Fenster.NeuesTool())
			{
				Fenster.Verbinden(tool, geraet.Port);
				var terminal = Fenster.Feld<ListBox>(tool, "terminal");
				Assert.True(Fenster.Warten(() => terminal.Items.Count >= 1, 10000));
				// The device clock starts at the value given with --uhr.
				Assert.StartsWith("2000-01-01", (string)terminal.Items[0]);

				Fenster.Feld<Button>(tool, "setDateTimeButton").PerformClick();
				// After the button the newest row must carry today's date, and the device must log
				// the time it received.
				Assert.True(Fenster.Warten(() => ((string)terminal.Items[0]).StartsWith(DateTime.Now.ToString("yyyy-MM-dd")), 10000));
				Assert.Contains("Uhr gestellt: " + DateTime.Now.ToString("yyyy-MM-dd"), geraet.Protokoll);
			}
		}

		// ===========================================================================================================
		[Fact]
		public void Kalibrierung_LaeuftUeberDieVorlaufzeitDesGeraets()
		{
			using (var tool = Fenster.NeuesTool())
			{
				var knopf = Fenster.Feld<ConfigKunde>(tool, "_configKunde").Controls[0].Controls["butKalibrierung"];
				// Calibration needs an open connection; only the start of the message is checked.
				Assert.StartsWith("Kommunikation muss erst gestartet werden.", Fenster.Meldung(((Button)knopf).PerformClick));
			}

			using (var geraet = new GeraetStandIn("--intervall", "1", "--vorlauf", "2"))
			using (var tool = Fenster.NeuesTool())
			{
				Fenster.Verbinden(tool, geraet.Port);
				var knopf = (Button)Fenster.Feld<ConfigKunde>(tool, "_configKunde").Controls[0].Controls["butKalibrierung"];
				var fortschritt = Fenster.Feld<ProgressBar>(tool, "progressBar1");
				int hoechsterWert = 0;
				knopf.PerformClick();
				Assert.True(Fenster.Warten(() =>
				{
					// The bar's peak is sampled while polling, because its value after the run is
					// not checked; it must have reached 100.
					hoechsterWert = Math.Max(hoechsterWert, fortschritt.Value);
					return (geraet.Protokoll.Contains("Kalibrierung abgeschlossen"));
				}, 15000));
				Assert.Equal(100, hoechsterWert);

				string[] schritte = { "Kalibriermodus", "Uhr gestellt", "Kalibrierkonzentration 450 ppm", "Vorlaufzeit 2 s gestartet",
					"Kalibrierung abgeschlossen" };
				var positionen = schritte.Select(s => geraet.Protokoll.IndexOf(s)).ToList();
				Assert.DoesNotContain(-1, positionen);
				// Every step must appear, and in this order: the positions as found must already
				// be sorted.
				Assert.Equal(positionen.OrderBy(p => p), positionen);

				var terminal = Fenster.Feld<ListBox>(tool, "terminal");
				int anzahl = terminal.Items.Count;
				// After calibration, new live rows must still arrive.
				Assert.True(Fenster.Warten(() => terminal.Items.Count > anzahl, 10000), "Livewerte laufen nicht weiter");
			}
		}
	}
}
