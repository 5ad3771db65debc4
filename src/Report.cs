/*
 * Builds a report window from a Tool.explorer_t. At the top it shows curItem in bold and protInfo
 * as name and value rows. Below, a chart in two areas plots, for each time entry, CO2 and pressure
 * in one area and temperature and humidity in the other, each pair on a primary and a secondary Y
 * axis.
 */
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;

namespace CO2Sig_Service_Tool
{
	// Fenster "Protokoll": Kopfangaben und Verlauf der im Explorer gewählten CSV-Datei
	public class Report : Form
	{
		// ===========================================================================================================
		public Report(Tool.explorer_t explorer)
		{
			Text = "Protokoll";
			ClientSize = new Size(920, 640);
			StartPosition = FormStartPosition.CenterParent;

			var labelDatei = new Label();
			labelDatei.Dock = DockStyle.Top;
			labelDatei.Height = 28;
			labelDatei.Font = new Font(Font, FontStyle.Bold);
			labelDatei.Text = explorer.curItem;

			var listInfo = new ListView();
			listInfo.Dock = DockStyle.Top;
			listInfo.Height = 140;
			listInfo.View = View.Details;
			listInfo.Columns.Add("Name", 220);
			listInfo.Columns.Add("Wert", 300);
			foreach (var info in explorer.protInfo)
			{
				// Values lose leading and trailing spaces, NULs, CR and LF, while names lose only
				// whitespace.
				listInfo.Items.Add(new ListViewItem(new[] { info.name.Trim(), info.value.Trim(' ', '\0', '\r', '\n') }));
			}

			var chart = new Chart();
			chart.Dock = DockStyle.Fill;
			chart.PaletteCustomColors = new[] { Color.Red, Color.DodgerBlue, Color.DarkViolet, Color.FromArgb(0, 192, 0) };
			// ChartArea2 is added first, so CO2 and pressure appear above temperature and
			// humidity. Each series finds its area by name.
			chart.ChartAreas.Add(NeuerBereich("ChartArea2", "ppm", "mbar", "####"));
			chart.ChartAreas.Add(NeuerBereich("ChartArea1", "°C", "%", "##"));
			chart.Series.Add(NeueSerie("ChartArea1", "Temperatur", AxisType.Primary));
			chart.Series.Add(NeueSerie("ChartArea1", "Feuchte", AxisType.Secondary));
			chart.Series.Add(NeueSerie("ChartArea2", "CO2-Konz.", AxisType.Primary));
			chart.Series.Add(NeueSerie("ChartArea2", "Luftdruck", AxisType.Secondary));
			// temp, hum, co2 and press must each hold at least time.Count entries, or the indexer
			// throws.
			for (int i = 0; i < explorer.time.Count; i++)
			{
				chart.Series[0].Points.AddXY(explorer.time[i], explorer.temp[i]);
				chart.Series[1].Points.AddXY(explorer.time[i], explorer.hum[i]);
				chart.Series[2].Points.AddXY(explorer.time[i], explorer.co2[i]);
				chart.Series[3].Points.AddXY(explorer.time[i], explorer.press[i]);
			}

			// Docking processes the last added control first. The label therefore takes the top
			// edge, the list lands below it, and the Fill chart takes the rest.
			Controls.Add(chart);
			Controls.Add(listInfo);
			Controls.Add(labelDatei);
		}

		// ===========================================================================================================
		private static ChartArea NeuerBereich(string name, string titelY, string titelY2, string format)
		{
			var area = new ChartArea();
			area.Name = name;
			area.AxisX.LabelStyle.Format = "HH:mm";
			area.AxisX.LineColor = Color.Silver;
			area.AxisY.Title = titelY;
			area.AxisY.LabelStyle.Format = format;
			area.AxisY2.Title = titelY2;
			area.AxisY2.LabelStyle.Format = format;
			// The plot is fixed at 8% from the left and 4% from the top, 80% wide and 82% high,
			// which leaves room for both Y-axis labels.
			area.InnerPlotPosition.Auto = false;
			area.InnerPlotPosition.X = 8F;
			area.InnerPlotPosition.Y = 4F;
			area.InnerPlotPosition.Width = 80F;
			area.InnerPlotPosition.Height = 82F;
			return (area);
		}

		// ===========================================================================================================
		private static Series NeueSerie(string area, string legende, AxisType achse)
		{
			var series = new Series();
			series.Name = legende;
			series.ChartArea = area;
			series.ChartType = SeriesChartType.Line;
			series.LegendText = legende;
			series.XValueType = ChartValueType.DateTime;
			series.YAxisType = achse;
			return (series);
		}
	}
}
