using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using DalvaRen;
using Microsoft.WindowsCE.Forms;
using Xunit;

namespace DalvaRen.Tests
{
	public class EditorJobTests : EditorTest
	{
		private const string Kontur = "N10 X(10)\r\nN20 Y(20) ; Länge\r\nN30 X(0)\r\n";

		[Fact]
		public void Start_VersionsantwortGibtDateimenueFrei()
		{
			Starte("DE", "PAC");

			Assert.Equal("Editor V" + Form1.Version, Editor.Text);
			Assert.True(Menue("menuItem_DateiOeffnen").Enabled);
			Assert.True(Menue("menuItem_DateiSchliessen").Enabled);
			Assert.True(Menue("menuItem_DateiSpeichern").Enabled);
			Assert.Equal(new[] { "Datei", "Bearbeiten", "Ansicht", "Option", "Hilfe" }, MenueTexte());
		}

		[Fact]
		public void Start_EN_GibtEnglischeMenues()
		{
			Starte("EN");

			Assert.Equal(new[] { "File", "Edit", "View", "Option", "Help" }, MenueTexte());
		}

		/// <summary>
		/// Captions of the top-level menu items, in menu order.
		/// </summary>
		private List<string> MenueTexte()
		{
			List<string> texte = new List<string>();
			foreach (MenuItem item in Editor.Menu.MenuItems)
				texte.Add(item.Text);
			return texte;
		}

		[Fact]
		public void Oeffnen_TypArgumentFiltert_ListeSortiert_TextMitCRLF()
		{
			Starte("DE", "PNC");
			List<object> liste = null;
			bool filterWaehlbar = true;

			// The step records the list and the filter state, then reuses Waehle's action on the
			// same dialog to open the program.
			Beantworte(Menue("menuItem_DateiOeffnen").PerformClick, ("Form_OeffnenProgramm", f =>
			{
				liste = new List<object>(Enumerable.Cast<object>(Feld<ListBox>(f, "listBox_PacProgramme").Items));
				filterWaehlbar = Feld<ComboBox>(f, "comboBox_ProgrammTypen").Enabled;
				Waehle("KONTUR.PNC").Item2(f);
			}));

			// The "PNC" argument leaves only the two .PNC programs, listed in sorted order, and
			// locks the type filter.
			Assert.Equal(new object[] { "BOHREN.PNC", "KONTUR.PNC" }, liste);
			Assert.False(filterWaehlbar);
			Assert.Equal(Kontur, Textbox.Text);
			Assert.Contains("KONTUR.PNC", Statuszeile);
			// Loading a program does not mark the text as changed.
			Assert.False(Form1.bTextVeraendert);
		}

		[Fact]
		public void Oeffnen_AbGrenzeZeichen_WirdAbgewiesen()
		{
			Starte("DE", "PAC");

			// by the directory's count, and by the length after loading
			foreach (string programm in new[] { "GROSS.PNX", "LANG.PNX" })
			{
				// GROSS holds 32000 characters in the directory; LANG holds 1000 lines of 31 =
				// 31000 and reaches 32000 once each CR gets its LF, so both are refused with the
				// same message.
				List<string> gesehen = Beantworte(Menue("menuItem_DateiOeffnen").PerformClick,
					Waehle(programm), Klick("Form_MessageBoxOK", "button_Yes"));

				Assert.Equal("die Datei ist zu groß|(Dateigröße = 32000) > 32000|OK", gesehen[1]);
				Assert.Equal(-1, Form1.ProgrammNummerAusgwaehlt);
				Assert.Equal("", Textbox.Text);
			}
		}

		[Fact]
		public void Oeffnen_OhneAuswahl_MeldetKeinProgramm()
		{
			Starte("DE", "PAC");

			// With no selection the open dialog stays open after the message, so a third step
			// answers it again and cancels it.
			List<string> gesehen = Beantworte(Menue("menuItem_DateiOeffnen").PerformClick,
				("Form_OeffnenProgramm", f => Feld<Button>(f, "button_Oeffnen").PerformClick()),
				Klick("Form_MessageBoxOK", "button_Yes"),
				Klick("Form_OeffnenProgramm", "button_Abbrechen"));

			Assert.StartsWith("Editor|Kein Programm ausgewählt", gesehen[1]);
			Assert.Equal(-1, Form1.ProgrammNummerAusgwaehlt);
		}

