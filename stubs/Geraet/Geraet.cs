// Stand-in for the CO2 and climate sensor, which these machines lack. It opens a pseudo-terminal, links
// its other end where SerialPort.GetPortNames() finds it (default /dev/ttyUSB9), and answers the service
// tool's commands: version, parameters, clock, calibration mode, restart, log download and firmware
// upload into its bootloader. It measures with a simple model, sends live lines while the tool has the
// port open and keeps them in a stored log. It prints what it receives and does, one line each.
// Start: mono Geraet.exe [--link PFAD] [--seriennummer S] [--warn PPM] [--alarm PPM] [--vorlauf S]
//        [--intervall S] [--uhr yyyy-MM-ddTHH:mm:ss] [--historie MIN] [--version F_x.y.z-b] [--image DATEI]
//        [--stoerung BLOCK] [--stoerungen N]
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using CO2Sig_Service_Tool;

namespace Geraet
{
	// Ein Messwert, wie ihn das Gerät live sendet und speichert
	public class Messung
	{
		public DateTime Zeit;
		public int Status; // 0 Betrieb, 1 Warnung, 2 Alarm, 3 Störung
		public int CO2;
		public int Druck;
		public double Temp;
		public int Feuchte;

		// ===========================================================================================================
		// Live-Zeile, 41 Zeichen: Datum; CO2; Druck; Feuchte; Temperatur mit Dezimalkomma; Statusbuchstabe
		public string Zeile()
		{
			var de = new CultureInfo("de-DE");
			return (Zeit.ToString("yyyy-MM-dd HH:mm:ss;", CultureInfo.InvariantCulture)
				+ String.Format(de, "{0,5:D};{1,4:D};{2,3:D};{3,4:F1};", CO2, Druck, Feuchte, Temp) + "RWAF"[Status]);
		}
	}

	// Aufbau des Log-Speichers, wie ihn der Download liefert
	public static class Speicherformat
	{
		public const int SEKTOR = 4096;
		public const int SAETZE_PRO_SEKTOR = 582;

		// ===========================================================================================================
		public static uint Y2K(DateTime zeit)
		{
			return ((uint)(zeit - new DateTime(2000, 1, 1)).TotalSeconds);
		}

		// ===========================================================================================================
		// 26 Byte Seriennummer Gerät, 16 Byte Seriennummer Sensor, 27 Byte Version Sensor, 2 Byte Messbereich
		public static byte[] Infoblock(string seriennummer, string sensorSerie, string sensorVersion, ushort messbereich)
		{
			var info = new byte[71];
			Encoding.ASCII.GetBytes(seriennummer).Take(26).ToArray().CopyTo(info, 0);
			Encoding.ASCII.GetBytes(sensorSerie).Take(16).ToArray().CopyTo(info, 26);
			Encoding.ASCII.GetBytes(sensorVersion).Take(27).ToArray().CopyTo(info, 42);
			info[69] = (byte)(messbereich & 0xff);
			info[70] = (byte)(messbereich >> 8);
			return (info);
		}

		// ===========================================================================================================
		public static byte[] Kopf(DateTime zeit, ushort nr, bool neu, int alarm1, int alarm2, int kalKonz, DateTime kalZeit)
		{
			var kopf = new byte[20];
			uint sekunden = Y2K(zeit);
			uint kalSekunden = Y2K(kalZeit);
			kopf[0] = 0x98;
			kopf[1] = 0xBA;
			kopf[2] = 0xDC;
			kopf[3] = 1;
			for (int i = 0; i < 4; i++)
			{
				kopf[4 + i] = (byte)(sekunden >> (8 * i));
				kopf[15 + i] = (byte)(kalSekunden >> (8 * i));
			}

			kopf[8] = (byte)(nr & 0xff);
			kopf[9] = (byte)(nr >> 8);
			// ab Byte 10: Flag (1 Bit), Alarm1, Alarm2, Kalibrierkonzentration (je 13 Bit)
			ulong bits = (neu ? 1UL : 0UL) | ((ulong)(alarm1 & 0x1fff) << 1) | ((ulong)(alarm2 & 0x1fff) << 14)
				| ((ulong)(kalKonz & 0x1fff) << 27);
			for (int i = 0; i < 5; i++)
			{
				kopf[10 + i] = (byte)(bits >> (8 * i));
			}

			kopf[19] = Summe(kopf, 19);
			return (kopf);
		}

