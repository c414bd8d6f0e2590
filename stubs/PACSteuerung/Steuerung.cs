// Stand-in for the robot controller (PAC), a device that this project does not rebuild. It
// answers the editor's telegrams on 127.0.0.1 port 11000 and keeps its programs in memory; the
// only syntax it checks is that the round brackets of each line pair up.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;

namespace PACSteuerung
{
	public class Steuerung
	{
		public const int Port = 11000;
		public const int Fertig = 0;
		public const int Syntaxfehler = 81;
		// Unbekanntes Kommando oder unbekannter Programmname
		public const int Unbekannt = 99;
		public const string VersionsText = "PAC-Steuerung Stand-in 1.0";

		private const char SOH = '\u0001', STX = '\u0002', ETX = '\u0003', EOT = '\u0004';

		// Programmname mit Typ -> Text, jede Zeile mit CR beendet
		public readonly Dictionary<string, string> Programme = new Dictionary<string, string>();
		private string NameFuerSenden;
		private string SyntaxFehlerText = "";

		public static void Main(string[] args)
		{
			Steuerung steuerung = new Steuerung();
			steuerung.LadeProgramme(args.Length > 0 ? args[0] : Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Programme"));
			steuerung.Starte();
			Console.WriteLine("PAC-Steuerung (Stand-in) auf 127.0.0.1:" + Port + ", " + steuerung.Programme.Count + " Programme");
			Thread.Sleep(Timeout.Infinite);
		}

		// Liest die Programme eines Ordners; LF und CR LF werden zu CR.
		public void LadeProgramme(string ordner)
		{
			lock (Programme)
			{
				Programme.Clear();
				foreach (string datei in Directory.GetFiles(ordner))
					Programme[Path.GetFileName(datei)] = File.ReadAllText(datei).Replace("\r\n", "\r").Replace('\n', '\r');
			}
		}

		// Nimmt Verbindungen an; jede wird in einem eigenen Thread bedient.
		public void Starte()
		{
			TcpListener listener = new TcpListener(IPAddress.Loopback, Port);
			listener.Start();
			Thread annehmen = new Thread(() =>
			{
				while (true)
				{
					TcpClient client = listener.AcceptTcpClient();
					Thread bedienen = new Thread(() => Bediene(client));
					bedienen.IsBackground = true;
					bedienen.Start();
				}
			});
			annehmen.IsBackground = true;
			annehmen.Start();
		}

		// Liest jedes Telegramm bis EOT und beantwortet es in zwei Teilen: SOH, Code und STX, nach
		// einer kurzen Pause der Rest. So kommt die Antwort wie über ein Netz in mehreren
		// TCP-Segmenten an. Jedes Zeichen ist ein Byte (ISO 8859-1), in beiden Richtungen.
		private void Bediene(TcpClient client)
		{
			using (client)
			{
				NetworkStream stream = client.GetStream();
				BufferedStream lesen = new BufferedStream(stream);
				StringBuilder telegramm = new StringBuilder();
				int zeichen;
				try
				{
					while ((zeichen = lesen.ReadByte()) >= 0)
					{
						if (zeichen != EOT)
						{
							telegramm.Append((char) zeichen);
							continue;
						}
						byte[] antwort = Encoding.GetEncoding(28591).GetBytes(Beantworte(telegramm.ToString()));
						stream.Write(antwort, 0, 6);
						Thread.Sleep(50);
						stream.Write(antwort, 6, antwort.Length - 6);
						telegramm.Length = 0;
					}
				}
				catch (IOException)
				{
					// Der Editor hat die Verbindung getrennt.
				}
			}
		}

		// Telegramm: SOH, 4 Zeichen Kommando, STX, Daten, ETX, "00" (EOT ist schon abgetrennt)
		private string Beantworte(string telegramm)
		{
			string kommando = telegramm.Length >= 6 ? telegramm.Substring(1, 4) : "";
			int ende = telegramm.LastIndexOf(ETX);
			string daten = ende >= 6 ? telegramm.Substring(6, ende - 6) : "";
			string text;

			lock (Programme)
			{
				switch (kommando)
				{
					case "1000":
						return Antwort(Fertig, VersionsText);
					case "1103":
						List<string> verzeichnis = new List<string>();
						foreach (KeyValuePair<string, string> programm in Programme)
							verzeichnis.Add(programm.Key + ",0," + AnzahlZeilen(programm.Value) + "," + programm.Value.Length);
						return Antwort(Fertig, string.Join(";", verzeichnis.ToArray()));
					case "1101":
						if (Programme.TryGetValue(daten, out text))
							return Antwort(Fertig, text);
						return Antwort(Unbekannt, "");
					case "0102":
						return Antwort(Programme.Remove(daten) ? Fertig : Unbekannt, "");
					case "0100":
						NameFuerSenden = daten;
						return Antwort(Fertig, "");
					case "0101":
						if (NameFuerSenden == null)
							return Antwort(Unbekannt, "");
						SyntaxFehlerText = PruefeKlammern(NameFuerSenden, daten);
						if (SyntaxFehlerText.Length > 0)
							return Antwort(Syntaxfehler, "");
						Programme[NameFuerSenden] = daten;
						return Antwort(Fertig, "");
					case "1104":
						return Antwort(Fertig, SyntaxFehlerText);
					default:
						return Antwort(Unbekannt, "");
				}
			}
		}

		// Antwort: SOH, Rückgabecode, STX, Daten, ETX, "00", EOT. Der Editor liest die vier
		// Stellen des Codes als Hex-Nibbles (TcpWithPAC.GetCmdQuittung): 81 geht als "0051".
		private static string Antwort(int code, string daten)
		{
			return SOH + code.ToString("X4") + STX + daten + ETX + "00" + EOT;
		}

		private static int AnzahlZeilen(string text)
		{
			int zeilen = text.Split('\r').Length;
			return text.Length == 0 || text.EndsWith("\r") ? zeilen - 1 : zeilen;
		}

		// Leer, wenn die runden Klammern jeder Zeile paarig sind; sonst die fünf Zeilen der
		// Syntaxfehlermeldung: Programm, Zeilennummer, Zeilentext, Fehlerstelle, Fehlertext.
		private static string PruefeKlammern(string name, string text)
		{
			string[] zeilen = text.Split('\r');
			for (int nummer = 0; nummer < zeilen.Length; nummer++)
			{
				string zeile = zeilen[nummer];
				int offen = 0;
				for (int stelle = 0; stelle < zeile.Length; stelle++)
				{
					if (zeile[stelle] == '(')
						offen++;
					else if (zeile[stelle] == ')' && --offen < 0)
						return SyntaxFehler(name, nummer + 1, zeile, stelle + 1, "Klammer ) ohne (");
				}
				if (offen > 0)
					return SyntaxFehler(name, nummer + 1, zeile, zeile.Length + 1, "Klammer ( nicht geschlossen");
			}
			return "";
		}

		private static string SyntaxFehler(string name, int nummer, string zeile, int stelle, string fehlertext)
		{
			return name + "\r\n" + nummer + "\r\n" + zeile + "\r\n" + stelle + "\r\n" + fehlertext;
		}
	}
}
