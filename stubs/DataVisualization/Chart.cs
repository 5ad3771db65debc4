// Stand-in for System.Windows.Forms.DataVisualization, whose Mono build throws NotImplementedException
// from Chart.BeginInit. Only the members that the tool and its report window use: series keep their
// points, axes keep their ranges, and the chart paints each chart area's series as lines.
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;

namespace System.Windows.Forms.DataVisualization.Charting
{
	public enum AxisType { Primary, Secondary }
	public enum ChartColorPalette { None }
	public enum ChartDashStyle { NotSet, Dash, DashDot, DashDotDot, Dot, Solid }
	public enum ChartValueType { Auto, Double, DateTime }
	public enum DateTimeIntervalType { Auto, Number, Years, Months, Weeks, Days, Hours, Minutes, Seconds, Milliseconds, NotSet }
	public enum Docking { Top, Right, Bottom, Left }
	public enum IntervalAutoMode { FixedCount, VariableCount }
	public enum SeriesChartType { Line }
	public enum TextOrientation { Auto, Horizontal, Rotated90, Rotated270, Stacked }

	// ===========================================================================================================
	public class Chart : Control, ISupportInitialize
	{
		public Chart()
		{
			ChartAreas = new Collection<ChartArea>();
			Legends = new Collection<Legend>();
			Series = new SeriesCollection(this);
			PaletteCustomColors = new Color[0];
			BackColor = Color.White;
			DoubleBuffered = true;
		}

		public Collection<ChartArea> ChartAreas { get; private set; }
		public Collection<Legend> Legends { get; private set; }
		public SeriesCollection Series { get; private set; }
		public ChartColorPalette Palette { get; set; }
		public Color[] PaletteCustomColors { get; set; }

		/// <summary>
		/// This does nothing, while the library's BeginInit suspends updates until EndInit. Here
		/// EndInit only repaints.
		/// </summary>
		public void BeginInit()
		{
		}

		public void EndInit()
		{
			Invalidate();
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			if (ChartAreas.Count == 0)
				return;

			int hoehe = ClientSize.Height / ChartAreas.Count;
			for (int i = 0; i < ChartAreas.Count; i++)
			{
				var bereich = new Rectangle(0, i * hoehe, ClientSize.Width, hoehe);
				ZeichneBereich(e.Graphics, ChartAreas[i], bereich);
			}
		}

		private void ZeichneBereich(Graphics g, ChartArea area, Rectangle bereich)
		{
			var pos = area.InnerPlotPosition;
			var plot = pos.Auto
				? Rectangle.Inflate(bereich, -bereich.Width / 10, -bereich.Height / 10)
				: new Rectangle(bereich.X + (int)(bereich.Width * pos.X / 100), bereich.Y + (int)(bereich.Height * pos.Y / 100),
					(int)(bereich.Width * pos.Width / 100), (int)(bereich.Height * pos.Height / 100));
			var serien = Series.Where(s => s.ChartArea == area.Name).ToList();

			using (var rahmen = new Pen(area.AxisX.LineColor.IsEmpty ? Color.Black : area.AxisX.LineColor))
				g.DrawRectangle(rahmen, plot);

			double[] x = serien.SelectMany(s => s.Points.Select(p => p.XValue)).ToArray();
			double xMin = Grenze(area.AxisX.Minimum, x, true);
			double xMax = Grenze(area.AxisX.Maximum, x, false);
			// Only the minimum and maximum are labelled. Interval, MajorGrid, IsStartedFromZero
			// and the other axis settings are stored but never drawn or applied, unlike in the
			// library.
			ZeichneAchse(g, area.AxisX, xMin, xMax, new PointF(plot.Left, plot.Bottom + 2), new PointF(plot.Right, plot.Bottom + 2), true);

			int legendeY = plot.Top;
			foreach (var s in serien)
			{
				var achse = s.YAxisType == AxisType.Secondary ? area.AxisY2 : area.AxisY;
				double[] y = s.Points.Select(p => p.YValues[0]).ToArray();
				double yMin = Grenze(achse.Minimum, y, true);
				double yMax = Grenze(achse.Maximum, y, false);
				float achsenX = s.YAxisType == AxisType.Secondary ? plot.Right + 4 : plot.Left - 4;
				ZeichneAchse(g, achse, yMin, yMax, new PointF(achsenX, plot.Bottom), new PointF(achsenX, plot.Top), false);

				var farbe = Farbe(Series.IndexOf(s));
				using (var stift = new Pen(farbe, 2))
				{
					var punkte = s.Points.Select(p => new PointF(
						plot.Left + (float)((p.XValue - xMin) / (xMax - xMin) * plot.Width),
						plot.Bottom - (float)((p.YValues[0] - yMin) / (yMax - yMin) * plot.Height))).ToArray();
					var clip = g.Clip;
					g.SetClip(plot);
					if (punkte.Length > 1)
						g.DrawLines(stift, punkte);
					g.Clip = clip;

					// A legend line and text are drawn inside the plot for every series, and
					// Legends is never read. The library shows a legend only for an entry in
					// Legends.
					g.DrawLine(stift, plot.Left + 10, legendeY + 8, plot.Left + 30, legendeY + 8);
				}

				using (var pinsel = new SolidBrush(ForeColor))
					g.DrawString(s.LegendText ?? s.Name, Font, pinsel, plot.Left + 34, legendeY);
				legendeY += Font.Height + 2;
			}
		}