		// ===========================================================================================================
		// Status 2 Bit, CO2 13 Bit, Druck-600 10 Bit, Temperatur*10+50 10 Bit, Feuchte 7 Bit, Prüfsumme
		public static byte[] Datensatz(Messung m)
		{
			var satz = new byte[7];
			int druck = m.Druck - 600;
			int temp = (int)Math.Round(m.Temp * 10) + 50;
			satz[0] = (byte)(m.Status & 0x03);
			satz[1] = (byte)(m.CO2 & 0xff);
			satz[2] = (byte)(((m.CO2 >> 8) & 0x1f) | ((druck & 0x07) << 5));
			satz[3] = (byte)(((druck >> 3) & 0x7f) | ((temp & 0x01) << 7));
			satz[4] = (byte)((temp >> 1) & 0xff);
			satz[5] = (byte)(((temp >> 9) & 0x01) | ((m.Feuchte & 0x7f) << 1));
			satz[6] = Summe(satz, 6);
			return (satz);
		}

		// ===========================================================================================================
		// Kopf und Datensätze, der Rest des Sektors 0xFF wie ungeschriebener Flash
		public static byte[] Sektor(byte[] kopf, IEnumerable<byte[]> saetze)
		{
			var sektor = Enumerable.Repeat((byte)0xFF, SEKTOR).ToArray();
			kopf.CopyTo(sektor, 0);
			int pos = kopf.Length;
			foreach (var satz in saetze)
			{
				satz.CopyTo(sektor, pos);
				pos += satz.Length;
			}

			return (sektor);
		}

		// ===========================================================================================================
		private static byte Summe(byte[] daten, int anzahl)
		{
			byte summe = 0;
			for (int i = 0; i < anzahl; i++)
			{
				summe += daten[i];
			}

			return (summe);
		}
	}

	// ***************************************************************************************************
	public class Geraet
	{
		private enum modus_t
		{
			ANWENDUNG,
			KALIBRIERUNG,
			BOOTLOADER
		}

		private class sektor_t
		{
			public DateTime Start;
			public bool Neu;
			public int Alarm1;
			public int Alarm2;
			public int KalKonz;
			public DateTime KalZeit;
			public List<Messung> Saetze = new List<Messung>();
		}

		[StructLayout(LayoutKind.Sequential)]
		private struct pollfd_t
		{
			public int fd;
			public short events;
			public short revents;
		}

		[DllImport("libc", SetLastError = true)] private static extern int posix_openpt(int flags);
		[DllImport("libc")] private static extern int grantpt(int fd);
		[DllImport("libc")] private static extern int unlockpt(int fd);
		[DllImport("libc")] private static extern IntPtr ptsname(int fd);
		[DllImport("libc")] private static extern int open(string pfad, int flags);
		[DllImport("libc")] private static extern int close(int fd);
		[DllImport("libc")] private static extern int tcgetattr(int fd, byte[] termios);
		[DllImport("libc")] private static extern void cfmakeraw(byte[] termios);
		[DllImport("libc")] private static extern int tcsetattr(int fd, int aktion, byte[] termios);
		[DllImport("libc")] private static extern int poll(ref pollfd_t fds, uint anzahl, int timeout);
		[DllImport("libc")] private static extern IntPtr read(int fd, byte[] puffer, IntPtr anzahl);
		[DllImport("libc")] private static extern IntPtr write(int fd, byte[] puffer, IntPtr anzahl);
		[DllImport("libc")] private static extern int symlink(string ziel, string link);
		[DllImport("libc")] private static extern int unlink(string pfad);

		private const int O_RDWR = 2;
		private const int O_NOCTTY = 0x100;
		private const short POLLIN = 0x01;
		private const short POLLHUP = 0x10;

