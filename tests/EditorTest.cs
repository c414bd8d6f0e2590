using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DalvaRen;
using PACSteuerung;
using Xunit;

// Form1's statics and TcpWithPAC's one connection are shared: the tests run one after another.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace DalvaRen.Tests
{
	/// <summary>
	/// Test helper: the controller stand-in on a folder of the test's own programs, Form1 built as
	/// Main builds it, and answers to the modal dialogs that a job opens.
	/// </summary>
	public abstract class EditorTest : IDisposable
	{
		private static Steuerung steuerung;
		private readonly string Ordner = Path.Combine(Path.GetTempPath(), "DalvaRenTest" + Guid.NewGuid().ToString("N"));
		private static readonly List<Exception> Fehler = new List<Exception>();
		protected Steuerung Steuerung;
		protected Form1 Editor;

		protected EditorTest()
		{
			Directory.CreateDirectory(Ordner);
			File.WriteAllText(Path.Combine(Ordner, "KONTUR.PNC"), "N10 X(10)\nN20 Y(20) ; Länge\nN30 X(0)\n");
			File.WriteAllText(Path.Combine(Ordner, "BOHREN.PNC"), "N10 Z(-5)\r\n");
			File.WriteAllText(Path.Combine(Ordner, "MELDUNG.PTX"), "Start\n");
			File.WriteAllText(Path.Combine(Ordner, "ABLAUF.PAB"), "REF(X)\n");
			// 32000 characters as stored, and 31000 that grow to 32000 when each CR gets its LF
			File.WriteAllText(Path.Combine(Ordner, "GROSS.PNX"), new string('X', Form1.MAX_ANZAHL_ZEICHEN_TEXTBOX));
			File.WriteAllText(Path.Combine(Ordner, "LANG.PNX"), string.Concat(Enumerable.Repeat(new string('Y', 30) + "\n", 1000)));
			if (steuerung == null)
			{
				steuerung = new Steuerung();
				steuerung.Starte();
			}
			Steuerung = steuerung;
			Steuerung.LadeProgramme(Ordner);

			Form1.ProgrammNummerAusgwaehlt = -1;
			Form1.bTextVeraendert = false;
			Form1.VerwendeInputPanel = true;
			Form1.BedienerSprache = Form1.SprachenType.DEUTSCH;
			Form1.DefinitionPACProgrammType = Form1.PACProgrammType.ALLE;
			Fehler.Clear();
			Application.ThreadException += Merke;
		}

		public void Dispose()
		{
			Application.ThreadException -= Merke;
			if (Editor != null)
				Editor.Dispose();
			Directory.Delete(Ordner, true);
			Assert.Empty(Fehler);
		}

		private static void Merke(object sender, ThreadExceptionEventArgs e)
		{
			Fehler.Add(e.Exception);
		}

		// Wie Main: CommandLine zuerst, dann das Form; wartet auf die Antwort der Versionsabfrage.
		protected void Starte(params string[] argumente)
		{
			Form1.CommandLine = argumente;
			Editor = new Form1();
			Editor.Show();
			Warte(() => !Feld<Label>(Editor, "label_WarteAufVerbindung").Visible);
		}

		protected static void Warte(Func<bool> bedingung)
		{
			Stopwatch uhr = Stopwatch.StartNew();
			while (!bedingung() && uhr.ElapsedMilliseconds < 10000)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
			Assert.True(bedingung());
		}

		protected static T Feld<T>(object objekt, string name)
		{
			for (Type typ = objekt.GetType(); typ != null; typ = typ.BaseType)
			{
				FieldInfo feld = typ.GetField(name, BindingFlags.NonPublic | BindingFlags.Instance);
				if (feld != null)
					return (T) feld.GetValue(objekt);
			}
			throw new ArgumentException(name);
		}

		protected MenuItem Menue(string name)
		{
			return Feld<MenuItem>(Editor, name);
		}

		// Die Textbox, die für den DisplayType sichtbar ist und gesendet wird
		protected TextBox Textbox
		{
			get { return Feld<TextBox>(Editor, Form1.DisplayType == Form1.EnumDisplayType.TP35 ? "textBoxTP35" : "textBoxTP70"); }
		}

		protected string Statuszeile
		{
			get { return Feld<StatusBar>(Editor, "statusBar").Text; }
		}

		protected static (string, Action<Form>) Klick(string dialog, string knopf)
		{
			return (dialog, f => Feld<Button>(f, knopf).PerformClick());
		}

		protected static (string, Action<Form>) Waehle(string programm)
		{
			return ("Form_OeffnenProgramm", f =>
			{
				Feld<ListBox>(f, "listBox_PacProgramme").SelectedItem = programm;
				Feld<Button>(f, "button_Oeffnen").PerformClick();
			});
		}

		protected void Oeffne(string programm)
		{
			Beantworte(Menue("menuItem_DateiOeffnen").PerformClick, Waehle(programm));
			Assert.Equal(programm, Form1.PACVerzeichnis[Form1.ProgrammNummerAusgwaehlt].NameMitType);
		}

		/// <summary>
		/// Runs the job and answers the modal dialogs that it opens, one step a dialog in order: the
		/// dialog's class and what to do with it. Returns each dialog's title and control texts.
		/// A dialog that no step expects is cancelled after 20 s, and the test fails.
		/// </summary>
		protected static List<string> Beantworte(Action job, params (string Dialog, Action<Form> Antwort)[] schritte)
		{
			List<string> gesehen = new List<string>();
			List<Form> beantwortet = new List<Form>();
			Stopwatch uhr = Stopwatch.StartNew();
			using (System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer())
			{
				timer.Interval = 50;
				timer.Tick += delegate
				{
					foreach (Form dialog in new List<Form>(Enumerable.Cast<Form>(Application.OpenForms)))
					{
						if (!dialog.Modal || !dialog.Visible || beantwortet.Contains(dialog))
							continue;
						if (gesehen.Count < schritte.Length && dialog.GetType().Name == schritte[gesehen.Count].Dialog)
						{
							Action<Form> antwort = schritte[gesehen.Count].Antwort;
							gesehen.Add(Texte(dialog));
							beantwortet.Add(dialog);
							// after this tick, so that a dialog opened by the answer gets its own ticks
							dialog.BeginInvoke((MethodInvoker) delegate
							{
								try
								{
									antwort(dialog);
									// still open, as after a message of its own: the next step may answer it again
									if (dialog.DialogResult == DialogResult.None)
										beantwortet.Remove(dialog);
								}
								catch (Exception e) { Fehler.Add(e); dialog.DialogResult = DialogResult.Cancel; }
							});
						}
						else if (uhr.ElapsedMilliseconds > 20000)
							dialog.DialogResult = DialogResult.Cancel;
					}
				};
				timer.Start();
				job();
			}
			Assert.Equal(schritte.Length, gesehen.Count);
			return gesehen;
		}

		private static string Texte(Control control)
		{
			string texte = control.Text;
			foreach (Control kind in control.Controls)
				texte += "|" + Texte(kind);
			return texte;
		}
	}
}
