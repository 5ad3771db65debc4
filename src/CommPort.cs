/*
 * Wraps one SerialPort at 115200 baud for the tool. Open and OpenForDownload differ only in their
 * read and write timeout, and each first closes any port already open. Every read goes byte by
 * byte through Read(), which turns a timeout or any failure into -1. A background thread polls
 * every 20 ms and, while the current port holds bytes and callbacks are registered, calls each
 * callback on that thread. _lesesperre makes Close wait for a read that is in progress.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Text;
using System.Threading;

namespace CO2Sig_Service_Tool
{
	// Serielle Verbindung zum Gerät: 115200 Baud, 8 Datenbits, keine Parität, 1 Stoppbit, kein Handshake
	public class CommPort
	{
		private const int BAUDRATE = 115200;
		private const int LESE_TIMEOUT_MS = 500;
		private const int DOWNLOAD_TIMEOUT_MS = 1500; // Pause, an der das Ende des Log-Speichers erkannt wird

		private readonly object _sperre = new object();
		private readonly object _lesesperre = new object(); // Schließen wartet auf ein laufendes Lesen
		private readonly List<SerialDataReceivedEventHandler> _empfaenger = new List<SerialDataReceivedEventHandler>();
		private readonly Thread _waechter;
		private SerialPort _port;
		private SerialPort _handlerPort; // der Port, für den die Empfänger gerade laufen

		// ===========================================================================================================
		public CommPort()
		{
			// Mono löst SerialPort.DataReceived nie aus: ein eigener Thread ruft die Empfänger auf
			_waechter = new Thread(Ueberwachen);
			// The thread is a background thread, so it does not keep the process alive after the
			// main form closes. It loops for the lifetime of the object and is never stopped.
			_waechter.IsBackground = true;
			_waechter.Start();
		}

		// ===========================================================================================================
		public bool Open(string portName)
		{
			return (Oeffnen(portName, LESE_TIMEOUT_MS));
		}

		// ===========================================================================================================
		public bool OpenForDownload(string portName)
		{
			return (Oeffnen(portName, DOWNLOAD_TIMEOUT_MS));
		}

		// ===========================================================================================================
		private bool Oeffnen(string portName, int timeout)
		{
			// The previous port is closed first, so a failed open leaves no port at all and IsOpen
			// returns false.
			Close();
			try
			{
				var port = new SerialPort(portName, BAUDRATE, Parity.None, 8, StopBits.One);
				port.Handshake = Handshake.None;
				port.ReadTimeout = timeout;
				port.WriteTimeout = timeout;
				port.Open();
				port.DiscardInBuffer();
				// _port is assigned only after Open and DiscardInBuffer succeed. On any exception
				// the method returns false and _port stays null.
				_port = port;
				return (true);
			}
			catch
			{
				return (false);
			}
		}

		// ===========================================================================================================
		public void Close()
		{
			var port = _port;
			// _port is cleared before the lock is taken. This stops the watcher and new reads from
			// picking up this port while Close waits for a read in progress.
			_port = null;
			try
			{
				// sonst liest ein wartender Empfänger vom nächsten Port, der denselben Dateideskriptor erhält
				lock (_lesesperre)
				{
					if (port != null)
						port.Close();
				}
			}
			catch
			{
			}
		}

		// ===========================================================================================================
		public bool IsOpen()
		{
			var port = _port;
			return ((port != null) && port.IsOpen);
		}

		// ===========================================================================================================
		public void Send(ref byte[] buffer, int count)
		{
			try
			{
				// Every failure is swallowed, including the NullReferenceException when no port is
				// open, so the caller never learns that nothing was sent.
				_port.Write(buffer, 0, count);
			}
			catch
			{
			}
		}

		// ===========================================================================================================
		// Liest eine mit CR LF abgeschlossene Zeile; liefert die Anzahl Zeichen plus eins, 0 bei Timeout
		public int ReadLine(ref string line)
		{
			var zeile = new StringBuilder();
			line = "";
			while (true)
			{
				int b = Read();
				if (b == -1)
					return (0);
				if ((b == 10) && (zeile.Length > 0) && (zeile[zeile.Length - 1] == '\r'))
				{
					line = zeile.ToString(0, zeile.Length - 1);
					// The +1 lets an empty line distinguish itself from a timeout. For example,
					// bytes 'O','K',13,10 give "OK" and return 3, while a bare CR LF gives "" and
					// returns 1.
					return (line.Length + 1);
				}

				zeile.Append((char)b);
			}
		}

		// ===========================================================================================================
		// Liest genau count Bytes; -1 bei Timeout
		public int Read(ref byte[] buffer, int count)
		{
			for (int i = 0; i < count; i++)
			{
				int b = Read();
				if (b == -1)
					return (-1);
				buffer[i] = (byte)b;
			}

			return (count);
		}

		// ===========================================================================================================
		// Ein Empfänger liest nur von dem Port, für den er aufgerufen wurde, nie von einem neu geöffneten
		public int Read()
		{
			try
			{
				var port = (Thread.CurrentThread == _waechter) ? _handlerPort : _port;
				// The lock is held across the blocking ReadByte, so Close can wait up to the read
				// timeout, which is 500 or 1500 ms.
				lock (_lesesperre)
				{
					return (port.ReadByte());
				}
			}
			catch
			{
				return (-1);
			}
		}

		// ===========================================================================================================
		// Verwirft nur empfangene Daten, nie noch nicht gesendete
		public void Flush()
		{
			try
			{
				_port.DiscardInBuffer();
			}
			catch
			{
			}
		}

		// ===========================================================================================================
		public void AddReceivedCallback(SerialDataReceivedEventHandler handler)
		{
			lock (_sperre)
			{
				_empfaenger.Add(handler);
			}
		}

		// ===========================================================================================================
		public void RemoveReceivedCallback(SerialDataReceivedEventHandler handler)
		{
			lock (_sperre)
			{
				_empfaenger.Remove(handler);
			}
		}

		// ===========================================================================================================
		private void Ueberwachen()
		{
			while (true)
			{
				SerialDataReceivedEventHandler[] empfaenger;
				lock (_sperre)
				{
					empfaenger = _empfaenger.ToArray();
				}

				bool datenDa = false;
				var port = _port;
				try
				{
					// BytesToRead throws once the port has been closed under this thread. The
					// catch keeps datenDa false, so the loop just sleeps.
					datenDa = (port != null) && (empfaenger.Length > 0) && (port.BytesToRead > 0);
				}
				catch
				{
				}

				if (!datenDa)
				{
					Thread.Sleep(20);
					continue;
				}

				// _handlerPort is set before the callbacks run. Read on this thread then keeps
				// using this port even if _port changes meanwhile.
				_handlerPort = port;
				foreach (var handler in empfaenger)
				{
					try
					{
						// Handlers run one after another with null event arguments, and an
						// exception in one does not stop the rest. If bytes stay unread, the loop
						// calls the handlers again without sleeping.
						handler(this, null);
					}
					catch
					{
					}
				}
			}
		}
	}
}