		private readonly Dictionary<string, string> _optionen;
		private readonly Crc16 _crc16 = new Crc16(InitialCrcValue.NonZero2);
		private readonly List<byte> _eingang = new List<byte>();
		private readonly List<sektor_t> _sektoren = new List<sektor_t>();
		private int _master;
		private modus_t _modus = modus_t.ANWENDUNG;
		private TimeSpan _uhrVersatz = TimeSpan.Zero;
		private DateTime _letzterEmpfang = DateTime.MinValue;
		private DateTime _naechsteMessung = DateTime.Now;
		private DateTime _vorlaufEnde = DateTime.MaxValue;
		private bool _neueAufzeichnung = true;
		private DateTime _stummBis = DateTime.MinValue;
		private bool _bootAngefordert;
		private int _stoerungen; // Leitungsstörungen bisher, über den ganzen Lauf
		private int _fehlversuche; // fehlerhafte Versuche des aktuellen Blocks

		private string _version;
		private string _seriennummer;
		private int _warn;
		private int _alarm;
		private int _kalKonz = 450;
		private DateTime _kalZeit = new DateTime(2026, 1, 1);
		private uint _vorlauf;
		private double _intervall;

		private int _uploadBloecke;
		private int _uploadLaenge;
		private List<byte[]> _bloecke;
		private byte[] _neuesImage;

		// ===========================================================================================================
		public static void Main(string[] args)
		{
			var optionen = new Dictionary<string, string>();
			for (int i = 0; i + 1 < args.Length; i += 2)
			{
				optionen[args[i].TrimStart('-')] = args[i + 1];
			}

			new Geraet(optionen).Laufen();
		}

		// ===========================================================================================================
		public Geraet(Dictionary<string, string> optionen)
		{
			_optionen = optionen;
			_version = Option("version", "F_1.4.2-27");
			_seriennummer = Option("seriennummer", "SN-2041-0815");
			_warn = int.Parse(Option("warn", "1000"));
			_alarm = int.Parse(Option("alarm", "1500"));
			_vorlauf = uint.Parse(Option("vorlauf", "180"));
			_intervall = double.Parse(Option("intervall", "5"), CultureInfo.InvariantCulture);
			if (_optionen.ContainsKey("uhr"))
				_uhrVersatz = DateTime.Parse(_optionen["uhr"], CultureInfo.InvariantCulture) - DateTime.Now;

			int historie = int.Parse(Option("historie", "0"));
			if (historie > 0)
				ErzeugeHistorie(historie);
		}

		// ===========================================================================================================
		private string Option(string name, string vorgabe)
		{
			string wert;
			return (_optionen.TryGetValue(name, out wert) ? wert : vorgabe);
		}

		// ===========================================================================================================
		private DateTime Uhr
		{
			get { return DateTime.Now + _uhrVersatz; }
		}

		// ===========================================================================================================
		// Zwei Aufzeichnungen über die gegebene Dauer, getrennt durch einen Neustart mit 2 Minuten Pause
		private void ErzeugeHistorie(int minuten)
		{
			DateTime ende = Uhr.AddMinutes(-1);
			DateTime t = ende.AddMinutes(-minuten);
			DateTime pause = t.AddMinutes(minuten / 2);
			for (; t < ende; t = t.AddSeconds(5))
			{
				if ((t >= pause) && (t < pause.AddMinutes(2)))
				{
					_neueAufzeichnung = true;
					continue;
				}

				Speichern(Modell(t));
			}

			_neueAufzeichnung = true;
			Console.WriteLine("Historie: " + _sektoren.Sum(s => s.Saetze.Count) + " Datensätze in " + _sektoren.Count + " Sektoren");
		}

