/*
 * A Windows CE text editor that opens, edits and writes back programs held on a controller reached
 * over TCP at the loopback address. The constructor reads the language and program type from the
 * command line, connects, and enables a one-shot timer that picks one of two text boxes to match
 * the screen height. Both boxes share static state: the selected directory index, the changed
 * flag, the caret line and the loaded original text. The open, close, save, exit and undo menu
 * handlers read and reset that state. A second timer keeps the status bar showing the caret's line
 * number.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;
using System.Net;
using System.Threading;

using Microsoft.WindowsCE.Forms;

namespace DalvaRen
{
	/// <summary>
	/// Most state is static, so Main's arguments and the directory can be reached without a Form1
	/// instance.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.MainMenu mainMenu1;
		private System.Windows.Forms.MenuItem menuItem_Datei;
		private System.Windows.Forms.MenuItem menuItem_DateiNeu;
		private System.Windows.Forms.MenuItem menuItem_DateiOeffnen;
		private System.Windows.Forms.MenuItem menuItem_DateiSchliessen;
		private System.Windows.Forms.MenuItem menuItem_DateiBeenden;
		private System.Windows.Forms.StatusBar statusBar1;
		private System.Windows.Forms.StatusBar statusBar;
		private System.Windows.Forms.TextBox textBoxTP35;
		private System.Windows.Forms.Timer timer1;
		private Microsoft.WindowsCE.Forms.InputPanel inputPanel1;
		private System.Windows.Forms.MenuItem menuItem_DateiSpeichern;
		private System.Windows.Forms.TextBox textBoxTP70;
		private System.Windows.Forms.Timer timer2;
		private System.Windows.Forms.MenuItem menuItem_Hilfe;
		private System.Windows.Forms.MenuItem menuItem_HilfeInfo;
		private System.Windows.Forms.Label label_WarteAufVerbindung;		
		private System.Windows.Forms.MenuItem menuItem_Ansicht;
		private System.Windows.Forms.MenuItem menuItem_AnsichtInputPanelEin;
		private System.Windows.Forms.MenuItem menuItem_AnsichtInputPanelAus;
		private System.Windows.Forms.ToolBar toolBar1;
		private System.Windows.Forms.MenuItem menuItem_Option;
		private System.Windows.Forms.MenuItem menuItem_OptionTastatur;
		private System.Windows.Forms.MenuItem menuItem_Bearbeiten;
		private System.Windows.Forms.MenuItem menuItem_RueckgaengigAlles;

		private TcpWithPAC PAC = new TcpWithPAC();


		#region Werte
		public const string Version = "6.23";
		/// <summary>
		/// Programs at or above this many characters are refused. The open handler checks this
		/// limit once against the directory count and again against the loaded length.
		/// </summary>
		public const  int MAX_ANZAHL_ZEICHEN_TEXTBOX = 32000;
	
		/// <summary>
		/// Both sizes are copied from the form in SetzeDisplayType, and the larger text box is
		/// sized from them.
		/// </summary>
		public static int	BildschirmGroesseWith;
		public static int	BildschirmGroesseHeight;
		
		
		
		/// <summary>
		/// The user's choice from the View menu. Handlers that close a dialog turn the input panel
		/// back on only while this is true.
		/// </summary>
		public static bool  VerwendeInputPanel = true;

		public static int PACVerzeichnisAnzahlProgramme;
		/// <summary>
		/// Indexed by ProgrammNummerAusgwaehlt. Each handler reads the entry's NameMitType for its
		/// dialogs and the status bar.
		/// </summary>
		public static PACVerzeichnisType[]  PACVerzeichnis = new PACVerzeichnisType[1000];

		/// <summary>
		/// The value -1 means no program is open. Save, close and the status timer do nothing with
		/// it while it is negative.
		/// </summary>
		public static int	     ProgrammNummerAusgwaehlt = -1;
		/// <summary>
		/// The 1-based caret line computed by timer2 and shown at the start of the status bar.
		/// Right after a load it is set to 0.
		/// </summary>
		public static int	     lZeile;
		public static int	     lSpalte;
		/// <summary>
		/// Set by every TextChanged, including changes made in code. Setting the loaded text
		/// therefore raises it too, which is why the open handler clears it afterwards.
		/// </summary>
		public static bool	     bTextVeraendert = false;
		/// <summary>
		/// The caret position from the last line count. Setting it to -1 makes the next timer2 tick
		/// recount even if the caret has not moved.
		/// </summary>
		public static	int	     lZeichenNrAlt;
		public static  SprachenType BedienerSprache = SprachenType.DEUTSCH;
		/// <summary>
		/// The text exactly as loaded. "Undo all" writes it back into both boxes.
		/// </summary>
		public static string OriginalProgramm;
		public static EnumDisplayType DisplayType;
	#endregion

	#region Strukturen
		public struct PACVerzeichnisType
		{
			public string NameMitType;
			public int    Status;
			public int    AnzahlZeilen;
			public int    AnzahlZeichen;
		};
		#endregion

	#region Enumeration
	 public enum EnumDisplayType
		{
			TP35,TP70,TP105
		};

		public enum SprachenType
		{
			DEUTSCH,
			ENGLISCH
		};
		#endregion


		/// <summary>
		/// The first argument sets the language. The second sets the program type, and any unknown
		/// value falls back to ALLE. For example, the arguments "EN PNC" give English menus and
		/// PNC.
		/// </summary>
		public	Form1()
		{
			// GetUpperBound(0) is the last index, so >= 0 means at least one argument and > 0
			// means at least two.
			if (CommandLine.GetUpperBound(0)>=0)
			{
				if (CommandLine[0] == "DE")
					BedienerSprache = SprachenType.DEUTSCH;
				if (CommandLine[0] == "EN")
					BedienerSprache = SprachenType.ENGLISCH;
			}
			if (CommandLine.GetUpperBound(0)>0)
			{
				if (CommandLine[1] == "PAC")
						DefinitionPACProgrammType = PACProgrammType.ALLE;
				else if (CommandLine[1] == "PNC")
						DefinitionPACProgrammType = PACProgrammType.PNC;
				else if (CommandLine[1] == "PTX")
						DefinitionPACProgrammType = PACProgrammType.PTX;
				else if (CommandLine[1] == "PAB")
						DefinitionPACProgrammType = PACProgrammType.PAB;
				else if (CommandLine[1] == "PNX")
						DefinitionPACProgrammType = PACProgrammType.PNX;
				else
						DefinitionPACProgrammType = PACProgrammType.ALLE;
			}
			
			
			// Must run after argument parsing and before any control is touched below.
			InitializeComponent();
			this.Text = "Editor V" + Version;

			WindowState = FormWindowState.Maximized;

			// InputPanel nicht aktiv
			inputPanel1.Enabled = false;

			// lZeichenNrAlt wird Diff bestimmung
			lZeichenNrAlt = -1;
				
				// On a successful connection timer1 is enabled, so layout and the version query
				// run on its first tick, after the form is shown and maximized.
				if (TcpWithPAC.Verbinde(IPAddress.Parse("127.0.0.1"))) 
				timer1.Enabled = true;
			else
				switch (BedienerSprache)
				{
					case SprachenType.DEUTSCH:
						MessageBox.Show("Fehler PAC.Verbinde()");
						break;
					case SprachenType.ENGLISCH:
						MessageBox.Show("Error PAC.Connect()");
						break;
				}
			// The designer sets the German texts, so only English needs overrides here.
			switch (BedienerSprache)
			{
				case SprachenType.DEUTSCH:
					break;
				case SprachenType.ENGLISCH:
					menuItem_Datei.Text			= "File";
					menuItem_DateiNeu.Text		= "New";
					menuItem_DateiOeffnen.Text	= "Open";
					menuItem_DateiSpeichern.Text= "Save";
					menuItem_DateiSchliessen.Text= "Close";
					menuItem_DateiBeenden.Text	= "Exit";
					menuItem_Hilfe.Text = "Help";
					menuItem_HilfeInfo.Text = "Info";
					menuItem_Ansicht.Text = "View";
					menuItem_AnsichtInputPanelEin.Text = "input panel on";
					menuItem_AnsichtInputPanelAus.Text = "input panel off";
					menuItem_OptionTastatur.Text = "Keyboard german /english";
					menuItem_Bearbeiten.Text = "Edit";
					menuItem_RueckgaengigAlles.Text = "Undo all";
					
					break;
			}
		}


		
	

		#region Dispose

		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#endregion

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.mainMenu1 = new System.Windows.Forms.MainMenu();
			this.menuItem_Datei = new System.Windows.Forms.MenuItem();
			this.menuItem_DateiNeu = new System.Windows.Forms.MenuItem();
			this.menuItem_DateiOeffnen = new System.Windows.Forms.MenuItem();
			this.menuItem_DateiSchliessen = new System.Windows.Forms.MenuItem();
			this.menuItem_DateiSpeichern = new System.Windows.Forms.MenuItem();
			this.menuItem_DateiBeenden = new System.Windows.Forms.MenuItem();
			this.menuItem_Bearbeiten = new System.Windows.Forms.MenuItem();
			this.menuItem_RueckgaengigAlles = new System.Windows.Forms.MenuItem();
			this.menuItem_Ansicht = new System.Windows.Forms.MenuItem();
			this.menuItem_AnsichtInputPanelEin = new System.Windows.Forms.MenuItem();
			this.menuItem_AnsichtInputPanelAus = new System.Windows.Forms.MenuItem();
			this.menuItem_Option = new System.Windows.Forms.MenuItem();
			this.menuItem_OptionTastatur = new System.Windows.Forms.MenuItem();
			this.menuItem_Hilfe = new System.Windows.Forms.MenuItem();
			this.menuItem_HilfeInfo = new System.Windows.Forms.MenuItem();
			this.statusBar1 = new System.Windows.Forms.StatusBar();
			this.statusBar = new System.Windows.Forms.StatusBar();
			this.textBoxTP35 = new System.Windows.Forms.TextBox();
			this.timer1 = new System.Windows.Forms.Timer();
			this.inputPanel1 = new Microsoft.WindowsCE.Forms.InputPanel();
			this.textBoxTP70 = new System.Windows.Forms.TextBox();
			this.timer2 = new System.Windows.Forms.Timer();
			this.label_WarteAufVerbindung = new System.Windows.Forms.Label();
			this.toolBar1 = new System.Windows.Forms.ToolBar();
			this.SuspendLayout();
			// 
			// mainMenu1
			// 
			this.mainMenu1.MenuItems.Add(this.menuItem_Datei);
			this.mainMenu1.MenuItems.Add(this.menuItem_Bearbeiten);
			this.mainMenu1.MenuItems.Add(this.menuItem_Ansicht);
			this.mainMenu1.MenuItems.Add(this.menuItem_Option);
			this.mainMenu1.MenuItems.Add(this.menuItem_Hilfe);
			// 
			// menuItem_Datei
			// 
			this.menuItem_Datei.MenuItems.Add(this.menuItem_DateiNeu);
			this.menuItem_Datei.MenuItems.Add(this.menuItem_DateiOeffnen);
			this.menuItem_Datei.MenuItems.Add(this.menuItem_DateiSchliessen);
			this.menuItem_Datei.MenuItems.Add(this.menuItem_DateiSpeichern);
			this.menuItem_Datei.MenuItems.Add(this.menuItem_DateiBeenden);
			this.menuItem_Datei.Text = "Datei";
			// 
			// menuItem_DateiNeu
			// 
			this.menuItem_DateiNeu.Enabled = false;
			this.menuItem_DateiNeu.Text = "Neu";
			// 
			// menuItem_DateiOeffnen
			// 
			this.menuItem_DateiOeffnen.Enabled = false;
			this.menuItem_DateiOeffnen.Text = "Öffnen";
			this.menuItem_DateiOeffnen.Click += new System.EventHandler(this.menuItem_DateiOeffnen_Click);
			// 
			// menuItem_DateiSchliessen
			// 
			this.menuItem_DateiSchliessen.Enabled = false;
			this.menuItem_DateiSchliessen.Text = "Schliessen";
			this.menuItem_DateiSchliessen.Click += new System.EventHandler(this.menuItem_Schliessen_Click);
			// 
			// menuItem_DateiSpeichern
			// 
			this.menuItem_DateiSpeichern.Enabled = false;
			this.menuItem_DateiSpeichern.Text = "Speichern";
			this.menuItem_DateiSpeichern.Click += new System.EventHandler(this.menuItem_DateiSpeichern_Click);
			// 
			// menuItem_DateiBeenden
			// 
			this.menuItem_DateiBeenden.Text = "Beenden";
			this.menuItem_DateiBeenden.Click += new System.EventHandler(this.menuItem_DateiBeenden_Click);
			// 
			// menuItem_Bearbeiten
			// 
			this.menuItem_Bearbeiten.MenuItems.Add(this.menuItem_RueckgaengigAlles);
			this.menuItem_Bearbeiten.Text = "Bearbeiten";
			// 
			// menuItem_RueckgaengigAlles
			// 
			this.menuItem_RueckgaengigAlles.Enabled = false;
			this.menuItem_RueckgaengigAlles.Text = "Rückgängig alles";
			this.menuItem_RueckgaengigAlles.Click += new System.EventHandler(this.menuItem_RueckgaengigAlles_Click);
			// 
			// menuItem_Ansicht
			// 
			this.menuItem_Ansicht.MenuItems.Add(this.menuItem_AnsichtInputPanelEin);
			this.menuItem_Ansicht.MenuItems.Add(this.menuItem_AnsichtInputPanelAus);
			this.menuItem_Ansicht.Text = "Ansicht";
			// 
			// menuItem_AnsichtInputPanelEin
			// 
			this.menuItem_AnsichtInputPanelEin.Text = "Input Panel ein";
			this.menuItem_AnsichtInputPanelEin.Click += new System.EventHandler(this.menuItem_AnsichtInputPanelEin_Click);
			// 
			// menuItem_AnsichtInputPanelAus
			// 
			this.menuItem_AnsichtInputPanelAus.Text = "Input Panel aus";
			this.menuItem_AnsichtInputPanelAus.Click += new System.EventHandler(this.menuItem_AnsichtInputPanelAus_Click);
			// 
			// menuItem_Option
			// 
			this.menuItem_Option.MenuItems.Add(this.menuItem_OptionTastatur);
			this.menuItem_Option.Text = "Option";
			// 
			// menuItem_OptionTastatur
			// 
			this.menuItem_OptionTastatur.Text = "Tastatur deutsch / englisch";
			this.menuItem_OptionTastatur.Click += new System.EventHandler(this.menuItem_OptionTastatur_Click);
			// 
			// menuItem_Hilfe
			// 
			this.menuItem_Hilfe.MenuItems.Add(this.menuItem_HilfeInfo);
			this.menuItem_Hilfe.Text = "Hilfe";
			// 
			// menuItem_HilfeInfo
			// 
			this.menuItem_HilfeInfo.Text = "Info";
			this.menuItem_HilfeInfo.Click += new System.EventHandler(this.menuItem_HilfeInfo_Click);
			// 
			// statusBar1
			// 
			this.statusBar1.Location = new System.Drawing.Point(0, 0);
			this.statusBar1.Name = "statusBar1";
			this.statusBar1.Text = "statusBar1";
			// 
			// statusBar
			// 
			this.statusBar.Location = new System.Drawing.Point(0, 186);
			this.statusBar.Name = "statusBar";
			this.statusBar.Size = new System.Drawing.Size(318, 24);
			this.statusBar.Text = "...";
			// 
			// textBoxTP35
			// 
			this.textBoxTP35.AcceptsReturn = true;
			this.textBoxTP35.AcceptsTab = true;
			this.textBoxTP35.Font = new System.Drawing.Font("Courier New", 8F, System.Drawing.FontStyle.Regular);
			this.textBoxTP35.Location = new System.Drawing.Point(3, 31);
			this.textBoxTP35.Multiline = true;
			this.textBoxTP35.Name = "textBoxTP35";
			this.textBoxTP35.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBoxTP35.Size = new System.Drawing.Size(312, 149);
			this.textBoxTP35.TabIndex = 1;
			this.textBoxTP35.TextChanged += new System.EventHandler(this.textBox_TextChanged);
			// 
			// timer1
			// 
			this.timer1.Enabled = true;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// textBoxTP70
			// 
			this.textBoxTP70.AcceptsReturn = true;
			this.textBoxTP70.AcceptsTab = true;
			this.textBoxTP70.Font = new System.Drawing.Font("Courier New", 10F, System.Drawing.FontStyle.Bold);
			this.textBoxTP70.Location = new System.Drawing.Point(147, 41);
			this.textBoxTP70.Multiline = true;
			this.textBoxTP70.Name = "textBoxTP70";
			this.textBoxTP70.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBoxTP70.Size = new System.Drawing.Size(100, 55);
			this.textBoxTP70.TabIndex = 3;
			this.textBoxTP70.TextChanged += new System.EventHandler(this.textBox_TextChanged);
			// 
			// timer2
			// 
			this.timer2.Enabled = true;
			this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
			// 
			// label_WarteAufVerbindung
			// 
			this.label_WarteAufVerbindung.Font = new System.Drawing.Font("Tahoma", 16F, System.Drawing.FontStyle.Bold);
			this.label_WarteAufVerbindung.Location = new System.Drawing.Point(6, 119);
			this.label_WarteAufVerbindung.Name = "label_WarteAufVerbindung";
			this.label_WarteAufVerbindung.Size = new System.Drawing.Size(289, 30);
			this.label_WarteAufVerbindung.Text = "Warte auf Verbindung";
			// 
			// toolBar1
			// 
			this.toolBar1.Name = "toolBar1";
			// 
			// Form1
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.ClientSize = new System.Drawing.Size(318, 210);
			this.ControlBox = false;
			this.Controls.Add(this.label_WarteAufVerbindung);
			this.Controls.Add(this.textBoxTP70);
			this.Controls.Add(this.textBoxTP35);
			this.Controls.Add(this.statusBar);
			this.MaximizeBox = false;
			this.Menu = this.mainMenu1;
			this.MinimizeBox = false;
			this.Name = "Form1";
			this.Text = "Editor Vx.x";
			this.Closing += new System.ComponentModel.CancelEventHandler(this.Form1_Closing);
			this.ResumeLayout(false);

		}
		#endregion
		
		//Ermitteln Displaygröße
		public void SetzeDisplayType()
		{
			// Runs from timer1 after the form is maximized, so Width and Height are the screen's
			// usable size.
			BildschirmGroesseWith  = this.Width;
			BildschirmGroesseHeight = this.Height;
	
			// The tests run from largest to smallest, so the last one that matches wins. A height
			// of 700 keeps TP35, 600 gives TP105, 480 gives TP70 and 240 gives TP35.
			DisplayType = EnumDisplayType.TP35;
			if ( this.Height <= 600)
				DisplayType = EnumDisplayType.TP105;
			if ( this.Height <= 480)
				DisplayType = EnumDisplayType.TP70;
			if ( this.Height <= 240) 
				DisplayType = EnumDisplayType.TP35;
		}
		
		//Wenn Verbindung zu PAC  
		private void timer1_Tick(object sender, System.EventArgs e)
		{
			// Turned off first so the layout and version query run exactly once.
			timer1.Enabled = false;	

			SetzeDisplayType();
			switch (DisplayType)
			{
				case EnumDisplayType.TP35: 
					textBoxTP70.Visible = false;
					textBoxTP70.Enabled = false;
					textBoxTP35.Visible = true;
					break;
				case EnumDisplayType.TP70: 
				case EnumDisplayType.TP105: 
					textBoxTP35.Visible = false;
					textBoxTP35.Enabled = false;
					textBoxTP70.Visible = true;
					textBoxTP70.Top = 31;
					textBoxTP70.Left = 3;
					// The larger box fills the form minus margins. For a 640x480 form it becomes
					// 630 by 380.
					textBoxTP70.Width  = BildschirmGroesseWith - 10;
					textBoxTP70.Height =  BildschirmGroesseHeight-100;
					break;
			}
			// Only a status of 0 enables Open, Close and Save. Otherwise they stay disabled as set
			// in the designer.
			int lstatus = TcpWithPAC.GetPACVersionsInfo();
			
			if (lstatus==0)
			{
				// Keine Programm ausgewählt
				textBoxTP35.Text = "";
				textBoxTP70.Text = "";
				menuItem_DateiOeffnen.Enabled = true;
				menuItem_DateiSchliessen.Enabled = true;
				menuItem_DateiSpeichern.Enabled = true;
			}
			// verberge warte auf verbindung anzeige	
			label_WarteAufVerbindung.Enabled = false;
			label_WarteAufVerbindung.Visible = false;

		}



		//Programm beenden
		private void menuItem_DateiBeenden_Click(object sender, System.EventArgs e)
		{
			// First asks whether to save a changed program, then asks to confirm exit. Cancel at
			// the first prompt stops before the exit prompt.
			DialogResult dr;
			bool b;

			bool lDialogResult = true; 

			// The panel state is saved so it can be restored if the user declines to exit.
			b = inputPanel1.Enabled;
			inputPanel1.Enabled = false;
			// Wenn die Datei verändert wurde abfrage ob speichern.
			if ((bTextVeraendert) && (ProgrammNummerAusgwaehlt > -1))
			{
				Form_MessageBoxYesNoCancel messageBoxYesNoCancel = new Form_MessageBoxYesNoCancel(PACVerzeichnis[ProgrammNummerAusgwaehlt].NameMitType,"Programm verändert, speichern",PACVerzeichnis[ProgrammNummerAusgwaehlt].NameMitType,"program changed, save");
				dr = messageBoxYesNoCancel.ShowDialog();
				switch ( dr )
				{
					case DialogResult.Yes:
						// The exit prompt follows even if the save fails.
						DateiSpeichern();
						break;
					case DialogResult.Cancel:
						if (VerwendeInputPanel) inputPanel1.Enabled = true;
						lDialogResult = false;
						break;
					case DialogResult.No:
						break;
				}
			}
			if (lDialogResult)
			{
				// Beenden
				Form_MessageBoxYesNo messageBoxYesNo = new Form_MessageBoxYesNo("verlassen","Editor","leave","Editor");
				dr = messageBoxYesNo.ShowDialog();
				switch ( dr )
				{
					case DialogResult.Yes:
						Close();
						break;
					default:
						inputPanel1.Enabled = b;
						break;
				}
			}
		}

		
		//Programm laden
		private void menuItem_DateiOeffnen_Click(object sender, System.EventArgs e)
		{
			// Offers to save unsaved changes, shows the program selection dialog and loads the
			// chosen program. Programs too large for a text box are refused.
			int lLen = 0;

			DialogResult dr;
			bool lFehlerDateiGroesse = false;

			// file open immer InputPanel Disable
			inputPanel1.Enabled = false;

			System.Windows.Forms.Cursor.Current = Cursors.Default;

			// Wenn der Programm text verändert wurde abfrage ob speichern
			if ((bTextVeraendert) && (ProgrammNummerAusgwaehlt > -1))
			{
				Form_MessageBoxYesNoCancel messageBoxYesNoCancel = new Form_MessageBoxYesNoCancel(PACVerzeichnis[ProgrammNummerAusgwaehlt].NameMitType,"Programm verändert, speichern",PACVerzeichnis[ProgrammNummerAusgwaehlt].NameMitType,"Program changed, save");
				dr = messageBoxYesNoCancel.ShowDialog();
				switch ( dr )
				{
					case DialogResult.Yes:
						DateiSpeichern();
						break;
					case DialogResult.Cancel:
						if (VerwendeInputPanel) inputPanel1.Enabled = true;
						return;
					// Discarding clears the boxes and the selection before the selection dialog
					// opens.
					case DialogResult.No:
						textBoxTP35.Text = "";
						textBoxTP70.Text = "";
						statusBar.Text = "";
						ProgrammNummerAusgwaehlt = -1;
						break;
				}
			}

			Form_OeffnenProgramm form_oeffnenProgramm =new Form_OeffnenProgramm();
			dr = form_oeffnenProgramm.ShowDialog();
			switch ( dr )
			{
				case DialogResult.OK:
					System.Windows.Forms.Cursor.Current = Cursors.WaitCursor;
					lZeichenNrAlt = -1;
					textBoxTP35.Text = "";
					textBoxTP70.Text = "";
					statusBar.Text = "";
					
					this.Refresh();
					// The directory size is checked before any transfer. An entry with 40000
					// characters is never loaded, and the message shows 40000.
					if (PACVerzeichnis[ProgrammNummerAusgwaehlt].AnzahlZeichen<MAX_ANZAHL_ZEICHEN_TEXTBOX)
					{
						Form_LadeProgrammMitProgressbarAusDerPAC form_ProgressbarLadeProgrammAusDerPac = new Form_LadeProgrammMitProgressbarAusDerPAC();
						// A negative length means the load failed. The selection is cleared
						// without showing a message.
						lLen = form_ProgressbarLadeProgrammAusDerPac.DisplayMitLade();
						if (lLen >= 0)
						{
							if (lLen < MAX_ANZAHL_ZEICHEN_TEXTBOX)
							{
								// The loaded text is read from TcpWithPAC.StringQuittung and
								// written to both boxes, so either box can be shown.
								textBoxTP35.Text = TcpWithPAC.StringQuittung;
								textBoxTP70.Text = TcpWithPAC.StringQuittung;
								OriginalProgramm = TcpWithPAC.StringQuittung;
								// Must follow the Text assignments, whose TextChanged events set
								// the flag to true.
								bTextVeraendert = false;
								lZeile=0;
								statusBar.Text = " "+lZeile+"       "+PACVerzeichnis[ProgrammNummerAusgwaehlt].NameMitType;
								menuItem_RueckgaengigAlles.Enabled = true;
								if (VerwendeInputPanel) inputPanel1.Enabled = true;
							}
							else
							{
								lFehlerDateiGroesse = true;
							}
						}
						else
						{
							ProgrammNummerAusgwaehlt = -1;
						}
					}
					else
					{
						lFehlerDateiGroesse = true;
						lLen = PACVerzeichnis[ProgrammNummerAusgwaehlt].AnzahlZeichen;
					}

					if (lFehlerDateiGroesse)
					{
						Form_MessageBoxOK form_messageBoxOK = new Form_MessageBoxOK("(Dateigröße = "+lLen+") > "+MAX_ANZAHL_ZEICHEN_TEXTBOX,"die Datei ist zu groß","(File size = "+lLen+") > "+MAX_ANZAHL_ZEICHEN_TEXTBOX,"the file is too large");
						form_messageBoxOK.ShowDialog();
						ProgrammNummerAusgwaehlt = -1;
					}
					break;
				default:
					// After a cancelled selection, the panel returns only if a program is still
					// shown, which is known from a non-empty status bar.
					if ((statusBar.Text.Length>0)  && (VerwendeInputPanel)) inputPanel1.Enabled = true;
					break;
			}
			System.Windows.Forms.Cursor.Current = Cursors.Default;
		}


		// Menu Programm schliessen
		private void menuItem_Schliessen_Click(object sender, System.EventArgs e)
		{						
	
			DialogResult dr;
			// Nothing happens when no program is open. The user confirms closing, then is offered
			// a save if the text has changed.
			if (ProgrammNummerAusgwaehlt >= 0)
			{
				inputPanel1.Enabled = false;
	
				Form_MessageBoxYesNo messageBoxYesNo = new Form_MessageBoxYesNo(PACVerzeichnis[ProgrammNummerAusgwaehlt].NameMitType,"Programm schliessen",PACVerzeichnis[ProgrammNummerAusgwaehlt].NameMitType,"Program close");
				dr = messageBoxYesNo.ShowDialog();
				switch ( dr )
				{
					case DialogResult.Yes:
						// die Datei ist abfrage ob speichern
						#region 
						if (bTextVeraendert)
						{
							Form_MessageBoxYesNoCancel	messageBoxYesNoCancel = new Form_MessageBoxYesNoCancel(PACVerzeichnis[ProgrammNummerAusgwaehlt].NameMitType,"Programm verändert, speichern",PACVerzeichnis[ProgrammNummerAusgwaehlt].NameMitType,"Program changed, save");
							dr = messageBoxYesNoCancel.ShowDialog();
							switch ( dr )
							{
								case DialogResult.Yes:
									DateiSpeichern();
									// nach dem Speichern schliessen, wenn es gelungen ist
									if (!bTextVeraendert) goto case DialogResult.No;
									break;
								case DialogResult.Cancel:
									break;
								case DialogResult.No:
									textBoxTP35.Text = "";
									textBoxTP70.Text = "";
									statusBar.Text = "";
									bTextVeraendert = false;
									ProgrammNummerAusgwaehlt = -1;
									menuItem_RueckgaengigAlles.Enabled = false;
									break;
							}
						}
						else
						{
							textBoxTP35.Text = "";
							textBoxTP70.Text = "";
							statusBar.Text = "";
							ProgrammNummerAusgwaehlt = -1;
						}
						#endregion
						break;
					case DialogResult.No:
						if (VerwendeInputPanel) inputPanel1.Enabled = true;
						break;
				}
			}
		}



		/// <summary>
		/// Both text boxes share this handler.
		/// </summary>
		private void textBox_TextChanged(object sender, System.EventArgs e)
		{
			bTextVeraendert = true;
		}

		// Programm Speichern in der PAC  (INRS)
		private void menuItem_DateiSpeichern_Click(object sender, System.EventArgs e)
		{
			// Asks for confirmation, then saves. The panel is restored either way.
			if (ProgrammNummerAusgwaehlt >= 0)
			{
				inputPanel1.Enabled = false;

				Form_MessageBoxYesNo messageBoxYesNo = new Form_MessageBoxYesNo(PACVerzeichnis[ProgrammNummerAusgwaehlt].NameMitType,"Programm speichern",PACVerzeichnis[ProgrammNummerAusgwaehlt].NameMitType,"Program save");
	
				DialogResult dr = messageBoxYesNo.ShowDialog();
				switch ( dr )
				{
					case DialogResult.Yes:
						DateiSpeichern();
						break;
					case DialogResult.No:
						break;
				}
				if (VerwendeInputPanel) inputPanel1.Enabled = true;
			}
		}

		private void Form1_Closing(object sender, System.ComponentModel.CancelEventArgs e)
		{
			// när das form geschlossen wird InputPanel disable .
			inputPanel1.Enabled = false;
		}

		//Timer für die Anzeige der Zeile
		private void timer2_Tick(object sender, System.EventArgs e)
		{
			// Counts the '\n' characters before the caret, in whichever box is active. For
			// "ab\ncd\nef" with the caret at 4, the newline at 2 counts and the one at 5 stops the
			// loop, so the line is 2.
			int lStart = 0;
			int lcs=0;
			bool lExitLoop = false;
			if (ProgrammNummerAusgwaehlt >= 0)
			{
				switch (DisplayType)
				{
					case EnumDisplayType.TP35:
						lStart = textBoxTP35.SelectionStart;
						// Recounts only when the caret has moved since the last tick.
						if (lZeichenNrAlt != lStart)
						{
							lZeichenNrAlt = lStart;
							lZeile=1;
							
							while (!lExitLoop)
							{
								lcs = textBoxTP35.Text.IndexOf('\n',lcs);
								if (lcs==-1)
								{
									lExitLoop = true;
								}
								else if (lcs>=lStart)
								{
									lExitLoop = true;
								}
								else
								{
									lcs++;
									lZeile++;
								}
							}
						}
						break;
					case EnumDisplayType.TP70:
					case EnumDisplayType.TP105:
						lStart = textBoxTP70.SelectionStart;
						if (lZeichenNrAlt != lStart)
						{
							lZeichenNrAlt = lStart;
							lZeile=1;
							
							while (!lExitLoop)
							{
								lcs = textBoxTP70.Text.IndexOf('\n',lcs);
								if (lcs==-1)
								{
									lExitLoop = true;
								}
								else if (lcs>=lStart)
								{
									lExitLoop = true;
								}
								else
								{
									lcs++;
									lZeile++;
								}
							}
						}
						break;
				}

				// änderung gegenüber programmanfang
				if (bTextVeraendert)
				{
					// An asterisk between the line and the name marks unsaved changes.
					statusBar.Text = " "+lZeile+"   *   "+PACVerzeichnis[ProgrammNummerAusgwaehlt].NameMitType;
				}
				else
				{
					statusBar.Text = " "+lZeile+"       "+PACVerzeichnis[ProgrammNummerAusgwaehlt].NameMitType;
				}
			}
			else
			{
				// An empty status bar with no program open is what the open handler's cancel
				// branch checks.
				statusBar.Text = "";
			}
		}

		private void menuItem_HilfeInfo_Click(object sender, System.EventArgs e)
		{
			Form_About form_about = new Form_About();
			form_about.ShowDialog();
		}


		// Änderungen in der PAC  (INRS)
		private void DateiSpeichern()
		{
		
				// Originalprogramm in PAC löschen
				DialogResult dr;
				// The controller copy is deleted before the new text is sent. If sending fails
				// afterwards, the program no longer exists on the controller, only the text box
				// still holds it, and the user is told so.
				int lRetCode = TcpWithPAC.LoescheProgrammInDerPAC(PACVerzeichnis[ProgrammNummerAusgwaehlt].NameMitType);
				Thread.Sleep(1);
				// lRetCode keeps the result of the last failed step for the error dialog and for
				// the check after both branches.
				if ((lRetCode = TcpWithPAC.InititiereSendeProgrammAnPAC(PACVerzeichnis[ProgrammNummerAusgwaehlt].NameMitType))==0)
				{
					switch (DisplayType)
					{
						case EnumDisplayType.TP35:
							// Sends the text of the box that is visible for this display type.
							TcpWithPAC.DateiBuffer = textBoxTP35.Text.ToCharArray();
							TcpWithPAC.DateiBufferAnzahlZeichen = textBoxTP35.Text.Length;						
							break;
						case EnumDisplayType.TP70:
						case EnumDisplayType.TP105:
							TcpWithPAC.DateiBuffer = textBoxTP70.Text.ToCharArray();
							TcpWithPAC.DateiBufferAnzahlZeichen = textBoxTP70.Text.Length;						
							break;
					}
			
					lRetCode = TcpWithPAC.SendeProgrammAnPAC();
					if (lRetCode != 0)
					{
						// Keeping the flag set makes close and exit offer to save again.
						bTextVeraendert = true;
						// Code 81 is the only one sent to the syntax error dialog, after
						// GetSyntaxFehlerString. Every other code goes to the communication error
						// dialog.
						if (lRetCode == 81)
						{
							TcpWithPAC.GetSyntaxFehlerString();
							Form_AusgabeSyntaxFehlerMeldung form_ausgabeSyntaxFehlerMeldung = new Form_AusgabeSyntaxFehlerMeldung();
							dr = form_ausgabeSyntaxFehlerMeldung.ShowDialog();
							switch ( dr )
							{
								case DialogResult.OK:

									break;
								case DialogResult.Cancel:

									break;
								case DialogResult.Abort:

									break;
							}
						
						}
						else
						{					
							Form_AusgabeKommunikationsfehler form_ausgabeKommunikationsFehler = new Form_AusgabeKommunikationsfehler(lRetCode);
							dr = form_ausgabeKommunikationsFehler.ShowDialog();
							switch ( dr )
							{
								case DialogResult.OK:

									break;
								case DialogResult.Cancel:

									break;
								case DialogResult.Abort:

									break;
							}
						}
					}
					else
					{
						bTextVeraendert = false;
					}

					// Shows only the name. The next timer2 tick writes the line and marker again.
					statusBar.Text = PACVerzeichnis[ProgrammNummerAusgwaehlt].NameMitType;



				}
				else
				{
					// As after a failed send, the text stays marked as changed.
					bTextVeraendert = true;
					Form_AusgabeKommunikationsfehler form_ausgabeKommunikationsFehler = new Form_AusgabeKommunikationsfehler(lRetCode);
					dr = form_ausgabeKommunikationsFehler.ShowDialog();
					switch ( dr )
					{
						case DialogResult.OK:

							break;
						case DialogResult.Cancel:

							break;
						case DialogResult.Abort:

							break;
					}
				}
				// After a failed transfer start or send the program has already been deleted by
				// the earlier delete call, so the user is told explicitly.
				if (lRetCode != 0)
				{
					Form_MessageBoxOK form_messageBoxOK = new Form_MessageBoxOK("Programm ist gelöscht","Achtung !!!","Program is deleted","Attention !!!");
					form_messageBoxOK.ShowDialog();
				}
		}

	

		// Menu Input Panel einschalten
		private void menuItem_AnsichtInputPanelEin_Click(object sender, System.EventArgs e)
		{
			// Changes the preference and the panel's state together.
			VerwendeInputPanel = true;
			inputPanel1.Enabled = true;
		}

		// Menu Input Panel ausschalten
		private void menuItem_AnsichtInputPanelAus_Click(object sender, System.EventArgs e)
		{
			VerwendeInputPanel = false;
			inputPanel1.Enabled = false;
		}

		// Menu Tastatur einstellen deutsch englisch
		private void menuItem_OptionTastatur_Click(object sender, System.EventArgs e)
		{
			Form_ExterneTastaturAufDeutschEnglisch form_externeTastaturAufDeutschEnglisch = new Form_ExterneTastaturAufDeutschEnglisch();
			form_externeTastaturAufDeutschEnglisch.ShowDialog();
			
		}

		// Menu rückgängig alles
		private void menuItem_RueckgaengigAlles_Click(object sender, System.EventArgs e)
		{
			DialogResult dr;
			
			// On Yes both boxes get the loaded original. Their TextChanged events mark the text as
			// changed.
			Form_MessageBoxYesNo	messageBoxYesNo = new Form_MessageBoxYesNo("wirklich alle Änderungen verwerfen\nund Original Datei laden","Meldung","undo alland\nreally load original file","Message");
			dr = messageBoxYesNo.ShowDialog();
			switch (dr)
			{
				case DialogResult.Yes:
					textBoxTP35.Text = Form1.OriginalProgramm;
					textBoxTP70.Text = Form1.OriginalProgramm;
					break;

				case DialogResult.No:
					break;
			}
		}


		/// <summary>
		/// The main entry point for the application.
		/// </summary>
		[STAThread]
		static void Main(string[] args)
		{
			// Must be set before Form1 is constructed, because the constructor reads the
			// arguments.
			CommandLine = args;
			Application.Run(new Form1());
		}

		public static string[] CommandLine;
		/// <summary>
		/// When there is no second argument this keeps its default, ALLE, the first enum member.
		/// </summary>
		public static PACProgrammType DefinitionPACProgrammType;
		public enum PACProgrammType
		{
			ALLE,
			PNC,
			PTX,
			PAB,
			PNX
		};


	}


}