		[Fact]
		public void Speichern_GeaenderterTextStehtInDerSteuerung()
		{
			Starte("DE", "PAC");
			Oeffne("KONTUR.PNC");
			Textbox.Text = "N10 X(11)\r\nN20 Y(20)\r\n";

			List<string> gesehen = Beantworte(Menue("menuItem_DateiSpeichern").PerformClick, Klick("Form_MessageBoxYesNo", "button_Yes"));

			// Control texts follow Controls order: label, No, then Yes.
			Assert.Equal("Programm speichern|KONTUR.PNC|Nein|Ja", gesehen[0]);
			// The editor sends CR line ends; CR LF from the textbox arrives as CR only.
			Assert.Equal("N10 X(11)\rN20 Y(20)\r", Steuerung.Programme["KONTUR.PNC"]);
			Assert.False(Form1.bTextVeraendert);
		}

		[Fact]
		public void Speichern_KlammernUngepaart_SyntaxfehlerUndProgrammGeloescht()
		{
			Starte("DE", "PAC");
			Oeffne("KONTUR.PNC");
			Textbox.Text = "N10 X(10)\r\nN20 Y(20\r\n";

			List<string> gesehen = Beantworte(Menue("menuItem_DateiSpeichern").PerformClick,
				Klick("Form_MessageBoxYesNo", "button_Yes"),
				Klick("Form_AusgabeSyntaxFehlerMeldung", "button_OK"),
				Klick("Form_MessageBoxOK", "button_Yes"));

			Assert.Contains("KONTUR.PNC\r\n2\r\nN20 Y(20\r\n9\r\nKlammer ( nicht geschlossen", gesehen[1]);
			Assert.StartsWith("Achtung !!!|Programm ist gelöscht", gesehen[2]);
			// The program is removed before the new text is sent, and the failed send leaves it
			// removed and the text still marked changed.
			Assert.False(Steuerung.Programme.ContainsKey("KONTUR.PNC"));
			Assert.True(Form1.bTextVeraendert);
		}

		[Fact]
		public void Speichern_SteuerungAntwortetNicht_KommunikationsfehlerUndProgrammGeloescht()
		{
			Starte("DE", "PAC");
			Oeffne("KONTUR.PNC");
			(string, Action<Form>) meldung = ("MessageBoxForm", f => f.DialogResult = DialogResult.OK);
			List<string> gesehen;

			// Die Steuerung bleibt die Antworten auf Löschen und Sendebeginn schuldig.
			lock (Steuerung.Programme)
				gesehen = Beantworte(Menue("menuItem_DateiSpeichern").PerformClick,
					Klick("Form_MessageBoxYesNo", "button_Yes"), meldung, meldung,
					Klick("Form_AusgabeKommunikationsfehler", "button_OK"),
					Klick("Form_MessageBoxOK", "button_Yes"));

			Assert.StartsWith("mache Kommando", gesehen[1]);
			Assert.Contains("Kommandofehler = -1", gesehen[3]);
			Assert.StartsWith("Achtung !!!|Programm ist gelöscht", gesehen[4]);
			Assert.True(Form1.bTextVeraendert);
		}

		[Fact]
		public void Schliessen_FragtNachSpeichern_LeertDenEditor()
		{
			Starte("DE", "PAC");
			Oeffne("KONTUR.PNC");
			Textbox.Text = "geändert";

			List<string> gesehen = Beantworte(Menue("menuItem_DateiSchliessen").PerformClick,
				Klick("Form_MessageBoxYesNo", "button_Yes"),
				Klick("Form_MessageBoxYesNoCancel", "button_No"));

			Assert.StartsWith("Programm verändert, speichern|KONTUR.PNC", gesehen[1]);
			Assert.Equal("", Textbox.Text);
			Assert.Equal(-1, Form1.ProgrammNummerAusgwaehlt);
			Assert.Equal(Kontur.Replace("\r\n", "\r"), Steuerung.Programme["KONTUR.PNC"]);
		}