		// ===========================================================================================================
		private Messung Modell(DateTime zeit)
		{
			zeit = zeit.AddTicks(-(zeit.Ticks % TimeSpan.TicksPerSecond));
			double s = (zeit - new DateTime(2000, 1, 1)).TotalSeconds;
			var m = new Messung();
			m.Zeit = zeit;
			m.CO2 = (int)Math.Round(780 + 330 * Math.Sin(2 * Math.PI * s / 900) + 40 * Math.Sin(2 * Math.PI * s / 97));
			m.Druck = (int)Math.Round(1013 + 4 * Math.Sin(2 * Math.PI * s / 7200));
			m.Temp = Math.Round(21.5 + 1.5 * Math.Sin(2 * Math.PI * s / 3600), 1);
			m.Feuchte = (int)Math.Round(45 + 6 * Math.Sin(2 * Math.PI * s / 2700));
			m.Status = (m.CO2 >= _alarm) ? 2 : ((m.CO2 >= _warn) ? 1 : 0);
			return (m);
		}

		// ===========================================================================================================
		// Datensätze liegen 5 s auseinander; nach einem Neustart oder einer Lücke beginnt ein neuer Sektor
		private void Speichern(Messung m)
		{
			var sektor = _sektoren.LastOrDefault();
			if ((sektor != null) && !_neueAufzeichnung)
			{
				DateTime erwartet = sektor.Saetze.Last().Zeit.AddSeconds(5);
				double abstand = (m.Zeit - erwartet).TotalSeconds;
				if ((abstand < 0) && (abstand >= -5))
					return;
				if ((abstand >= 0) && (abstand < 5))
				{
					m.Zeit = erwartet;
					if (sektor.Saetze.Count < Speicherformat.SAETZE_PRO_SEKTOR)
					{
						sektor.Saetze.Add(m);
						return;
					}

					NeuerSektor(m, false);
					return;
				}
			}

			NeuerSektor(m, true);
			_neueAufzeichnung = false;
		}

		// ===========================================================================================================
		private void NeuerSektor(Messung m, bool neu)
		{
			var sektor = new sektor_t();
			sektor.Start = m.Zeit;
			sektor.Neu = neu;
			sektor.Alarm1 = _warn;
			sektor.Alarm2 = _alarm;
			sektor.KalKonz = _kalKonz;
			sektor.KalZeit = _kalZeit;
			sektor.Saetze.Add(m);
			_sektoren.Add(sektor);
		}

		// ===========================================================================================================
		public void Laufen()
		{
			string link = Option("link", "/dev/ttyUSB9");
			_master = posix_openpt(O_RDWR | O_NOCTTY);
			grantpt(_master);
			unlockpt(_master);
			string slave = Marshal.PtrToStringAnsi(ptsname(_master));

			// Rohmodus: CR, LF und Binärdaten laufen unverändert durch
			var termios = new byte[256];
			int fd = open(slave, O_RDWR | O_NOCTTY);
			tcgetattr(fd, termios);
			cfmakeraw(termios);
			tcsetattr(fd, 0, termios);
			close(fd);

			unlink(link);
			if (symlink(slave, link) != 0)
			{
				Console.WriteLine("Link " + link + " konnte nicht angelegt werden");
				return;
			}

			Console.WriteLine("Gerät bereit an " + link + " (" + slave + "), Firmware " + _version);
			Console.CancelKeyPress += (sender, e) => unlink(link);

			var puffer = new byte[4096];
			while (true)
			{
				var pfd = new pollfd_t { fd = _master, events = POLLIN };
				poll(ref pfd, 1, 50);
				bool offen = (pfd.revents & POLLHUP) == 0;
				if ((pfd.revents & POLLIN) != 0)
				{
					int n = (int)read(_master, puffer, (IntPtr)puffer.Length);
					if (n > 0)
					{
						_letzterEmpfang = DateTime.Now;
						_eingang.AddRange(puffer.Take(n));
						Verarbeiten();
					}
				}

				if (!offen)
					Thread.Sleep(50);

				if (DateTime.Now >= _vorlaufEnde)
				{
					_vorlaufEnde = DateTime.MaxValue;
					Console.WriteLine("Vorlaufzeit abgelaufen");
				}

				if (DateTime.Now >= _naechsteMessung)
				{
					// gemessen wird zum Zeitpunkt im Raster, auch wenn die Schleife sich verspätet
					DateTime zeitpunkt = _naechsteMessung + _uhrVersatz;
					_naechsteMessung = _naechsteMessung.AddSeconds(_intervall); // ohne Drift
					Messen(offen, zeitpunkt);
				}
			}
		}

