/*
 * Shows a small always-on-top dialog that reports a numeric command error. It is centred using the
 * screen size held in Form1 and worded by Form1.BedienerSprache. The caller reads the button
 * choice from DialogResult: OK for the first button, Abort for the second, and either button also
 * closes the form.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DalvaRen.Properties;

namespace DalvaRen
{
	public class Form_AusgabeKommunikationsfehler : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button button_OK;
		private System.Windows.Forms.Button button_Abbrechen;
		private System.Windows.Forms.Label label_Fehlertext;

		/// <summary>
		/// The number is only displayed, as decimal text after the localised prefix, e.g. 7 gives
		/// "Kommandofehler = 7" in German.
		/// </summary>
		public Form_AusgabeKommunikationsfehler(int lFehlerNummer)
		{
			// Required for Windows Form Designer support
			InitializeComponent();

			// Form in der Bildschirmmitte anzeigen
			this.Top  = (Form1.BildschirmGroesseHeight - this.Height) / 2;
			// Halves the free space with integer division, e.g. screen width 320 and form width
			// 250 give Left 35; this needs the size that InitializeComponent has already set.
			this.Left = (Form1.BildschirmGroesseWith   - this.Width ) / 2;

			// Add any constructor code after InitializeComponent call
			switch(Form1.BedienerSprache)
			{
				default:
					break;

				case Form1.SprachenType.DEUTSCH:
					label_Fehlertext.Text  = "Kommandofehler = " + lFehlerNummer.ToString();
					break;

				// English replaces the title, the label and the Abort caption; the OK caption
				// reads the same in both languages.
				case Form1.SprachenType.ENGLISCH: 
					this.Text = "Communication error";
					label_Fehlertext.Text  = "command error = " + lFehlerNummer.ToString();
					button_Abbrechen.Text  = "Abort";
					break;
			}
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.button_OK = new System.Windows.Forms.Button();
			this.button_Abbrechen = new System.Windows.Forms.Button();
			this.label_Fehlertext = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// button_OK
			// 
			this.button_OK.Location = new System.Drawing.Point(3, 52);
			this.button_OK.Name = "button_OK";
			this.button_OK.Size = new System.Drawing.Size(72, 20);
			this.button_OK.TabIndex = 0;
			this.button_OK.Text = "OK";
			this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
			// 
			// button_Abbrechen
			// 
			this.button_Abbrechen.Location = new System.Drawing.Point(170, 52);
			this.button_Abbrechen.Name = "button_Abbrechen";
			this.button_Abbrechen.Size = new System.Drawing.Size(72, 20);
			this.button_Abbrechen.TabIndex = 1;
			this.button_Abbrechen.Text = "Abbrechen";
			this.button_Abbrechen.Click += new System.EventHandler(this.button_Abbrechen_Click);
			// 
			// label_Fehlertext
			// 
			this.label_Fehlertext.Location = new System.Drawing.Point(3, 14);
			this.label_Fehlertext.Name = "label_Fehlertext";
			this.label_Fehlertext.Size = new System.Drawing.Size(239, 20);
			this.label_Fehlertext.Text = "label1";
			// 
			// Form_AusgabeKommunikationsfehler
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(245, 75);
			this.ControlBox = false;
			this.Controls.Add(this.label_Fehlertext);
			this.Controls.Add(this.button_Abbrechen);
			this.Controls.Add(this.button_OK);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form_AusgabeKommunikationsfehler";
			this.Text = "Kommunikationsfehler";
			this.TopMost = true;
			this.ResumeLayout(false);
		}
		#endregion
		/// <summary>
		/// Setting DialogResult before Close lets a ShowDialog caller tell this choice apart from
		/// Abort.
		/// </summary>
		private void button_OK_Click(object sender, System.EventArgs e)
		{
			// ok die Knopfbelegung mitteilem 
			this.DialogResult = DialogResult.OK;
			this.Close();
		}

		private void button_Abbrechen_Click(object sender, System.EventArgs e)
		{
			// abbruch die Knopfbelegung mitteilem 
			this.DialogResult = DialogResult.Abort;
			this.Close();
		}
	}
}
