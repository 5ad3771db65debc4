using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using System.Windows.Forms.DataVisualization.Charting;
using Microsoft.Win32;

namespace CO2Sig_Service_Tool
{
	public partial class Tool : Form
	{
		// Typen =======================================================================================================
		private enum decstat_t
		{
			/// <summary>
			/// States of the DecodeTempFile loop: each LESE_ state reads one fixed-size block and
			/// moves to the matching DEKODIERE_ state, which parses it. SKIP_SEKTOR jumps to the
			/// start of the next 4096-byte sector.
			/// </summary>
			LESE_INFO,
			DEKODIERE_INFO,
			LESE_KOPF,
			DEKODIERE_KOPF,
			LESE_DATEN,
			DEKODIERE_DATEN,
			SKIP_SEKTOR,
			SKIP_PAGE,
			BEENDEN
		}

		private delegate void SetTextCallback(string text);

		/// <summary>
		/// Name/value pair taken from a two-field 'name; value' line at the top of a CSV log;
		/// findeStartDaten collects these into protInfo.
		/// </summary>
		public struct protinfo_t
		{
			public protinfo_t(string n, string v)
			{
				this.name = n;
				this.value = v;
			}

			public string name { get; set; }
			public string value { get; set; }
		}

		/// <summary>
		/// State of the download explorer tab, shared by InitializeExplorer, the list view handlers
		/// and the report form, which receives a copy of this struct.
		/// </summary>
		public struct explorer_t
		{
			/// <summary>
			/// Folder parts of the current explorer path; curPath is these parts joined, each
			/// followed by a backslash.
			/// </summary>
			public List<string> pathList;
			public List<protinfo_t> protInfo;
			/// <summary>
			/// Number of path parts in the chosen download root, so butBack_Click cannot climb
			/// above it.
			/// </summary>
			public int origNumPathParts;

			public string curPath { get; set; }
			public string curItem { get; set; }

			/// <summary>
			/// Columns of the selected CSV file, filled line by line in
			/// listDownloaded_ItemSelectionChanged; status holds character codes.
			/// </summary>
			public List<double> co2;
			public List<double> temp;
			public List<double> hum;
			public List<double> press;
			public List<int> status;
			public List<DateTime> time;
		}

		/// <summary>
		/// 71-byte device info block at the very start of a log download: 26 bytes device serial,
		/// 16 bytes sensor serial, 27 bytes sensor version, then a 16-bit measuring range (26 + 16
		/// + 27 + 2 = 71).
		/// </summary>
		private struct infozeile_t
		{
			private const int RawLength = 71;
			private const int SerialMicroLength = 26;
			private const int SerialSensorLength = 16;
			private const int VersionSensorLength = 27;

			public char[] SerialMicro;
			public char[] SerialSensor;
			public char[] VersionSensor;
			public ushort Messbereich;
			public byte[] Raw;

			//         ===========================================================================================================
			public infozeile_t(byte[] buf)
			{
				int aktByte = 0;

				SerialMicro = new char[SerialMicroLength];
				for (int i = 0; i < SerialMicroLength; i++)
				{
					SerialMicro[i] = (char)(buf[i]);
				}

				aktByte += SerialMicroLength;
				SerialSensor = new char[SerialSensorLength];
				for (int i = 1; i < SerialSensorLength; i++)
				{
					SerialSensor[i - 1] = (char)(buf[aktByte + i]);
				}

				aktByte += SerialSensorLength;
				VersionSensor = new char[VersionSensorLength];
				for (int i = 0; i < VersionSensorLength; i++)
				{
					VersionSensor[i] = (char)(buf[aktByte + i]);
				}

				aktByte += VersionSensorLength;
				// Little-endian at offsets 69 and 70: e.g. bytes 0xE8, 0x03 give 0x03E8 = 1000.
				Messbereich = (ushort)((buf[aktByte + 1] << 8) | (buf[aktByte]));

				aktByte += 2;
				// Raw is an unchanged copy of the whole block from buf[0], independent of the
				// field parsing above.
				Raw = new byte[RawLength];
				for (int i = 0; i < RawLength; i++)
				{
					Raw[i] = buf[i];
				}
			}

			//         ===========================================================================================================
			public int Length()
			{
				return (RawLength);
			}

			//         ===========================================================================================================
			public string Print()
			{
				// Builds the 'name; value' lines that DecodeTempFile writes at the top of each
				// CSV; findeStartDaten later reads such two-field lines back into protInfo. The
				// char arrays are written whole, including any '\0' padding.
				var sb = new System.Text.StringBuilder();
				var sw = new StringWriter(sb);

				sw.Write("Seriennummer Geraet; ");
				sw.WriteLine(SerialMicro);
				sw.Write("Seriennummer Sensor; ");
				sw.WriteLine(SerialSensor);
				sw.Write("Version Sensor; ");
				sw.WriteLine(VersionSensor);
				sw.Write("Messbereich; " + String.Format("{0,5:D}", Messbereich));

				return (sb.ToString());
			}
		}

		//         ***************************************************************************************************
		private struct kopfzeile_t
		{
			/// <summary>
			/// 20-byte header at the start of each 4096-byte log sector; several values are
			/// bit-packed across byte boundaries and unpacked in the constructor.
			/// </summary>
			private const int RawLength = 20;

			private readonly uint _magic;
			private readonly uint _version;
			private readonly uint _zeitstempel;
			private readonly uint _nr;
			private readonly uint _neu;
			private readonly uint _alarm1;
			private readonly uint _alarm2;
			private readonly uint _kalkonz;
			private readonly uint _kalzeit;
			private readonly uint _crc;
			public byte[] Raw;

			//         ===========================================================================================================
			public kopfzeile_t(byte[] buf)
			{
				// The magic is 24 bits, little-endian, from bytes 0..2; DecodeTempFile skips the
				// sector unless it equals the constant it expects.
				_magic = (uint)((buf[2] << 16) | (buf[1] << 8) | (buf[0]));
				_version = buf[3];
				// Recording start as seconds since 2000-01-01, little-endian in bytes 4..7;
				// Y2KTimeStampToDateTime converts it.
				_zeitstempel = (uint)((buf[7] << 24) | (buf[6] << 16) | (buf[5] << 8) | (buf[4]));
				_nr = (uint)((buf[9] << 8) | (buf[8]));
				// Bytes 10..14 hold one flag bit and three 13-bit values packed back to back from
				// bit 0 of byte 10: Neu is bit 0, then Alarm1, Alarm2 and KalKonz with 13 bits
				// each (1 + 3 × 13 = 40 bits = 5 bytes).
				_neu = (uint)(buf[10] & 0x01);
				// Example: byte10 = 0xD1 and byte11 = 0x03 give Neu = 1 and Alarm1 = (3 << 7) |
				// (0xD0 >> 1) = 384 + 104 = 488.
				_alarm1 = (uint)(((buf[11] & 0x3f) << 7) | ((buf[10] & 0xfe) >> 1));
				_alarm2 = (uint)(((buf[13] & 0x07) << 10) | ((buf[12] & 0xff) << 2) | ((buf[11] & 0xc0) >> 6));
				_kalkonz = (uint)(((buf[14] & 0xff) << 5) | ((buf[13] & 0xf8) >> 3));
				// KalZeit uses the same 2000-based seconds as the timestamp, stored in bytes
				// 15..18 little-endian; byte 19 is the checksum.
				_kalzeit = (uint)((buf[18] << 24) | (buf[17] << 16) | (buf[16] << 8) | buf[15]);
				_crc = buf[19];
				Raw = new byte[RawLength];
				for (int i = 0; i < RawLength; i++)
				{
					Raw[i] = buf[i];
				}
			}

			//         ===========================================================================================================
			public uint Magic
			{
				get { return _magic; }
			}

			//         ===========================================================================================================
			public uint Version
			{
				get { return _version; }
			}

			//         ===========================================================================================================
			public uint Zeitstempel
			{
				get { return _zeitstempel; }
			}

			//         ===========================================================================================================
			public uint Nummer
			{
				get { return _nr; }
			}

			//         ===========================================================================================================
			public uint Neu
			{
				get { return _neu; }
			}

			//         ===========================================================================================================
			public uint Alarm1
			{
				get { return _alarm1; }
			}

			//         ===========================================================================================================
			public uint Alarm2
			{
				get { return _alarm2; }
			}

			//         ===========================================================================================================
			public uint KalKonz
			{
				get { return _kalkonz; }
			}

			//         ===========================================================================================================
			public uint KalZeit
			{
				get { return _kalzeit; }
			}

			//         ===========================================================================================================
			public uint Crc
			{
				get { return _crc; }
			}

			//         ===========================================================================================================
			public bool CheckCrc()
			{
				// The checksum is the sum of bytes 0..18, cut to 8 bits by byte wraparound; e.g.
				// bytes summing to 0x1F3 must be followed by 0xF3.
				byte newCrc = 0;
				for (int i = 0; i < 19; i++)
				{
					newCrc += Raw[i];
				}

				if (newCrc != Crc)
					return (false);
				return (true);
			}

			//         ===========================================================================================================
			public int Length()
			{
				return (RawLength);
			}

			//         ===========================================================================================================
			public string Print()
			{

				// Only the alarm and calibration values are printed; they go below the info lines
				// at the top of each CSV.
				DateTime ts = Y2KTimeStampToDateTime(KalZeit);

				var sb = new System.Text.StringBuilder();
				StringWriter sw = new StringWriter(sb);

				sw.WriteLine("Alarm1; " + String.Format("{0,5:D}", Alarm1));
				sw.WriteLine("Alarm2; " + String.Format("{0,5:D}", Alarm2));
				sw.WriteLine("Kalibrierkonzentration; " + String.Format("{0,5:D}", KalKonz));
				sw.Write("Kalibrierzeit; " + ts.ToString("yyyy-MM-dd HH:mm:ss"));

				return (sb.ToString());
			}
		}

		//         ***************************************************************************************************
		private struct datensatz_t
		{
			/// <summary>
			/// 7-byte measurement record, packed bit-wise. The record stores no time; the caller
			/// supplies it, since DecodeTempFile derives each time from the sector header.
			/// </summary>
			private const int RawLength = 7;
			private readonly status_t _status;
			private readonly uint _co2;
			private readonly uint _druck;

			private readonly double _temp;
			private readonly uint _feuchte;
			private readonly uint _crc;
			public byte[] Raw;
			private DateTime _datum;

			//         ===========================================================================================================
			public datensatz_t(byte[] buf, DateTime t) : this()
			{
				// Bit layout from high to low: byte 5 bits 1..7 humidity; a 10-bit temperature
				// over byte 5 bit 0, byte 4 and byte 3 bit 7; a 10-bit pressure over byte 3 bits
				// 0..6 and byte 2 bits 5..7; a 13-bit CO2 value over byte 2 bits 0..4 and byte 1;
				// the status in byte 0 bits 0..1.
				_crc = buf[6];
				_feuchte = (uint)(buf[5] >> 1);
				int tempVal = (((buf[5] & 1) << 9) | (buf[4] << 1) | ((buf[3] & 0x80) >> 7));
				// Temperature is stored in tenths of a degree with an offset of 50; e.g. raw 300
				// gives (300 - 50) / 10.0 = 25.0 °C, and raw 0 gives -5.0. The 10.0 makes this a
				// double division.
				tempVal -= 50;
				_temp = tempVal / 10.0;
				_druck = (uint)(((buf[3] & 0x7f) << 3) | ((buf[2] & 0xe0) >> 5));
				// Pressure is stored as an offset from 600, so raw 413 means 1013 and the 10-bit
				// range covers 600..1623.
				_druck += 600;
				// CO2 has 13 bits, so values run from 0 to 8191.
				_co2 = (uint)(((buf[2] & 0x1f) << 8) | (buf[1]));
				// Only the two low bits are read, so each of the four values maps to a state; 3
				// gives STÖRUNG.
				int num = buf[0] & 0x03;
				switch (num)
				{
					case 0: _status = status_t.BETRIEB;
						break;
					case 1: _status = status_t.WARNUNG;
						break;
					case 2: _status = status_t.ALARM;
						break;
					default: _status = status_t.STÖRUNG;
						break;
				}

				// The timestamp comes from the caller, not from the record bytes.
				Datum = t;
				Raw = new byte[RawLength];
				for (int i = 0; i < RawLength; i++)
				{
					Raw[i] = buf[i];
				}
			}

			//         ===========================================================================================================
			public status_t Status
			{
				get { return _status; }
			}

			//         ===========================================================================================================
			public uint CO2Konz
			{
				get { return _co2; }
			}

			//         ===========================================================================================================
			public uint Luftdruck
			{
				get { return _druck; }
			}

			//         ===========================================================================================================
			public double Temperatur
			{
				get { return _temp; }
			}

			//         ===========================================================================================================
			public uint Feuchte
			{
				get { return _feuchte; }
			}

			//         ===========================================================================================================
			public uint Crc
			{
				get { return _crc; }
			}

			//         ===========================================================================================================
			public DateTime Datum
			{
				get { return _datum; }
				set { _datum = value; }
			}

			//         ===========================================================================================================
			public bool CheckCrc()
			{
				// The sum of bytes 0..5, cut to a byte, must equal byte 6.
				byte newCrc = 0;
				for (int i = 0; i < 6; i++)
				{
					newCrc += Raw[i];
				}

				if (newCrc != Crc)
					return (false);
				return (true);
			}

			//         ===========================================================================================================
			public int Length()
			{
				return (RawLength);
			}

			//         ===========================================================================================================
			public string Print()
			{
				// With every field at its padded width the line is 41 characters: 19 for the time,
				// then 5 + 4 + 3 + 4 digits, five separators and one status letter. OnDataReceived
				// accepts lines of that same length, and ExplorerGetTimePeriod steps 43 bytes (41
				// plus CR LF) back from the end of a file to find its last line.
				string da = "";

				da += Datum.ToString("yyyy-MM-dd HH:mm:ss;");
				da += String.Format("{0,5:D}", CO2Konz) + ";";
				da += String.Format("{0,4:D}", Luftdruck) + ";";
				da += String.Format("{0,3:D}", Feuchte) + ";";
				da += String.Format("{0,4:F1}", Temperatur) + ";";
				// status_t values are the letter codes, so this cast prints B, W, A or F.
				da += ((char)Status).ToString();

				return (da);
			}

			//         ===========================================================================================================
			public string PrintTitel()
			{
				// Title row written above the data. Its first field 'Datum' does not convert to a
				// date, which is how findeStartDaten passes over it.
				string title = "";

				title += "Datum; ";
				title += "CO2-Konz. ppm; ";
				title += "Luftdruck mbar; ";
				title += "Feuchte %; ";
				title += "Temperatur °C; ";
				title += "Status";

				return (title);
			}
		}

		//         ***************************************************************************************************
		private struct update_info_t
		{
			/// <summary>
			/// 9-byte update header sent ahead of the firmware image in block 0: 24-bit magic,
			/// 8-bit version, 24-bit image length and 16-bit CRC, each little-endian.
			/// </summary>
			private const int RawLength = 9;
			private uint _magic;
			private ushort _version;
			private uint _laenge;
			private uint _crc;
			public byte[] Raw;

			//         ===========================================================================================================
			public update_info_t(uint len, ushort crc) : this()
			{
				// Only the low 24 bits of the length and the low 16 bits of the CRC reach Raw;
				// e.g. len 70000 (0x011170) is stored as 0x70, 0x11, 0x01.
				Magic = 0x93134E;
				Version = 1;
				Laenge = len;
				Crc = crc;
				Raw = new byte[RawLength];
				Raw[0] = (byte)(Magic & 0xFF);
				Raw[1] = (byte)((Magic >> 8) & 0xFF);
				Raw[2] = (byte)((Magic >> 16) & 0xFF);
				Raw[3] = (byte)(Version & 0xFF);
				Raw[4] = (byte)(Laenge & 0xFF);
				Raw[5] = (byte)((Laenge >> 8) & 0xFF);
				Raw[6] = (byte)((Laenge >> 16) & 0xFF);
				Raw[7] = (byte)(Crc & 0xFF);
				Raw[8] = (byte)((Crc >> 8) & 0xFF);
			}

			//         ===========================================================================================================
			public uint Magic
			{
				get { return _magic; }
				set { _magic = value; }
			}

			//         ===========================================================================================================
			public ushort Version
			{
				get { return _version; }
				set { _version = value; }
			}

			//         ===========================================================================================================
			public uint Laenge
			{
				get { return _laenge; }
				set { _laenge = value; }
			}

			//         ===========================================================================================================
			public uint Crc
			{
				get { return _crc; }
				set { _crc = value; }
			}

			//         ===========================================================================================================
			public int Length()
			{
				return (RawLength);
			}

			//         ===========================================================================================================
			public byte[] GetRaw()
			{
				// Returns the array itself, not a copy; UpdateFirmware reads single bytes from it
				// and copies it into the send buffer.
				return Raw;
			}
		}

		//         ***************************************************************************************************
		private struct fwversion_t
		{
			//         ===========================================================================================================
			public fwversion_t(string txt) : this()
			{
				// Takes the text between the first and second ':', trims it and splits it on '_',
				// '.' and '-'. For example ':X_0.0.0-0' gives Root 'X' with all numbers 0, and
				// text ending in 'F_1.2.3-25M' gives Root 'F', Main 1, Sub 2, Patch 3, Build 25.
				// Text without ':', with fewer than five parts or with non-numeric parts throws.
				string[] pre = txt.Split(':');
				String = pre[1].Trim();
				char[] delims = {'_', '.', '-'};
				string[] f = String.Split(delims);
				Root = f[0].ToCharArray()[0];
				Main = Convert.ToUInt16(f[1]);
				Sub = Convert.ToUInt16(f[2]);
				Patch = Convert.ToUInt16(f[3]);
				// Trailing 'M' characters are removed before the build number is converted.
				Build = Convert.ToUInt16(f[4].Trim(new[] {'M'}));
			}

			//         ===========================================================================================================
			public string String { get; }

			//         ===========================================================================================================
			public char Root { get; }

			//         ===========================================================================================================
			public ushort Main { get; }

			//         ===========================================================================================================
			public ushort Sub { get; }

			//         ===========================================================================================================
			public ushort Patch { get; }

			//         ===========================================================================================================
			public ushort Build { get; }
		}

		//   Variablen =================================================================================================
		public explorer_t _downloadExplorer;
		/// <summary>
		/// True while the explorer's selected item is a file; set by the selection handler and read
		/// by the double-click and report handlers.
		/// </summary>
		private bool _isFile;
		/// <summary>
		/// Chosen COM port name. Empty means none is chosen, which Start, download and firmware
		/// update check for.
		/// </summary>
		private string _portName = "";
		private string _serialNumber = "";
		private CommPort _comPort = new CommPort();

		private const int GRAPH_XWIDTH_MINUTES = 60; // Breite (in Minuten) des sichtbaren Fensters im Graphen
		/// <summary>
		/// Current DecodeTempFile state; set to LESE_INFO at the start of each decode.
		/// </summary>
		private decstat_t _decstat = decstat_t.LESE_KOPF;
		private const bool KUNDEN_VERSION = true;
		/// <summary>
		/// Guards the parameter read in the Start handler, which runs only while this is false.
		/// </summary>
		private bool _initialized = false;
		/// <summary>
		/// Last parsed firmware version. Root 'F' is treated as the running app and 'B' as the
		/// bootloader; ResetProcessor and the Start handler overwrite it.
		/// </summary>
		private fwversion_t _fwVersion;
		private bool _comPortStarted = false;
		/// <summary>
		/// Hands a line from OnDataReceived (serial thread) to HandleRecievedData (UI thread). This
		/// works because Invoke returns only after the UI handler has run.
		/// </summary>
		private string receivedMeasureLogLine = null;
		private Stream _logFileStream = null;

		private SaveFileDialog _saveLogFileDialog = null;
		private OpenFileDialog _openUpdateFileDialog = null;
		private FolderBrowserDialog _downloadPathDialog = null;
		private string _aktPfadLogSubDir;
		/// <summary>
		/// Lead time in seconds for calibration or zeroing. It is 180 until read from the device at
		/// Start or entered in textVorlaufzeit.
		/// </summary>
		private ushort _vorlaufzeit = 180;

		private bool _pauseTerminal = false;
		private bool _doLogging = false; // Logging von Messwerten in Logdatei
		/// <summary>
		/// Last parsed live values, kept between HandleRecievedData calls.
		/// </summary>
		private DateTime _datval;
		private ushort _co2val;
		private ushort _humval;
		private ushort _pressval;
		private float _tempval;
		private status_t _state;
		/// <summary>
		/// Number of points in each chart series, at most 720.
		/// </summary>
		private ushort _numvals;

		/// <summary>
		/// The four live chart series, looked up by name in the constructor.
		/// </summary>
		private Series _logSeriesCO2;
		private Series _logSeriesTemp;
		private Series _logSeriesHum;
		private Series _logSeriesPress;

		/// <summary>
		/// Last decoded blocks. DecodeTempFile also calls their Length() before anything is parsed;
		/// this works on a default struct because Length() returns a constant.
		/// </summary>
		private infozeile_t _infozeile;
		private kopfzeile_t _kopfzeile;
		private datensatz_t _datensatz;
		/// <summary>
		/// Temp download file: written by OnDownloadReceived, closed there, then reopened for
		/// reading by DecodeTempFile.
		/// </summary>
		private FileStream _tempfs;
		private StreamWriter _savefs; // zu schreibende Datei
		private BinaryReader _lesefs; // Lesefile
		private Form _report;
		private Form _info;
		/// <summary>
		/// CRC-16 used by UpdateFirmware for the whole image and for each 256-byte block.
		/// </summary>
		private Crc16 _crc16;

		private const int KALIB_LEAD_TIME_MS = 180000;
		/// <summary>
		/// Tick length of the wait loop in vorlaufzeitAbwarten_DoWork and of its progress updates.
		/// </summary>
		private const int PROG_BAR_UPDATE_RATE_MS = 50;

		/// <summary>
		/// Controls added at run time in the constructor. _limitsKunde receives the warning limit,
		/// alarm limit and serial number read at Start.
		/// </summary>
		private ConfigKunde _configKunde;
		private ListAlarmLimits _limitsKunde;

		private System.ComponentModel.IContainer components = null;