		// ===========================================================================================================
		// Gemessen und gesendet wird nur in der Anwendung, nie innerhalb einer Sekunde nach einem Empfang
		private void Messen(bool offen, DateTime zeitpunkt)
		{
			if (_modus != modus_t.ANWENDUNG)
				return;

			var m = Modell(zeitpunkt);
			Speichern(m);
			string zeile = m.Zeile();
			if (offen && (DateTime.Now >= _stummBis) && (DateTime.Now - _letzterEmpfang).TotalSeconds >= 1)
			{
				Senden(zeile + "\r\n");
				Console.WriteLine("gesendet: " + zeile);
			}
		}

		// ===========================================================================================================
		private void Verarbeiten()
		{
			while (_eingang.Count > 0)
			{
				int verbraucht;
				if (_uploadBloecke > 0)
					verbraucht = Block();
				else if (_modus == modus_t.ANWENDUNG)
					verbraucht = Anwendung();
				else if (_modus == modus_t.KALIBRIERUNG)
					verbraucht = Kalibrierung();
				else
					verbraucht = Bootloader();

				if (verbraucht == 0)
					return;
				_eingang.RemoveRange(0, verbraucht);
			}
		}

		// ===========================================================================================================
		private int Anwendung()
		{
			char befehl = (char)_eingang[0];
			switch (befehl)
			{
				case 'v':
					Version();
					return (1);

				case 'g':
					if (_eingang.Count < 2)
						return (0);
					Parameter((char)_eingang[1]);
					return (2);

				case 'u':
					if (_eingang.Count < 7)
						return (0);
					uint sekunden = (uint)((_eingang[1] << 24) | (_eingang[2] << 16) | (_eingang[3] << 8) | _eingang[4]);
					StelleUhr(new DateTime(2000, 1, 1).AddSeconds(sekunden));
					return (7);

				case 'm':
					Console.WriteLine("empfangen: 'm' - Kalibriermodus, Neustart");
					Neustart(modus_t.KALIBRIERUNG);
					return (1);

				case 'r':
					Console.WriteLine("empfangen: 'r' - Neustart");
					Neustart(_bootAngefordert ? modus_t.BOOTLOADER : modus_t.ANWENDUNG);
					return (1);

				case 'b':
					Console.WriteLine("empfangen: 'b' - Bootloader beim nächsten Neustart");
					_bootAngefordert = true;
					Senden("e");
					return (1);

				case 'd':
					Console.WriteLine("empfangen: 'd' - sende Log-Speicher");
					Download();
					return (1);
			}

			Console.WriteLine("empfangen: unbekannt 0x" + ((int)befehl).ToString("X2"));
			return (1);
		}

		// ===========================================================================================================
		private int Kalibrierung()
		{
			char befehl = (char)_eingang[0];
			string zeile;
			switch (befehl)
			{
				case 'v':
					Version();
					return (1);

				case 'd':
					if (!Zeile(out zeile))
						return (0);
					StelleUhr(new DateTime(1970, 1, 1).AddSeconds(double.Parse(zeile)));
					return (zeile.Length + 3);

				case 'k':
					if (!Zeile(out zeile))
						return (0);
					_kalKonz = int.Parse(zeile);
					Console.WriteLine("empfangen: 'k' - Kalibrierkonzentration " + _kalKonz + " ppm");
					return (zeile.Length + 3);

				case ' ':
					Console.WriteLine("empfangen: ' ' - Vorlaufzeit " + _vorlauf + " s gestartet");
					_vorlaufEnde = DateTime.Now.AddSeconds(_vorlauf);
					return (1);

				case 'r':
					_kalZeit = Uhr;
					Console.WriteLine("empfangen: 'r' - Kalibrierung abgeschlossen mit " + _kalKonz + " ppm, Neustart");
					_vorlaufEnde = DateTime.MaxValue;
					Neustart(modus_t.ANWENDUNG);
					return (1);
			}

			Console.WriteLine("empfangen: unbekannt 0x" + ((int)befehl).ToString("X2"));
			return (1);
		}

