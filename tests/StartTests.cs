/*
 * Checks the main window of CO2Sig_Service_Tool without a device. It covers the tab and panel
 * layout right after construction, that a log file path saved in one session returns after the
 * settings are reloaded, and that the Über menu item opens the Info window. Controls are fetched
 * by their field names through Fenster.Feld.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace CO2Sig_Service_Tool.Tests
{
	public class StartTests
	{
		// ===========================================================================================================
		[Fact]
		public void Start_ZeigtVierTabsUndDieKundenPanels()
		{
			using (var tool = Fenster.NeuesTool())
			{
				var tabs = Fenster.Feld<TabControl>(tool, "tabControl1");
				// The captions are compared in order, so moving or renaming a tab breaks this
				// check.
				Assert.Equal(new[] { "Allgemein", "Graph", "Download", "Update" }, tabs.TabPages.Cast<TabPage>().Select(t => t.Text));
				var allgemein = tabs.TabPages[0].Controls.Cast<Control>().ToList();
				Assert.Contains(allgemein, c => c is ListAlarmLimits);
				Assert.Contains(allgemein, c => c is ConfigKunde);
				Assert.False(Fenster.Feld<GroupBox>(tool, "groupConfigService").Visible);
			}
		}

		// ===========================================================================================================
		[Fact]
		public void Start_ZeigtDieGespeicherteLogdateiNachNeustart()
		{
			string datei = Path.Combine(Path.GetTempPath(), "messung.csv");
			// der gewählte Download-Ordner wurde inzwischen entfernt
			string ordner = Path.Combine(Path.GetTempPath(), "entfernt_" + System.Guid.NewGuid().ToString("N"));
			// The first tool gets a log file and a download folder that does not exist, and is
			// then disposed; Reload makes Settings.Default read back the stored values before the
			// second Tool is built.
			Fenster.NeuesTool(datei, ordner).Dispose();
			Properties.Settings.Default.Reload();

			using (var tool = new Tool())
			{
				Assert.EndsWith("messung.csv", Fenster.Feld<TextBox>(tool, "textLogDatei").Text);
				// Because the saved download folder is gone, the download list must come up empty.
				Assert.Empty(Fenster.Feld<ListView>(tool, "listDownloaded").Items);
			}
		}

		// ===========================================================================================================
		[Fact]
		public void Ueber_OeffnetDasInfoFenster()
		{
			using (var tool = Fenster.NeuesTool())
			{
				Fenster.Feld<ToolStripMenuItem>(tool, "überToolStripMenuItem").PerformClick();
				// Single fails if no Info window or more than one is open; closing it keeps the
				// form out of Application.OpenForms for later tests.
				var info = Application.OpenForms.OfType<Info>().Single();
				Assert.Contains(info.Controls.Cast<Control>(), c => c.Text == "CO2Sig_Service_Tool");
				info.Close();
			}
		}
	}
}