		//         ***************************************************************************************************
		public Tool()
		{
			InitializeComponent();

			Text = "QUAMELIX-PC-Tool";

			// The ConfigKunde control takes the place of groupConfigService, which is hidden. It
			// takes that group's left edge and width, and its bottom edge lines up with the
			// group's.
			_configKunde = new ConfigKunde(this);
			groupConfigService.Visible = false;
			tabPage1.Controls.Add(_configKunde);
			_configKunde.Visible = true;
			_configKunde.Left = groupConfigService.Left;
			_configKunde.Top = groupConfigService.Bottom - _configKunde.Height;
			_configKunde.Width = groupConfigService.Width;

			_limitsKunde = new ListAlarmLimits(this);
			tabPage1.Controls.Add(_limitsKunde);
			// The limits list fills the gap between groupBox1 and the config control, leaving 6 px
			// above and below (12 px subtracted in total).
			_limitsKunde.Top = groupBox1.Bottom + 6;
			_limitsKunde.Left = groupBox1.Left;
			_limitsKunde.Height = _configKunde.Top - groupBox1.Bottom - 12;

			_crc16 = new Crc16(InitialCrcValue.NonZero2);

			_saveLogFileDialog = new SaveFileDialog();
			_saveLogFileDialog.Filter = "csv files (*.csv)|*.csv|All files (*.*)|*.*";
			_saveLogFileDialog.FilterIndex = 1;
			_saveLogFileDialog.RestoreDirectory = false;
			// Paths chosen in earlier sessions are restored from application settings and shown
			// shortened to fit their text boxes.
			_saveLogFileDialog.FileName = Properties.Settings.Default.Logdatei;
			if (_saveLogFileDialog.FileName == "")
			{
				textLogDatei.Text = "Kein Log-Datei ausgewählt";
			}
			else
			{
				textLogDatei.Text = shortenPath(_saveLogFileDialog.FileName, textLogDatei.Width, textLogDatei.Font);
			}

			_openUpdateFileDialog = new OpenFileDialog();
			_openUpdateFileDialog.Filter = "bin files (*.bin)|*.bin|All files (*.*)|*.*";
			_openUpdateFileDialog.FilterIndex = 1;
			_openUpdateFileDialog.RestoreDirectory = false;
			_openUpdateFileDialog.FileName = Properties.Settings.Default.Updatedatei;

			_downloadPathDialog = new FolderBrowserDialog();
			_downloadPathDialog.Description = "Wählen Sie das Download-Verzeichnis aus";
			_downloadPathDialog.ShowNewFolderButton = true;
			_downloadPathDialog.SelectedPath = Properties.Settings.Default.Downloadpfad;

			// InitializeExplorer runs even with an empty path; the folder is listed only when one
			// is set.
			InitializeExplorer(_downloadPathDialog.SelectedPath);

			if (_downloadPathDialog.SelectedPath == "")
			{
				textDownloadPfad.Text = "Kein Download-Verzeichnis ausgewählt";
			}
			else
			{
				textDownloadPfad.Text = shortenPath(_downloadPathDialog.SelectedPath, textDownloadPfad.Width, textDownloadPfad.Font);
				ListDir(_downloadPathDialog.SelectedPath, this.listDownloaded);
			}

			if (_openUpdateFileDialog.FileName == "")
			{
				textUpdateFile.Text = "Kein Update-File ausgewählt";
			}
			else
			{
				textUpdateFile.Text = shortenPath(_openUpdateFileDialog.FileName, textUpdateFile.Width, textUpdateFile.Font);
			}

			// The series are looked up by the names given in InitializeComponent;
			// HandleRecievedData works on these four.
			_logSeriesTemp = chart1.Series["seriesTemp"];
			_logSeriesHum = chart1.Series["seriesHum"];
			_logSeriesCO2 = chart1.Series["seriesCO2"];
			_logSeriesPress = chart1.Series["seriesPress"];

			DateTime time1;
			DateTime time2 = DateTime.Now;

			// The initial X range is the 60 minutes up to now, in OLE automation date units as
			// used by the chart's DateTime axes.
			time1 = time2.AddMinutes(-1 * GRAPH_XWIDTH_MINUTES);

			chart1.ChartAreas[0].AxisX.Minimum = time1.ToOADate();
			chart1.ChartAreas[0].AxisX.Maximum = time2.ToOADate();
			chart1.ChartAreas[1].AxisX.Minimum = time1.ToOADate();
			chart1.ChartAreas[1].AxisX.Maximum = time2.ToOADate();

			// Defaults and validators: each MaskedTextBox parses its text into ValidatingType on
			// validation and raises TypeValidationCompleted, where the range checks are done.
			textGrenzwertWarnung.Text = "1000";
			textGrenzwertWarnung.TypeValidationCompleted += this.textGrenzwertWarnung_TypeValidationCompleted;
			textGrenzwertWarnung.ValidatingType = typeof(uint);

			textGrenzwertAlarm.Text = "1500";
			textGrenzwertAlarm.TypeValidationCompleted += this.textGrenzwertAlarm_TypeValidationCompleted;
			textGrenzwertAlarm.ValidatingType = typeof(uint);

			textMaxHelligkeit.Text = "15";
			textMaxHelligkeit.TypeValidationCompleted += this.textMaxHelligkeit_TypeValidationCompleted;
			textMaxHelligkeit.ValidatingType = typeof(uint);

			textTempOffset.Text = "-3.0";
			textTempOffset.TypeValidationCompleted += this.textTempOffset_TypeValidationCompleted;
			textTempOffset.ValidatingType = typeof(float);

			textKalibKonz.Text = "450";
			textKalibKonz.TypeValidationCompleted += this.textKalibKonz_TypeValidationCompleted;
			textKalibKonz.ValidatingType = typeof(uint);

			configStatus1.Text = "";
			configStatus2.Text = "";
			configStatus3.Text = "";
		}

		//         ***************************************************************************************************
		private void textKalibKonz_TypeValidationCompleted(object sender, TypeValidationEventArgs e)
		{
			// IsValidInput is false when the text did not parse as the ValidatingType (uint here);
			// the tooltip then shows for 2000 ms.
			if (!e.IsValidInput)
			{
				toolTipKalibKonz.ToolTipTitle = "Ungültige Eingabe";
				toolTipKalibKonz.Show("Eine gültige Zahl zwischen 0 und 5000 eingeben!", textKalibKonz, 0, -40, 2000);
				return;
			}

			// ReturnValue holds the parsed uint; setting Cancel rejects the value.
			uint newValue = (uint)e.ReturnValue;
			if ((newValue < 0) || (newValue > 5000))
			{
				toolTipKalibKonz.ToolTipTitle = "Ungültiger Wert";
				toolTipKalibKonz.Show("Der Wert muss zwischen 0 und 5000 liegen!", textKalibKonz, 0, -40, 2000);
				e.Cancel = true;
			}
		}

		//         ***************************************************************************************************
		private void textMaxHelligkeit_TypeValidationCompleted(object sender, TypeValidationEventArgs e)
		{
			if (!e.IsValidInput)
			{
				toolTipMaxHelligkeit.ToolTipTitle = "Ungültige Eingabe";
				toolTipMaxHelligkeit.Show("Eine gültige Zahl zwischen 0 und 100 eingeben!", textMaxHelligkeit, 0, -40, 2000);
				return;
			}

			uint newValue = (uint)e.ReturnValue;
			if ((newValue < 0) || (newValue > 100))
			{
				toolTipMaxHelligkeit.ToolTipTitle = "Ungültiger Wert";
				toolTipMaxHelligkeit.Show("Der Wert muss zwischen 0 und 100 liegen!", textMaxHelligkeit, 0, -40, 2000);
				e.Cancel = true;
			}
		}


		//         ***************************************************************************************************
		private void textTempOffset_TypeValidationCompleted(object sender, TypeValidationEventArgs e)
		{
			if (!e.IsValidInput)
			{
				toolTipTempOffset.ToolTipTitle = "Ungültige Eingabe";
				toolTipTempOffset.Show("Eine gültige Zahl zwischen -9.9 und 9.9 eingeben!", textTempOffset, 0, -40, 2000);
				return;
			}

			// ValidatingType is float here, so ReturnValue unboxes to float; e.g. -3.0 passes and
			// 10.5 is rejected.
			float newValue = (float)e.ReturnValue;
			if ((newValue < -9.9f) || (newValue > 9.9f))
			{
				toolTipTempOffset.ToolTipTitle = "Ungültiger Wert";
				toolTipTempOffset.Show("Der Wert muss zwischen -9.9 und 9.9 liegen!", textTempOffset, 0, -40, 2000);
				e.Cancel = true;
			}
		}


		//         ***************************************************************************************************
		private void textGrenzwertAlarm_TypeValidationCompleted(object sender, TypeValidationEventArgs e)
		{
			if (!e.IsValidInput)
			{
				toolTipGrenzwertAlarm.ToolTipTitle = "Ungültige Eingabe";
				toolTipGrenzwertAlarm.Show("Eine gültige Zahl zwischen 0 und 5000 eingeben!", textGrenzwertAlarm, 0, -40,
					2000);
				return;
			}

			uint newValue = (uint)e.ReturnValue;
			// The alarm limit must be strictly above the warning box's current text: with a
			// warning of 1000, 1000 is rejected and 1001 accepted.
			if ((newValue < 0) || (newValue > 5000) || (newValue <= Convert.ToInt32(textGrenzwertWarnung.Text)))
			{
				toolTipGrenzwertAlarm.ToolTipTitle = "Ungültiger Wert";
				toolTipGrenzwertAlarm.Show("Der Wert muss zwischen 0 und 5000 liegen und größer als der Warn-Wert sein!",
					textGrenzwertAlarm, 0, -40, 2000);
				e.Cancel = true;
			}
		}

		//         ***************************************************************************************************
		private void textGrenzwertWarnung_TypeValidationCompleted(object sender, TypeValidationEventArgs e)
		{
			if (!e.IsValidInput)
			{
				toolTipGrenzwertWarnung.ToolTipTitle = "Ungültige Eingabe";
				toolTipGrenzwertWarnung.Show("Eine gültige Zahl zwischen 0 und 5000 eingeben!", textGrenzwertWarnung, 0, -40, 2000);
				return;
			}

			uint newValue = (uint)e.ReturnValue;
			// The warning limit may equal the alarm limit but not exceed it: with an alarm of
			// 1500, 1500 passes and 1501 fails.
			if ((newValue < 0) || (newValue > 5000) || (newValue > Convert.ToInt32(textGrenzwertAlarm.Text)))
			{
				toolTipGrenzwertWarnung.ToolTipTitle = "Ungültiger Wert";
				toolTipGrenzwertWarnung.Show("Der Wert muss zwischen 0 und 5000 liegen und kleiner als der Alarm-Wert sein!",
					textGrenzwertWarnung, 0, -40, 2000);
				e.Cancel = true;
			}
		}