		[Fact]
		public void Beenden_EN_FragtUndSchliesstDasForm()
		{
			Starte("EN", "PAC");

			List<string> gesehen = Beantworte(Menue("menuItem_DateiBeenden").PerformClick, Klick("Form_MessageBoxYesNo", "button_Yes"));

			// English texts: title, question, then the No and Yes buttons.
			Assert.Equal("Editor|leave|No|Yes", gesehen[0]);
			Assert.True(Editor.IsDisposed);
		}

		[Fact]
		public void RueckgaengigAlles_LaedtDenOriginaltext()
		{
			Starte("DE", "PAC");
			Oeffne("KONTUR.PNC");
			Textbox.Text = "geändert";

			Beantworte(Menue("menuItem_RueckgaengigAlles").PerformClick, Klick("Form_MessageBoxYesNo", "button_Yes"));

			Assert.Equal(Kontur, Textbox.Text);
		}

		[Fact]
		public void Statuszeile_ZeigtZeileUndAenderung()
		{
			Starte("DE", "PAC");
			Oeffne("KONTUR.PNC");

			Textbox.SelectionStart = Kontur.IndexOf("N30");
			// The status bar shows the cursor's line; Warte pumps messages until the text matches
			// or 10 s pass.
			Warte(() => Statuszeile == " 3       KONTUR.PNC");
			// direkt vor dem Zeilenende bleibt die Zeile
			Textbox.SelectionStart = Kontur.IndexOf("\r\nN30");
			Warte(() => Statuszeile == " 2       KONTUR.PNC");
			Textbox.Text = Kontur + "N40";
			// Changing the text adds the "*" mark.
			Warte(() => Statuszeile.EndsWith("   *   KONTUR.PNC"));
		}

		[Fact]
		public void InputPanel_KommtNachDialogNurWiederWennEin()
		{
			Starte("DE", "PAC");
			Oeffne("KONTUR.PNC");
			InputPanel panel = Feld<InputPanel>(Editor, "inputPanel1");
			Assert.True(panel.Enabled);
			bool imDialog = true;
			(string, Action<Form>) nein = ("Form_MessageBoxYesNo", f =>
			{
				// Records whether the panel is enabled while the dialog is showing.
				imDialog = panel.Enabled;
				Feld<Button>(f, "button_No").PerformClick();
			});

			Menue("menuItem_AnsichtInputPanelAus").PerformClick();
			Beantworte(Menue("menuItem_DateiSpeichern").PerformClick, nein);
			Assert.False(imDialog);
			// After the dialog the panel comes back only if it was switched on through the menu.
			Assert.False(panel.Enabled);

			Menue("menuItem_AnsichtInputPanelEin").PerformClick();
			Beantworte(Menue("menuItem_DateiSpeichern").PerformClick, nein);
			Assert.False(imDialog);
			Assert.True(panel.Enabled);
		}

		[Fact]
		public void Info_ZeigtEditorUndVersion()
		{
			Starte("DE", "PAC");

			List<string> gesehen = Beantworte(Menue("menuItem_HilfeInfo").PerformClick, Klick("Form_About", "button_Yes"));

			// Form_About supplies the same text for title and info line, and its single button
			// reads "OK".
			Assert.Equal("Info|Editor V" + Form1.Version + "|OK", gesehen[0]);
		}

		[Fact]
		public void Tastatur_Deutsch_FuehrtHilfsprogrammAusUndSchliesst()
		{
			Starte("DE", "PAC");

			// Passes when the dialog is answered and no exception reaches
			// Application.ThreadException.
			Beantworte(Menue("menuItem_OptionTastatur").PerformClick, Klick("Form_ExterneTastaturAufDeutschEnglisch", "button_Deutsch"));
		}
	}
}