		private void ZeichneAchse(Graphics g, Axis achse, double min, double max, PointF von, PointF bis, bool waagrecht)
		{
			using (var pinsel = new SolidBrush(ForeColor))
			{
				var format = new StringFormat();
				format.Alignment = waagrecht ? StringAlignment.Near : (von.X > Width / 2 ? StringAlignment.Near : StringAlignment.Far);
				g.DrawString(Beschriftung(achse, min), Font, pinsel, new PointF(von.X, waagrecht ? von.Y : von.Y - Font.Height / 2), format);
				g.DrawString(Beschriftung(achse, max), Font, pinsel, new PointF(bis.X, waagrecht ? bis.Y : bis.Y - Font.Height / 2), format);
				if (!String.IsNullOrEmpty(achse.Title))
					g.DrawString(achse.Title, Font, pinsel, new PointF((von.X + bis.X) / 2, (von.Y + bis.Y) / 2), format);
			}
		}

		private static string Beschriftung(Axis achse, double wert)
		{
			string format = achse.LabelStyle.Format;
			if (!String.IsNullOrEmpty(format) && (format.Contains("H") || format.Contains("m")))
				return (DateTime.FromOADate(wert).ToString(format, CultureInfo.CurrentCulture));
			// A trailing 0 is appended to the format, so "####" prints zero as "0", where the
			// library's plain "####" prints nothing.
			return (wert.ToString(String.IsNullOrEmpty(format) ? "0.#" : format + "0", CultureInfo.CurrentCulture));
		}

		// Ungesetzte Achsengrenzen (NaN) ergeben sich aus den Daten
		private static double Grenze(double gesetzt, double[] werte, bool minimum)
		{
			if (!double.IsNaN(gesetzt))
				return (gesetzt);
			if (werte.Length == 0)
				return (minimum ? 0 : 1);
			double grenze = minimum ? werte.Min() : werte.Max();
			if (werte.Min() == werte.Max())
				grenze += minimum ? -1 : 1;
			return (grenze);
		}

		private Color Farbe(int index)
		{
			// Palette is never read. Without custom colours every series is black, unlike the
			// library, which falls back to its default palette.
			if (PaletteCustomColors.Length == 0)
				return (Color.Black);
			return (PaletteCustomColors[index % PaletteCustomColors.Length]);
		}
	}

	// ===========================================================================================================
	public class SeriesCollection : Collection<Series>
	{
		private readonly Chart _chart;

		internal SeriesCollection(Chart chart)
		{
			_chart = chart;
		}

		public Series this[string name]
		{
			get { return this.First(s => s.Name == name); }
		}

		protected override void InsertItem(int index, Series item)
		{
			item.Chart = _chart;
			base.InsertItem(index, item);
		}
	}

	// ===========================================================================================================
	public class ChartArea
	{
		public ChartArea()
		{
			AxisX = new Axis();
			AxisX2 = new Axis();
			AxisY = new Axis();
			AxisY2 = new Axis();
			InnerPlotPosition = new ElementPosition();
		}

		public string Name { get; set; }
		public Axis AxisX { get; private set; }
		public Axis AxisX2 { get; private set; }
		public Axis AxisY { get; private set; }
		public Axis AxisY2 { get; private set; }
		public ElementPosition InnerPlotPosition { get; private set; }

		/// <summary>
		/// This is empty, while the library recalculates the axis scale here. In this stub, unset
		/// Minimum and Maximum stay NaN and are worked out only while painting.
		/// </summary>
		public void RecalculateAxesScale()
		{
		}
	}

