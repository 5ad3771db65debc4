/*
 * Builds a 90-pixel high panel with one button. Its click goes straight to
 * Tool.buttonConfig_Click, so the control itself holds no state beyond the Tool reference.
 */
using System.Drawing;
using System.Windows.Forms;

namespace CO2Sig_Service_Tool
{
	// Kundenansicht der Konfiguration: startet die Kalibrierung über das Hauptfenster
	public class ConfigKunde : UserControl
	{
		private readonly Tool _tool;

		// ===========================================================================================================
		public ConfigKunde(Tool tool)
		{
			_tool = tool;
			Height = 90;

			var gruppe = new GroupBox();
			gruppe.Text = "Kalibrierung";
			gruppe.Dock = DockStyle.Fill;
			Controls.Add(gruppe);

			var butKalibrierung = new Button();
			butKalibrierung.Name = "butKalibrierung";
			butKalibrierung.Text = "Kalibrierung starten";
			butKalibrierung.Location = new Point(10, 20);
			butKalibrierung.Size = new Size(180, 28);
			butKalibrierung.Click += _tool.buttonConfig_Click;
			gruppe.Controls.Add(butKalibrierung);
		}
	}
}