		//         ***************************************************************************************************
		public static string shortenPath(string Path, int Length, Font TextFont)
		{
			string[] pathParts;
			string partialPath;
			System.Text.StringBuilder shortenedPath = new System.Text.StringBuilder(Path.Length);
			string tempShortenedPath;
			string lastPart;

			// The path is split on backslashes only; the last part is the file or folder name that
			// the shortened form keeps.
			pathParts = Path.Split('\\');
			lastPart = pathParts[pathParts.Length - 1];

			tempShortenedPath = "";
			// A path that already fits the width is returned unchanged.
			if (TextRenderer.MeasureText(Path, TextFont).Width < Length)
			{
				tempShortenedPath = Path;
			}
			else
			{
				// Otherwise parent folders are added from the nearest outward behind a '...\'
				// prefix, keeping the longest version that fits. For C:\a\b\x.csv it tries
				// ...\b\x.csv, then ...\a\b\x.csv, and stops at the first one too wide. If even
				// the first try is too wide, the result stays the empty string.
				for (int Count = pathParts.Length - 2; Count >= 0; Count--)
				{
					shortenedPath.Insert(0, pathParts[Count] + (@"\"));
					if (TextRenderer.MeasureText(("..." + @"\" + shortenedPath.ToString() + lastPart), TextFont).Width >= Length)
					{
						break;
					}
					else
					{
						tempShortenedPath = ("..." + (@"\") + shortenedPath.ToString() + lastPart);
					}
				}
			}

			return (tempShortenedPath);
		}

		//         ***************************************************************************************************
		private void toolStripComPortItem_Click(object sender, EventArgs e)
		{
			// Radio-style choice: all port entries are unchecked, the clicked one is checked, and
			// its text becomes the port name used by Start and the other handlers.
			var item = (ToolStripMenuItem) sender;
			foreach (var currItem in toolStripComPort.DropDownItems)
			{
				((ToolStripMenuItem) currItem).Checked = false;
			}

			item.Checked = true;
			_portName = item.Text;
		}

		//         ***************************************************************************************************
		private void startToolStripMenuItem_Click(object sender, EventArgs e)
		{
			var item = (ToolStripMenuItem) sender;
			int aktByte = 0;

			// The same menu item toggles. Its text, 'Start' or 'Stop', picks the branch and is
			// switched on success.
			if (item.Text == "Start")
			{
				// Öffne COM Port
				if (_portName.Length == 0)
				{
					MessageBox.Show("Zuerst einen Port auswählen!", "Error",
						MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}

				// When Open returns false the selection is cleared and nothing else changes.
				if (_comPort.Open(_portName))
				{
					// Prüfe Firmware-Version
					var tosend = new byte[7];
					var dummy = new byte[100];
					try
					{
						// The device echoes the command as a line before the version line, so two
						// lines are read and only the second is parsed.
						aktByte = 0;
						tosend[aktByte++] = (byte) 'v';
						_comPort.Send(ref tosend, aktByte);
						var txtl = new string((char) 0x00, 32);
						_comPort.ReadLine(ref txtl); // echo
						_comPort.ReadLine(ref txtl); // version text
						_fwVersion = new fwversion_t(txtl);
						listUpdateLog.Items.Clear();
						listUpdateLog.Items.Add("Aktuelle Firmware Version: " + _fwVersion.String);
					}
					catch
					{
						// Any failure while sending, reading or parsing the version closes the
						// port and clears the selection, so the menu stays on Start.
						_comPort.Close();
						UncheckComPort(true);
						return;
					}

					if ((_fwVersion.Root == 'F') || (_fwVersion.Root == 'B')) // ist die App oder der Bootloader
					{
						// On success the port list is reduced to this one checked entry.
						// toolStripComPort_MouseEnter rebuilds the list only when nothing is
						// checked, so the list stays fixed while connected.
						item.Text = "Stop";
						_comPortStarted = true;
						toolStripComPort.DropDownItems.Clear();
						var it = new ToolStripMenuItem();
						it.Text = _portName;
						it.Checked = true;
						toolStripComPort.DropDownItems.Add(it);

						// Anzeigen und evtl Modifizieren der EEPROM-Werte ---------------------------
						if (!_initialized) // aber auch nur beim ersten Mal
						{
							if (_fwVersion.Root == 'F') // nur mit der App
							{
								try
								{
									// Each query is 'g' plus a letter. The reply is 8 ASCII hex
									// digits holding the bits of a 32-bit IEEE float: '447A0000'
									// parses to 0x447A0000, which BitConverter reinterprets as
									// 1000.0. Flush drops stale input first, and the 100 ms sleep
									// gives the device time to answer. Each query has its own
									// empty catch, so a failed one leaves its field at its
									// previous value.
									aktByte = 0;
									tosend[aktByte++] = (byte) 'g'; // Parameter
									tosend[aktByte++] = (byte) 'w'; // Warngrenze
									_comPort.Flush();
									_comPort.Send(ref tosend, aktByte);
									System.Threading.Thread.Sleep(100);
									_comPort.Read(ref dummy, 8);
									uint val32 = uint.Parse(System.Text.Encoding.Default.GetString(dummy, 0, 8),
										System.Globalization.NumberStyles.AllowHexSpecifier);
									float val = BitConverter.ToSingle(BitConverter.GetBytes(val32), 0);
									// The cast to int truncates toward zero, so 999.9 becomes 999.
									_limitsKunde.WarnLimit = (int) val;
								}
								catch
								{
								}

								try
								{
									aktByte = 0;
									tosend[aktByte++] = (byte) 'g'; // Parameter
									tosend[aktByte++] = (byte) 'a'; // Alarmgrenze
									_comPort.Flush();
									_comPort.Send(ref tosend, aktByte);
									System.Threading.Thread.Sleep(100);
									_comPort.Read(ref dummy, 8);
									uint val32 = uint.Parse(System.Text.Encoding.Default.GetString(dummy, 0, 8),
										System.Globalization.NumberStyles.AllowHexSpecifier);
									float val = BitConverter.ToSingle(BitConverter.GetBytes(val32), 0);
									_limitsKunde.AlarmLimit = (int) val;
								}
								catch
								{
								}

								try
								{
									aktByte = 0;
									tosend[aktByte++] = (byte) 'g'; // Parameter
									tosend[aktByte++] = (byte) 'k'; // Kalibrierkonzentration
									_comPort.Flush();
									_comPort.Send(ref tosend, aktByte);
									System.Threading.Thread.Sleep(100);
									_comPort.Read(ref dummy, 8);
									uint val32 = uint.Parse(System.Text.Encoding.Default.GetString(dummy, 0, 8),
										System.Globalization.NumberStyles.AllowHexSpecifier);
									float val = BitConverter.ToSingle(BitConverter.GetBytes(val32), 0);
									textKalibKonz.Text = val.ToString();
								}
								catch
								{
								}

								try
								{
									aktByte = 0;
									tosend[aktByte++] = (byte) 'g'; // Parameter
									tosend[aktByte++] = (byte) 'h'; // Maximale Helligkeit
									_comPort.Flush();
									_comPort.Send(ref tosend, aktByte);
									System.Threading.Thread.Sleep(100);
									_comPort.Read(ref dummy, 8);
									uint val32 = uint.Parse(System.Text.Encoding.Default.GetString(dummy, 0, 8),
										System.Globalization.NumberStyles.AllowHexSpecifier);
									// Brightness is taken as the plain integer value of the hex
									// digits, not reinterpreted as a float; e.g. '0000000F' gives
									// 15.
									textMaxHelligkeit.Text = val32.ToString();
								}
								catch
								{
								}

								try
								{
									aktByte = 0;
									tosend[aktByte++] = (byte) 'g'; // Parameter
									tosend[aktByte++] = (byte) 'o'; // Temperaturoffset
									_comPort.Flush();
									_comPort.Send(ref tosend, aktByte);
									System.Threading.Thread.Sleep(100);
									_comPort.Read(ref dummy, 8);
									uint val32 = uint.Parse(System.Text.Encoding.Default.GetString(dummy, 0, 8),
										System.Globalization.NumberStyles.AllowHexSpecifier);
									float val = BitConverter.ToSingle(BitConverter.GetBytes(val32), 0);
									textTempOffset.Text = val.ToString();
								}
								catch
								{
								}

								// The serial number and lead time are queried only from firmware
								// build 25 on; for older builds the two fields are disabled.
								if (_fwVersion.Build >= 25)
								{
									try
									{
										aktByte = 0;
										byte ch;
										tosend[aktByte++] = (byte) 'g'; // Parameter
										tosend[aktByte++] = (byte) 'i'; // Seriennummer
										dummy = new byte[100];
										_comPort.Flush();
										_comPort.Send(ref tosend, aktByte);
										System.Threading.Thread.Sleep(100);
										aktByte = 0;
										// The serial number arrives byte by byte up to a 0 byte,
										// at most 26 bytes. The buffer was freshly zeroed, so
										// TrimEnd removes the unused tail.
										do
										{
											ch = (byte) _comPort.Read();
											dummy[aktByte++] = ch;
										} while ((ch > 0) && (aktByte < 26));
										_serialNumber = System.Text.Encoding.ASCII.GetString(dummy, 0, dummy.Length).TrimEnd('\0');
										_limitsKunde.Seriennumer = _serialNumber;
									}
									catch
									{
									}

									try
									{
										aktByte = 0;
										tosend[aktByte++] = (byte) 'g'; // Parameter
										tosend[aktByte++] = (byte) 'z'; // Vorlaufzeit
										dummy = new byte[100];
										_comPort.Flush();
										_comPort.Send(ref tosend, aktByte);
										System.Threading.Thread.Sleep(100);
										_comPort.Read(ref dummy, 8);
										uint val32 = uint.Parse(System.Text.Encoding.Default.GetString(dummy, 0, 8),
											System.Globalization.NumberStyles.AllowHexSpecifier);
										// The lead time is also a plain integer in seconds.
										// Convert.ToUInt16 throws above 65535; the text box then
										// shows the value but _vorlaufzeit keeps its old one.
										textVorlaufzeit.Text = val32.ToString();
										_vorlaufzeit = Convert.ToUInt16(textVorlaufzeit.Text);
									}
									catch
									{
									}
								}
								else
								{
									textSeriennummer.Enabled = false;
									textVorlaufzeit.ReadOnly = true;
								}
							}
						} // initialized

						// Only now does the live data handler take over incoming bytes; the
						// queries above read their replies directly.
						_comPort.AddReceivedCallback(OnDataReceived);
					}
					else
					{
						// Any other Root closes the port again and leaves the menu on Start.
						_comPort.Close();
						item.Text = "Start";
						_comPortStarted = false;
						UncheckComPort(true);
					}
				}
				else
				{
					UncheckComPort(true);
				}
			}
			else
			{
				// Stop keeps _portName so the same entry can be started again; the callback is
				// removed after the port is closed.
				UncheckComPort(false);
				_comPort.Close();
				_comPort.RemoveReceivedCallback(OnDataReceived);
				item.Text = "Start";
				_comPortStarted = false;
			}
		}


		//         ***************************************************************************************************
		private void UncheckComPort(bool clearPortName)
		{
			// Unchecks only the entry whose text matches _portName. With clearPortName the name is
			// dropped too, so a port must be chosen again before Start.
			foreach (ToolStripMenuItem currItem in toolStripComPort.DropDownItems)
			{
				if (currItem.Text == _portName)
				{
					currItem.Checked = false;
					break;
				}
			}

			if (clearPortName == true)
				_portName = "";
		}

		//         ***************************************************************************************************
		public void HandleRecievedData(object sender, EventArgs e)
		{
			// Runs on the UI thread via Invoke from OnDataReceived and parses the shared line
			// 'time;co2;pressure;humidity;temperature;status'. Any parse or chart error is
			// swallowed by the catch at the end. A bad line therefore still appears in the
			// terminal list, which is updated first, but may leave the value boxes partly updated.
			try
			{
				terminal.Items.Insert(0, receivedMeasureLogLine);
				var svals = receivedMeasureLogLine.Split(';');
				_datval = DateTime.Parse(svals[0]);
				textDate.Text = _datval.ToString("dddd, d. MMMM yyyy");
				textTime.Text = _datval.ToString("HH:mm:ss");
				_co2val = ushort.Parse(svals[1]);
				textCO2.Text = _co2val.ToString();
				_pressval = ushort.Parse(svals[2]);
				textPress.Text = _pressval.ToString();
				_humval = ushort.Parse(svals[3]);
				textHum.Text = _humval.ToString();
				var de = new System.Globalization.CultureInfo("de-DE");
				// The temperature is parsed with German culture, so a decimal comma is expected,
				// e.g. '23,5'; in that culture a dot is the group separator.
				_tempval = float.Parse(svals[4], de);
				textTemp.Text = _tempval.ToString();
				char[] separators = { '\r', '\n' };
				// The status is the first character left after stripping CR and LF, cast to
				// status_t. ToString shows the member name for B, W, A or F and the number for any
				// other code.
				_state = (status_t)svals[5].Trim(separators).ToCharArray()[0];
				textStat.Text = _state.ToString();


				// If the oldest plotted point is more than 120 minutes (twice the visible width)
				// older than the new value, all four series start over.
				if (_logSeriesTemp.Points.Count() > 0)
				{
					DateTime firstPointTime = DateTime.FromOADate(_logSeriesTemp.Points[0].XValue);
					if (firstPointTime.AddMinutes(2 * GRAPH_XWIDTH_MINUTES) < _datval)
					{
						_logSeriesTemp.Points.Clear();
						_logSeriesHum.Points.Clear();
						_logSeriesPress.Points.Clear();
						_logSeriesCO2.Points.Clear();
						_numvals = 0;
					}
				}

				_logSeriesCO2.Points.AddXY(_datval, _co2val);
				_logSeriesTemp.Points.AddXY(_datval, _tempval);
				_logSeriesHum.Points.AddXY(_datval, _humval);
				_logSeriesPress.Points.AddXY(_datval, _pressval);
				// Each series holds at most 720 points. After that the oldest point is dropped for
				// each new one, so when lines arrive every 5 s the series spans 60 minutes.
				if (_numvals > (720 - 1))
				{
					_logSeriesCO2.Points.RemoveAt(0);
					_logSeriesTemp.Points.RemoveAt(0);
					_logSeriesHum.Points.RemoveAt(0);
					_logSeriesPress.Points.RemoveAt(0);
				}
				else
				{
					_numvals++;
				}

				// Adjust Darstellungsbereich
				var tempMin = _logSeriesTemp.Points.FindMinByValue("Y1").YValues[0];
				// The minima and maxima are taken over all points still held in each series, not
				// only the visible window.
				var tempMax = _logSeriesTemp.Points.FindMaxByValue("Y1").YValues[0];
				var humMin = _logSeriesHum.Points.FindMinByValue("Y1").YValues[0];
				var humMax = _logSeriesHum.Points.FindMaxByValue("Y1").YValues[0];
				// Temperature axis: the midpoint of min and max, rounded to a multiple of 5 and
				// widened by 5 each way, never cutting off data. E.g. 21.3..23.8 has midpoint
				// 22.55, which rounds to 25, giving an axis of 20..30. Math.Round rounds halves to
				// even.
				var tempMaxAxis = Math.Ceiling((Math.Max(tempMax, (Math.Round((tempMax + tempMin) / 10) * 5) + 5)));
				var tempMinAxis = Math.Floor(Math.Min(tempMin, (Math.Round((tempMax + tempMin) / 10) * 5) - 5));
				// Humidity uses the same rounded midpoint but widens it by 10 each way.
				var humMaxAxis = Math.Ceiling((Math.Max(humMax, (Math.Round((humMax + humMin) / 10) * 5) + 10)));
				var humMinAxis = Math.Floor(Math.Min(humMin, (Math.Round((humMax + humMin) / 10) * 5) - 10));
				chart1.ChartAreas[1].AxisY.Minimum = tempMinAxis;
				chart1.ChartAreas[1].AxisY.Maximum = tempMaxAxis;
				chart1.ChartAreas[1].AxisY2.Minimum = humMinAxis;
				chart1.ChartAreas[1].AxisY2.Maximum = humMaxAxis;
				// The X range is the 60 minutes ending at the newest temperature point; all four
				// series get the same timestamps.
				chart1.ChartAreas[1].AxisX.Maximum = _logSeriesTemp.Points[_logSeriesTemp.Points.Count - 1].XValue;
				chart1.ChartAreas[1].AxisX.Minimum = DateTime.FromOADate(_logSeriesTemp.Points[_logSeriesTemp.Points.Count - 1].XValue)
					.AddMinutes(-1 * (GRAPH_XWIDTH_MINUTES)).ToOADate();
				chart1.ChartAreas[1].RecalculateAxesScale();

				// Chart area 0 holds CO2 and pressure and area 1 holds temperature and humidity,
				// in the order the areas are added in InitializeComponent.
				var co2Min = _logSeriesCO2.Points.FindMinByValue("Y1").YValues[0];
				var co2Max = _logSeriesCO2.Points.FindMaxByValue("Y1").YValues[0];
				var pressMin = _logSeriesPress.Points.FindMinByValue("Y1").YValues[0];
				var pressMax = _logSeriesPress.Points.FindMaxByValue("Y1").YValues[0];
				// CO2 axis: the midpoint rounded to 10, widened by 50 each way, with the top at
				// least 25 ppm above the maximum; e.g. 600..640 gives midpoint 620 and an axis of
				// 570..670.
				var co2MaxAxis = Math.Ceiling((Math.Max(co2Max + 25, (Math.Round((co2Max + co2Min) / 20) * 10) + 50)));
				var co2MinAxis = Math.Floor(Math.Min(co2Min, (Math.Round((co2Max + co2Min) / 20) * 10) - 50));
				// Pressure: the midpoint rounded to 5, widened by 5, with the top at least 3 mbar
				// above the maximum; e.g. 1008..1012 gives 1010 and an axis of 1005..1015.
				var pressMaxAxis = Math.Ceiling((Math.Max(pressMax + 3, (Math.Round((pressMax + pressMin) / 10) * 5) + 5)));
				var pressMinAxis = Math.Floor(Math.Min(pressMin, (Math.Round((pressMax + pressMin) / 10) * 5) - 5));
				chart1.ChartAreas[0].AxisY.Minimum = co2MinAxis;
				chart1.ChartAreas[0].AxisY.Maximum = co2MaxAxis;
				chart1.ChartAreas[0].AxisY2.Minimum = pressMinAxis;
				chart1.ChartAreas[0].AxisY2.Maximum = pressMaxAxis;
				chart1.ChartAreas[0].AxisX.Maximum = _logSeriesTemp.Points[_logSeriesTemp.Points.Count - 1].XValue;
				chart1.ChartAreas[0].AxisX.Minimum = DateTime.FromOADate(_logSeriesTemp.Points[_logSeriesTemp.Points.Count - 1].XValue)
					.AddMinutes(-1 * (GRAPH_XWIDTH_MINUTES)).ToOADate();
				chart1.ChartAreas[0].RecalculateAxesScale();
			}
			catch
			{
				// ignored
			}
		}

		//         ***************************************************************************************************
		private void OnDataReceived(object sender, SerialDataReceivedEventArgs e)
		{
			// Runs on the serial port's event thread. Lines are read until a read returns 40 or
			// fewer, so several queued lines are drained in one event.
			int cnt;

			do
			{
				receivedMeasureLogLine = "";
				cnt = _comPort.ReadLine(ref receivedMeasureLogLine); // nicht cnt, sondern cnt - 1 ist die richtige Anzahl Zeichen
				// Only lines of 41 characters, the width of one measurement line, are treated as
				// data; shorter echoes and replies are dropped.
				if (receivedMeasureLogLine.Length == 41)
				{
					// Every 'R' in the line becomes 'B' before parsing and logging.
					receivedMeasureLogLine = receivedMeasureLogLine.Replace("R", "B");
					// Invoke blocks until HandleRecievedData has run on the UI thread, so the
					// shared field is read before the next loop pass overwrites it.
					Invoke(
						new EventHandler(HandleRecievedData)); // damit terminal.Text = ... auch von einem anderen Thread benutzt werden kann

					// Each line goes to the log file unless the terminal is paused. For an ASCII
					// line UTF-8 gives one byte per character, so the string length is the byte
					// count. Each line ends with CR LF, the layout ExplorerGetTimePeriod relies
					// on, and is flushed at once.
					if ((_pauseTerminal == false) && (_doLogging == true))
					{
						_logFileStream.Write(Encoding.GetEncoding("UTF-8").GetBytes(receivedMeasureLogLine), 0,
							receivedMeasureLogLine.Length);
						_logFileStream.WriteByte((byte)13);
						_logFileStream.WriteByte((byte)10);
						_logFileStream.Flush();
					}
				}
			} while (cnt > 40);
		}


		//         ***************************************************************************************************
		private void OnDownloadReceived(object sender, SerialDataReceivedEventArgs e)
		{
			// Handles the whole transfer in one event: bytes are copied into the temp file until
			// CommPort.Read returns -1, which ends the download.
			int b;
			bool finished = false;

			do
			{
				b = _comPort.Read();
				if (b == -1)
					finished = true;
				else
				{
					try
					{
						_tempfs.WriteByte((byte) b);
					}
					catch (Exception ex)
					{
						// A write error shows a message and stops the copying; the port is still
						// switched back and decoding still runs below.
						MessageBox.Show("Fehler beim Schreiben in Temporäre Datei!" + ex.Message, "Error",
							MessageBoxButtons.OK, MessageBoxIcon.Hand);
						finished = true;
					}
				}
			} while (!finished);

			// Back to normal mode: close the port, drop this handler, reopen it and attach the
			// live data handler.
			if (_comPort.IsOpen())
				_comPort.Close();
			_comPort.RemoveReceivedCallback(OnDownloadReceived);
			if (_comPort.Open(_portName))
				_comPort.AddReceivedCallback(OnDataReceived);

			// The temp file must be closed here because DecodeTempFile reopens it for reading.
			if (null != _tempfs)
				_tempfs.Close();

			// Decoding runs on a pool task, but Wait blocks this thread until it finishes.
			// onDecodingFinished then runs on the UI thread to reset the cursor and relist the
			// folder.
			Task.Run(() => DecodeTempFile()).Wait();
			Invoke(new EventHandler(onDecodingFinished));
		}

		//         ***************************************************************************************************
		private void setDateTime_Click(object sender, EventArgs e)
		{
			int aktByte = 0;
			var toSend = new byte[7];

			DateTime now = DateTime.Now;
			// Sends 'u', then the local time as seconds since 2000-01-01 in 4 bytes big-endian,
			// then CR LF. For example 2000-01-02 00:00:00 is 86400 = 0x00015180, sent as 00 01 51
			// 80; the stored log timestamps are little-endian instead.
			uint tsecs = (uint)now.Subtract(new DateTime(2000, 1, 1, 0, 0, 0)).TotalSeconds;
			toSend[aktByte++] = (byte)'u';
			toSend[aktByte++] = (byte)((tsecs >> 24) & 0xff);
			toSend[aktByte++] = (byte)((tsecs >> 16) & 0xff);
			toSend[aktByte++] = (byte)((tsecs >> 8) & 0xff);
			toSend[aktByte++] = (byte)(tsecs & 0xff);
			toSend[aktByte++] = (byte)13;
			toSend[aktByte++] = (byte)10;
			_comPort.Send(ref toSend, aktByte);
		}

		//         ***************************************************************************************************
		private void toolStripComPort_MouseEnter(object sender, EventArgs e)
		{
			// Rebuilds the port list from SerialPort.GetPortNames only when no entry is checked,
			// so the single checked entry stays while connected. The remembered port name is
			// checked again if it is still present.
			bool checkIt = false;

			foreach (ToolStripMenuItem subItem in toolStripComPort.DropDownItems)
			{
				if (subItem.Checked == true)
				{
					checkIt = true;
					break;
				}
			}

			if (checkIt == false)
			{
				toolStripComPort.DropDownItems.Clear();
				var names = SerialPort.GetPortNames();
				for (int i = 0; i < names.Length; i++)
				{
					var item = (ToolStripMenuItem) toolStripComPort.DropDownItems.Add(names[i]);
					item.BackColor = SystemColors.Menu;
					item.Click += toolStripComPortItem_Click;
					if (item.Text == _portName)
						item.Checked = true;
				}
			}
		}

		//         ***************************************************************************************************
		private void Form1_FormClosing(object sender, FormClosingEventArgs e)
		{
			// Closing the window closes the port, ending any live data events.
			_comPort.Close();
		}

		//         ***************************************************************************************************
		private void butDownloadLog_Click(object sender, EventArgs e)
		{
			var ch = new byte[1];
			int pos = 0;

			// A download needs a started connection, i.e. Start must have succeeded.
			if ((_portName.Length == 0) || (_comPortStarted == false))
			{
				MessageBox.Show("Zuerst eine Verbindung auswählen und starten!", "Error",
					MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			// Without a download folder the user is asked for one; the choice is saved and the
			// explorer is reset to it.
			if (_downloadPathDialog.SelectedPath == "")
			{
				openDownloadDir(ref _downloadPathDialog, ref textDownloadPfad);
				if (_downloadPathDialog.SelectedPath == "")
					return;
				Properties.Settings.Default.Downloadpfad = _downloadPathDialog.SelectedPath;
				Properties.Settings.Default.Save();
				InitializeExplorer(_downloadPathDialog.SelectedPath);
				ListDir(_downloadPathDialog.SelectedPath, this.listDownloaded);
			}

			// The live data handler is detached so it does not consume log bytes; OpenForDownload
			// then opens the port for the raw transfer and OnDownloadReceived takes over.
			if (_comPort.IsOpen())
			{
				_comPort.Close();
				_comPort.RemoveReceivedCallback(OnDataReceived);
			}

			if (_comPort.OpenForDownload(_portName))
			{
				_comPort.AddReceivedCallback(OnDownloadReceived);
			}
			else
			{
				MessageBox.Show("Port konnte nicht geöffnet werden!", "Fehler!",
					MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			try
			{
				// The temp file is created before the 'd' request is sent, so it exists when the
				// first bytes arrive; File.Create overwrites an existing file.
				_tempfs = File.Create(_downloadPathDialog.SelectedPath + "/sgrco2.tmp");
			}
			catch (Exception ex)
			{
				// If the temp file cannot be created, the port returns to normal live mode before
				// the message is shown.
				_comPort.Close();
				_comPort.RemoveReceivedCallback(OnDownloadReceived);
				if (_comPort.Open(_portName))
					_comPort.AddReceivedCallback(OnDataReceived);
				MessageBox.Show("Temporäre Datei konnte nicht geöffnet werden!" + ex.Message, "Error", MessageBoxButtons.OK,
					MessageBoxIcon.Hand);
				return;
			}

			// The wait cursor stays until onDecodingFinished restores it.
			Cursor = Cursors.WaitCursor;
			ch[pos++] = (byte) 'd';
			_comPort.Send(ref ch, pos); // Aufforderung zum Senden
		}

		//         ***************************************************************************************************
		private void openLogFile(ref SaveFileDialog dialog, ref TextBox textBox)
		{
			try
			{
				// Changing the log file is refused while logging is active, because _logFileStream
				// still points to the open file.
				if (_doLogging)
				{
					MessageBox.Show("Bitte stoppen Sie erst das Logging, bevor Sie eine neue Datei wählen!", "Logging aktiv!",
						MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				}
				else
				{
					// The file name is taken whenever it is non-empty, whatever button closed the
					// dialog.
					dialog.ShowDialog();
					if (dialog.FileName != "")
					{
						textBox.Text = shortenPath(dialog.FileName, textBox.Width, textBox.Font);
						Properties.Settings.Default.Logdatei = dialog.FileName;
						Properties.Settings.Default.Save();
					}
				}
			}
			catch (Exception e)
			{
				MessageBox.Show("Datei konnte nicht geöffnet werden!" + e.Message, "Error", MessageBoxButtons.OK,
					MessageBoxIcon.Hand);
			}
		}

		//         ***************************************************************************************************
		private void openDownloadDir(ref FolderBrowserDialog dialog, ref TextBox textBox)
		{
			try
			{
				// Only OK with a non-empty folder updates the text box. On cancel SelectedPath
				// keeps its previous value, which callers check for empty.
				if (dialog.ShowDialog() == DialogResult.OK && dialog.SelectedPath.Length > 0)
				{
					Properties.Settings.Default.RecentFolder = dialog.SelectedPath;
					textBox.Text = shortenPath(dialog.SelectedPath, textBox.Width, textBox.Font);
				}
			}
			catch (Exception e)
			{
				MessageBox.Show("Verzeichnis konnte nicht geöffnet werden!" + e.Message, "Error", MessageBoxButtons.OK,
					MessageBoxIcon.Hand);
			}
		}

		//         ***************************************************************************************************
		private void openUpdateFile(ref OpenFileDialog dialog, ref TextBox textBox)
		{
			try
			{
				// The dialog result is not checked; the text box shows whatever FileName holds
				// afterwards.
				dialog.ShowDialog();
				textBox.Text = shortenPath(dialog.FileName, textBox.Width, textBox.Font);
			}
			catch (Exception e)
			{
				MessageBox.Show("Datei konnte nicht geöffnet werden!" + e.Message, "Error", MessageBoxButtons.OK,
					MessageBoxIcon.Hand);
			}
		}

		//         ***************************************************************************************************
		private void butLogDir_Click(object sender, EventArgs e)
		{
			// The chosen file is saved to the settings here as well as inside openLogFile.
			openLogFile(ref _saveLogFileDialog, ref textLogDatei);
			Properties.Settings.Default.Logdatei = _saveLogFileDialog.FileName;
			Properties.Settings.Default.Save();
		}

		//         ***************************************************************************************************
		public void buttonConfig_Click(object sender, EventArgs e)
		{
			// Configuration needs an open port.
			if (!_comPort.IsOpen())
			{
				MessageBox.Show("Kommunikation muss erst gestartet werden.\r\nBitte Port wählen und Start drücken!",
					"Keine Kommunikation!", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			// The port is reopened without OnDataReceived so that it does not consume the device's
			// replies during the sequence; both check boxes stay disabled until the worker
			// completes.
			_comPort.Close();
			_comPort.RemoveReceivedCallback(OnDataReceived);
			_comPort.Open(_portName);
			checkBoxKalibrierung.Enabled = false;
			checkBoxNullung.Enabled = false;
			vorlaufzeitAbwarten.RunWorkerAsync();
		}

		//         ***************************************************************************************************
		private void checkBoxKalibrierung_CheckedChanged(object sender, EventArgs e)
		{
			// Calibration and zeroing exclude each other. This handler is wired to both Click and
			// CheckedChanged, so one click can run it twice with the same result.
			if (((CheckBox)sender).Checked == true)
			{
				checkBoxNullung.Checked = false;
				textKalibKonz.Enabled = true;
				textVorlaufzeit.Enabled = true;
				configStatus2.Text = "Kalibriergas anlegen und Wartezeit abwarten";
				configStatus3.Text = "Wartezeit: " + _vorlaufzeit.ToString() + " Sekunden";
			}
			else
			{
				textKalibKonz.Enabled = false;
				textVorlaufzeit.Enabled = false;
				configStatus2.Text = "";
				configStatus3.Text = "";
			}
		}

		//         ***************************************************************************************************
		private void checkBoxNullung_CheckedChanged(object sender, EventArgs e)
		{
			// Zeroing needs no concentration, so only the lead-time box is enabled.
			if (((CheckBox)sender).Checked == true)
			{
				checkBoxKalibrierung.Checked = false;
				textKalibKonz.Enabled = false;
				textVorlaufzeit.Enabled = true;
				configStatus2.Text = "Nullgas anlegen und Wartezeit abwarten";
				configStatus3.Text = "Wartezeit: " + _vorlaufzeit.ToString() + " Sekunden";
			}
			else
			{
				textVorlaufzeit.Enabled = false;
				configStatus2.Text = "";
				configStatus3.Text = "";
			}
		}

		//         ***************************************************************************************************
		// Hier wird ja eine BackgroundWorker Klasse benutzt, was erst seit .NET Framework 2.o gibt
		// Dies ist notwendig, damit das ausgrauen des Setup-Buttons und der Countdown auch wirklich in der korrekten Zeitdauer stattfindet, ansonsten stockt der Timer ...

		private void vorlaufzeitAbwarten_DoWork(object sender, DoWorkEventArgs e)
		{
			// Runs on the BackgroundWorker thread and steps the device through a fixed sequence
			// with pauses between commands: 'm', the PC time, 'k' with a concentration, then ' '
			// to start the lead time. After the wait the device is reset back into the app and the
			// live data handler is restored. The UI is updated only through ReportProgress.
			int aktByte;
			var worker = sender as BackgroundWorker;

			// Messmode auf Pause setzen, bevor Überschreibung der Messdaten erfolgt
			var tosend = new byte[26];
			aktByte = 0;
			tosend[aktByte++] = (byte)'m';  // Kalibriermodus; bei 'm' wird der Messmode im EEPROM geändert und der Micro zum Reset!
			_comPort.Send(ref tosend, aktByte);

			Thread.Sleep(250);

			// Update Zeit im Micro
			string str;
			DateTime now;
			now = DateTime.Now;
			// Unlike setDateTime_Click, this sends seconds since 1970-01-01 (local time) as
			// decimal ASCII digits after a separate 'd' command, followed by CR LF; e.g. 1000
			// seconds would go out as '1000' CR LF.
			uint totalSecs = (uint)now.Subtract(new DateTime(1970, 1, 1, 0, 0, 0)).TotalSeconds;
			
			str = totalSecs.ToString();
			var length = str.Length;
			aktByte = 0;
			tosend[aktByte++] = (byte)'d';
			_comPort.Send(ref tosend, aktByte);

			Thread.Sleep(100);

			aktByte = 0;
			int i = 0;
			// tosend has 26 bytes, room for the digits plus CR LF.
			for (; i < length; i++)
			{
				tosend[i] = (byte)str[i];
				aktByte++;
			}
			tosend[i] = (byte)13;
			aktByte++;
			tosend[i + 1] = (byte)10;
			aktByte++;
			_comPort.Send(ref tosend, aktByte);

			Thread.Sleep(250);

			str = "450"; // wird nicht mehr verwendet 
			length = str.Length;

			// 'k' is sent alone, then the value as ASCII digits with CR LF, the same two-step
			// pattern used for the time.
			var ch = 'k';
			aktByte = 0;
			tosend[aktByte++] = (byte)ch;
			_comPort.Send(ref tosend, aktByte);

			Thread.Sleep(100);

			aktByte = 0;
			for (i = 0; i < length; i++)
			{
				tosend[i] = (byte)str[i];
				aktByte++;
			}
			tosend[i] = (byte)13;
			aktByte++;
			tosend[i + 1] = (byte)10;
			aktByte++;
			_comPort.Send(ref tosend, aktByte);

			Thread.Sleep(100);

			// Timerstart freigeben, d.h. Vorlauf starten
			aktByte = 0;
			tosend[aktByte++] = (byte)' ';
			_comPort.Send(ref tosend, aktByte);

			// Vorlaufzeit: Progressbar updaten für Anzeige der Verbleibenden Zeit

			int time_ms = _vorlaufzeit * 1000;
			// The wait runs in 50 ms ticks: 180 s gives 180000 / 50 = 3600 ticks, and after tick
			// 1800 the progress is 100 × 1800 × 50 / 180000 = 50 %. With a lead time of 0 the loop
			// never runs, so the division by 1000 × _vorlaufzeit is not reached.
			int update_rate_ms = PROG_BAR_UPDATE_RATE_MS;
			int counter = 0;

			while (counter < ((time_ms) / (update_rate_ms)))
			{
				System.Threading.Thread.Sleep(update_rate_ms);
				counter++;
				var val = (int)(Math.Min(100, (100 * counter * update_rate_ms)/(1000 * _vorlaufzeit)));
				worker.ReportProgress(val);
			}

			// reset
			Thread.Sleep(1000);
			// ResetProcessor sends 'r' and blocks until the app reports Root 'F' or its attempts
			// run out.
			ResetProcessor('F');
			if (_comPort.IsOpen())
			{
				_comPort.Close();
			}

			Thread.Sleep(200);
			// The live data handler is attached before the final reopen.
			_comPort.AddReceivedCallback(OnDataReceived);
			_comPort.Open(_portName);
		}

		//         ***************************************************************************************************
		private void vorlaufzeitAbwarten_ProgressChanged(object sender, ProgressChangedEventArgs e)
		{
			//		 To communicate back and forth between the main application thread and a BackgroundWorker's DoWork event, use the ProgressChanged event.
			//		 Call ReportProgress from the work thread and ProgressChanged will fire on the main application thread, thus allowing you also to update UI controls from your event handling code.

			progressBar1.Value = e.ProgressPercentage;
			// Remaining seconds = lead time × (100 − percent) / 100 in integer arithmetic; e.g.
			// 180 s at 50 % gives (180000 − 90000) / 1000 = 90.
			configStatus3.Text = "Wartezeit: " + ((_vorlaufzeit * 1000 - e.ProgressPercentage * _vorlaufzeit * 10) / 1000).ToString() + " Sekunden";
			configStatus3.Refresh();
		}

		//         ***************************************************************************************************
		private void vorlaufzeitAbwarten_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
		{
			// cleanup stuff

			checkBoxKalibrierung.Enabled = true;
			// Unchecking a box that was checked raises its CheckedChanged handler, which clears
			// the status texts and disables the input boxes.
			checkBoxKalibrierung.Checked = false;
			checkBoxNullung.Enabled = true;
			checkBoxNullung.Checked = false;
			progressBar1.Value = 0;
		}

		//         ***************************************************************************************************
		private void butDelLock_Click(object sender, EventArgs e)
		{
			if (!_comPort.IsOpen())
			{
				MessageBox.Show("Kommunikation muss erst gestartet werden.\r\nBitte Port wählen und Start drücken!",
					"Keine Kommunikation!", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			var tosend = new byte[5];
			int aktByte = 0;

			// Messmode auf Pause setzen, bevor Überschreibung der Messdaten erfolgt
			aktByte = 0;
			tosend[aktByte++] = (byte)'m';  // Kalibriermodus; bei 'm' wird der Messmode im EEPROM geändert und der Micro zum Reset!
			_comPort.Send(ref tosend, aktByte);

			Thread.Sleep(250);

			// Löschen beginnt
			aktByte = 0;
			// 'l' twice starts deleting the log. The loop below only paces the bar (100 × 15 ms =
			// 1.5 s) on the UI thread and reads no reply.
			tosend[aktByte++] = (byte)'l';
			tosend[aktByte++] = (byte)'l';
			_comPort.Send(ref tosend, aktByte);

			var val = 0;
			while (val < 100)
			{
				Thread.Sleep(15);
				val++;
				progressBar1.Value = val;
			}
		}

		//         ***************************************************************************************************
		private void butDelFlash_Click(object sender, EventArgs e)
		{
			if (!_comPort.IsOpen())
			{
				MessageBox.Show("Kommunikation muss erst gestartet werden.\r\nBitte Port wählen und Start drücken!",
					"Keine Kommunikation!", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			var tosend = new byte[5];
			int aktByte = 0;

			// Messmode auf Pause setzen, bevor Überschreibung der Messdaten erfolgt
			aktByte = 0;
			tosend[aktByte++] = (byte)'m';  // Kalibriermodus; bei 'm' wird der Messmode im EEPROM geändert und der Micro zum Reset!
			_comPort.Send(ref tosend, aktByte);

			Thread.Sleep(250);

			// Löschen beginnt
			aktByte = 0;
			// 'l', 'a' starts the flash erase. The bar runs 100 × 400 ms = 40 s on the UI thread,
			// which is blocked meanwhile.
			tosend[aktByte++] = (byte) 'l';
			tosend[aktByte++] = (byte) 'a';
			_comPort.Send(ref tosend, aktByte);

			var val = 0;
			while (val < 100)
			{
				Thread.Sleep(400);
				val++;
				progressBar1.Value = val;
			}

			// Afterwards the port is closed and reopened, with up to 41 tries 250 ms apart.
			_comPort.Close();
			Thread.Sleep(200);
			int versuche = 0;
			while (!(_comPort.Open(_portName)))
			{
				Thread.Sleep(250);
				if (++versuche > 40) // nach max 10 Sekunden abbrechen
				{
					MessageBox.Show("Port konnte nicht geöffnet werden!", "Fehler!",
						MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
					return;
				}
			}
		}

		//         ***************************************************************************************************
		private void loadDownloadFilesAndDirectories()
		{
		}

		//         ***************************************************************************************************
		private void Form1_Load(object sender, EventArgs e)
		{
			// Sets up the explorer list's columns on Load; the constructor may already have filled
			// it with items via ListDir.
			CreateMyListView();
		}

		//         ***************************************************************************************************
		private bool ResetProcessor(char version_prefix)
		{
			var tosend = new byte[1];

			// Placeholder with Root 'X', so the loop below cannot end on a version parsed before
			// the reset.
			_fwVersion = new fwversion_t(":X_0.0.0-0");

			int versuche = 0;
			// 'r' is sent once. Each attempt then closes the port, waits 200 ms, reopens it and
			// asks for the version with 'v', reading echo and version lines as the Start handler
			// does.
			tosend[0] = (byte)'r';
			_comPort.Send(ref tosend, 1);
			do
			{
				if (_comPort.IsOpen())
				{
					_comPort.Close();
				}

				Thread.Sleep(200);
				if (_comPort.Open(_portName))
				{
					try
					{
						tosend[0] = (byte)'v';
						_comPort.Send(ref tosend, 1);

						string txt = "";
						_comPort.ReadLine(ref txt); // echo
						_comPort.ReadLine(ref txt); // version text
						_fwVersion = new fwversion_t(txt);
					}
					catch (Exception)
					{
						Thread.Sleep(200);
					}
				}

				// Returns false after the 51st attempt. On success the port is left open and
				// _fwVersion holds the version just reported, which callers log.
				versuche++;
				if (versuche > 50) // nach max 10 Sekunden abbrechen
				{
					return (false);
				}
			} while (_fwVersion.Root != version_prefix);

			return (true);
		}

		/// <summary>
		/// Runs on a thread-pool thread queued by butUpdate_Click. UI changes go through the
		/// MethodInvoker lambdas with Invoke, which read the captured locals nextLogText, aktBlock
		/// and numBlocks; Invoke waits for each lambda, so a value is shown before the next
		/// assignment. Flow: start the bootloader if the app is running, send a start frame, send
		/// the image in 256-byte blocks each followed by its CRC, wait for a one-byte reply per
		/// block, then reset into the app and report its version.
		/// </summary>
		private void UpdateFirmware(object dummy)
		{
			var indxFWVersion = 0;
			int i;
			var toSend = new byte[256];
			var rec = new byte[32];
			int numBlocks = 0;
			int aktBlock = 0;
			update_info_t updateInfo;
			int len;
			ushort Crc;
			var finish = false;
			var nextLogText = "";

			MethodInvoker updateProgress = () => { progressUpload.Value = ((100 * aktBlock) / numBlocks); };
			MethodInvoker addLog = () => { indxFWVersion = listUpdateLog.Items.Add(nextLogText); };
			MethodInvoker addLogAtStart = () =>
			{
				listUpdateLog.Items.Clear();
				listUpdateLog.Items.Add(nextLogText);
			};
			// Replaces the line at indxFWVersion, which addLog sets to the index of the line it
			// last added.
			MethodInvoker modifyLog = () => { listUpdateLog.Items[indxFWVersion] = (nextLogText); };

			if ((_portName == "")
				|| (_comPort.IsOpen() == false))
			{
				MessageBox.Show("Kommunikation muss erst gestartet werden.\r\nBitte Port wählen und Start drücken!",
					"Keine Kommunikation!", MessageBoxButtons.OK, MessageBoxIcon.Information);
				return;
			}

			if (!File.Exists(_openUpdateFileDialog.FileName))
			{
				MessageBox.Show("Bitte wählen Sie zuerst eine Update-Datei aus!", "Keine Datei gewählt!",
					MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
				return;
			}

			if (_comPort.IsOpen())
			{
				_comPort.Close();
			}

			// The live data handler is removed so that bootloader replies are read directly.
			_comPort.RemoveReceivedCallback(OnDataReceived);
			_comPort.Open(_portName);
			nextLogText = "Aktuelle Firmware Version: " + _fwVersion.String;
			Invoke(addLogAtStart);

			if (_fwVersion.Root == 'F')
			{
				nextLogText = "Starte den Bootloader ... ";
				Invoke(addLog);
				_comPort.Flush();
				i = 0;
				// 'b' asks the app to start the bootloader. An 'e' reply accepts it, and
				// ResetProcessor('B') then waits until the bootloader reports Root 'B'. Any other
				// reply or a read failure resets back to the app and ends the update. When the
				// bootloader is already running, this block is skipped.
				toSend[i++] = (byte)'b';
				_comPort.Send(ref toSend, i);
				if (_comPort.Read(ref rec, 1) != -1)
				{
					if (rec[0] == 'e')
					{
						if (ResetProcessor('B') == true)
						{
							nextLogText = "Starte den Bootloader ... fertig";
							Invoke(modifyLog);
							nextLogText = "Bootloader Version: " + _fwVersion.String;
							Invoke(addLog);
						}
						else
						{
							nextLogText = "Starte den Bootloader ... Fehler!";
							Invoke(modifyLog);
							return;
						}
					}
					else
					{
						nextLogText = "Starte den Bootloader ... Fehler!";
						Invoke(modifyLog);
						ResetProcessor('F');
						return;
					}
				}
				else
				{
					nextLogText = "Starte den Bootloader ... Fehler!";
					Invoke(modifyLog);
					ResetProcessor('F');
					return;
				}
			}

			nextLogText = "Hochladen ... ";
			Invoke(addLog);

			BinaryReader br = new BinaryReader(_openUpdateFileDialog.OpenFile());
			len = (int)br.BaseStream.Length;
			aktBlock = 0;

			// The whole image is read to compute its CRC-16 for the header; the stream is then
			// rewound for block-wise reading.
			Crc = _crc16.ComputeChecksum(br.ReadBytes(len), len);
			updateInfo = new update_info_t((uint)len, Crc);
			// The block count covers the image plus the 9-byte header in 256-byte blocks, plus
			// one; e.g. len 1000 gives (1009 >> 8) + 1 = 4 blocks.
			numBlocks = ((len + updateInfo.Length()) >> 8) + 1;
			br.BaseStream.Seek(0, SeekOrigin.Begin); // back to the start of the file
			i = 0;
			// 8-byte start frame: two fixed bytes, the 24-bit image length taken from the header,
			// a zero byte, then the block count's low and high bytes.
			toSend[i++] = 0x66;
			toSend[i++] = 0x01;
			toSend[i++] = updateInfo.GetRaw()[4];
			toSend[i++] = updateInfo.GetRaw()[5];
			toSend[i++] = updateInfo.GetRaw()[6];
			toSend[i++] = 0x00; // nr of blocks low
			toSend[i++] = (byte)(numBlocks & 0xff); // nr of blocks high
			toSend[i++] = (byte)((numBlocks >> 8) & 0xff); 
			_comPort.Send(ref toSend, i);

			while ((aktBlock < numBlocks) && (finish == false))
			{
				i = 0;
				// Each block is sent as a 2-byte block number (little-endian), the 256 data bytes,
				// then their CRC-16 low byte first.
				toSend[i++] = (byte)(aktBlock & 0xff);
				toSend[i++] = (byte)((aktBlock >> 8) & 0xff); // Block nr
				_comPort.Send(ref toSend, i);
				_comPort.Flush();

				if (aktBlock == 0)
				{
					// Block 0 carries the 9-byte header followed by the first 247 image bytes;
					// each later block takes the next 256 image bytes.
					updateInfo.GetRaw().CopyTo(toSend, 0);
					br.Read(toSend, updateInfo.Length(), (toSend.Length - updateInfo.Length()));
				}
				else
				{
					br.Read(toSend, 0, toSend.Length);
				}

				_comPort.Send(ref toSend, 256);

				i = 0;
				// The CRC is computed before the buffer's first two bytes are overwritten with it;
				// the buffer is refilled for the next block.
				Crc = _crc16.ComputeChecksum(toSend, 256);
				toSend[i++] = (byte)(Crc & 0xff);
				toSend[i++] = (byte)((Crc >> 8) & 0xff);
				_comPort.Send(ref toSend, i);

				// warte auf 'Ok' vom Controller
				if (_comPort.Read(ref rec, 1) != -1)
				{
					switch ((char)rec[0])
					{
						case 'y': // Ok, nächster Block
							aktBlock++;
							Invoke(updateProgress);
							nextLogText = "Hochladen ... ";
							Invoke(modifyLog);
							break;

						case 'e': // EOT
							nextLogText = "Hochladen ... fertig";
							Invoke(modifyLog);
							finish = true;
							break;

						// On 'n' aktBlock stays the same, so the same block number is sent again,
						// read again from its own place in the file.
						case 'n': // Wiederhole Block
							// Block k starts at file offset 256k − 9 because block 0 held only 247
							// image bytes; e.g. block 2 restarts at offset 503.
							br.BaseStream.Seek((aktBlock == 0) ? 0 : (256 * aktBlock - updateInfo.Length()), SeekOrigin.Begin);
							nextLogText = "Hochladen ... wiederholen";
							Invoke(modifyLog);
							break;

						case 'x': // Cancel
							nextLogText = "Hochladen ... abgebrochen";
							Invoke(modifyLog);
							finish = true;
							break;
							
						default:
							break;
					}
				}
				else
				{
					// If no reply byte arrives, the upload ends.
					nextLogText = "Hochladen ... abgebrochen. Fehler!";
					Invoke(modifyLog);
					finish = true;
				}
			}

			nextLogText = "Programmieren ...";
			Invoke(addLog);
			// Whatever the upload result, the device is reset and expected back in the app; the
			// version it then reports is logged.
			if (ResetProcessor('F'))
			{
				nextLogText = "Programmieren ... fertig";
				Invoke(modifyLog);
				nextLogText = "Neue Firmware-Version: " + _fwVersion.String;
				Invoke(addLog);
			}
			else
			{
				nextLogText = "Programmieren ... Fehler";
				Invoke(modifyLog);
				nextLogText = "Gefundene Firmware Version: " + _fwVersion.String;
				Invoke(addLog);
			}

			br.Close();

			// The port returns to normal live mode, as in the other handlers.
			if (_comPort.IsOpen())
			{
				_comPort.Close();
			}

			Thread.Sleep(200);
			_comPort.AddReceivedCallback(OnDataReceived);
			_comPort.Open(_portName);
		}

		private void butUpdate_Click(object sender, EventArgs e)
		{
			// The update runs off the UI thread so the Invoke calls inside can update the window
			// while it waits for device replies.
			System.Threading.ThreadPool.QueueUserWorkItem(new WaitCallback(UpdateFirmware));
		}

		private void butSelUpdateFile_Click(object sender, EventArgs e)
		{
			openUpdateFile(ref _openUpdateFileDialog, ref textUpdateFile);
			Properties.Settings.Default.Updatedatei = _openUpdateFileDialog.FileName;
			Properties.Settings.Default.Save();
		}

		private void überToolStripMenuItem_Click(object sender, EventArgs e)
		{
			_info = new Info();
			_info.Show();
		}

		private void textVorlaufzeit_Leave(object sender, EventArgs e)
		{
			var oldTime = _vorlaufzeit;
			try
			{
				// Convert.ToUInt16 throws on empty, non-numeric, negative or above-65535 text; the
				// previous value is then restored.
				_vorlaufzeit = Convert.ToUInt16(textVorlaufzeit.Text);
				configStatus3.Text = "Wartezeit: " + _vorlaufzeit.ToString() + " Sekunden";
			}
			catch
			{
				MessageBox.Show("Falscher Wert für Vorlaufzeit!", "Falscher Wert!", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				_vorlaufzeit = oldTime;
			}
		}

		//         ***************************************************************************************************
		private void butReport_Click(object sender, EventArgs e)
		{
			// Needs a selected file whose data has been parsed. The explorer struct is passed by
			// value, but its lists are shared references.
			if (!_isFile || _downloadExplorer.time == null)
				return;

			_report = new Report(_downloadExplorer);
			_report.Show();
		}

		//         ***************************************************************************************************
		private void butLogCtrl_Click(object sender, EventArgs e)
		{
			try
			{
				// Toggles live logging. While _doLogging is true, OnDataReceived writes each line
				// to _logFileStream; stopping closes the stream.
				if (!_doLogging)
				{
					if (_saveLogFileDialog.FileName == "")
					{
						MessageBox.Show("Bitte wählen Sie zuerst eine Log-Datei aus!", "Keine Datei gewählt!",
							MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
						return;
					}

					if ((_logFileStream = _saveLogFileDialog.OpenFile()) != null)
					{
						_doLogging = true;
						butLogCtrl.Text = "Logging Stop";
					}
				}
				else
				{
					_logFileStream.Close();
					_doLogging = false;
					butLogCtrl.Text = "Logging Start";
				}
			}
			catch (Exception ex)
			{
				MessageBox.Show("Datei konnte nicht geöffnet werden!" + ex.Message, "Error", MessageBoxButtons.OK,
					MessageBoxIcon.Hand);
			}
		}

		//         ***************************************************************************************************
		private void DecodeTempFile()
		{
			// Layout of the temp file: one 71-byte info block, then 4096-byte sectors, each made
			// of a 20-byte header followed by 7-byte records. Records carry no time; each valid
			// record is stamped 5 s after the previous one, starting at the header's timestamp. A
			// new CSV starts whenever a header's time lies more than 5 s after the next expected
			// record time.
			bool finished = false;
			int sektorBytes = 0;
			// datenZeit starts at DateTime's minimum value, so the first valid header always opens
			// a new CSV.
			DateTime kopfZeit = new DateTime();
			DateTime datenZeit = new DateTime();
			byte[] kopfBuf = null;
			byte[] datenBuf = null;
			byte[] infoBuf = null;

			try
			{
				// The temp file was closed by OnDownloadReceived before this reopens it for
				// reading.
				_tempfs = File.OpenRead(_downloadPathDialog.SelectedPath + "/sgrco2.tmp");
				_lesefs = new BinaryReader(_tempfs);
			}
			catch (Exception ex)
			{
				MessageBox.Show("Datei konnte nicht geöffnet werden!" + ex.Message, "Error", MessageBoxButtons.OK,
					MessageBoxIcon.Hand);
				return;
			}

			_decstat = decstat_t.LESE_INFO;
			while (!finished)
			{
				switch (_decstat)
				{
					case decstat_t.LESE_INFO:
						infoBuf = _lesefs.ReadBytes(_infozeile.Length());
						// On a short read finished is set and the loop ends without decoding the
						// short buffer.
						if (infoBuf.Length != _infozeile.Length())
							finished = true;
						_decstat = decstat_t.DEKODIERE_INFO;
						break;

					case decstat_t.DEKODIERE_INFO:
						_infozeile = new infozeile_t(infoBuf);
						_decstat = decstat_t.LESE_KOPF;
						break;

					case decstat_t.LESE_KOPF:
						kopfBuf = _lesefs.ReadBytes(_kopfzeile.Length());
						if (kopfBuf.Length != _kopfzeile.Length())
							finished = true;
						// The byte count of the current sector starts at the 20 header bytes.
						sektorBytes = _kopfzeile.Length();
						_decstat = decstat_t.DEKODIERE_KOPF;
						break;

					case decstat_t.DEKODIERE_KOPF:
						_kopfzeile = new kopfzeile_t(kopfBuf);
						// A bad checksum or wrong magic skips the rest of this sector (4096 − 20 =
						// 4076 bytes) and tries the next header.
						if (!_kopfzeile.CheckCrc() || (_kopfzeile.Magic != 0xDCBA98))
						{
							_decstat = decstat_t.SKIP_SEKTOR;
						}
						else
						{
							kopfZeit = Y2KTimeStampToDateTime(_kopfzeile.Zeitstempel);
							// A header within 5 s of the expected time continues the current file
							// and time line. For example, with 10:00:05 expected, a header at
							// 10:00:08 continues, while one at 10:00:11 starts a new file.
							if (kopfZeit > datenZeit.AddSeconds(5))
							{
								// neue Aufzeichnung: neue Datei anlegen
								datenZeit = kopfZeit;
								try
								{
									// One subfolder per recording date (yyyy_MM_dd) under the
									// download folder, and a file name from the start time;
									// CreateDirectory does nothing if the folder exists.
									_aktPfadLogSubDir = Path.Combine(_downloadPathDialog.SelectedPath, kopfZeit.ToString("yyyy_MM_dd"));
									Directory.CreateDirectory(_aktPfadLogSubDir);
								}
								catch (Exception ex)
								{
									MessageBox.Show("Im Logverzeichnis konnte kein Unterverzeichnis angelegt werden!" + ex.Message, "Error",
										MessageBoxButtons.OK, MessageBoxIcon.Hand);
									_lesefs.Close();
									return;
								}

								try
								{
									// The previous recording's file is closed before the next one
									// is opened.
									if (_savefs != null)
										_savefs.Close();
									_savefs = new StreamWriter(Path.Combine(_aktPfadLogSubDir, "co2log_" + kopfZeit.ToString("HH_mm_ss") + ".csv"), false);
									_savefs.NewLine = "\r\n"; // wie das Live-Logging; ExplorerGetTimePeriod rechnet damit
									// Each file starts with the info and header lines as 'name;
									// value' pairs, a blank line and the column titles, all of
									// which findeStartDaten passes over to reach the data.
									_savefs.WriteLine(_infozeile.Print());
									_savefs.WriteLine(_kopfzeile.Print());
									_savefs.WriteLine("");
									_savefs.WriteLine(_datensatz.PrintTitel());
								}
								catch (Exception ex)
								{
									MessageBox.Show("Im Log-Unterverzeichnis konnte keine Datei angelegt werden!" + ex.Message, "Error",
										MessageBoxButtons.OK, MessageBoxIcon.Hand);
									_lesefs.Close();
									return;
								}
							}

							_decstat = decstat_t.LESE_DATEN;
						}
						break;

					case decstat_t.LESE_DATEN:
						datenBuf = _lesefs.ReadBytes(_datensatz.Length());
						if (datenBuf.Length != _datensatz.Length())
							finished = true;
						_decstat = decstat_t.DEKODIERE_DATEN;
						break;

					case decstat_t.DEKODIERE_DATEN:
						_datensatz = new datensatz_t(datenBuf, datenZeit);
						// A record with a bad checksum is not written and does not advance the
						// time, so the next good record takes its time slot.
						if (_datensatz.CheckCrc())
						{
							_savefs.WriteLine(_datensatz.Print());
							datenZeit = datenZeit.AddSeconds(5);
						}

						sektorBytes += _datensatz.Length();
						// After record n the sector holds 20 + 7n bytes; once another record would
						// pass 4096, the rest is skipped. Since 20 + 7 × 582 = 4094, each sector
						// holds 582 records followed by 2 skipped bytes.
						if (sektorBytes + _datensatz.Length() > 4096)
						{
							// Rest des Sektors überspringen
							_lesefs.ReadBytes(4096 - sektorBytes);
							_decstat = decstat_t.LESE_KOPF;
						}
						else
						{
							_decstat = decstat_t.LESE_DATEN;
						}
						break;

					case decstat_t.SKIP_SEKTOR:
						// Skips to the sector end. sektorBytes is 20 here because this state
						// follows only a rejected header.
						_lesefs.ReadBytes(4096 - sektorBytes);
						_decstat = decstat_t.LESE_KOPF;
						break;
				}
			}

			// The CSV is closed, then the reader and with it the temp file, whose name was saved
			// so it can be deleted; errors here are ignored.
			try
			{
				if (_savefs != null)
					_savefs.Close();
				string tempName = _tempfs.Name;
				_lesefs.Close();
				File.Delete(tempName);
			}
			catch
			{
			}
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Creates and places all controls and wires their events. Chart area index 0
		/// ('ChartArea2') holds the CO2 and pressure series and index 1 ('ChartArea1') holds
		/// temperature and humidity, the indices HandleRecievedData uses. Both check box handlers
		/// are attached to CheckedChanged and Click.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CO2Sig_Service_Tool.Tool));
			System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea3 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
			System.Windows.Forms.DataVisualization.Charting.ChartArea chartArea4 = new System.Windows.Forms.DataVisualization.Charting.ChartArea();
			System.Windows.Forms.DataVisualization.Charting.Legend legend1 = new System.Windows.Forms.DataVisualization.Charting.Legend();
			System.Windows.Forms.DataVisualization.Charting.Legend legend2 = new System.Windows.Forms.DataVisualization.Charting.Legend();
			System.Windows.Forms.DataVisualization.Charting.Series series5 = new System.Windows.Forms.DataVisualization.Charting.Series();
			System.Windows.Forms.DataVisualization.Charting.Series series6 = new System.Windows.Forms.DataVisualization.Charting.Series();
			System.Windows.Forms.DataVisualization.Charting.Series series7 = new System.Windows.Forms.DataVisualization.Charting.Series();
			System.Windows.Forms.DataVisualization.Charting.Series series8 = new System.Windows.Forms.DataVisualization.Charting.Series();
			this.menuStrip1 = new System.Windows.Forms.MenuStrip();
			this.toolStripComPort = new System.Windows.Forms.ToolStripMenuItem();
			this.startToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.überToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.butLogDir1 = new System.Windows.Forms.PictureBox();
			this.textLogDatei = new System.Windows.Forms.TextBox();
			this.butLogCtrl = new System.Windows.Forms.Button();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.label7 = new System.Windows.Forms.Label();
			this.textStat = new System.Windows.Forms.TextBox();
			this.label10 = new System.Windows.Forms.Label();
			this.textPress = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.label5 = new System.Windows.Forms.Label();
			this.textHum = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.textTemp = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.textCO2 = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.setDateTimeButton = new System.Windows.Forms.Button();
			this.textTime = new System.Windows.Forms.TextBox();
			this.textDate = new System.Windows.Forms.TextBox();
			this.terminal = new System.Windows.Forms.ListBox();
			this.groupConfigService = new System.Windows.Forms.GroupBox();
			this.label23 = new System.Windows.Forms.Label();
			this.textVorlaufzeit = new System.Windows.Forms.MaskedTextBox();
			this.label22 = new System.Windows.Forms.Label();
			this.configStatus1 = new System.Windows.Forms.Label();
			this.textSeriennummer = new System.Windows.Forms.MaskedTextBox();
			this.configStatus2 = new System.Windows.Forms.Label();
			this.label21 = new System.Windows.Forms.Label();
			this.configStatus3 = new System.Windows.Forms.Label();
			this.textTempOffset = new System.Windows.Forms.MaskedTextBox();
			this.label19 = new System.Windows.Forms.Label();
			this.label20 = new System.Windows.Forms.Label();
			this.buttonDelLog = new System.Windows.Forms.Button();
			this.butDelFlash = new System.Windows.Forms.Button();
			this.textKalibKonz = new System.Windows.Forms.MaskedTextBox();
			this.textMaxHelligkeit = new System.Windows.Forms.MaskedTextBox();
			this.textGrenzwertAlarm = new System.Windows.Forms.MaskedTextBox();
			this.textGrenzwertWarnung = new System.Windows.Forms.MaskedTextBox();
			this.buttonConfig = new System.Windows.Forms.Button();
			this.label9 = new System.Windows.Forms.Label();
			this.label17 = new System.Windows.Forms.Label();
			this.label16 = new System.Windows.Forms.Label();
			this.label11 = new System.Windows.Forms.Label();
			this.label15 = new System.Windows.Forms.Label();
			this.label14 = new System.Windows.Forms.Label();
			this.label12 = new System.Windows.Forms.Label();
			this.checkBoxNullung = new System.Windows.Forms.CheckBox();
			this.checkBoxKalibrierung = new System.Windows.Forms.CheckBox();
			this.label13 = new System.Windows.Forms.Label();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.chart1 = new System.Windows.Forms.DataVisualization.Charting.Chart();
			this.tabDownload = new System.Windows.Forms.TabPage();
			this.groupBox6 = new System.Windows.Forms.GroupBox();
			this.textFehler = new System.Windows.Forms.TextBox();
			this.textAlarme = new System.Windows.Forms.TextBox();
			this.textWarnungen = new System.Windows.Forms.TextBox();
			this.labFehler = new System.Windows.Forms.Label();
			this.labAlarme = new System.Windows.Forms.Label();
			this.labWarnungen = new System.Windows.Forms.Label();
			this.logFileInfoGrid = new System.Windows.Forms.DataGridView();
			this.ColWert = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColMax = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColMin = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColMean = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.groupBox5 = new System.Windows.Forms.GroupBox();
			this.buttonDownloadLog = new System.Windows.Forms.Button();
			this.textDownloadPfad = new System.Windows.Forms.TextBox();
			this.checkBox3 = new System.Windows.Forms.CheckBox();
			this.butSelDownloadDir = new System.Windows.Forms.PictureBox();
			this.checkBox2 = new System.Windows.Forms.CheckBox();
			this.checkBox1 = new System.Windows.Forms.CheckBox();
			this.dateTimePicker3 = new System.Windows.Forms.DateTimePicker();
			this.dateTimePicker1 = new System.Windows.Forms.DateTimePicker();
			this.dateTimePicker2 = new System.Windows.Forms.DateTimePicker();
			this.label18 = new System.Windows.Forms.Label();
			this.groupBox4 = new System.Windows.Forms.GroupBox();
			this.listDownloaded = new System.Windows.Forms.ListView();
			this.iconList = new System.Windows.Forms.ImageList(this.components);
			this.textSelectedDownloadItem = new System.Windows.Forms.TextBox();
			this.butReport = new System.Windows.Forms.Button();
			this.butBack = new System.Windows.Forms.Button();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.groupBox7 = new System.Windows.Forms.GroupBox();
			this.listUpdateLog = new System.Windows.Forms.ListBox();
			this.textUpdateFile = new System.Windows.Forms.TextBox();
			this.progressUpload = new System.Windows.Forms.ProgressBar();
			this.butUpdate = new System.Windows.Forms.Button();
			this.butSelUpdateFile = new System.Windows.Forms.PictureBox();
			this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
			this.toolTipGrenzwertWarnung = new System.Windows.Forms.ToolTip(this.components);
			this.toolTipGrenzwertAlarm = new System.Windows.Forms.ToolTip(this.components);
			this.toolTipMaxHelligkeit = new System.Windows.Forms.ToolTip(this.components);
			this.toolTipKalibKonz = new System.Windows.Forms.ToolTip(this.components);
			this.saveFileDialog2 = new System.Windows.Forms.SaveFileDialog();
			this.vorlaufzeitAbwarten = new System.ComponentModel.BackgroundWorker();
			this.toolTipTempOffset = new System.Windows.Forms.ToolTip(this.components);
			this.menuStrip1.SuspendLayout();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.butLogDir1)).BeginInit();
			this.groupBox2.SuspendLayout();
			this.groupBox1.SuspendLayout();
			this.groupConfigService.SuspendLayout();
			this.tabPage2.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.chart1)).BeginInit();
			this.tabDownload.SuspendLayout();
			this.groupBox6.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.logFileInfoGrid)).BeginInit();
			this.groupBox5.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.butSelDownloadDir)).BeginInit();
			this.groupBox4.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.groupBox7.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.butSelUpdateFile)).BeginInit();
			this.SuspendLayout();
			// 
			// menuStrip1
			// 
			this.menuStrip1.BackColor = System.Drawing.SystemColors.ControlLightLight;
			this.menuStrip1.ImageScalingSize = new System.Drawing.Size(20, 20);
			this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripComPort,
            this.startToolStripMenuItem,
            this.überToolStripMenuItem});
			this.menuStrip1.Location = new System.Drawing.Point(0, 0);
			this.menuStrip1.Name = "menuStrip1";
			this.menuStrip1.Padding = new System.Windows.Forms.Padding(5, 2, 0, 2);
			this.menuStrip1.Size = new System.Drawing.Size(920, 28);
			this.menuStrip1.Stretch = false;
			this.menuStrip1.TabIndex = 0;
			this.menuStrip1.Text = "menuStrip1";
			// 
			// toolStripComPort
			// 
			this.toolStripComPort.BackColor = System.Drawing.SystemColors.HighlightText;
			this.toolStripComPort.Name = "toolStripComPort";
			this.toolStripComPort.Size = new System.Drawing.Size(99, 24);
			this.toolStripComPort.Text = "Verbindung";
			this.toolStripComPort.MouseEnter += new System.EventHandler(this.toolStripComPort_MouseEnter);
			// 
			// startToolStripMenuItem
			// 
			this.startToolStripMenuItem.Name = "startToolStripMenuItem";
			this.startToolStripMenuItem.Size = new System.Drawing.Size(54, 24);
			this.startToolStripMenuItem.Text = "Start";
			this.startToolStripMenuItem.Click += new System.EventHandler(this.startToolStripMenuItem_Click);
			// 
			// überToolStripMenuItem
			// 
			this.überToolStripMenuItem.Name = "überToolStripMenuItem";
			this.überToolStripMenuItem.Size = new System.Drawing.Size(55, 24);
			this.überToolStripMenuItem.Text = "Über";
			this.überToolStripMenuItem.Click += new System.EventHandler(this.überToolStripMenuItem_Click);
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Controls.Add(this.tabDownload);
			this.tabControl1.Controls.Add(this.tabPage3);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tabControl1.Location = new System.Drawing.Point(0, 28);
			this.tabControl1.Margin = new System.Windows.Forms.Padding(51, 50, 51, 50);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(920, 608);
			this.tabControl1.TabIndex = 1;
			// 
			// tabPage1
			// 
			this.tabPage1.BackColor = System.Drawing.SystemColors.Menu;
			this.tabPage1.Controls.Add(this.progressBar1);
			this.tabPage1.Controls.Add(this.butLogDir1);
			this.tabPage1.Controls.Add(this.textLogDatei);
			this.tabPage1.Controls.Add(this.butLogCtrl);
			this.tabPage1.Controls.Add(this.groupBox2);
			this.tabPage1.Controls.Add(this.groupBox1);
			this.tabPage1.Controls.Add(this.terminal);
			this.tabPage1.Controls.Add(this.groupConfigService);
			this.tabPage1.Location = new System.Drawing.Point(4, 25);
			this.tabPage1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(912, 579);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Allgemein";
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(364, 498);
			this.progressBar1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(535, 23);
			this.progressBar1.TabIndex = 32;
			// 
			// butLogDir1
			// 
			this.butLogDir1.Image = ((System.Drawing.Image)(resources.GetObject("butLogDir1.Image")));
			this.butLogDir1.Location = new System.Drawing.Point(115, 545);
			this.butLogDir1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.butLogDir1.Name = "butLogDir1";
			this.butLogDir1.Size = new System.Drawing.Size(25, 25);
			this.butLogDir1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.butLogDir1.TabIndex = 23;
			this.butLogDir1.TabStop = false;
			this.butLogDir1.Click += new System.EventHandler(this.butLogDir_Click);
			// 
			// textLogDatei
			// 
			this.textLogDatei.BackColor = System.Drawing.SystemColors.Menu;
			this.textLogDatei.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textLogDatei.Location = new System.Drawing.Point(145, 551);
			this.textLogDatei.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.textLogDatei.MaxLength = 20;
			this.textLogDatei.Name = "textLogDatei";
			this.textLogDatei.Size = new System.Drawing.Size(753, 15);
			this.textLogDatei.TabIndex = 6;
			this.textLogDatei.Text = "Keine Log-Datei ausgewählt!";
			this.textLogDatei.WordWrap = false;
			// 
			// butLogCtrl
			// 
			this.butLogCtrl.Location = new System.Drawing.Point(3, 538);
			this.butLogCtrl.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.butLogCtrl.Name = "butLogCtrl";
			this.butLogCtrl.Size = new System.Drawing.Size(107, 38);
			this.butLogCtrl.TabIndex = 4;
			this.butLogCtrl.Text = "Logging Start";
			this.butLogCtrl.UseVisualStyleBackColor = true;
			this.butLogCtrl.Click += new System.EventHandler(this.butLogCtrl_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.label7);
			this.groupBox2.Controls.Add(this.textStat);
			this.groupBox2.Controls.Add(this.label10);
			this.groupBox2.Controls.Add(this.textPress);
			this.groupBox2.Controls.Add(this.label8);
			this.groupBox2.Controls.Add(this.label5);
			this.groupBox2.Controls.Add(this.textHum);
			this.groupBox2.Controls.Add(this.label6);
			this.groupBox2.Controls.Add(this.label3);
			this.groupBox2.Controls.Add(this.textTemp);
			this.groupBox2.Controls.Add(this.label4);
			this.groupBox2.Controls.Add(this.label2);
			this.groupBox2.Controls.Add(this.textCO2);
			this.groupBox2.Controls.Add(this.label1);
			this.groupBox2.Location = new System.Drawing.Point(653, 4);
			this.groupBox2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.groupBox2.Size = new System.Drawing.Size(249, 166);
			this.groupBox2.TabIndex = 3;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "Messung";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(205, 49);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(40, 17);
			this.label7.TabIndex = 11;
			this.label7.Text = "mbar";
			// 
			// textStat
			// 
			this.textStat.BackColor = System.Drawing.SystemColors.Window;
			this.textStat.Location = new System.Drawing.Point(98, 130);
			this.textStat.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.textStat.Name = "textStat";
			this.textStat.ReadOnly = true;
			this.textStat.Size = new System.Drawing.Size(100, 22);
			this.textStat.TabIndex = 13;
			// 
			// label10
			// 
			this.label10.AutoSize = true;
			this.label10.Location = new System.Drawing.Point(13, 133);
			this.label10.Name = "label10";
			this.label10.Size = new System.Drawing.Size(48, 17);
			this.label10.TabIndex = 12;
			this.label10.Text = "Status";
			// 
			// textPress
			// 
			this.textPress.BackColor = System.Drawing.SystemColors.Window;
			this.textPress.Location = new System.Drawing.Point(98, 46);
			this.textPress.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.textPress.Name = "textPress";
			this.textPress.ReadOnly = true;
			this.textPress.Size = new System.Drawing.Size(100, 22);
			this.textPress.TabIndex = 10;
			// 
			// label8
			// 
			this.label8.AutoSize = true;
			this.label8.Location = new System.Drawing.Point(13, 49);
			this.label8.Name = "label8";
			this.label8.Size = new System.Drawing.Size(67, 17);
			this.label8.TabIndex = 9;
			this.label8.Text = "Luftdruck";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(205, 77);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(35, 17);
			this.label5.TabIndex = 8;
			this.label5.Text = "%rH";
			// 
			// textHum
			// 
			this.textHum.BackColor = System.Drawing.SystemColors.Window;
			this.textHum.Location = new System.Drawing.Point(98, 74);
			this.textHum.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.textHum.Name = "textHum";
			this.textHum.ReadOnly = true;
			this.textHum.Size = new System.Drawing.Size(100, 22);
			this.textHum.TabIndex = 7;
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(13, 77);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(59, 17);
			this.label6.TabIndex = 6;
			this.label6.Text = "Feuchte";
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(205, 105);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(23, 17);
			this.label3.TabIndex = 5;
			this.label3.Text = "°C";
			// 
			// textTemp
			// 
			this.textTemp.BackColor = System.Drawing.SystemColors.Window;
			this.textTemp.Location = new System.Drawing.Point(98, 102);
			this.textTemp.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.textTemp.Name = "textTemp";
			this.textTemp.ReadOnly = true;
			this.textTemp.Size = new System.Drawing.Size(100, 22);
			this.textTemp.TabIndex = 4;
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(13, 105);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(82, 17);
			this.label4.TabIndex = 3;
			this.label4.Text = "Temperatur";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(205, 21);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(35, 17);
			this.label2.TabIndex = 2;
			this.label2.Text = "ppm";
			// 
			// textCO2
			// 
			this.textCO2.BackColor = System.Drawing.SystemColors.Window;
			this.textCO2.Location = new System.Drawing.Point(98, 18);
			this.textCO2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.textCO2.Name = "textCO2";
			this.textCO2.ReadOnly = true;
			this.textCO2.Size = new System.Drawing.Size(100, 22);
			this.textCO2.TabIndex = 1;
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(13, 21);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(36, 17);
			this.label1.TabIndex = 0;
			this.label1.Text = "CO2";
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.setDateTimeButton);
			this.groupBox1.Controls.Add(this.textTime);
			this.groupBox1.Controls.Add(this.textDate);
			this.groupBox1.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.groupBox1.Location = new System.Drawing.Point(359, 2);
			this.groupBox1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.groupBox1.Size = new System.Drawing.Size(217, 167);
			this.groupBox1.TabIndex = 2;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Datum und Uhrzeit";
			// 
			// setDateTimeButton
			// 
			this.setDateTimeButton.Location = new System.Drawing.Point(6, 126);
			this.setDateTimeButton.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.setDateTimeButton.Name = "setDateTimeButton";
			this.setDateTimeButton.Size = new System.Drawing.Size(125, 28);
			this.setDateTimeButton.TabIndex = 2;
			this.setDateTimeButton.Text = "vom PC setzen";
			this.setDateTimeButton.UseVisualStyleBackColor = true;
			this.setDateTimeButton.Click += new System.EventHandler(this.setDateTime_Click);
			// 
			// textTime
			// 
			this.textTime.BackColor = System.Drawing.SystemColors.Window;
			this.textTime.Location = new System.Drawing.Point(5, 49);
			this.textTime.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.textTime.Name = "textTime";
			this.textTime.ReadOnly = true;
			this.textTime.Size = new System.Drawing.Size(188, 22);
			this.textTime.TabIndex = 1;
			// 
			// textDate
			// 
			this.textDate.BackColor = System.Drawing.SystemColors.Window;
			this.textDate.Location = new System.Drawing.Point(5, 21);
			this.textDate.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.textDate.Name = "textDate";
			this.textDate.ReadOnly = true;
			this.textDate.Size = new System.Drawing.Size(188, 22);
			this.textDate.TabIndex = 0;
			// 
			// terminal
			// 
			this.terminal.FormattingEnabled = true;
			this.terminal.ItemHeight = 16;
			this.terminal.Location = new System.Drawing.Point(0, 0);
			this.terminal.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.terminal.Name = "terminal";
			this.terminal.Size = new System.Drawing.Size(353, 532);
			this.terminal.TabIndex = 0;
			// 
			// groupConfigService
			// 
			this.groupConfigService.Controls.Add(this.label23);
			this.groupConfigService.Controls.Add(this.textVorlaufzeit);
			this.groupConfigService.Controls.Add(this.label22);
			this.groupConfigService.Controls.Add(this.configStatus1);
			this.groupConfigService.Controls.Add(this.textSeriennummer);
			this.groupConfigService.Controls.Add(this.configStatus2);
			this.groupConfigService.Controls.Add(this.label21);
			this.groupConfigService.Controls.Add(this.configStatus3);
			this.groupConfigService.Controls.Add(this.textTempOffset);
			this.groupConfigService.Controls.Add(this.label19);
			this.groupConfigService.Controls.Add(this.label20);
			this.groupConfigService.Controls.Add(this.buttonDelLog);
			this.groupConfigService.Controls.Add(this.butDelFlash);
			this.groupConfigService.Controls.Add(this.textKalibKonz);
			this.groupConfigService.Controls.Add(this.textMaxHelligkeit);
			this.groupConfigService.Controls.Add(this.textGrenzwertAlarm);
			this.groupConfigService.Controls.Add(this.textGrenzwertWarnung);
			this.groupConfigService.Controls.Add(this.buttonConfig);
			this.groupConfigService.Controls.Add(this.label9);
			this.groupConfigService.Controls.Add(this.label17);
			this.groupConfigService.Controls.Add(this.label16);
			this.groupConfigService.Controls.Add(this.label11);
			this.groupConfigService.Controls.Add(this.label15);
			this.groupConfigService.Controls.Add(this.label14);
			this.groupConfigService.Controls.Add(this.label12);
			this.groupConfigService.Controls.Add(this.checkBoxNullung);
			this.groupConfigService.Controls.Add(this.checkBoxKalibrierung);
			this.groupConfigService.Controls.Add(this.label13);
			this.groupConfigService.Location = new System.Drawing.Point(359, 175);
			this.groupConfigService.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.groupConfigService.Name = "groupConfigService";
			this.groupConfigService.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.groupConfigService.Size = new System.Drawing.Size(545, 357);
			this.groupConfigService.TabIndex = 22;
			this.groupConfigService.TabStop = false;
			this.groupConfigService.Text = "Konfiguration";
			// 
			// label23
			// 
			this.label23.AutoSize = true;
			this.label23.Location = new System.Drawing.Point(214, 60);
			this.label23.Name = "label23";
			this.label23.Size = new System.Drawing.Size(20, 17);
			this.label23.TabIndex = 40;
			this.label23.Text = "%";
			// 
			// textVorlaufzeit
			// 
			this.textVorlaufzeit.AsciiOnly = true;
			this.textVorlaufzeit.BeepOnError = true;
			this.textVorlaufzeit.Enabled = false;
			this.textVorlaufzeit.Location = new System.Drawing.Point(392, 29);
			this.textVorlaufzeit.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.textVorlaufzeit.Name = "textVorlaufzeit";
			this.textVorlaufzeit.ResetOnPrompt = false;
			this.textVorlaufzeit.Size = new System.Drawing.Size(100, 22);
			this.textVorlaufzeit.TabIndex = 39;
			this.textVorlaufzeit.Text = "180";
			this.textVorlaufzeit.Leave += new System.EventHandler(this.textVorlaufzeit_Leave);
			// 
			// label22
			// 
			this.label22.AutoSize = true;
			this.label22.Location = new System.Drawing.Point(289, 32);
			this.label22.Name = "label22";
			this.label22.Size = new System.Drawing.Size(75, 17);
			this.label22.TabIndex = 38;
			this.label22.Text = "Vorlaufzeit";
			// 
			// configStatus1
			// 
			this.configStatus1.AutoSize = true;
			this.configStatus1.Location = new System.Drawing.Point(6, 257);
			this.configStatus1.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.configStatus1.Name = "configStatus1";
			this.configStatus1.Size = new System.Drawing.Size(94, 17);
			this.configStatus1.TabIndex = 35;
			this.configStatus1.Text = "configStatus1";
			// 
			// textSeriennummer
			// 
			this.textSeriennummer.AsciiOnly = true;
			this.textSeriennummer.BeepOnError = true;
			this.textSeriennummer.Location = new System.Drawing.Point(112, 29);
			this.textSeriennummer.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.textSeriennummer.Name = "textSeriennummer";
			this.textSeriennummer.ResetOnPrompt = false;
			this.textSeriennummer.Size = new System.Drawing.Size(100, 22);
			this.textSeriennummer.TabIndex = 37;
			// 
			// configStatus2
			// 
			this.configStatus2.AutoSize = true;
			this.configStatus2.Location = new System.Drawing.Point(6, 277);
			this.configStatus2.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.configStatus2.Name = "configStatus2";
			this.configStatus2.Size = new System.Drawing.Size(94, 17);
			this.configStatus2.TabIndex = 34;
			this.configStatus2.Text = "configStatus2";
			// 
			// label21
			// 
			this.label21.AutoSize = true;
			this.label21.Location = new System.Drawing.Point(6, 32);
			this.label21.Name = "label21";
			this.label21.Size = new System.Drawing.Size(100, 17);
			this.label21.TabIndex = 35;
			this.label21.Text = "Seriennummer";
			// 
			// configStatus3
			// 
			this.configStatus3.AutoSize = true;
			this.configStatus3.Location = new System.Drawing.Point(6, 296);
			this.configStatus3.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.configStatus3.Name = "configStatus3";
			this.configStatus3.Size = new System.Drawing.Size(94, 17);
			this.configStatus3.TabIndex = 33;
			this.configStatus3.Text = "configStatus3";
			// 
			// textTempOffset
			// 
			this.textTempOffset.Location = new System.Drawing.Point(112, 143);
			this.textTempOffset.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.textTempOffset.Name = "textTempOffset";
			this.textTempOffset.Size = new System.Drawing.Size(100, 22);
			this.textTempOffset.TabIndex = 34;
			this.textTempOffset.Text = "-3,0";
			// 
			// label19
			// 
			this.label19.AutoSize = true;
			this.label19.Location = new System.Drawing.Point(216, 146);
			this.label19.Name = "label19";
			this.label19.Size = new System.Drawing.Size(23, 17);
			this.label19.TabIndex = 33;
			this.label19.Text = "°C";
			// 
			// label20
			// 
			this.label20.AutoSize = true;
			this.label20.Location = new System.Drawing.Point(6, 146);
			this.label20.Name = "label20";
			this.label20.Size = new System.Drawing.Size(90, 17);
			this.label20.TabIndex = 32;
			this.label20.Text = "Temp. Offset";
			// 
			// buttonDelLog
			// 
			this.buttonDelLog.Location = new System.Drawing.Point(392, 247);
			this.buttonDelLog.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.buttonDelLog.Name = "buttonDelLog";
			this.buttonDelLog.Size = new System.Drawing.Size(125, 26);
			this.buttonDelLog.TabIndex = 28;
			this.buttonDelLog.Text = "Log Löschen";
			this.buttonDelLog.UseVisualStyleBackColor = true;
			this.buttonDelLog.Click += new System.EventHandler(this.butDelLock_Click);
			// 
			// butDelFlash
			// 
			this.butDelFlash.Location = new System.Drawing.Point(392, 286);
			this.butDelFlash.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.butDelFlash.Name = "butDelFlash";
			this.butDelFlash.Size = new System.Drawing.Size(125, 26);
			this.butDelFlash.TabIndex = 27;
			this.butDelFlash.Text = "Flash Löschen";
			this.butDelFlash.UseVisualStyleBackColor = true;
			this.butDelFlash.Click += new System.EventHandler(this.butDelFlash_Click);
			// 
			// textKalibKonz
			// 
			this.textKalibKonz.Enabled = false;
			this.textKalibKonz.Location = new System.Drawing.Point(392, 57);
			this.textKalibKonz.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.textKalibKonz.Name = "textKalibKonz";
			this.textKalibKonz.Size = new System.Drawing.Size(100, 22);
			this.textKalibKonz.TabIndex = 25;
			this.textKalibKonz.Text = "400";
			// 
			// textMaxHelligkeit
			// 
			this.textMaxHelligkeit.Location = new System.Drawing.Point(112, 57);
			this.textMaxHelligkeit.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.textMaxHelligkeit.Name = "textMaxHelligkeit";
			this.textMaxHelligkeit.Size = new System.Drawing.Size(100, 22);
			this.textMaxHelligkeit.TabIndex = 24;
			this.textMaxHelligkeit.Text = "15";
			// 
			// textGrenzwertAlarm
			// 
			this.textGrenzwertAlarm.Location = new System.Drawing.Point(113, 115);
			this.textGrenzwertAlarm.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.textGrenzwertAlarm.Name = "textGrenzwertAlarm";
			this.textGrenzwertAlarm.Size = new System.Drawing.Size(100, 22);
			this.textGrenzwertAlarm.TabIndex = 23;
			this.textGrenzwertAlarm.Text = "1500";
			// 
			// textGrenzwertWarnung
			// 
			this.textGrenzwertWarnung.AsciiOnly = true;
			this.textGrenzwertWarnung.BeepOnError = true;
			this.textGrenzwertWarnung.Location = new System.Drawing.Point(112, 87);
			this.textGrenzwertWarnung.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.textGrenzwertWarnung.Name = "textGrenzwertWarnung";
			this.textGrenzwertWarnung.ResetOnPrompt = false;
			this.textGrenzwertWarnung.Size = new System.Drawing.Size(100, 22);
			this.textGrenzwertWarnung.TabIndex = 22;
			this.textGrenzwertWarnung.Text = "1000";
			this.textGrenzwertWarnung.TypeValidationCompleted += new System.Windows.Forms.TypeValidationEventHandler(this.textGrenzwertWarnung_TypeValidationCompleted);
			// 
			// buttonConfig
			// 
			this.buttonConfig.Location = new System.Drawing.Point(392, 141);
			this.buttonConfig.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.buttonConfig.Name = "buttonConfig";
			this.buttonConfig.Size = new System.Drawing.Size(125, 26);
			this.buttonConfig.TabIndex = 21;
			this.buttonConfig.Text = "Konfigurieren";
			this.buttonConfig.UseVisualStyleBackColor = true;
			this.buttonConfig.Click += new System.EventHandler(this.buttonConfig_Click);
			// 
			// label9
			// 
			this.label9.AutoSize = true;
			this.label9.Location = new System.Drawing.Point(6, 90);
			this.label9.Name = "label9";
			this.label9.Size = new System.Drawing.Size(66, 17);
			this.label9.TabIndex = 8;
			this.label9.Text = "Warnung";
			// 
			// label17
			// 
			this.label17.AutoSize = true;
			this.label17.Location = new System.Drawing.Point(496, 60);
			this.label17.Name = "label17";
			this.label17.Size = new System.Drawing.Size(35, 17);
			this.label17.TabIndex = 20;
			this.label17.Text = "ppm";
			// 
			// label16
			// 
			this.label16.AutoSize = true;
			this.label16.Location = new System.Drawing.Point(498, 34);
			this.label16.Name = "label16";
			this.label16.Size = new System.Drawing.Size(15, 17);
			this.label16.TabIndex = 19;
			this.label16.Text = "s";
			// 
			// label11
			// 
			this.label11.AutoSize = true;
			this.label11.Location = new System.Drawing.Point(6, 118);
			this.label11.Name = "label11";
			this.label11.Size = new System.Drawing.Size(44, 17);
			this.label11.TabIndex = 10;
			this.label11.Text = "Alarm";
			// 
			// label15
			// 
			this.label15.AutoSize = true;
			this.label15.Location = new System.Drawing.Point(216, 118);
			this.label15.Name = "label15";
			this.label15.Size = new System.Drawing.Size(35, 17);
			this.label15.TabIndex = 18;
			this.label15.Text = "ppm";
			// 
			// label14
			// 
			this.label14.AutoSize = true;
			this.label14.Location = new System.Drawing.Point(216, 90);
			this.label14.Name = "label14";
			this.label14.Size = new System.Drawing.Size(35, 17);
			this.label14.TabIndex = 14;
			this.label14.Text = "ppm";
			// 
			// label12
			// 
			this.label12.AutoSize = true;
			this.label12.Location = new System.Drawing.Point(6, 60);
			this.label12.Name = "label12";
			this.label12.Size = new System.Drawing.Size(98, 17);
			this.label12.TabIndex = 12;
			this.label12.Text = "Max. Helligkeit";
			// 
			// checkBoxNullung
			// 
			this.checkBoxNullung.AutoSize = true;
			this.checkBoxNullung.Location = new System.Drawing.Point(393, 115);
			this.checkBoxNullung.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.checkBoxNullung.Name = "checkBoxNullung";
			this.checkBoxNullung.Size = new System.Drawing.Size(78, 21);
			this.checkBoxNullung.TabIndex = 17;
			this.checkBoxNullung.Text = "Nullung";
			this.checkBoxNullung.UseVisualStyleBackColor = true;
			this.checkBoxNullung.CheckedChanged += new System.EventHandler(this.checkBoxNullung_CheckedChanged);
			this.checkBoxNullung.Click += new System.EventHandler(this.checkBoxNullung_CheckedChanged);
			// 
			// checkBoxKalibrierung
			// 
			this.checkBoxKalibrierung.AutoSize = true;
			this.checkBoxKalibrierung.Location = new System.Drawing.Point(393, 89);
			this.checkBoxKalibrierung.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.checkBoxKalibrierung.Name = "checkBoxKalibrierung";
			this.checkBoxKalibrierung.Size = new System.Drawing.Size(106, 21);
			this.checkBoxKalibrierung.TabIndex = 16;
			this.checkBoxKalibrierung.Text = "Kalibrierung";
			this.checkBoxKalibrierung.UseVisualStyleBackColor = true;
			this.checkBoxKalibrierung.CheckedChanged += new System.EventHandler(this.checkBoxKalibrierung_CheckedChanged);
			this.checkBoxKalibrierung.Click += new System.EventHandler(this.checkBoxKalibrierung_CheckedChanged);
			// 
			// label13
			// 
			this.label13.AutoSize = true;
			this.label13.Location = new System.Drawing.Point(289, 60);
			this.label13.Name = "label13";
			this.label13.Size = new System.Drawing.Size(101, 17);
			this.label13.TabIndex = 15;
			this.label13.Text = "Kalibrier-Konz.";
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.chart1);
			this.tabPage2.Location = new System.Drawing.Point(4, 25);
			this.tabPage2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.tabPage2.Size = new System.Drawing.Size(912, 579);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "Graph";
			this.tabPage2.UseVisualStyleBackColor = true;
			// 
			// chart1
			// 
			chartArea3.AxisX.Interval = 10D;
			chartArea3.AxisX.IntervalType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Minutes;
			chartArea3.AxisX.IsLabelAutoFit = false;
			chartArea3.AxisX.LabelStyle.Format = "HH:mm";
			chartArea3.AxisX.LabelStyle.Interval = 10D;
			chartArea3.AxisX.LabelStyle.IntervalType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Minutes;
			chartArea3.AxisX.LineColor = System.Drawing.Color.Silver;
			chartArea3.AxisX.MajorGrid.Interval = 5D;
			chartArea3.AxisX.MajorGrid.IntervalType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Minutes;
			chartArea3.AxisX.MajorGrid.LineColor = System.Drawing.Color.Silver;
			chartArea3.AxisX.Maximum = 36526D;
			chartArea3.AxisX.Minimum = 36525.958333333336D;
			chartArea3.AxisY.IsLabelAutoFit = false;
			chartArea3.AxisY.LabelStyle.Format = "####";
			chartArea3.AxisY.LineColor = System.Drawing.Color.Silver;
			chartArea3.AxisY.MajorGrid.LineColor = System.Drawing.Color.Silver;
			chartArea3.AxisY.Title = "ppm";
			chartArea3.AxisY2.IsStartedFromZero = false;
			chartArea3.AxisY2.LabelStyle.Format = "####";
			chartArea3.AxisY2.LineColor = System.Drawing.Color.Silver;
			chartArea3.AxisY2.MajorGrid.LineColor = System.Drawing.Color.Silver;
			chartArea3.AxisY2.Maximum = 1200D;
			chartArea3.AxisY2.Minimum = 800D;
			chartArea3.AxisY2.Title = "mbar";
			chartArea3.InnerPlotPosition.Auto = false;
			chartArea3.InnerPlotPosition.Height = 81.56613F;
			chartArea3.InnerPlotPosition.Width = 80F;
			chartArea3.InnerPlotPosition.X = 8F;
			chartArea3.InnerPlotPosition.Y = 4F;
			chartArea3.Name = "ChartArea2";
			chartArea4.AxisX.Interval = 5D;
			chartArea4.AxisX.IntervalAutoMode = System.Windows.Forms.DataVisualization.Charting.IntervalAutoMode.VariableCount;
			chartArea4.AxisX.IntervalType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Minutes;
			chartArea4.AxisX.IsLabelAutoFit = false;
			chartArea4.AxisX.IsStartedFromZero = false;
			chartArea4.AxisX.LabelStyle.Format = "HH:mm";
			chartArea4.AxisX.LabelStyle.Interval = 10D;
			chartArea4.AxisX.LabelStyle.IntervalType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Minutes;
			chartArea4.AxisX.LineColor = System.Drawing.Color.Silver;
			chartArea4.AxisX.MajorGrid.Interval = 5D;
			chartArea4.AxisX.MajorGrid.IntervalType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Minutes;
			chartArea4.AxisX.MajorGrid.LineColor = System.Drawing.Color.Silver;
			chartArea4.AxisX.Maximum = 36526D;
			chartArea4.AxisX.Minimum = 36525.958333333336D;
			chartArea4.AxisX2.MajorGrid.Enabled = false;
			chartArea4.AxisX2.MajorGrid.LineColor = System.Drawing.Color.Silver;
			chartArea4.AxisY.IsStartedFromZero = false;
			chartArea4.AxisY.LabelStyle.Format = "##";
			chartArea4.AxisY.LineColor = System.Drawing.Color.Silver;
			chartArea4.AxisY.MajorGrid.LineColor = System.Drawing.Color.Silver;
			chartArea4.AxisY.Maximum = 25D;
			chartArea4.AxisY.Minimum = 15D;
			chartArea4.AxisY.Title = "°C";
			chartArea4.AxisY2.IsStartedFromZero = false;
			chartArea4.AxisY2.LabelStyle.Format = "##";
			chartArea4.AxisY2.LineColor = System.Drawing.Color.Silver;
			chartArea4.AxisY2.MajorGrid.Interval = 0D;
			chartArea4.AxisY2.MajorGrid.IntervalOffset = 0D;
			chartArea4.AxisY2.MajorGrid.IntervalOffsetType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Auto;
			chartArea4.AxisY2.MajorGrid.IntervalType = System.Windows.Forms.DataVisualization.Charting.DateTimeIntervalType.Auto;
			chartArea4.AxisY2.MajorGrid.LineColor = System.Drawing.Color.Silver;
			chartArea4.AxisY2.MajorGrid.LineDashStyle = System.Windows.Forms.DataVisualization.Charting.ChartDashStyle.Dot;
			chartArea4.AxisY2.Maximum = 50D;
			chartArea4.AxisY2.Minimum = 0D;
			chartArea4.AxisY2.TextOrientation = System.Windows.Forms.DataVisualization.Charting.TextOrientation.Rotated90;
			chartArea4.AxisY2.Title = "%";
			chartArea4.InnerPlotPosition.Auto = false;
			chartArea4.InnerPlotPosition.Height = 83.87382F;
			chartArea4.InnerPlotPosition.Width = 80F;
			chartArea4.InnerPlotPosition.X = 8F;
			chartArea4.InnerPlotPosition.Y = 4F;
			chartArea4.Name = "ChartArea1";
			this.chart1.ChartAreas.Add(chartArea3);
			this.chart1.ChartAreas.Add(chartArea4);
			this.chart1.Dock = System.Windows.Forms.DockStyle.Fill;
			legend1.DockedToChartArea = "ChartArea1";
			legend1.Docking = System.Windows.Forms.DataVisualization.Charting.Docking.Left;
			legend1.Name = "Legend1";
			legend2.DockedToChartArea = "ChartArea2";
			legend2.Docking = System.Windows.Forms.DataVisualization.Charting.Docking.Left;
			legend2.Name = "Legend2";
			this.chart1.Legends.Add(legend1);
			this.chart1.Legends.Add(legend2);
			this.chart1.Location = new System.Drawing.Point(3, 2);
			this.chart1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.chart1.Name = "chart1";
			this.chart1.Palette = System.Windows.Forms.DataVisualization.Charting.ChartColorPalette.None;
			this.chart1.PaletteCustomColors = new System.Drawing.Color[] {
        System.Drawing.Color.Red,
        System.Drawing.Color.DodgerBlue,
        System.Drawing.Color.DarkViolet,
        System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(192)))), ((int)(((byte)(0)))))};
			series5.ChartArea = "ChartArea1";
			series5.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
			series5.Legend = "Legend1";
			series5.LegendText = "Temperature";
			series5.MarkerBorderColor = System.Drawing.Color.Transparent;
			series5.Name = "seriesTemp";
			series5.XValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.DateTime;
			series6.ChartArea = "ChartArea1";
			series6.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
			series6.Legend = "Legend1";
			series6.LegendText = "Feuchte";
			series6.Name = "seriesHum";
			series6.XValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.DateTime;
			series6.YAxisType = System.Windows.Forms.DataVisualization.Charting.AxisType.Secondary;
			series7.ChartArea = "ChartArea2";
			series7.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
			series7.Legend = "Legend2";
			series7.LegendText = "CO2-Konz.";
			series7.Name = "seriesCO2";
			series7.XValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.DateTime;
			series8.ChartArea = "ChartArea2";
			series8.ChartType = System.Windows.Forms.DataVisualization.Charting.SeriesChartType.Line;
			series8.Legend = "Legend2";
			series8.LegendText = "Luftdruck";
			series8.Name = "seriesPress";
			series8.XValueType = System.Windows.Forms.DataVisualization.Charting.ChartValueType.DateTime;
			series8.YAxisType = System.Windows.Forms.DataVisualization.Charting.AxisType.Secondary;
			this.chart1.Series.Add(series5);
			this.chart1.Series.Add(series6);
			this.chart1.Series.Add(series7);
			this.chart1.Series.Add(series8);
			this.chart1.Size = new System.Drawing.Size(906, 575);
			this.chart1.TabIndex = 1;
			this.chart1.Text = "chart1";
			// 
			// tabDownload
			// 
			this.tabDownload.BackColor = System.Drawing.SystemColors.Menu;
			this.tabDownload.Controls.Add(this.groupBox6);
			this.tabDownload.Controls.Add(this.groupBox5);
			this.tabDownload.Controls.Add(this.groupBox4);
			this.tabDownload.Location = new System.Drawing.Point(4, 25);
			this.tabDownload.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.tabDownload.Name = "tabDownload";
			this.tabDownload.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.tabDownload.Size = new System.Drawing.Size(912, 579);
			this.tabDownload.TabIndex = 2;
			this.tabDownload.Text = "Download";
			// 
			// groupBox6
			// 
			this.groupBox6.Controls.Add(this.textFehler);
			this.groupBox6.Controls.Add(this.textAlarme);
			this.groupBox6.Controls.Add(this.textWarnungen);
			this.groupBox6.Controls.Add(this.labFehler);
			this.groupBox6.Controls.Add(this.labAlarme);
			this.groupBox6.Controls.Add(this.labWarnungen);
			this.groupBox6.Controls.Add(this.logFileInfoGrid);
			this.groupBox6.Location = new System.Drawing.Point(4, 7);
			this.groupBox6.Margin = new System.Windows.Forms.Padding(4);
			this.groupBox6.Name = "groupBox6";
			this.groupBox6.Padding = new System.Windows.Forms.Padding(4);
			this.groupBox6.Size = new System.Drawing.Size(379, 359);
			this.groupBox6.TabIndex = 19;
			this.groupBox6.TabStop = false;
			this.groupBox6.Text = "Info";
			// 
			// textFehler
			// 
			this.textFehler.BackColor = System.Drawing.SystemColors.Menu;
			this.textFehler.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textFehler.Location = new System.Drawing.Point(116, 265);
			this.textFehler.Margin = new System.Windows.Forms.Padding(4);
			this.textFehler.Name = "textFehler";
			this.textFehler.ReadOnly = true;
			this.textFehler.Size = new System.Drawing.Size(100, 15);
			this.textFehler.TabIndex = 26;
			// 
			// textAlarme
			// 
			this.textAlarme.BackColor = System.Drawing.SystemColors.Menu;
			this.textAlarme.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textAlarme.Location = new System.Drawing.Point(116, 233);
			this.textAlarme.Margin = new System.Windows.Forms.Padding(4);
			this.textAlarme.Name = "textAlarme";
			this.textAlarme.ReadOnly = true;
			this.textAlarme.Size = new System.Drawing.Size(100, 15);
			this.textAlarme.TabIndex = 25;
			// 
			// textWarnungen
			// 
			this.textWarnungen.BackColor = System.Drawing.SystemColors.Menu;
			this.textWarnungen.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textWarnungen.Location = new System.Drawing.Point(116, 201);
			this.textWarnungen.Margin = new System.Windows.Forms.Padding(4);
			this.textWarnungen.Name = "textWarnungen";
			this.textWarnungen.ReadOnly = true;
			this.textWarnungen.Size = new System.Drawing.Size(100, 15);
			this.textWarnungen.TabIndex = 24;
			// 
			// labFehler
			// 
			this.labFehler.AutoSize = true;
			this.labFehler.Location = new System.Drawing.Point(8, 262);
			this.labFehler.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.labFehler.Name = "labFehler";
			this.labFehler.Size = new System.Drawing.Size(52, 17);
			this.labFehler.TabIndex = 23;
			this.labFehler.Text = "Fehler:";
			// 
			// labAlarme
			// 
			this.labAlarme.AutoSize = true;
			this.labAlarme.Location = new System.Drawing.Point(9, 230);
			this.labAlarme.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.labAlarme.Name = "labAlarme";
			this.labAlarme.Size = new System.Drawing.Size(56, 17);
			this.labAlarme.TabIndex = 22;
			this.labAlarme.Text = "Alarme:";
			// 
			// labWarnungen
			// 
			this.labWarnungen.AutoSize = true;
			this.labWarnungen.Location = new System.Drawing.Point(9, 198);
			this.labWarnungen.Margin = new System.Windows.Forms.Padding(4, 0, 4, 0);
			this.labWarnungen.Name = "labWarnungen";
			this.labWarnungen.Size = new System.Drawing.Size(86, 17);
			this.labWarnungen.TabIndex = 21;
			this.labWarnungen.Text = "Warnungen:";
			// 
			// logFileInfoGrid
			// 
			this.logFileInfoGrid.AllowUserToAddRows = false;
			this.logFileInfoGrid.AllowUserToDeleteRows = false;
			this.logFileInfoGrid.AllowUserToResizeColumns = false;
			this.logFileInfoGrid.AllowUserToResizeRows = false;
			this.logFileInfoGrid.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.ColumnHeader;
			this.logFileInfoGrid.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.logFileInfoGrid.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColWert,
            this.ColMax,
            this.ColMin,
            this.ColMean});
			this.logFileInfoGrid.GridColor = System.Drawing.SystemColors.ControlLight;
			this.logFileInfoGrid.Location = new System.Drawing.Point(7, 50);
			this.logFileInfoGrid.Margin = new System.Windows.Forms.Padding(4);
			this.logFileInfoGrid.Name = "logFileInfoGrid";
			this.logFileInfoGrid.ReadOnly = true;
			this.logFileInfoGrid.RowHeadersVisible = false;
			this.logFileInfoGrid.RowHeadersWidth = 5;
			this.logFileInfoGrid.ScrollBars = System.Windows.Forms.ScrollBars.None;
			this.logFileInfoGrid.Size = new System.Drawing.Size(360, 135);
			this.logFileInfoGrid.TabIndex = 20;
			// 
			// ColWert
			// 
			this.ColWert.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
			this.ColWert.HeaderText = "Wert";
			this.ColWert.MinimumWidth = 6;
			this.ColWert.Name = "ColWert";
			this.ColWert.ReadOnly = true;
			// 
			// ColMax
			// 
			this.ColMax.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.ColMax.HeaderText = "Maximum";
			this.ColMax.MinimumWidth = 6;
			this.ColMax.Name = "ColMax";
			this.ColMax.ReadOnly = true;
			this.ColMax.Width = 60;
			// 
			// ColMin
			// 
			this.ColMin.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.ColMin.HeaderText = "Minimum";
			this.ColMin.MinimumWidth = 6;
			this.ColMin.Name = "ColMin";
			this.ColMin.ReadOnly = true;
			this.ColMin.Width = 60;
			// 
			// ColMean
			// 
			this.ColMean.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
			this.ColMean.FillWeight = 50F;
			this.ColMean.HeaderText = "Mittelwert";
			this.ColMean.MinimumWidth = 6;
			this.ColMean.Name = "ColMean";
			this.ColMean.ReadOnly = true;
			this.ColMean.Width = 60;
			// 
			// groupBox5
			// 
			this.groupBox5.Controls.Add(this.buttonDownloadLog);
			this.groupBox5.Controls.Add(this.textDownloadPfad);
			this.groupBox5.Controls.Add(this.checkBox3);
			this.groupBox5.Controls.Add(this.butSelDownloadDir);
			this.groupBox5.Controls.Add(this.checkBox2);
			this.groupBox5.Controls.Add(this.checkBox1);
			this.groupBox5.Controls.Add(this.dateTimePicker3);
			this.groupBox5.Controls.Add(this.dateTimePicker1);
			this.groupBox5.Controls.Add(this.dateTimePicker2);
			this.groupBox5.Controls.Add(this.label18);
			this.groupBox5.Location = new System.Drawing.Point(4, 374);
			this.groupBox5.Margin = new System.Windows.Forms.Padding(4);
			this.groupBox5.Name = "groupBox5";
			this.groupBox5.Padding = new System.Windows.Forms.Padding(4);
			this.groupBox5.Size = new System.Drawing.Size(379, 199);
			this.groupBox5.TabIndex = 18;
			this.groupBox5.TabStop = false;
			this.groupBox5.Text = "Download";
			// 
			// buttonDownloadLog
			// 
			this.buttonDownloadLog.Location = new System.Drawing.Point(7, 135);
			this.buttonDownloadLog.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.buttonDownloadLog.Name = "buttonDownloadLog";
			this.buttonDownloadLog.Size = new System.Drawing.Size(101, 30);
			this.buttonDownloadLog.TabIndex = 0;
			this.buttonDownloadLog.Text = "Download";
			this.buttonDownloadLog.UseVisualStyleBackColor = true;
			this.buttonDownloadLog.Click += new System.EventHandler(this.butDownloadLog_Click);
			// 
			// textDownloadPfad
			// 
			this.textDownloadPfad.BackColor = System.Drawing.SystemColors.Menu;
			this.textDownloadPfad.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textDownloadPfad.Location = new System.Drawing.Point(39, 175);
			this.textDownloadPfad.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.textDownloadPfad.MaxLength = 20;
			this.textDownloadPfad.Name = "textDownloadPfad";
			this.textDownloadPfad.Size = new System.Drawing.Size(333, 15);
			this.textDownloadPfad.TabIndex = 7;
			this.textDownloadPfad.Text = "Kein Log-Verzeichnis ausgewählt!";
			this.textDownloadPfad.WordWrap = false;
			// 
			// checkBox3
			// 
			this.checkBox3.AutoSize = true;
			this.checkBox3.Location = new System.Drawing.Point(7, 39);
			this.checkBox3.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.checkBox3.Name = "checkBox3";
			this.checkBox3.Size = new System.Drawing.Size(53, 21);
			this.checkBox3.TabIndex = 15;
			this.checkBox3.Text = "Alle";
			this.checkBox3.UseVisualStyleBackColor = true;
			this.checkBox3.Visible = false;
			// 
			// butSelDownloadDir
			// 
			this.butSelDownloadDir.Image = ((System.Drawing.Image)(resources.GetObject("butSelDownloadDir.Image")));
			this.butSelDownloadDir.Location = new System.Drawing.Point(7, 170);
			this.butSelDownloadDir.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.butSelDownloadDir.Name = "butSelDownloadDir";
			this.butSelDownloadDir.Size = new System.Drawing.Size(25, 25);
			this.butSelDownloadDir.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.butSelDownloadDir.TabIndex = 8;
			this.butSelDownloadDir.TabStop = false;
			this.butSelDownloadDir.Click += new System.EventHandler(this.butSelDownloadDir_Click);
			// 
			// checkBox2
			// 
			this.checkBox2.AutoSize = true;
			this.checkBox2.Location = new System.Drawing.Point(7, 66);
			this.checkBox2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.checkBox2.Name = "checkBox2";
			this.checkBox2.Size = new System.Drawing.Size(83, 21);
			this.checkBox2.TabIndex = 14;
			this.checkBox2.Text = "Neueste";
			this.checkBox2.UseVisualStyleBackColor = true;
			this.checkBox2.Visible = false;
			// 
			// checkBox1
			// 
			this.checkBox1.AutoSize = true;
			this.checkBox1.Location = new System.Drawing.Point(7, 94);
			this.checkBox1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.checkBox1.Name = "checkBox1";
			this.checkBox1.Size = new System.Drawing.Size(71, 21);
			this.checkBox1.TabIndex = 9;
			this.checkBox1.Text = "Datum";
			this.checkBox1.UseVisualStyleBackColor = true;
			this.checkBox1.Visible = false;
			// 
			// dateTimePicker3
			// 
			this.dateTimePicker3.CustomFormat = "HH:mm";
			this.dateTimePicker3.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dateTimePicker3.Location = new System.Drawing.Point(301, 92);
			this.dateTimePicker3.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.dateTimePicker3.Name = "dateTimePicker3";
			this.dateTimePicker3.ShowUpDown = true;
			this.dateTimePicker3.Size = new System.Drawing.Size(65, 22);
			this.dateTimePicker3.TabIndex = 13;
			this.dateTimePicker3.Visible = false;
			// 
			// dateTimePicker1
			// 
			this.dateTimePicker1.CustomFormat = "yy:MM:dd hh:mm";
			this.dateTimePicker1.Format = System.Windows.Forms.DateTimePickerFormat.Short;
			this.dateTimePicker1.Location = new System.Drawing.Point(83, 92);
			this.dateTimePicker1.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.dateTimePicker1.Name = "dateTimePicker1";
			this.dateTimePicker1.Size = new System.Drawing.Size(108, 22);
			this.dateTimePicker1.TabIndex = 10;
			this.dateTimePicker1.Visible = false;
			// 
			// dateTimePicker2
			// 
			this.dateTimePicker2.CustomFormat = "HH:mm";
			this.dateTimePicker2.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
			this.dateTimePicker2.Location = new System.Drawing.Point(197, 92);
			this.dateTimePicker2.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.dateTimePicker2.Name = "dateTimePicker2";
			this.dateTimePicker2.ShowUpDown = true;
			this.dateTimePicker2.Size = new System.Drawing.Size(65, 22);
			this.dateTimePicker2.TabIndex = 12;
			this.dateTimePicker2.Visible = false;
			// 
			// label18
			// 
			this.label18.AutoSize = true;
			this.label18.Location = new System.Drawing.Point(269, 95);
			this.label18.Name = "label18";
			this.label18.Size = new System.Drawing.Size(26, 17);
			this.label18.TabIndex = 11;
			this.label18.Text = "bis";
			this.label18.Visible = false;
			// 
			// groupBox4
			// 
			this.groupBox4.Controls.Add(this.listDownloaded);
			this.groupBox4.Controls.Add(this.textSelectedDownloadItem);
			this.groupBox4.Controls.Add(this.butReport);
			this.groupBox4.Controls.Add(this.butBack);
			this.groupBox4.Location = new System.Drawing.Point(389, 7);
			this.groupBox4.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.groupBox4.Name = "groupBox4";
			this.groupBox4.Padding = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.groupBox4.Size = new System.Drawing.Size(525, 566);
			this.groupBox4.TabIndex = 17;
			this.groupBox4.TabStop = false;
			this.groupBox4.Text = "Explorer";
			// 
			// listDownloaded
			// 
			this.listDownloaded.HideSelection = false;
			this.listDownloaded.LargeImageList = this.iconList;
			this.listDownloaded.Location = new System.Drawing.Point(7, 50);
			this.listDownloaded.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.listDownloaded.MultiSelect = false;
			this.listDownloaded.Name = "listDownloaded";
			this.listDownloaded.Size = new System.Drawing.Size(512, 515);
			this.listDownloaded.SmallImageList = this.iconList;
			this.listDownloaded.TabIndex = 19;
			this.listDownloaded.UseCompatibleStateImageBehavior = false;
			this.listDownloaded.View = System.Windows.Forms.View.Details;
			this.listDownloaded.ItemSelectionChanged += new System.Windows.Forms.ListViewItemSelectionChangedEventHandler(this.listDownloaded_ItemSelectionChanged);
			this.listDownloaded.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listDownloaded_MouseDoubleClick);
			// 
			// iconList
			// 
			this.iconList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("iconList.ImageStream")));
			this.iconList.TransparentColor = System.Drawing.Color.Transparent;
			this.iconList.Images.SetKeyName(0, "folder.ico");
			this.iconList.Images.SetKeyName(1, "file_csv.png");
			// 
			// textSelectedDownloadItem
			// 
			this.textSelectedDownloadItem.Location = new System.Drawing.Point(85, 20);
			this.textSelectedDownloadItem.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.textSelectedDownloadItem.Name = "textSelectedDownloadItem";
			this.textSelectedDownloadItem.Size = new System.Drawing.Size(351, 22);
			this.textSelectedDownloadItem.TabIndex = 18;
			// 
			// butReport
			// 
			this.butReport.Location = new System.Drawing.Point(443, 20);
			this.butReport.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.butReport.Name = "butReport";
			this.butReport.Size = new System.Drawing.Size(75, 26);
			this.butReport.TabIndex = 17;
			this.butReport.Text = "Protokoll";
			this.butReport.UseVisualStyleBackColor = true;
			this.butReport.Click += new System.EventHandler(this.butReport_Click);
			// 
			// butBack
			// 
			this.butBack.Location = new System.Drawing.Point(5, 21);
			this.butBack.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.butBack.Name = "butBack";
			this.butBack.Size = new System.Drawing.Size(75, 23);
			this.butBack.TabIndex = 16;
			this.butBack.Text = "Zurück";
			this.butBack.UseVisualStyleBackColor = true;
			this.butBack.Click += new System.EventHandler(this.butBack_Click);
			// 
			// tabPage3
			// 
			this.tabPage3.BackColor = System.Drawing.SystemColors.Menu;
			this.tabPage3.Controls.Add(this.groupBox7);
			this.tabPage3.Location = new System.Drawing.Point(4, 25);
			this.tabPage3.Margin = new System.Windows.Forms.Padding(4);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Padding = new System.Windows.Forms.Padding(4);
			this.tabPage3.Size = new System.Drawing.Size(912, 579);
			this.tabPage3.TabIndex = 4;
			this.tabPage3.Text = "Update";
			// 
			// groupBox7
			// 
			this.groupBox7.Controls.Add(this.listUpdateLog);
			this.groupBox7.Controls.Add(this.textUpdateFile);
			this.groupBox7.Controls.Add(this.progressUpload);
			this.groupBox7.Controls.Add(this.butUpdate);
			this.groupBox7.Controls.Add(this.butSelUpdateFile);
			this.groupBox7.Location = new System.Drawing.Point(8, 262);
			this.groupBox7.Margin = new System.Windows.Forms.Padding(4);
			this.groupBox7.Name = "groupBox7";
			this.groupBox7.Padding = new System.Windows.Forms.Padding(4);
			this.groupBox7.Size = new System.Drawing.Size(891, 305);
			this.groupBox7.TabIndex = 30;
			this.groupBox7.TabStop = false;
			this.groupBox7.Text = "Firmware Update";
			// 
			// listUpdateLog
			// 
			this.listUpdateLog.BackColor = System.Drawing.SystemColors.Menu;
			this.listUpdateLog.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.listUpdateLog.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.listUpdateLog.FormattingEnabled = true;
			this.listUpdateLog.ItemHeight = 20;
			this.listUpdateLog.Location = new System.Drawing.Point(8, 41);
			this.listUpdateLog.Margin = new System.Windows.Forms.Padding(4);
			this.listUpdateLog.Name = "listUpdateLog";
			this.listUpdateLog.Size = new System.Drawing.Size(364, 140);
			this.listUpdateLog.TabIndex = 29;
			// 
			// textUpdateFile
			// 
			this.textUpdateFile.BackColor = System.Drawing.SystemColors.Menu;
			this.textUpdateFile.BorderStyle = System.Windows.Forms.BorderStyle.None;
			this.textUpdateFile.Location = new System.Drawing.Point(39, 281);
			this.textUpdateFile.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.textUpdateFile.MaxLength = 20;
			this.textUpdateFile.Name = "textUpdateFile";
			this.textUpdateFile.Size = new System.Drawing.Size(333, 15);
			this.textUpdateFile.TabIndex = 9;
			this.textUpdateFile.Text = "Kein Update-File ausgewählt!";
			this.textUpdateFile.WordWrap = false;
			// 
			// progressUpload
			// 
			this.progressUpload.BackColor = System.Drawing.SystemColors.Menu;
			this.progressUpload.Location = new System.Drawing.Point(125, 240);
			this.progressUpload.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.progressUpload.Name = "progressUpload";
			this.progressUpload.Size = new System.Drawing.Size(739, 23);
			this.progressUpload.Step = 20;
			this.progressUpload.TabIndex = 27;
			// 
			// butUpdate
			// 
			this.butUpdate.Location = new System.Drawing.Point(8, 238);
			this.butUpdate.Margin = new System.Windows.Forms.Padding(4);
			this.butUpdate.Name = "butUpdate";
			this.butUpdate.Size = new System.Drawing.Size(100, 28);
			this.butUpdate.TabIndex = 0;
			this.butUpdate.Text = "Update";
			this.butUpdate.UseVisualStyleBackColor = true;
			this.butUpdate.Click += new System.EventHandler(this.butUpdate_Click);
			// 
			// butSelUpdateFile
			// 
			this.butSelUpdateFile.Image = ((System.Drawing.Image)(resources.GetObject("butSelUpdateFile.Image")));
			this.butSelUpdateFile.Location = new System.Drawing.Point(8, 272);
			this.butSelUpdateFile.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.butSelUpdateFile.Name = "butSelUpdateFile";
			this.butSelUpdateFile.Size = new System.Drawing.Size(25, 25);
			this.butSelUpdateFile.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
			this.butSelUpdateFile.TabIndex = 10;
			this.butSelUpdateFile.TabStop = false;
			this.butSelUpdateFile.Click += new System.EventHandler(this.butSelUpdateFile_Click);
			// 
			// vorlaufzeitAbwarten
			// 
			this.vorlaufzeitAbwarten.WorkerReportsProgress = true;
			this.vorlaufzeitAbwarten.WorkerSupportsCancellation = true;
			this.vorlaufzeitAbwarten.DoWork += new System.ComponentModel.DoWorkEventHandler(this.vorlaufzeitAbwarten_DoWork);
			this.vorlaufzeitAbwarten.ProgressChanged += new System.ComponentModel.ProgressChangedEventHandler(this.vorlaufzeitAbwarten_ProgressChanged);
			this.vorlaufzeitAbwarten.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(this.vorlaufzeitAbwarten_RunWorkerCompleted);
			// 
			// Tool
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(920, 636);
			this.Controls.Add(this.tabControl1);
			this.Controls.Add(this.menuStrip1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MainMenuStrip = this.menuStrip1;
			this.Margin = new System.Windows.Forms.Padding(3, 2, 3, 2);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Tool";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "QUAMELIX-Service-Tool";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Form1_FormClosing);
			this.Load += new System.EventHandler(this.Form1_Load);
			this.menuStrip1.ResumeLayout(false);
			this.menuStrip1.PerformLayout();
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.butLogDir1)).EndInit();
			this.groupBox2.ResumeLayout(false);
			this.groupBox2.PerformLayout();
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupConfigService.ResumeLayout(false);
			this.groupConfigService.PerformLayout();
			this.tabPage2.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.chart1)).EndInit();
			this.tabDownload.ResumeLayout(false);
			this.groupBox6.ResumeLayout(false);
			this.groupBox6.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.logFileInfoGrid)).EndInit();
			this.groupBox5.ResumeLayout(false);
			this.groupBox5.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.butSelDownloadDir)).EndInit();
			this.groupBox4.ResumeLayout(false);
			this.groupBox4.PerformLayout();
			this.tabPage3.ResumeLayout(false);
			this.groupBox7.ResumeLayout(false);
			this.groupBox7.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.butSelUpdateFile)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

		}
		
		/// <summary>
		/// Controls created in InitializeComponent.
		/// </summary>
		private MenuStrip menuStrip1;
		private ToolStripMenuItem toolStripComPort;
		private ToolStripMenuItem startToolStripMenuItem;
		private TabControl tabControl1;
		private TabPage tabPage1;
		private ListBox terminal;
		
		private TabPage tabPage2;
		private GroupBox groupBox1;
		private Button setDateTimeButton;
		private TextBox textTime;
		private TextBox textDate;
		private GroupBox groupBox2;
		private Label label7;
		private TextBox textPress;
		private Label label8;
		private Label label5;
		private TextBox textHum;
		private Label label6;
		private Label label3;
		private TextBox textTemp;
		private Label label4;
		private Label label2;
		private TextBox textCO2;
		private Label label1;
		private TextBox textStat;
		private Label label10;
		private Button butLogCtrl;
		private SaveFileDialog saveFileDialog1;
		private TextBox textLogDatei;
		private System.Windows.Forms.DataVisualization.Charting.Chart chart1;
		private TabPage tabDownload;
		private Button buttonDownloadLog;
		private TextBox textDownloadPfad;
		private Label label12;
		private Label label11;
		private Label label9;
		private Label label13;
		private CheckBox checkBoxNullung;
		private CheckBox checkBoxKalibrierung;
		private Label label17;
		private Label label16;
		private Label label15;
		private Label label14;
		private Button buttonConfig;
		private GroupBox groupConfigService;
		private MaskedTextBox textGrenzwertWarnung;
		private ToolTip toolTipGrenzwertWarnung;
		private MaskedTextBox textGrenzwertAlarm;
		private ToolTip toolTipGrenzwertAlarm;
		private MaskedTextBox textMaxHelligkeit;
		private ToolTip toolTipMaxHelligkeit;
		private MaskedTextBox textKalibKonz;
		private ToolTip toolTipKalibKonz;
		private Button buttonDelLog;
		private Button butDelFlash;
		private SaveFileDialog saveFileDialog2;
		private PictureBox butSelDownloadDir;
		private DateTimePicker dateTimePicker1;
		private CheckBox checkBox1;
		private DateTimePicker dateTimePicker2;
		private Label label18;
		private DateTimePicker dateTimePicker3;
		private CheckBox checkBox3;
		private CheckBox checkBox2;
		private GroupBox groupBox4;
		private Button butBack;
		private TextBox textSelectedDownloadItem;
		private Button butReport;
		private ListView listDownloaded;
		private ImageList iconList;
		private GroupBox groupBox5;
		private GroupBox groupBox6;
		private DataGridView logFileInfoGrid;
		private DataGridViewTextBoxColumn ColWert;
		private DataGridViewTextBoxColumn ColMax;
		private DataGridViewTextBoxColumn ColMin;
		private DataGridViewTextBoxColumn ColMean;
		private TabPage tabPage3;
		private Button butUpdate;
		private TextBox textUpdateFile;
		private PictureBox butSelUpdateFile;
		private ProgressBar progressUpload;
		private ListBox listUpdateLog;
		private GroupBox groupBox7;

		/// <summary>
		/// Runs on the UI thread after decoding: restores the cursor set by the download handler
		/// and relists the current explorer folder so new CSV files appear.
		/// </summary>
		public void onDecodingFinished(object sender, EventArgs e)
		{
			Cursor = Cursors.Default;
			ListDir();
		}

		private PictureBox butLogDir1;
		
		private static DateTime Y2KTimeStampToDateTime(double ts)
		{
			// Adds ts seconds to 2000-01-01 00:00 local time; e.g. 86400 gives 2000-01-02 00:00.
			// Used for the header's start time and calibration time.
			var dateTime =
				new DateTime(2000, 1, 1, 0, 0, 0, 0, DateTimeKind.Local); // reference timestamp in local time zone
			dateTime = dateTime.AddSeconds(ts).ToLocalTime(); // adjustment for DST
			return (dateTime);
		}

		private System.ComponentModel.BackgroundWorker vorlaufzeitAbwarten;
		private TextBox textFehler;
		private TextBox textAlarme;
		private TextBox textWarnungen;
		private Label labFehler;
		private Label labAlarme;
		private Label labWarnungen;
		private MaskedTextBox textTempOffset;
		private Label label19;
		private Label label20;
		private ToolTip toolTipTempOffset;
		private Label configStatus1;
		private Label configStatus2;
		private Label configStatus3;
		private ProgressBar progressBar1;
		private ToolStripMenuItem überToolStripMenuItem;
		private MaskedTextBox textSeriennummer;
		private Label label21;
		private MaskedTextBox textVorlaufzeit;
		private Label label22;
		private Label label23;

		private void InitializeExplorer(string path)
		{
			// The maximum, minimum and mean columns are right-aligned.
			logFileInfoGrid.Columns[1].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
			logFileInfoGrid.Columns[2].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;
			logFileInfoGrid.Columns[3].DefaultCellStyle.Alignment = DataGridViewContentAlignment.MiddleRight;

			// Four rows in a fixed order, CO2, temperature, humidity, pressure;
			// listDownloaded_ItemSelectionChanged fills them by these row indices.
			logFileInfoGrid.Rows.Clear();
			logFileInfoGrid.Rows.Add();
			logFileInfoGrid.Rows.Add();
			logFileInfoGrid.Rows.Add();
			logFileInfoGrid.Rows.Add();
			logFileInfoGrid.Rows[0].Cells[0].Value = "CO2, ppm";
			logFileInfoGrid.Rows[1].Cells[0].Value = "Temp., °C";
			logFileInfoGrid.Rows[2].Cells[0].Value = "Feuchte, %";
			logFileInfoGrid.Rows[3].Cells[0].Value = "Luftdruck, mbar";

			_downloadExplorer.pathList = new List<string>();
			_downloadExplorer.protInfo = new List<protinfo_t>();
			_downloadExplorer.curItem = "";
			_downloadExplorer.curPath = "";
			// The path is split on backslashes and rejoined with a trailing one, so item names can
			// be appended directly. For example C:\Logs gives the parts C: and Logs, curPath
			// C:\Logs\ and a root depth of 2.
			foreach (var subPath in path.Split('\\'))
			{
				_downloadExplorer.pathList.Add(subPath);
				_downloadExplorer.curPath += subPath + @"\";
			}

			textSelectedDownloadItem.Text = shortenPath(_downloadExplorer.curPath, textSelectedDownloadItem.Width, textSelectedDownloadItem.Font);
			_downloadExplorer.origNumPathParts = _downloadExplorer.pathList.Count;
		}
		
		private void clearInfoGrid()
		{
			// Clears the statistics columns but keeps the row names in column 0.
			for (int row = 0; row < logFileInfoGrid.Rows.Count; row++)
			{
				for (int col = 1; col < logFileInfoGrid.Rows[row].Cells.Count; col++)
				{
					logFileInfoGrid.Rows[row].Cells[col].Value = "";
				}
			}
		}

		private void ExplorerUpdatePath()
		{
			// Rebuilds curPath from pathList after the list has changed.
			_downloadExplorer.curPath = "";
			foreach (var subPath in _downloadExplorer.pathList)
			{
				_downloadExplorer.curPath += subPath + @"\";
			}
			textSelectedDownloadItem.Text = shortenPath(_downloadExplorer.curPath, textSelectedDownloadItem.Width, textSelectedDownloadItem.Font);
		}

		private void butSelDownloadDir_Click(object sender, EventArgs e)
		{
			// A new download folder resets the explorer to it and lists it.
			openDownloadDir(ref _downloadPathDialog, ref textDownloadPfad);
			if (_downloadPathDialog.SelectedPath == "")
				return;
			Properties.Settings.Default.Downloadpfad = _downloadPathDialog.SelectedPath;
			Properties.Settings.Default.Save();
			InitializeExplorer(_downloadPathDialog.SelectedPath);
			ListDir(_downloadPathDialog.SelectedPath, this.listDownloaded);
		}

		private void CreateMyListView()
		{
			var myListView = listDownloaded;

			// Use the List View Details
			myListView.View = View.Details;
			myListView.AllowColumnReorder = true;
			myListView.FullRowSelect = true;
			myListView.GridLines = true;
			myListView.Sorting = SortOrder.Ascending;
			myListView.Columns.Add("Name", 150, HorizontalAlignment.Left);
			// Width -2 sizes the column to its header text. Sorting is ascending by item text, so
			// files and folders are mixed by name.
			myListView.Columns.Add("Stunden", -2, HorizontalAlignment.Left);
			myListView.Columns.Add("Minuten", -2, HorizontalAlignment.Left);
		}
		
		private void ListDir()
		{
			ListDir(_downloadExplorer.curPath, this.listDownloaded);
		}
		
		private void ListDir(string path, ListView lv)
		{
			// A missing folder leaves the list empty.
			lv.Items.Clear();
			DirectoryInfo d = new DirectoryInfo(path);
			if (!d.Exists)
				return;

			foreach (var file in d.GetFiles())
			{
				ListViewItem item = new ListViewItem();
				item.Text = file.Name;
				item.ImageIndex = 1;
				// Only .csv files are listed, each with the recording length from
				// ExplorerGetTimePeriod; Hours and Minutes are the span's hour and minute
				// components.
				if (file.Extension == ".csv")
				{
					var timeSpan = ExplorerGetTimePeriod(file);
					item.SubItems.Add(Convert.ToString(timeSpan.Hours));
					item.SubItems.Add(Convert.ToString(timeSpan.Minutes));
					lv.Items.Add(item);
				}
			}

			foreach (var dir in d.GetDirectories())
			{
				// Folders get image 0 and no sub-items.
				lv.Items.Add(dir.Name, 0);
			}

			lv.Refresh();
		}

		/// <summary>
		/// Recording length of a CSV log: the time of its last data line minus that of its first.
		/// The first is found by findeStartDaten; the last line is taken to start 43 bytes before
		/// the end (41 characters plus CR LF). Any error or too-short file gives a zero span.
		/// findeStartDaten also refills _downloadExplorer.protInfo, so it ends up holding the
		/// header lines of the last file scanned.
		/// </summary>
		private TimeSpan ExplorerGetTimePeriod(System.IO.FileInfo f)
		{
			byte[] byts = new byte[20];
			DateTime t1, t2;
			FileStream fs = null;
			try
			{
				fs = File.OpenRead(f.FullName);
				var dataStart = findeStartDaten(fs);
				if (dataStart == -1)
				{
					fs.Close();
					return (new TimeSpan(0));
				}

				fs.Seek(dataStart, SeekOrigin.Begin);
				if (fs.Read(byts, 0, 19) < 19)
				{
					fs.Close();
					return (new TimeSpan(0));
				}

				t1 = DateTime.Parse(Encoding.ASCII.GetString(byts));
				fs.Seek(-43L, SeekOrigin.End); // letzter Eintrag 43 Bytes vor EOF
				if (fs.Read(byts, 0, 19) < 19)
				{
					fs.Close();
					return (new TimeSpan(0));
				}

				t2 = DateTime.Parse(Encoding.ASCII.GetString(byts));
				var delta = t2.Ticks - t1.Ticks;
				fs.Close();
				return (new TimeSpan(delta));
			}
			catch
			{
				if (fs != null)
					fs.Close();
				return (new TimeSpan(0));
			}
		}
		
		/// <summary>
		/// Result of GetStat; num is the number of values.
		/// </summary>
		public struct valinfo_t
		{
			public double max;
			public double min;
			public double mean;
			public int num;
		}

		/// <summary>
		/// Single pass: the first value sets max, min and the running sum, and later values update
		/// them; the mean is the sum divided by the count. For example 400, 420, 410 gives max 420,
		/// min 400, mean 410. For an empty list max and min stay 0 and the mean is 0/0, which is
		/// NaN for double.
		/// </summary>
		private valinfo_t GetStat(List<double> list)
		{
			valinfo_t res;
			double max = 0;
			double min = 0;
			double mean = 0;
			int cnt = 0;
			foreach (var val in list)
			{
				if (cnt == 0)
				{
					max = val;
					min = val;
					mean = val;
				}
				else
				{
					max = Math.Max(max, val);
					min = Math.Min(min, val);
					mean += val;
				}

				cnt++;
			}

			mean /= cnt; // Mittelwert
			res.max = max;
			res.min = min;
			res.mean = mean;
			res.num = cnt;
			
			return (res);
		}

		/// <summary>
		/// The values are the letter codes used in CSV and live lines, so a status character casts
		/// to status_t and back.
		/// </summary>
		public enum status_t
		{
			BETRIEB = (int)'B',
			WARNUNG = (int)'W',
			ALARM = (int)'A',
			STÖRUNG = (int)'F'
		}

		/// <summary>
		/// Counts returned by GetStatStatus; num is the number of entries.
		/// </summary>
		public struct statinfo_t
		{
			public int warnungen;
			public int alarme;
			public int fehler;
			public int num;
		}

		/// <summary>
		/// Counts entries into the warning, alarm and fault states rather than samples, accepting
		/// both letters and the digits '0'..'3'. The first entry sets the start state and counts if
		/// it is not normal; the loop then starts again at that entry, which changes nothing. A
		/// step from alarm down to warning is not counted, but one from fault to warning is. For
		/// example B,W,W,A,W,B,F counts 1 warning, 1 alarm and 1 fault. An empty list throws at
		/// list[0].
		/// </summary>
		private statinfo_t GetStatStatus(List<int> list)
		{
			statinfo_t res;
			res.warnungen = 0;
			res.alarme = 0;
			res.fehler = 0;
			res.num = list.Count;
			status_t curStatus;
			switch (list[0])
			{
				case (int)'B':
				case (int)'0': curStatus = status_t.BETRIEB; break;
				
				case (int)'W':
				case (int)'1': curStatus = status_t.WARNUNG; res.warnungen += 1; break;
				
				case (int)'A':
				case (int)'2': curStatus = status_t.ALARM; res.alarme += 1; break;
				
				case (int)'F':
				case (int)'3': curStatus = status_t.STÖRUNG; res.fehler += 1; break;
				
				// Any other first code starts in the normal state without counting.
				default: curStatus = status_t.BETRIEB; break;
			}

			foreach (var status in list)
			{
				switch (curStatus)
				{
					case status_t.BETRIEB:
						if (status == (int)'W' || status == '1')
						{
							curStatus = status_t.WARNUNG; res.warnungen += 1;
						}
						else if (status == (int)'A' || status == '2')
						{
							curStatus = status_t.ALARM; res.alarme += 1;
						}
						else if (status == (int)'F' || status == '3')
						{
							curStatus = status_t.STÖRUNG; res.fehler += 1;
						}
						break;
					
					case status_t.WARNUNG:
						if (status == (int)'B' || status == '0')
						{
							curStatus = status_t.BETRIEB;
						}
						else if (status == (int)'A' || status == '2')
						{
							curStatus = status_t.ALARM; res.alarme += 1;
						}
						else if (status == (int)'F' || status == '3')
						{
							curStatus = status_t.STÖRUNG; res.fehler += 1;
						}
						break;
					
					case status_t.ALARM:
						if (status == (int)'B' || status == '0')
						{
							curStatus = status_t.BETRIEB;
						}
						else if (status == (int)'W' || status == '1')
						{
							curStatus = status_t.WARNUNG;
						}
						else if (status == (int)'F' || status == '3')
						{
							curStatus = status_t.STÖRUNG; res.fehler += 1;
						}
						break;
					
					case status_t.STÖRUNG:
						if (status == (int)'B' || status == '0')
						{
							curStatus = status_t.BETRIEB;
						}
						else if (status == (int)'W' || status == '1')
						{
							curStatus = status_t.WARNUNG; res.warnungen += 1;
						}
						else if (status == (int)'A' || status == '2')
						{
							curStatus = status_t.ALARM; res.alarme += 1;
						}

						break;
				}
			}
			return (res);
		}

		/// <summary>
		/// Reads the stream byte by byte, one line per LF, and returns the offset where the first
		/// data line begins, or -1 at end of file. Lines with fewer than six ';' fields are passed
		/// over, and those with exactly two become protInfo entries, whose value keeps its leading
		/// space and line ending. A line with six or more fields is data when its first field
		/// converts to a date, which is how the 'Datum; ...' title row is skipped.
		/// </summary>
		private long findeStartDaten(FileStream fs)
		{
			string line = "";

			long fileIdx = 0;
			long fileIdxLineStart = 0;

			if (_downloadExplorer.protInfo != null)
			{
				_downloadExplorer.protInfo.Clear();
			}
			
			while (true)
			{
				int b;
				// fileIdx counts bytes read, so fileIdxLineStart is the offset of the current
				// line's first byte; callers pass streams at position 0, so this is also the file
				// offset.
				fileIdxLineStart = fileIdx;
				line = "";
				do
				{
					b = fs.ReadByte();
					fileIdx++;
					if (b == -1)
					{
						return (-1L);
					}
					
					line += (char)b;
				} while (b != 10); // eine Zeile bis zum lf lesen

				string[] parts = line.Split(';');
				if (parts.Length < 6)
				{
					if (parts.Length == 2)
					{
						protinfo_t info = new protinfo_t(parts[0], parts[1]);
						_downloadExplorer.protInfo.Add(info);
					}
					continue;
				}
				
				try
				{
					Convert.ToDateTime(parts[0]);
					return (fileIdxLineStart);
				}
				catch
				{
					continue;
				}
			}
		}
		
		private void listDownloaded_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
		{
			FileStream myStream = null;
			StreamReader reader;

			// The event also fires for the item losing selection; only the newly selected item is
			// handled.
			if (e.IsSelected == false) return;

			_downloadExplorer.curItem = e.Item.Text;
			textSelectedDownloadItem.Text = shortenPath(_downloadExplorer.curPath + _downloadExplorer.curItem, textSelectedDownloadItem.Width, textSelectedDownloadItem.Font);

			// A folder clears the statistics and sets _isFile to false, so a double-click opens
			// it.
			if ((File.GetAttributes(_downloadExplorer.curPath + _downloadExplorer.curItem) & FileAttributes.Directory) == FileAttributes.Directory)
			{
				_isFile = false;
				clearInfoGrid();
				return;
			}

			_isFile = true;
			// Fresh lists for each selected file; butReport_Click hands them to the report form.
			_downloadExplorer.time = new List<DateTime>();
			_downloadExplorer.co2 = new List<double>();
			_downloadExplorer.temp = new List<double>();
			_downloadExplorer.hum = new List<double>();
			_downloadExplorer.press = new List<double>();
			_downloadExplorer.status = new List<int>();

			try
			{
				myStream = new FileStream(_downloadExplorer.curPath + _downloadExplorer.curItem, FileMode.Open);
			}
			catch (Exception e1)
			{
				MessageBox.Show("Datei konnte nicht geöffnet werden!" + e1.Message, "Error", MessageBoxButtons.OK, MessageBoxIcon.Hand);
				return;
			}

			var dataStart = findeStartDaten(myStream);
			if (dataStart == -1)
			{
				myStream.Close();
				return;
			}
			
			// Parsing starts at the first data line; the StreamReader reads from the position set
			// here.
			myStream.Seek(dataStart, SeekOrigin.Begin);
			reader = new StreamReader(myStream);

			while (true)
			{
				var buf = reader.ReadLine();
				if (buf == null) break;
				var parts = buf.Split(';');
				try
				{
					// Zeit
					_downloadExplorer.time.Add(Convert.ToDateTime(parts[0]));
					
					// CO2
					_downloadExplorer.co2.Add(Convert.ToDouble(parts[1]));

					// Luftdruck
					_downloadExplorer.press.Add(Convert.ToDouble(parts[2]));

					// Feuchte
					_downloadExplorer.hum.Add(Convert.ToDouble(parts[3]));

					// Temperatur
					_downloadExplorer.temp.Add(Convert.ToDouble(parts[4]));
					// The status is stored as the code of the sixth field's first character, e.g.
					// 'W' becomes 87, which GetStatStatus compares against.
					try
					{
						_downloadExplorer.status.Add(parts[5].ToCharArray()[0]);
					}
					catch
					{
						// von der alten Firmware wurde der status falsch interpretiert und abgespeichert ... 
						if (parts[5] == "B") // Betriebsmodus
						{
							_downloadExplorer.status.Add(0);
						}
						else if (parts[5] == "W") // Warnung
						{
							_downloadExplorer.status.Add(1);
						}
						else if (parts[5] == "A") // Alarm
						{
							_downloadExplorer.status.Add(2);
						}
						else if (parts[5] == "F") // Fehler
						{
							_downloadExplorer.status.Add(3);
						}
						else
						{
							continue;
						}
					}

				}
				catch
				{
					continue;
				}
			}

			reader.Close();

			// GetStatStatus counts state changes; GetStat gives maximum, minimum and mean per
			// column, shown with one decimal.
			var valinfo = GetStatStatus(_downloadExplorer.status);
			textWarnungen.Text = (valinfo.warnungen == 0) ? "Keine" : valinfo.warnungen.ToString();
			textAlarme.Text = (valinfo.alarme == 0) ? "Keine" : valinfo.alarme.ToString();
			textFehler.Text = (valinfo.fehler == 0) ? "Keine" : valinfo.fehler.ToString();

			var statvals = GetStat(_downloadExplorer.co2);
			logFileInfoGrid.Rows[0].Cells[1].Value = statvals.max.ToString("0.0");
			logFileInfoGrid.Rows[0].Cells[2].Value = statvals.min.ToString("0.0");
			logFileInfoGrid.Rows[0].Cells[3].Value = statvals.mean.ToString("0.0");

			statvals = GetStat(_downloadExplorer.temp);
			logFileInfoGrid.Rows[1].Cells[1].Value = statvals.max.ToString("0.0");
			logFileInfoGrid.Rows[1].Cells[2].Value = statvals.min.ToString("0.0");
			logFileInfoGrid.Rows[1].Cells[3].Value = statvals.mean.ToString("0.0");

			statvals = GetStat(_downloadExplorer.hum);
			logFileInfoGrid.Rows[2].Cells[1].Value = statvals.max.ToString("0.0");
			logFileInfoGrid.Rows[2].Cells[2].Value = statvals.min.ToString("0.0");
			logFileInfoGrid.Rows[2].Cells[3].Value = statvals.mean.ToString("0.0");

			statvals = GetStat(_downloadExplorer.press);
			logFileInfoGrid.Rows[3].Cells[1].Value = statvals.max.ToString("0.0");
			logFileInfoGrid.Rows[3].Cells[2].Value = statvals.min.ToString("0.0");
			logFileInfoGrid.Rows[3].Cells[3].Value = statvals.mean.ToString("0.0");
		}
		
		private void listDownloaded_MouseDoubleClick(object sender, MouseEventArgs e)
		{
			// Double-clicking a folder (the current selection, per _isFile) appends it to pathList
			// and lists its contents.
			if (!_isFile)
			{
				_downloadExplorer.pathList.Add(_downloadExplorer.curItem);
				ExplorerUpdatePath();
				ListDir(_downloadExplorer.curPath, this.listDownloaded);
			}
		}

		private void butBack_Click(object sender, EventArgs e)
		{
			// Climbs one level but never above the chosen download folder, whose depth
			// InitializeExplorer stored.
			if (_downloadExplorer.pathList.Count > _downloadExplorer.origNumPathParts)
			{
				_downloadExplorer.pathList.RemoveAt(_downloadExplorer.pathList.Count - 1);
				ExplorerUpdatePath();
				_isFile = false;
				ListDir(_downloadExplorer.curPath, this.listDownloaded);
				clearInfoGrid();
			}
			else
			{
				MessageBox.Show("Wählen Sie einen neuen Download-Pfad", "Wurzel-Verzeichnis erreicht", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
			}
		}
	}
}
