/*
 * Loads the program selected in Form1.PACVerzeichnis from the controller through TcpWithPAC,
 * copying its text into TcpWithPAC.StringQuittung while a progress bar advances. The constructor
 * centres the form, localises the title and shows it non-modally, so the caller creates it and
 * then calls DisplayMitLade, which closes the form itself. On success the characters between STX
 * and ETX in TcpWithPAC.Empfangen are copied with each CR turned into CR LF, and the resulting
 * length is returned. On failure a message is shown, StringQuittung is cleared and -1 is returned.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DalvaRen.Properties;

namespace DalvaRen
{
	public class Form_LadeProgrammMitProgressbarAusDerPAC : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.Label label1;

		public Form_LadeProgrammMitProgressbarAusDerPAC()
		{
			// Required for Windows Form Designer support
			InitializeComponent();

			// Add any constructor code after InitializeComponent call
			this.Top  = (Form1.BildschirmGroesseHeight - this.Height) / 2;
			this.Left = (Form1.BildschirmGroesseWith   - this.Width ) / 2;

			switch(Form1.BedienerSprache)
			{
				case Form1.SprachenType.DEUTSCH:
					break;
				case Form1.SprachenType.ENGLISCH:   
					this.Text = "Load program";
					break;
			}
			// Showing the form before DisplayMitLade runs keeps the label and bar visible while
			// that method blocks the UI thread during the transfer.
			this.Show();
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
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.label1 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// progressBar1
			// 
			this.progressBar1.Location = new System.Drawing.Point(3, 33);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(292, 20);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(3, 10);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(292, 20);
			this.label1.Text = "label1";
			// 
			// Form_LadeProgrammMitProgressbarAusDerPAC
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(298, 68);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.progressBar1);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form_LadeProgrammMitProgressbarAusDerPAC";
			this.Text = "Lade Programm";
			this.ResumeLayout(false);
		}
		#endregion

		/// <summary>
		/// Requires Form1.ProgrammNummerAusgwaehlt to index a valid entry of Form1.PACVerzeichnis,
		/// since both the label and the load request read that entry.
		/// </summary>
		public int DisplayMitLade()
		{
			int iZeichen;
			int iPosAnfang;
			int iPosEnde;
			int iPosZaehler;
			int endeProgress1;
			int rueckgabe;

			// ladevorgang
			label1.Text = Form1.PACVerzeichnis[Form1.ProgrammNummerAusgwaehlt].NameMitType;
			// Form sofort aktualisieren
			this.Update();

			// A result of 0 means the load succeeded; any other value is handled below as an error
			// code.
			if((rueckgabe = TcpWithPAC.LadeProgrammAusDerPAC(Form1.PACVerzeichnis[Form1.ProgrammNummerAusgwaehlt].NameMitType)) == 0)
			{
				iPosAnfang = TcpWithPAC.Empfangen.IndexOf('\u0002',0);
				iPosEnde = TcpWithPAC.Empfangen.IndexOf('\u0003',0);
				// copy zeichen nach Rueckgabestring
				progressBar1.Minimum = 0;
				// With the ETX index as maximum, every Value set in the loop stays below it,
				// because the loop stops before reaching ETX.
				progressBar1.Maximum = iPosEnde;
				endeProgress1 = 1000;

				TcpWithPAC.StringQuittung = "";
				// If either marker is missing, nothing is copied and the method returns 0.
				if((iPosAnfang >= 0) && (iPosEnde  >= 0))
				{   // copy the characters between STX and ETX
					for(iPosZaehler = (iPosAnfang+1); iPosZaehler < iPosEnde; iPosZaehler ++)
					{
						iZeichen = TcpWithPAC.Empfangen[iPosZaehler];
						if(iZeichen == '\r') 
						{	// store the CR and append an LF
							// Example: "A\rB" between the markers becomes "A\r\nB", so the
							// returned length is 4 for 3 received characters.
							TcpWithPAC.StringQuittung = TcpWithPAC.StringQuittung  + TcpWithPAC.Empfangen[iPosZaehler];
							TcpWithPAC.StringQuittung = TcpWithPAC.StringQuittung  + '\n';
						}
						else
						{
							TcpWithPAC.StringQuittung = TcpWithPAC.StringQuittung  + TcpWithPAC.Empfangen[iPosZaehler];
						}

						// The bar first moves at index 1001; the threshold then becomes 2000, so
						// the next move happens at 2001.
						if(iPosZaehler > endeProgress1) 
						{   // alle 1000 Zeichen den Fortschritt anzeigen
							endeProgress1 += 1000;
							progressBar1.Value = iPosZaehler;
						    progressBar1.Update();
						}
					}
				}
				this.Close();
				// laenge zurueckliefern
				return(TcpWithPAC.StringQuittung.Length);
			}
			else
			{
				// Code 21 is reported as restricted access; every other code is shown with its
				// number.
				if(rueckgabe == 21)
				{
					switch(Form1.BedienerSprache)
					{
						case Form1.SprachenType.DEUTSCH: {
							MessageBox.Show("Zugriff eingschränkt");
						}
						break;

						default: {
							MessageBox.Show("Acces restricted");
						}
						break;
					}
				}
				else
				{
					switch(Form1.BedienerSprache)
					{
						case Form1.SprachenType.DEUTSCH: {
							MessageBox.Show("Kommunikationsfehler : " + rueckgabe.ToString());
						}
						break;

						default: {
							MessageBox.Show("Error communication : " + rueckgabe.ToString());
						}
						break;
					}
				}
			}
			TcpWithPAC.StringQuittung = "";
			this.Close();
			return (-1);
		}
	}

}
