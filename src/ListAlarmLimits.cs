/*
 * Shows three caption and value label pairs in a group box. Captions sit at x 13 and values at x
 * 140, with rows 26 pixels apart. The properties write straight into the value labels. WarnLimit
 * and AlarmLimit also keep their integer so it can be read back, while Seriennumer exists only as
 * label text.
 */
using System.Drawing;
using System.Windows.Forms;

namespace CO2Sig_Service_Tool
{
	// Kundenansicht: Seriennummer, Warn- und Alarmgrenze des verbundenen Geräts
	public class ListAlarmLimits : UserControl
	{
		private readonly Label _textSeriennummer;
		private readonly Label _textWarnLimit;
		private readonly Label _textAlarmLimit;
		private int _warnLimit;
		private int _alarmLimit;

		// ===========================================================================================================
		public ListAlarmLimits(Tool tool)
		{
			Width = 545;

			var gruppe = new GroupBox();
			gruppe.Text = "Gerät";
			gruppe.Dock = DockStyle.Fill;
			Controls.Add(gruppe);

			_textSeriennummer = NeueZeile(gruppe, "Seriennummer", 0);
			_textWarnLimit = NeueZeile(gruppe, "Warngrenze", 1);
			_textAlarmLimit = NeueZeile(gruppe, "Alarmgrenze", 2);
		}

		// ===========================================================================================================
		private static Label NeueZeile(GroupBox gruppe, string name, int zeile)
		{
			var label = new Label();
			label.AutoSize = true;
			// Row 0 sits at y 24, row 1 at y 50 and row 2 at y 76.
			label.Location = new Point(13, 24 + 26 * zeile);
			label.Text = name;
			gruppe.Controls.Add(label);

			var wert = new Label();
			wert.AutoSize = true;
			wert.Location = new Point(140, 24 + 26 * zeile);
			// Each value reads "-" until its property is set. The int getters return 0 before
			// then, not the dash.
			wert.Text = "-";
			gruppe.Controls.Add(wert);
			return (wert);
		}

		// ===========================================================================================================
		public string Seriennumer
		{
			get { return _textSeriennummer.Text; }
			set { _textSeriennummer.Text = value; }
		}

		// ===========================================================================================================
		public int WarnLimit
		{
			get { return _warnLimit; }
			set
			{
				_warnLimit = value;
				// For example, 1000 shows as "1000 ppm". There is no range check, so any int is
				// displayed as given.
				_textWarnLimit.Text = value + " ppm";
			}
		}

		// ===========================================================================================================
		public int AlarmLimit
		{
			get { return _alarmLimit; }
			set
			{
				_alarmLimit = value;
				_textAlarmLimit.Text = value + " ppm";
			}
		}
	}
}
