/*
 * Drives the download tab of the main window end to end: pulling the device history into dated CSV
 * files, browsing those files with their statistics, opening a report for one file, and decoding a
 * hand-built memory dump. Each test makes its own temporary folder and passes it to
 * Fenster.NeuesTool as the download path. It then works the form through the Fenster helpers by
 * field and method name, the way a user would click. The files produced are checked for their
 * folder layout, the ten header lines before the data, and the time spacing of the rows.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Geraet;
using Xunit;

namespace CO2Sig_Service_Tool.Tests
{
	public class DownloadTests
	{
		/// <summary>
		/// A GUID in format N gives a new folder name on every call, so files written by one test
		/// never show up in another test's listing.
		/// </summary>
		private static string NeuesVerzeichnis()
		{
			string pfad = Path.Combine(Path.GetTempPath(), "download_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(pfad);
			return (pfad);
		}

		// ===========================================================================================================
		[Fact]
		public void Download_LegtJedeAufzeichnungAlsCsvAn()
		{
			using (var tool = Fenster.NeuesTool())
			{
				Fenster.Tab(tool, "tabDownload");
				var knopf = Fenster.Feld<Button>(tool, "buttonDownloadLog");
				// Before any connection is started, the download button only shows this message.
				Assert.Equal("Zuerst eine Verbindung auswählen und starten!", Fenster.Meldung(knopf.PerformClick));
			}

			string pfad = NeuesVerzeichnis();
			// GeraetStandIn is started with the history option so the later download has recorded
			// data; three CSV files are expected from it.
			using (var geraet = new GeraetStandIn("--historie", "60"))
			using (var tool = Fenster.NeuesTool("", pfad))
			{
				Fenster.Verbinden(tool, geraet.Port);
				var terminal = Fenster.Feld<ListBox>(tool, "terminal");
				// Waiting for the first live line proves the connection runs before downloading,
				// and that line is looked for again in the newest file.
				Assert.True(Fenster.Warten(() => terminal.Items.Count >= 1, 10000));
				string live = (string)terminal.Items[0];

				Fenster.Tab(tool, "tabDownload");
				Fenster.Feld<Button>(tool, "buttonDownloadLog").PerformClick();
				// The cursor returning to the default is taken as the sign that decoding has
				// finished; by then the temporary dump must be gone.
				Assert.True(Fenster.Warten(() => tool.Cursor == Cursors.Default, 20000), "Dekodieren endet nicht");
				Assert.False(File.Exists(Path.Combine(pfad, "sgrco2.tmp")));

				// Sorting by full path puts the newest recording last, because folder and file
				// names carry date and time; each file's parent folder must appear in
				// listDownloaded.
				var dateien = Directory.GetFiles(pfad, "co2log_*.csv", SearchOption.AllDirectories).OrderBy(d => d).ToList();
				Assert.Equal(3, dateien.Count);
				var liste = Fenster.Feld<ListView>(tool, "listDownloaded");
				Assert.All(dateien, d => Assert.Contains(liste.Items.Cast<ListViewItem>(), i => i.Text == Path.GetFileName(Path.GetDirectoryName(d))));

				// die zuletzt live gesehene Zeile steht mit denselben Werten in der letzten Aufzeichnung
				string text = File.ReadAllText(dateien.Last());
				Assert.Contains(live + "\r\n", text);
				var zeilen = File.ReadAllLines(dateien.Last());
				// Index 3 is the fourth header line; data rows start after the ten header lines
				// and begin with a 19-character timestamp.
				Assert.Equal("Messbereich;  5000", zeilen[3]);
				var zeiten = zeilen.Skip(10).Select(z => DateTime.Parse(z.Substring(0, 19))).ToList();
				// Zip pairs each timestamp with its predecessor, e.g. 10:00:05 minus 10:00:00, so
				// every gap in the file must be exactly five seconds.
				Assert.All(zeiten.Skip(1).Zip(zeiten, (b, a) => b - a), d => Assert.Equal(TimeSpan.FromSeconds(5), d));

				int anzahl = terminal.Items.Count;
				// Live values must keep arriving after the download, so the download must not
				// leave the connection stopped.
				Assert.True(Fenster.Warten(() => terminal.Items.Count > anzahl, 15000), "Livewerte laufen nicht weiter");

				// der Download-Ordner wurde entfernt: die Livewerte laufen weiter
				Directory.Delete(pfad, true);
				// With the folder deleted the temporary file cannot be opened; the message is
				// matched by its start because more text may follow.
				Assert.StartsWith("Temporäre Datei konnte nicht geöffnet werden!", Fenster.Meldung(Fenster.Feld<Button>(tool, "buttonDownloadLog").PerformClick));
				anzahl = terminal.Items.Count;
				Assert.True(Fenster.Warten(() => terminal.Items.Count > anzahl, 15000), "Livewerte laufen nach dem Fehler nicht weiter");
			}
		}

		// ===========================================================================================================
		// Eine Datei mit 13 Livezeilen über eine Stunde, wie Logging sie schreibt
		private static string LoggingDatei(string pfad)
		{
			// One status letter per row, written over the R in each line that Zeile produces; the
			// explorer test checks the warning, alarm and error counts the tool derives from them.
			string[] status = { "B", "W", "W", "B", "A", "W", "B", "F", "B", "B", "W", "B", "B" };
			var start = new DateTime(2026, 12, 13, 10, 0, 0);
			string ordner = Path.Combine(pfad, "2026_12_13");
			Directory.CreateDirectory(ordner);
			string datei = Path.Combine(ordner, "live.csv");
			// Rows are five minutes apart, so 13 rows span 60 minutes; CO2 runs from 600 to 1200
			// in steps of 50 and temperature from 20 to 26 in steps of 0.5, giving means of 900
			// and 23.
			File.WriteAllText(datei, string.Concat(Enumerable.Range(0, 13).Select(i => new Messung
			{
				Zeit = start.AddMinutes(5 * i), CO2 = 600 + 50 * i, Druck = 1010 + i % 2, Feuchte = 40 + i, Temp = 20 + 0.5 * i
			}.Zeile().Replace(";R", ";" + status[i]) + "\r\n")));
			return (datei);
		}

		// ===========================================================================================================
		[Fact]
		public void Explorer_ZeigtDauerUndStatistikUndGehtZurueck()
		{
			string pfad = NeuesVerzeichnis();
			LoggingDatei(pfad);
			using (var tool = Fenster.NeuesTool("", pfad))
			{
				Fenster.Tab(tool, "tabDownload");
				var liste = Fenster.Feld<ListView>(tool, "listDownloaded");
				var zurueck = Fenster.Feld<Button>(tool, "butBack");
				// With no folder opened, going back only asks for a new download path.
				Assert.Equal("Wählen Sie einen neuen Download-Pfad", Fenster.Meldung(zurueck.PerformClick));

				liste.Items.Cast<ListViewItem>().Single(i => i.Text == "2026_12_13").Selected = true;
				// The double-click handler is private, so it is called by reflection with a
				// two-click left-button event; this opens the selected date folder.
				Fenster.Aufrufen(tool, "listDownloaded_MouseDoubleClick", liste, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
				var datei = liste.Items.Cast<ListViewItem>().Single();
				// The second column is the duration the tool shows for this one-hour file.
				Assert.Equal(new[] { "live.csv", "1", "0" }, datei.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text));

				datei.Selected = true;
				var grid = Fenster.Feld<DataGridView>(tool, "logFileInfoGrid");
				// Selecting the file fills the grid: row 0 holds CO2 and row 1 temperature, as
				// maximum, minimum and mean (e.g. 1200, 600, 900). They are written with a decimal
				// comma because NeuesTool sets the German culture.
				Assert.Equal(new object[] { "1200,0", "600,0", "900,0" }, new[] { 1, 2, 3 }.Select(c => grid.Rows[0].Cells[c].Value));
				Assert.Equal(new object[] { "26,0", "20,0", "23,0" }, new[] { 1, 2, 3 }.Select(c => grid.Rows[1].Cells[c].Value));
				Assert.Equal(new[] { "2", "1", "1" }, new[] { "textWarnungen", "textAlarme", "textFehler" }.Select(t => Fenster.Feld<TextBox>(tool, t).Text));

				zurueck.PerformClick();
				// Back returns from the file view to the folder list.
				Assert.Equal("2026_12_13", liste.Items.Cast<ListViewItem>().Single().Text);
			}
		}

		// ===========================================================================================================
		[Fact]
		public void Protokoll_OeffnetDenReportDerGewaehltenDatei()
		{
			string pfad = NeuesVerzeichnis();
			string datei = LoggingDatei(pfad);
			// The download path is the date folder itself, so the first list entry is live.csv.
			using (var tool = Fenster.NeuesTool("", Path.GetDirectoryName(datei)))
			{
				Fenster.Tab(tool, "tabDownload");
				var knopf = Fenster.Feld<Button>(tool, "butReport");
				knopf.PerformClick();
				// Without a selected entry the report button opens no report.
				Assert.Empty(Application.OpenForms.OfType<Report>());

				Fenster.Feld<ListView>(tool, "listDownloaded").Items[0].Selected = true;
				knopf.PerformClick();
				var report = Application.OpenForms.OfType<Report>().Single();
				Assert.Equal("Protokoll", report.Text);
				Assert.Contains(report.Controls.Cast<Control>(), c => c.Text == "live.csv");
				// Closing the report keeps it out of Application.OpenForms for the later tests,
				// which run one after another.
				report.Close();
			}
		}

		// ===========================================================================================================
		// Sektoren mit defektem Kopf fallen ganz weg, defekte Datensätze ohne Zeit; eine Lücke beginnt eine neue Datei
		[Fact]
		public void Dekodieren_PrueftKopfDatensatzUndLuecke()
		{
			string pfad = NeuesVerzeichnis();
			var t0 = new DateTime(2026, 12, 13, 8, 0, 0);
			Func<int, Messung> satz = co2 => new Messung { CO2 = co2, Druck = 1000, Temp = 21.5, Feuchte = 40 };
			Func<DateTime, byte[]> kopf = t => Speicherformat.Kopf(t, 0, true, 1000, 1500, 450, t0);
			var defekt = Speicherformat.Datensatz(satz(777));
			// Changing one byte breaks this record. In the expected rows 502 follows 501 by only
			// five seconds, so the broken record takes no time slot.
			defekt[6]++;
			var falscheSumme = kopf(t0.AddSeconds(10));
			// The sectors behind these two altered headers hold 666 and 667, and neither value
			// appears in any output file.
			falscheSumme[19]++;
			var falscheMagic = kopf(t0.AddSeconds(10));
			falscheMagic[0]++;
			falscheMagic[19]++;

			var dump = new List<byte>(Speicherformat.Infoblock("SN-1", " S", "V", 5000));
			dump.AddRange(Speicherformat.Sektor(kopf(t0), new[] { Speicherformat.Datensatz(satz(501)), defekt, Speicherformat.Datensatz(satz(502)) }));
			dump.AddRange(Speicherformat.Sektor(falscheSumme, new[] { Speicherformat.Datensatz(satz(666)) }));
			dump.AddRange(Speicherformat.Sektor(falscheMagic, new[] { Speicherformat.Datensatz(satz(667)) }));
			dump.AddRange(Speicherformat.Sektor(kopf(t0.AddSeconds(10)), new[] { Speicherformat.Datensatz(satz(503)) }));
			// 503 at 08:00:10 is five seconds after 502 and stays in the first file, while 504
			// comes eleven seconds after 503 and opens co2log_08_00_21.csv.
			dump.AddRange(Speicherformat.Sektor(kopf(t0.AddSeconds(21)), new[] { Speicherformat.Datensatz(satz(504)) }));
			File.WriteAllBytes(Path.Combine(pfad, "sgrco2.tmp"), dump.ToArray());

			using (var tool = Fenster.NeuesTool("", pfad))
			{
				// DecodeTempFile runs directly on the dump in the download path with no device
				// connected; the tool is disposed before the files are read.
				Fenster.Aufrufen(tool, "DecodeTempFile");
			}

			string ordner = Path.Combine(pfad, "2026_12_13");
			// Skips the ten header lines and cuts the time and CO2 columns out of each row,
			// leaving out the date.
			Func<string, string[]> daten = name => File.ReadAllLines(Path.Combine(ordner, name)).Skip(10).Select(z => z.Substring(11, 14)).ToArray();
			Assert.Equal(new[] { "08:00:00;  501", "08:00:05;  502", "08:00:10;  503" }, daten("co2log_08_00_00.csv"));
			Assert.Equal(new[] { "08:00:21;  504" }, daten("co2log_08_00_21.csv"));
			Assert.Equal(2, Directory.GetFiles(ordner).Length);
		}
	}
}
