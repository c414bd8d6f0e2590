/*
 * Lets the operator pick a program stored on the controller. On construction and on each filter
 * change, UpdateListBoxVelleTro requests the directory through TcpWithPAC, parses its records into
 * the shared Form1.PACVerzeichnis array and its count, and lists the matching names
 * alphabetically. Form1.DefinitionPACProgrammType sets the filter index and locks the combo box
 * unless all types are allowed. Open maps the selected name back to its directory index, stores it
 * in Form1.ProgrammNummerAusgwaehlt and returns OK; Cancel returns Abort.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DalvaRen.Properties;

namespace DalvaRen
{
	public class Form_OeffnenProgramm : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ListBox listBox_PacProgramme;
		private System.Windows.Forms.ComboBox comboBox_ProgrammTypen;
		private System.Windows.Forms.Button button_Abbrechen;
		private System.Windows.Forms.Button button_Oeffnen;

		// constructor
		public Form_OeffnenProgramm()
		{
			// Required for Windows Form Designer support
			InitializeComponent();

			// Form in der Bildschirmmitte anzeigen
			this.Top  = (Form1.BildschirmGroesseHeight - this.Height) / 2;
			this.Left = (Form1.BildschirmGroesseWith   - this.Width ) / 2;

			// Add any constructor code after InitializeComponent call
			switch(Form1.BedienerSprache)
			{
				// German keeps the designer items, which are already in the same type order.
				case Form1.SprachenType.DEUTSCH:
					break;
				case Form1.SprachenType.ENGLISCH:  
					this.Text = "Open program";
					button_Oeffnen.Text = "Open";
					button_Abbrechen.Text = "Cancel";
					// The English items must keep the designer's order, because SelectedIndex 0 to
					// 4 is used as the type filter in UpdateListBoxVelleTro.
					comboBox_ProgrammTypen.Items.Clear();
					comboBox_ProgrammTypen.Items.Add( "PAC-Program" );
					comboBox_ProgrammTypen.Items.Add( "PNC-Program" );
					comboBox_ProgrammTypen.Items.Add( "PTX-Program" );
					comboBox_ProgrammTypen.Items.Add( "PAB-Program" );
					comboBox_ProgrammTypen.Items.Add( "PNX-Program" );
					break;
			}

			// verschiedene Programmtypen anzeigen
			switch(Form1.DefinitionPACProgrammType)
			{
				// Setting SelectedIndex raises SelectedIndexChanged, which already rebuilds the
				// list, and the call after this switch reads the directory again. If no case
				// matches, SelectedIndex stays -1, no filter matches and the list stays empty.
				case Form1.PACProgrammType.ALLE: {
					comboBox_ProgrammTypen.SelectedIndex = 0;
					comboBox_ProgrammTypen.Enabled = true;
				}
				break;
				case Form1.PACProgrammType.PNC: {
					comboBox_ProgrammTypen.SelectedIndex = 1;
					comboBox_ProgrammTypen.Enabled = false;
				}
				break;
				case Form1.PACProgrammType.PTX: {
					comboBox_ProgrammTypen.SelectedIndex = 2;
					comboBox_ProgrammTypen.Enabled = false;
				}
				break;

				case Form1.PACProgrammType.PAB: {
					comboBox_ProgrammTypen.SelectedIndex = 3;
					comboBox_ProgrammTypen.Enabled = false;
				}
				break;

				case Form1.PACProgrammType.PNX: {
					comboBox_ProgrammTypen.SelectedIndex = 4;
					comboBox_ProgrammTypen.Enabled = false;
				}
				break;
			}
			UpdateListBoxVelleTro();

		}
		// Hilfsvariable zum sortieren
		private string[] VerzeichnisNamen = new string[1000];

		// liest Verzeichnis aus dem PA-CONTROL aus
		private void UpdateListBoxVelleTro()
		{
			bool	Ende = false;
			bool	NachNamenSortieren;
			string  TempString;
			string	TempString2;
			string	ProgrammTyp;
			int		PosKomma;
			int		stellepunkt;
			int		PositionEndeControl;
			int		TempInt;			
			int		PositionPunkt;			
			int		iZaehler = 0;

			// lies Verzeichnis ein
			TcpWithPAC.GetProgrammVerzeichnis();

			// The reply is read as records ending in ';', each with four comma-separated fields:
			// name with type, status, line count and character count, e.g.
			// "A.PNC,0,12,340;B.PTX,1,5,90".
			TempString = TcpWithPAC.StringQuittung;

			Form1.PACVerzeichnis.Initialize();
			// Each pass handles the first record and cuts it off. Kept records are written at
			// iZaehler, which grows only on a match, so the matches fill PACVerzeichnis from index
			// 0 without gaps.
			while(!Ende)
			{
				// An empty remainder, or one without a comma after its first character, ends the
				// loop.
				PosKomma = TempString.IndexOf(',',0,TempString.Length);

				if(PosKomma > 0)
				{
					NachNamenSortieren = false;

					// Programmname mit Typ
					TempString2 = TempString.Substring(0,PosKomma);

					PositionPunkt = TempString2.IndexOf('.',0);
					// The type is the three characters after the first dot, e.g. "PNC" from
					// "A.PNC".
					ProgrammTyp   = TempString2.Substring(PositionPunkt + 1,3);
					switch(comboBox_ProgrammTypen.SelectedIndex)
					{
						case 0:	// Programmfilter ist »alle«
						{
							Form1.PACVerzeichnis[iZaehler].NameMitType = TempString2;
							NachNamenSortieren = true;
						}
						break;

						case 1:  // Programmfilter ist »PNC«
						{
							if(ProgrammTyp == "PNC")
							{
								Form1.PACVerzeichnis[iZaehler].NameMitType = TempString2;
								NachNamenSortieren = true;
							}
						}
						break;

						case 2:  // Programmfilter ist »PTX«
						{
							if(ProgrammTyp == "PTX")
							{
								Form1.PACVerzeichnis[iZaehler].NameMitType = TempString2;
								NachNamenSortieren = true;
							}
						}
						break;

						case 3:  // Programmfilter ist »PAB«
						{
							if(ProgrammTyp == "PAB")
							{
								Form1.PACVerzeichnis[iZaehler].NameMitType = TempString2;
								NachNamenSortieren = true;
							}
						}
						break;

						case 4:  // Programmfilter ist »PNX«
						{
							if(ProgrammTyp == "PNX")
							{
								Form1.PACVerzeichnis[iZaehler].NameMitType = TempString2;
								NachNamenSortieren = true;
							}
						}
						break;
					}
					// Only kept records have their numeric fields parsed with Int32.Parse, so a
					// non-numeric field throws here.
					if(NachNamenSortieren == true)
					{
						PositionEndeControl = TempString.IndexOf(',',PosKomma + 1);
						TempString2         = TempString.Substring(PosKomma + 1, PositionEndeControl - PosKomma - 1);
						Form1.PACVerzeichnis[iZaehler].Status = Int32.Parse(TempString2);

						// programmzeilen
						TempInt = TempString.IndexOf(',',PositionEndeControl + 1);
						TempString2 = TempString.Substring(PositionEndeControl + 1, TempInt - PositionEndeControl - 1);

						Form1.PACVerzeichnis[iZaehler].AnzahlZeilen = Int32.Parse(TempString2);

						// programmzeichen
						stellepunkt = TempString.IndexOf(';',0,TempString.Length);
						if(stellepunkt > 0)
						{
							TempString2 = TempString.Substring(TempInt + 1,stellepunkt - TempInt - 1);
							Form1.PACVerzeichnis[iZaehler].AnzahlZeichen = Int32.Parse(TempString2);

							// Satz abschneiden
							stellepunkt++;
							TempString = TempString.Substring(stellepunkt,TempString.Length - stellepunkt);
						}
						else
						{
							// The last record has no ';', so its character count runs to the end
							// of the string, e.g. "90", and parsing stops.
							TempString2 = TempString.Substring(TempInt + 1,TempString.Length - TempInt - 1);
							Form1.PACVerzeichnis[iZaehler].AnzahlZeichen = Int32.Parse(TempString2);
							Ende = true;
						}
						iZaehler ++;
					}
					else
					{
						// A record rejected by the filter is skipped up to its ';'; a record
						// without one was the last.
						stellepunkt = TempString.IndexOf(';',0,TempString.Length);
						if(stellepunkt > 0)
						{
							stellepunkt ++;
							TempString = TempString.Substring(stellepunkt,TempString.Length - stellepunkt);
						}
						else
						{
							Ende = true;
						}
					}
				}
				else
				{
					Ende = true;
				}
			}
			// Only this count bounds later reads of PACVerzeichnis, so entries beyond it left from
			// an earlier read are ignored.
			Form1.PACVerzeichnisAnzahlProgramme    = iZaehler;

			// nach Namen sortieren
			iZaehler = 0;
			// Names are sorted in the helper array, not in PACVerzeichnis, so list positions
			// differ from directory indices; opening therefore looks the entry up by name. The
			// helper array holds up to 1000 names.
			for (iZaehler = 0; iZaehler < Form1.PACVerzeichnisAnzahlProgramme; iZaehler++)
			{
				VerzeichnisNamen[iZaehler] = Form1.PACVerzeichnis[iZaehler].NameMitType;
			}
			Array.Sort(VerzeichnisNamen,0,iZaehler);
			listBox_PacProgramme.Items.Clear();
			for (iZaehler = 0; iZaehler < Form1.PACVerzeichnisAnzahlProgramme; iZaehler++)
			{
				listBox_PacProgramme.Items.Add(VerzeichnisNamen[iZaehler]);
			}
			return;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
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

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.listBox_PacProgramme = new System.Windows.Forms.ListBox();
			this.comboBox_ProgrammTypen = new System.Windows.Forms.ComboBox();
			this.button_Abbrechen = new System.Windows.Forms.Button();
			this.button_Oeffnen = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// listBox_PacProgramme
			// 
			this.listBox_PacProgramme.Location = new System.Drawing.Point(3, 3);
			this.listBox_PacProgramme.Name = "listBox_PacProgramme";
			this.listBox_PacProgramme.Size = new System.Drawing.Size(224, 162);
			this.listBox_PacProgramme.TabIndex = 0;
			// 
			// comboBox_ProgrammTypen
			// 
			this.comboBox_ProgrammTypen.Items.Add("PA-CONTROL Programme");
			this.comboBox_ProgrammTypen.Items.Add("PNC-Programme (*.PNC)");
			this.comboBox_ProgrammTypen.Items.Add("PTX-Programme (*.PTX)");
			this.comboBox_ProgrammTypen.Items.Add("PAB-Programme (*.PAB)");
			this.comboBox_ProgrammTypen.Items.Add("PNX-Programme (*.PNX)");
			this.comboBox_ProgrammTypen.Location = new System.Drawing.Point(10, 169);
			this.comboBox_ProgrammTypen.Name = "comboBox_ProgrammTypen";
			this.comboBox_ProgrammTypen.Size = new System.Drawing.Size(195, 23);
			this.comboBox_ProgrammTypen.TabIndex = 1;
			this.comboBox_ProgrammTypen.SelectedIndexChanged += new System.EventHandler(this.comboBox_ProgrammTypen_SelectedIndexChanged);
			// 
			// button_Abbrechen
			// 
			this.button_Abbrechen.Location = new System.Drawing.Point(233, 152);
			this.button_Abbrechen.Name = "button_Abbrechen";
			this.button_Abbrechen.Size = new System.Drawing.Size(80, 40);
			this.button_Abbrechen.TabIndex = 2;
			this.button_Abbrechen.Text = "Abbrechen";
			this.button_Abbrechen.Click += new System.EventHandler(this.button_Abbrechen_Click);
			// 
			// button_Oeffnen
			// 
			this.button_Oeffnen.Location = new System.Drawing.Point(233, 106);
			this.button_Oeffnen.Name = "button_Oeffnen";
			this.button_Oeffnen.Size = new System.Drawing.Size(80, 40);
			this.button_Oeffnen.TabIndex = 3;
			this.button_Oeffnen.Text = "Öffnen";
			this.button_Oeffnen.Click += new System.EventHandler(this.button_Oeffnen_Click);
			// 
			// Form_OeffnenProgramm
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(316, 195);
			this.ControlBox = false;
			this.Controls.Add(this.button_Oeffnen);
			this.Controls.Add(this.button_Abbrechen);
			this.Controls.Add(this.comboBox_ProgrammTypen);
			this.Controls.Add(this.listBox_PacProgramme);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form_OeffnenProgramm";
			this.Text = "Programm öffnen";
			this.ResumeLayout(false);
		}
		#endregion

		private void button_Abbrechen_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Abort;
			// nur schließen
			this.Close();
		}

		/// <summary>
		/// Each filter change asks the controller for the directory again rather than filtering the
		/// stored entries.
		/// </summary>
		private void comboBox_ProgrammTypen_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			UpdateListBoxVelleTro();
		}

		private void button_Oeffnen_Click(object sender, System.EventArgs e)
		{
			int iZaehler;
			int AuswahlAusListBox;
			string ProgrammName;

			AuswahlAusListBox = listBox_PacProgramme.SelectedIndex;
			// nix ausgewählt
			if(AuswahlAusListBox < 0)
			{
                // Warns and returns with the dialog still open, so the operator can choose again.
                Form_MessageBoxOK frmMessageboxOK = new Form_MessageBoxOK("Kein Programm ausgewählt","Editor","No program selected","Editor");
				frmMessageboxOK.ShowDialog();
				frmMessageboxOK.Dispose();
				return;
			}
			else
			{
				ProgrammName = listBox_PacProgramme.SelectedItem.ToString();
				// The first entry with the same name wins; with no match, ProgrammNummerAusgwaehlt
				// keeps its earlier value.
				for(iZaehler = 0; iZaehler < Form1.PACVerzeichnisAnzahlProgramme; iZaehler ++)
				{
					if(ProgrammName == Form1.PACVerzeichnis[iZaehler].NameMitType)
					{
						Form1.ProgrammNummerAusgwaehlt = iZaehler;
						break;
					}
				}
			}
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
	}
}
