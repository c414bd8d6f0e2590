using System;
using System.IO;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using System.Net.Sockets;
using System.Net;
using System.Text;
using DalvaRen;

namespace DalvaRen
{
	class TcpWithPAC
	{
		public static byte[] ByteBuffer = new byte[501000];	// Buffer in dem die zu sendenden Zeichen gehalten werden
        		public static char[] CharBuffer = new char[501000];	// Buffer in dem die zu sendenden Zeichen gehalten werden

        		public static char[] DateiBuffer = new char[501000];
		public static int DateiBufferAnzahlZeichen = 0;

		private const int MAX_PROGRAMM_LAENGE = 500000;		// Maximale Programmlänge in Speicherstellen
		private const int MAX_WARTEZEIT_ANTWORT = 10000;	// Millisekunden ohne Zeichen von der Steuerung, dann Fehler

		//----------------------------------------------------------------------
		//	WIN32 nur übergangsweise vorhanden für den PPC bzw TP105
		//
		//	damit ist die Ansterung der Fähigkeiten des PPC möglich
		//----------------------------------------------------------------------
		private const string  WinPAC_CmdSendeVersionsInfo_1000 = "\u00011000\u0002\u000300\u0004";   // Sendekommando bekomme Versionsinfo
		private const string WinPAC_CmdInitSendeProgramm_0100 = "\u00010100\u0002"; // Sendekommando wird erst später ausgewertet
		private const string WinPAC_CmdSendeProgramm_0101 = "\u00010100\u0002"; // Sendekommando trägt die 2 die Zeichenkette ein wird erst später bearbeitet
		private const string WinPAC_CmdHoleProgramm_1101 = "\u00011101\u0002"; 
		private const string WinPAC_CmdLoescheProgramm_0102 = "\u00010102\u0002"; 
		private const string WinPAC_CmdGetProgrammVerszeichnis_1103 =  "\u00011103\u0002\u000300\u0004";
		private const string WinPAC_CmdSendeSyntaxFehlerString_1104 = "\u00011104\u0002\u000300\u0004";
		private const string WinPAC_CmdGetStatus_190B =  "";   // Sendekommando bekomme Status
		private const string WinPAC_CmdSetDownlaodUngueltig_1101 =  "";

		public static string Senden;
		public static string Empfangen;
		public static int lCmdQuittung;
        public static int lQuittungsWert;
        public static string StringQuittung;

		//----------------------------------------------------------------------
		//	WIN32	-> Verbindung vom PPC zum PAC Programmieren
		//----------------------------------------------------------------------
		private static TcpClient tcpPAC;
		private static Stream tcpStream;
		private static IPAddress  ipAdresse;

		public static bool Verbinde(System.Net.IPAddress AdresseIP)
		{
			 // IP-Adresse wird für Tcp/IP benötigt
			 ipAdresse = AdresseIP;
			
			 //  Verbindung zur Zielsteuerung aufnehmen Client erzeugen
			 try
			 {
				 if (tcpPAC != null) tcpPAC.Close ();			// vorherige Verbindung freigeben
				 tcpPAC = new TcpClient();
				 tcpPAC.SendBufferSize = MAX_PROGRAMM_LAENGE + 10000;
				 tcpPAC.ReceiveTimeout = MAX_WARTEZEIT_ANTWORT;		// Read wartet nicht unbegrenzt
				 tcpPAC.Connect (AdresseIP, 11000); // Verbinde zur Steuerung auf Port 11000
				 tcpStream = tcpPAC.GetStream();
				 return true;
                } 
		    catch (ArgumentNullException argNullEx)
			    {
                    switch (Form1.BedienerSprache)
                    {
                        case Form1.SprachenType.DEUTSCH:
                            System.Windows.Forms.MessageBox.Show(argNullEx.Message, "Fehler: Verbinde mit PAC");
                            break;

                        case Form1.SprachenType.ENGLISCH:
                        default:
                            System.Windows.Forms.MessageBox.Show(argNullEx.Message, "Error: connect with PAC");
                            break;
                    }
                    return false;
			    }
			    catch (SocketException socketEx)
			    {
				    tcpPAC.Close ();
                    switch (Form1.BedienerSprache)
                    {
                        case Form1.SprachenType.DEUTSCH:
                            System.Windows.Forms.MessageBox.Show(socketEx.Message, "Fehler: Verbinde mit PAC");
                            break;

                        case Form1.SprachenType.ENGLISCH:
                        default:
                            System.Windows.Forms.MessageBox.Show(socketEx.Message, "Error: connect with PAC");
                            break;
                    }
                    return false;
                }
			    catch (ObjectDisposedException objectDisposedEx)
			    {
                    switch (Form1.BedienerSprache)
                    {
                        case Form1.SprachenType.DEUTSCH:
                            System.Windows.Forms.MessageBox.Show(objectDisposedEx.Message, "Fehler: Verbinde mit PAC");
                            break;

                        case Form1.SprachenType.ENGLISCH:
                        default:
                            System.Windows.Forms.MessageBox.Show(objectDisposedEx.Message, "Error: connect with PAC");
                            break;
                    }
                    return false;
		    }
        }