		// ===========================================================================================================
		private int Bootloader()
		{
			switch (_eingang[0])
			{
				case (byte)'v':
					Version();
					return (1);

				case (byte)'r':
					Console.WriteLine("empfangen: 'r' - Neustart");
					if (_neuesImage != null)
					{
						Neustart(modus_t.ANWENDUNG);
						_neuesImage = null;
					}
					else
					{
						Neustart(modus_t.BOOTLOADER);
					}
					return (1);

				case 0x66:
					if (_eingang.Count < 8)
						return (0);
					_uploadLaenge = _eingang[2] | (_eingang[3] << 8) | (_eingang[4] << 16);
					_uploadBloecke = _eingang[6] | (_eingang[7] << 8);
					_bloecke = new List<byte[]>();
					_neuesImage = null;
					_fehlversuche = 0;
					Console.WriteLine("empfangen: Upload " + _uploadLaenge + " Bytes in " + _uploadBloecke + " Blöcken");
					return (8);
			}

			Console.WriteLine("empfangen: unbekannt 0x" + _eingang[0].ToString("X2"));
			return (1);
		}

		// ===========================================================================================================
		// Blocknummer (2 Byte), 256 Datenbytes, CRC16 (Low-Byte zuerst)
		private int Block()
		{
			if (_eingang.Count < 260)
				return (0);

			int nr = _eingang[0] | (_eingang[1] << 8);
			byte[] daten = _eingang.Skip(2).Take(256).ToArray();
			ushort crc = (ushort)(_eingang[258] | (_eingang[259] << 8));
			if (Option("stoerung", "-1") == nr.ToString() && _stoerungen < int.Parse(Option("stoerungen", "1")))
			{
				_stoerungen++;
				daten[0] ^= 0x01;
				Console.WriteLine("Störung auf der Leitung in Block " + nr);
			}

			if (_crc16.ComputeChecksum(daten, 256) != crc)
			{
				Console.WriteLine("empfangen: Block " + nr + " fehlerhaft");
				if (++_fehlversuche >= 3)
				{
					// Nach dem dritten Fehlversuch bricht der Bootloader ab und bleibt im Bootloader
					Console.WriteLine("Upload abgebrochen: Block " + nr + " dreimal fehlerhaft");
					_uploadBloecke = 0;
					_bloecke = null;
					Senden("x");
					return (260);
				}
				Senden("n");
				return (260);
			}

			_fehlversuche = 0;
			_bloecke.Add(daten);
			if (_bloecke.Count < _uploadBloecke)
			{
				Senden("y");
				return (260);
			}

			_uploadBloecke = 0;
			Console.WriteLine("empfangen: letzter Block " + nr);
			PruefeImage();
			Senden("e");
			return (260);
		}

		// ===========================================================================================================
		// Block 0 beginnt mit Magic (3 Byte), Version, Länge (3 Byte) und CRC16 des Images; das Image folgt
		private void PruefeImage()
		{
			byte[] alles = _bloecke.SelectMany(b => b).ToArray();
			uint magic = (uint)(alles[0] | (alles[1] << 8) | (alles[2] << 16));
			int laenge = alles[4] | (alles[5] << 8) | (alles[6] << 16);
			ushort crc = (ushort)(alles[7] | (alles[8] << 8));
			if ((magic != 0x93134E) || (laenge != _uploadLaenge) || (alles.Length < 9 + laenge))
			{
				Console.WriteLine("Image abgelehnt: Kopf ungültig");
				return;
			}

			byte[] image = alles.Skip(9).Take(laenge).ToArray();
			if (_crc16.ComputeChecksum(image, laenge) != crc)
			{
				Console.WriteLine("Image abgelehnt: CRC falsch");
				return;
			}

			Console.WriteLine("Image geprüft: " + laenge + " Bytes");
			_neuesImage = image;
		}

