/*
 * Exercises the firmware update tab against a GeraetStandIn device and checks Crc16 on a fixed
 * input. The update test first runs without a chosen file and expects only a message. It then
 * uploads a generated image while the device reports a fault in block 3, and checks the log lines,
 * the progress bar, the image the device stored and that live values resume.
 */
using System;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;

namespace CO2Sig_Service_Tool.Tests
{
	public class UpdateTests
	{
		// ===========================================================================================================
		[Fact]
		public void Update_LaedtDieFirmwareInDenBootloader()
		{
			string pfad = Path.Combine(Path.GetTempPath(), "update_" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(pfad);
			// Each byte is i*7 cut to a byte: i = 40 gives 280, stored as 24. The image is
			// therefore not uniform, so a misplaced block shows up in the final comparison.
			var image = Enumerable.Range(0, 1500).Select(i => (byte)(i * 7)).ToArray();
			// The version text sits at offset 700; the last log line expects it read back as
			// F_2.0.1-31.
			Encoding.ASCII.GetBytes("Firmware F_2.0.1-31M").CopyTo(image, 700);
			File.WriteAllBytes(Path.Combine(pfad, "neu.bin"), image);

			using (var geraet = new GeraetStandIn())
			using (var tool = Fenster.NeuesTool())
			{
				Fenster.Verbinden(tool, geraet.Port);
				Fenster.Tab(tool, "tabPage3");
				Assert.Equal("Bitte wählen Sie zuerst eine Update-Datei aus!", Fenster.Meldung(Fenster.Feld<Button>(tool, "butUpdate").PerformClick));
				Assert.DoesNotContain("Bootloader", geraet.Protokoll);
			}

			using (var geraet = new GeraetStandIn("--image", Path.Combine(pfad, "geraet.bin"), "--stoerung", "3"))
			using (var tool = Fenster.NeuesTool("", "", Path.Combine(pfad, "neu.bin")))
			{
				Fenster.Verbinden(tool, geraet.Port);
				Fenster.Tab(tool, "tabPage3");
				var log = Fenster.Feld<ListBox>(tool, "listUpdateLog");
				var fortschritt = Fenster.Feld<ProgressBar>(tool, "progressUpload");
				Fenster.Feld<Button>(tool, "butUpdate").PerformClick();
				// Six log lines mark the end of the run; on timeout the message lists what was
				// logged.
				Assert.True(Fenster.Warten(() => log.Items.Count == 6, 20000), string.Join("|", log.Items.Cast<string>()));

				Assert.Equal(new[]
				{
					"Aktuelle Firmware Version: F_1.4.2-27", "Starte den Bootloader ... fertig", "Bootloader Version: B_1.0.0-5",
					"Hochladen ... fertig", "Programmieren ... fertig", "Neue Firmware-Version: F_2.0.1-31"
				}, log.Items.Cast<string>());
				Assert.True(fortschritt.Value > 0);
				Assert.Contains("Block 3 fehlerhaft", geraet.Protokoll);
				// Despite the reported fault in block 3, the stored image must equal the file byte
				// for byte.
				Assert.Equal(image, File.ReadAllBytes(Path.Combine(pfad, "geraet.bin")));

				var terminal = Fenster.Feld<ListBox>(tool, "terminal");
				Assert.True(Fenster.Warten(() => terminal.Items.Count > 0, 15000), "Livewerte laufen nicht weiter");
			}
		}

		// ===========================================================================================================
		[Fact]
		public void Crc16_CcittVonNonZero2()
		{
			var daten = Encoding.ASCII.GetBytes("123456789");
			Assert.Equal(0xE5CC, new Crc16(InitialCrcValue.NonZero2).ComputeChecksum(daten, daten.Length));
		}
	}
}