		public static bool Trenne ()
		{
			tcpPAC.Close ();
			return true;
		}


		// Benötigt Text in Empfangen <=== 'C'
		static private int GetCmdQuittung ()
		{
			int Quittung = 0;
			int zStelle;

			zStelle = Empfangen[1] & 0x0f;
			Quittung = Quittung + (zStelle << 12);
			zStelle = Empfangen[2] & 0x0f;
			Quittung = Quittung + (zStelle << 8);
			zStelle = Empfangen[3] & 0x0f;
			Quittung = Quittung + (zStelle << 4);
			zStelle = Empfangen[4] & 0x0f;
			Quittung = Quittung + zStelle;

			return Quittung;
		}

		// Benötigt Text in Empfangen <=== '@'+"123456789"
		static private int MacheSendeUndEmpfangStandartCmd()
		{
			int index;
			int Laenge = 0;
			bool Ende = false;
			Encoding objLatin1 = Encoding.GetEncoding (28591);	// ein Byte je Zeichen, wie gesendet

			Empfangen = "";

			try
			{
				CharBuffer = Senden.ToCharArray();						// Senden String in Sendebuffer

				for (index = 0; index < CharBuffer.Length; index++)		
					ByteBuffer[index] = (byte) CharBuffer[index];	

				ByteBuffer[CharBuffer.Length] = 0;						// Endbyte anhängen

				tcpStream.Write (ByteBuffer,0,CharBuffer.Length);		// Sende bis zum angezeigten Ende

            	while (!Ende)
				{
					// Read wartet auf Zeichen, höchstens MAX_WARTEZEIT_ANTWORT
					Laenge = tcpStream.Read (ByteBuffer, 0, MAX_PROGRAMM_LAENGE);	// Lese alle vorhandenden Zeichen
					Empfangen = Empfangen + objLatin1.GetString (ByteBuffer, 0, Laenge);
					// Die Antwort kann in Teilen ankommen und endet mit EOT; 0 Zeichen: Verbindung getrennt
					if ((Laenge == 0) || (Empfangen.IndexOf ((char) 0x04, 0) >= 0))
						Ende = true;
				}
				
				lCmdQuittung = GetCmdQuittung ();
            }

			catch (Exception Excep)
			{
				lCmdQuittung = -1;		// keine Quittung der Steuerung
                switch (Form1.BedienerSprache)
                {
                    case Form1.SprachenType.DEUTSCH:
                        MessageBox.Show(Excep.Message, "mache Kommando", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                        break;

                    case Form1.SprachenType.ENGLISCH:
                    default:
                        MessageBox.Show(Excep.Message, "do command", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                        break;
                }
            }
			return lCmdQuittung;
		}

		// Benötigt Text in QuittungsWert <=== 'P'
		static private int GetIntQuittungsWert ()
		{
			int Zahl = 0;
			int zStelle;

			zStelle = Empfangen[6] & 0x0f;
			Zahl = Zahl + (zStelle << 28);
			zStelle = Empfangen[7] & 0x0f;
			Zahl = Zahl + (zStelle << 24);
			zStelle = Empfangen[8] & 0x0f;
			Zahl = Zahl + (zStelle << 20);
			zStelle = Empfangen[9] & 0x0f;
			Zahl = Zahl + (zStelle << 16);
			zStelle = Empfangen[10] &0x0f;
			Zahl = Zahl + (zStelle << 12);
			zStelle = Empfangen[11] & 0x0f;
			Zahl = Zahl + (zStelle << 8);
			zStelle = Empfangen[12] & 0x0f;
			Zahl = Zahl + (zStelle << 4);
			zStelle = Empfangen[13] & 0x0f;
			Zahl = Zahl + zStelle;

			lQuittungsWert = Zahl;

			return Zahl;
		}

		// Benötigt Text in Empfangen <=== ASCII-Text
		static private int GetStringQuittung ()
		{
			int		zStelle;

			zStelle = Empfangen.IndexOf ((char) 0x03, 0);
            StringQuittung = "";
			if (zStelle >= 0)
                StringQuittung = Empfangen.Substring (0 + 6, zStelle - 6);

			return 0;
		}

		// Kopiert den Text zwischen <STX> und <ETX> nach StringQuittung
		static private int KopiereProgrammNachDateiBuffer ()
		{
			int		zAnfangPos, zEndePos, i;
			char	c;

			zAnfangPos = Empfangen.IndexOf ((char) 0x02, 0);				// Anfangs-Stelle ?
			zEndePos   = Empfangen.IndexOf ((char) 0x03, 0);				// Ende-Stelle ?

            StringQuittung = "";
			if ((zAnfangPos >= 0) && (zEndePos >= 0))
			{
				for (i = zAnfangPos + 1; i < zEndePos; i++)
				{
					c = Empfangen[i];
					if (c == '\r')										// 0D 0D 0A ?
					{
                        StringQuittung = StringQuittung + c;
                        StringQuittung = StringQuittung + '\n';
					}
					else
                        StringQuittung = StringQuittung + c;
				}
			}
			return 0;
		}

		// Anforderung DownloadBereich-Versionsnummern / [\r]
		// Anforderung DownloadBereich-Versionsnummern / [\r\n]
		static public int GetPACVersionsInfo ()
		{
			Senden = WinPAC_CmdSendeVersionsInfo_1000;
			
			// Macht Senden und Empfangen
			MacheSendeUndEmpfangStandartCmd ();
			
			// Kopiert Cmd in 'VersionsInfo'
			GetStringQuittung ();

			return lCmdQuittung;
		}

		// Anfrage Status der Steuerung
		static public int GetPACStatus ()
		{
			Senden = WinPAC_CmdGetStatus_190B;
			
			// Macht Senden und Empfangen
			MacheSendeUndEmpfangStandartCmd ();
			
			// Kopiert Cmd in 'QuittungsWert', wenn die Antwort lang genug ist
			if (Empfangen.Length >= 14)
				GetIntQuittungsWert ();

			return lCmdQuittung;
		}

		// Anforderung Programmverzeichnis
		static public int GetProgrammVerzeichnis ()
		{
			Senden = WinPAC_CmdGetProgrammVerszeichnis_1103;
			
			// Macht Senden und Empfangen
			MacheSendeUndEmpfangStandartCmd ();
			
			// Kopiert Cmd in 'Programmverzeichnis'
			GetStringQuittung ();

			return lCmdQuittung;
		}

		// Anforderung Syntaxfehlertext
		static public int GetSyntaxFehlerString ()
		{
			Senden = WinPAC_CmdSendeSyntaxFehlerString_1104;
			
			// Macht Senden und Empfangen
			MacheSendeUndEmpfangStandartCmd ();
			
			// Kopiert Cmd in 'StringQuittung'
			GetStringQuittung ();

			return lCmdQuittung;
		}

		// Übermittle String
		// - <STX>-<ETX> werden somit im Code mit übermittelt (Mehraufwand).
		static public int LadeProgrammAusDerPAC (string NameMitKennung)
		{
			Senden = WinPAC_CmdHoleProgramm_1101;
			Senden = Senden + NameMitKennung;
			Senden = Senden + (char) 0x03 + "00" + (char) 0x04;

			return (MacheSendeUndEmpfangStandartCmd ());		// Macht Senden und Empfangen
		}

		// Übermittle String
		// - <STX>-<ETX> werden somit im Code mit übermittelt (Mehraufwand).
		static public int LoescheProgrammInDerPAC (string NameMitKennung)
		{
			Senden = WinPAC_CmdLoescheProgramm_0102;
			Senden = Senden + NameMitKennung;
			Senden = Senden + (char) 0x03 + "00" + (char) 0x04;

			// Macht Senden und Empfangen
			MacheSendeUndEmpfangStandartCmd ();
			
			return lCmdQuittung;
		}

		// Übermittle String
		// - <STX>-<ETX> werden somit im Code mit übermittelt (Mehraufwand).
		static public int InititiereSendeProgrammAnPAC (string NameMitKennung)
		{
			Senden = WinPAC_CmdInitSendeProgramm_0100;
			Senden = Senden + NameMitKennung;
			Senden = Senden + (char) 0x03 + "00" + (char) 0x04;

			// Macht Senden und Empfangen
			MacheSendeUndEmpfangStandartCmd ();
			
			return lCmdQuittung;
		}

		// String nicht erlaubt!, Sendet DateiBüffer 1:1
		// - <STX>-<ETX> wird versucht möglichst direkt zu 
		// - behandeln.
		static public int SendeProgrammAnPAC ()
		{
			try
			{
				int index;
				int	zIndex;
				
				zIndex = 0;
				ByteBuffer[zIndex++] = (byte) 0x01;
				ByteBuffer[zIndex++] = (byte) '0';
				ByteBuffer[zIndex++] = (byte) '1';
				ByteBuffer[zIndex++] = (byte) '0';
				ByteBuffer[zIndex++] = (byte) '1';
				ByteBuffer[zIndex++] = (byte) 0x02;
				
				char c;
				
				for (index = 0; index < DateiBufferAnzahlZeichen; index++)
				{
					c = DateiBuffer[index];
					
					// Einseitiger Linefeed (Hi10h) soll nicht gesendet werden
					if (c != 0x0a)
						ByteBuffer[zIndex++] = (byte) c;
				}

				ByteBuffer[zIndex++] = (byte) 0x03;
				ByteBuffer[zIndex++] = (byte) '0';
				ByteBuffer[zIndex++] = (byte) '0';
				ByteBuffer[zIndex++] = (byte) 0x04;
				ByteBuffer[zIndex] = (byte) 0x00;

				// Es wird der tatsächliche Datenbytestream gesendet (ohne 0x00-Byte)
				tcpStream.Write (ByteBuffer, 0, zIndex);
				int Laenge = tcpStream.Read (ByteBuffer, 0, MAX_PROGRAMM_LAENGE);	// Lese alle vorhandenden Zeichen

				Encoding objLatin1 = Encoding.GetEncoding (28591);	// ein Byte je Zeichen, wie gesendet
				Empfangen = objLatin1.GetString (ByteBuffer, 0, Laenge);
				// Die Antwort kann in Teilen ankommen: weiterlesen bis EOT
				while ((Laenge > 0) && (Empfangen.IndexOf ((char) 0x04, 0) < 0))
				{
					Laenge = tcpStream.Read (ByteBuffer, 0, MAX_PROGRAMM_LAENGE);
					Empfangen = Empfangen + objLatin1.GetString (ByteBuffer, 0, Laenge);
				}
				lCmdQuittung = GetCmdQuittung ();
			}
							
			catch (Exception Excep)
			{
				lCmdQuittung = -1;		// keine Quittung der Steuerung
                switch (Form1.BedienerSprache)
                {
                    case Form1.SprachenType.DEUTSCH:
						MessageBox.Show(Excep.Message, "sende Programm an PAC", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                        break;

                    case Form1.SprachenType.ENGLISCH:
                    default:
                        MessageBox.Show(Excep.Message, "send program to PAC", MessageBoxButtons.OK, MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                        break;
                }
			}

			return lCmdQuittung;
		}
	}
}