		// ===========================================================================================================
		private void Neustart(modus_t modus)
		{
			if ((modus == modus_t.ANWENDUNG) && (_neuesImage != null))
			{
				var treffer = Regex.Match(Encoding.ASCII.GetString(_neuesImage), @"F_\d+\.\d+\.\d+-\d+");
				if (treffer.Success)
					_version = treffer.Value;
				string datei = Option("image", "");
				if (datei != "")
					File.WriteAllBytes(datei, _neuesImage);
				Console.WriteLine("neue Firmware gestartet: " + _version);
			}

			_modus = modus;
			_bootAngefordert = false;
			_neueAufzeichnung = true;
			Console.WriteLine("Neustart in " + _modus);
		}

		// ===========================================================================================================
		private void Version()
		{
			string version = (_modus == modus_t.BOOTLOADER) ? "B_1.0.0-5" : _version;
			Console.WriteLine("empfangen: 'v' - Version " + version);
			Senden("v\r\nVersion: " + version + "\r\n");
		}

		// ===========================================================================================================
		// Parameter als 8 Hex-Ziffern: Bits einer Gleitkommazahl oder eine vorzeichenlose Zahl
		private void Parameter(char name)
		{
			string antwort;
			switch (name)
			{
				case 'w': antwort = Hex(_warn); break;
				case 'a': antwort = Hex(_alarm); break;
				case 'k': antwort = Hex(_kalKonz); break;
				case 'o': antwort = Hex(-1.5f); break;
				case 'h': antwort = 80.ToString("X8"); break;
				case 'z': antwort = _vorlauf.ToString("X8"); break;
				case 'i': antwort = _seriennummer + "\0"; break;
				default: antwort = ""; break;
			}

			Console.WriteLine("empfangen: 'g" + name + "' - " + antwort.TrimEnd('\0'));
			Senden(antwort);
		}

		// ===========================================================================================================
		private static string Hex(float wert)
		{
			return (BitConverter.ToUInt32(BitConverter.GetBytes(wert), 0).ToString("X8"));
		}

		// ===========================================================================================================
		private void StelleUhr(DateTime zeit)
		{
			_uhrVersatz = zeit - DateTime.Now;
			_neueAufzeichnung = true;
			Console.WriteLine("Uhr gestellt: " + zeit.ToString("yyyy-MM-dd HH:mm:ss"));
		}

		// ===========================================================================================================
		// Dezimalzahl nach dem Befehlsbuchstaben bis CR LF
		private bool Zeile(out string zeile)
		{
			int lf = _eingang.IndexOf(10);
			zeile = "";
			if (lf < 0)
				return (false);
			zeile = Encoding.ASCII.GetString(_eingang.Skip(1).Take(lf - 1).ToArray()).Trim('\r');
			return (true);
		}

		// ===========================================================================================================
		// Infoblock, dann alle Sektoren; danach schweigt das Gerät 3 s, damit das Tool das Ende erkennt
		private void Download()
		{
			var daten = new List<byte>(Speicherformat.Infoblock(_seriennummer, " SE-77310", "SV 2.1 dual channel NDIR", 5000));
			for (int i = 0; i < _sektoren.Count; i++)
			{
				var s = _sektoren[i];
				var kopf = Speicherformat.Kopf(s.Start, (ushort)i, s.Neu, s.Alarm1, s.Alarm2, s.KalKonz, s.KalZeit);
				daten.AddRange(Speicherformat.Sektor(kopf, s.Saetze.Select(Speicherformat.Datensatz)));
			}

			_neueAufzeichnung = true;
			Senden(daten.ToArray());
			_stummBis = DateTime.Now.AddSeconds(3);
			Console.WriteLine("gesendet: Log-Speicher, " + _sektoren.Count + " Sektoren, " + daten.Count + " Bytes");
		}

		// ===========================================================================================================
		private void Senden(string text)
		{
			Senden(Encoding.ASCII.GetBytes(text));
		}

		// ===========================================================================================================
		private void Senden(byte[] daten)
		{
			int pos = 0;
			while (pos < daten.Length)
			{
				var rest = daten.Skip(pos).ToArray();
				int n = (int)write(_master, rest, (IntPtr)rest.Length);
				if (n <= 0)
					return;
				pos += n;
			}
		}
	}
}