	// ===========================================================================================================
	public class ElementPosition
	{
		public ElementPosition()
		{
			Auto = true;
		}

		public bool Auto { get; set; }
		public float X { get; set; }
		public float Y { get; set; }
		public float Width { get; set; }
		public float Height { get; set; }
	}

	// ===========================================================================================================
	public class Axis
	{
		public Axis()
		{
			Minimum = double.NaN;
			Maximum = double.NaN;
			LabelStyle = new LabelStyle();
			MajorGrid = new Grid();
		}

		public double Minimum { get; set; }
		public double Maximum { get; set; }
		public double Interval { get; set; }
		public DateTimeIntervalType IntervalType { get; set; }
		public IntervalAutoMode IntervalAutoMode { get; set; }
		public bool IsLabelAutoFit { get; set; }
		public bool IsStartedFromZero { get; set; }
		public Color LineColor { get; set; }
		public string Title { get; set; }
		public TextOrientation TextOrientation { get; set; }
		public LabelStyle LabelStyle { get; private set; }
		public Grid MajorGrid { get; private set; }
	}

	// ===========================================================================================================
	public class LabelStyle
	{
		public string Format { get; set; }
		public double Interval { get; set; }
		public DateTimeIntervalType IntervalType { get; set; }
	}

	// ===========================================================================================================
	public class Grid
	{
		public bool Enabled { get; set; }
		public double Interval { get; set; }
		public DateTimeIntervalType IntervalType { get; set; }
		public double IntervalOffset { get; set; }
		public DateTimeIntervalType IntervalOffsetType { get; set; }
		public Color LineColor { get; set; }
		public ChartDashStyle LineDashStyle { get; set; }
	}

	// ===========================================================================================================
	public class Legend
	{
		public string Name { get; set; }
		public string DockedToChartArea { get; set; }
		public Docking Docking { get; set; }
	}

	// ===========================================================================================================
	public class Series
	{
		public Series()
		{
			Points = new DataPointCollection(this);
		}

		internal Chart Chart { get; set; }
		public string Name { get; set; }
		public string ChartArea { get; set; }
		public SeriesChartType ChartType { get; set; }
		public string Legend { get; set; }
		public string LegendText { get; set; }
		public Color MarkerBorderColor { get; set; }
		public ChartValueType XValueType { get; set; }
		public AxisType YAxisType { get; set; }
		public DataPointCollection Points { get; private set; }
	}

	// ===========================================================================================================
	public class DataPoint
	{
		public DataPoint(double x, double y)
		{
			XValue = x;
			YValues = new[] { y };
		}

		public double XValue { get; set; }
		public double[] YValues { get; set; }
	}

	// ===========================================================================================================
	public class DataPointCollection : IEnumerable<DataPoint>
	{
		private readonly List<DataPoint> _punkte = new List<DataPoint>();
		private readonly Series _series;

		internal DataPointCollection(Series series)
		{
			_series = series;
		}

		public int Count
		{
			get { return _punkte.Count; }
		}

		public DataPoint this[int index]
		{
			get { return _punkte[index]; }
		}

		// x als DateTime (OLE-Datum) oder Zahl
		public int AddXY(object xValue, params object[] yValue)
		{
			double x = xValue is DateTime ? ((DateTime)xValue).ToOADate() : Convert.ToDouble(xValue);
			// Only the first Y value is stored and any further ones are ignored, where the library
			// keeps one YValues entry per argument.
			_punkte.Add(new DataPoint(x, Convert.ToDouble(yValue[0])));
			Geaendert();
			return (_punkte.Count - 1);
		}

		public void RemoveAt(int index)
		{
			_punkte.RemoveAt(index);
			Geaendert();
		}

		public void Clear()
		{
			_punkte.Clear();
			Geaendert();
		}

		// Nur "Y1" (der erste Y-Wert) wird ausgewertet
		public DataPoint FindMinByValue(string valueName)
		{
			return (_punkte.OrderBy(p => p.YValues[0]).FirstOrDefault());
		}

		/// <summary>
		/// valueName is ignored here as well, and points are always ordered by their first Y value.
		/// </summary>
		public DataPoint FindMaxByValue(string valueName)
		{
			return (_punkte.OrderByDescending(p => p.YValues[0]).FirstOrDefault());
		}

		public IEnumerator<DataPoint> GetEnumerator()
		{
			return (_punkte.GetEnumerator());
		}

		System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
		{
			return (GetEnumerator());
		}

		private void Geaendert()
		{
			if (_series.Chart != null)
				_series.Chart.Invalidate();
		}
	}
}
