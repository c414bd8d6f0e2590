/*
 * Shows the text that TcpWithPAC.StringQuittung last held, which GetSyntaxFehlerString fills from
 * the controller's reply, so that call must come before this form is built. The constructor
 * switches to English captions if chosen, places the window by display type, and the buttons close
 * it with OK or Abort as its DialogResult.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;
using System.Net.Sockets;

 
namespace DalvaRen
{
	/// <summary>
	/// Ausgabe einer Syntaxfehlermeldung der Steuerung.
	/// </summary>
	public class Form_AusgabeSyntaxFehlerMeldung : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button button_OK;
		private System.Windows.Forms.Button button_Abbrechen;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
	
		public Form_AusgabeSyntaxFehlerMeldung()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();

			// Sprache
			switch (Form1.BedienerSprache)
			{
				case  Form1.SprachenType.DEUTSCH:
					// The designer texts are already German, so nothing changes here.
					break;

				case  Form1.SprachenType.ENGLISCH:
					this.Text = "Syntax Error";
                    button_Abbrechen.Text = "Cancel";
					break;
			}

			// Displaygröße
			switch (Form1.DisplayType)
			{
				case Form1.EnumDisplayType.TP70:
                case Form1.EnumDisplayType.TP105:
					// Centers by integer division; for example, a 480-pixel-high screen and a form
					// 151 pixels high give Top (480 - 151) / 2 = 164.
					this.Top = (Form1.BildschirmGroesseHeight - this.Height)/2;
					this.Left = (Form1.BildschirmGroesseWith - this.Width)/2;
					break;

				case Form1.EnumDisplayType.TP35:
					this.Top = 10;
					this.Left = 2;
					break;
			}

			// Syntaxfehler
			label1.Text = TcpWithPAC.StringQuittung;
		}

		private void button_Abbrechen_Click(object sender, System.EventArgs e)
		{
			// Abort, not Cancel, is the result a caller sees when the user declines.
			DialogResult = System.Windows.Forms.DialogResult.Abort;
			Close ();
		}

		private void button_OK_Click(object sender, System.EventArgs e)
		{
			DialogResult = System.Windows.Forms.DialogResult.OK;
			Close (); 
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if ( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			// Base disposal runs in both cases, also when disposing is false.
			base.Dispose( disposing );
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
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// button_OK
			// 
			this.button_OK.Location = new System.Drawing.Point(3, 120);
			this.button_OK.Name = "button_OK";
			this.button_OK.Size = new System.Drawing.Size(72, 20);
			this.button_OK.TabIndex = 1;
			this.button_OK.Text = "OK";
			this.button_OK.Click += new System.EventHandler(this.button_OK_Click);
			// 
			// button_Abbrechen
			// 
			this.button_Abbrechen.Location = new System.Drawing.Point(81, 120);
			this.button_Abbrechen.Name = "button_Abbrechen";
			this.button_Abbrechen.Size = new System.Drawing.Size(72, 20);
			this.button_Abbrechen.TabIndex = 2;
			this.button_Abbrechen.Text = "Abbrechen";
			this.button_Abbrechen.Click += new System.EventHandler(this.button_Abbrechen_Click);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Courier New", 8F, System.Drawing.FontStyle.Regular);
			this.label1.Location = new System.Drawing.Point(109, 0);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(430, 101);
			this.label1.Text = "label1";
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Courier New", 8F, System.Drawing.FontStyle.Regular);
			this.label2.Location = new System.Drawing.Point(3, 0);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(100, 101);
			this.label2.Text = "Progr.:\r\nZeile-Nr.:\r\nText:\r\nFehlerstelle:\r\nFehlertext:";
			// 
			// Form_AusgabeSyntaxFehlerMeldung
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(566, 151);
			this.ControlBox = false;
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.button_Abbrechen);
			this.Controls.Add(this.button_OK);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form_AusgabeSyntaxFehlerMeldung";
			this.Text = "Syntaxfehler";
			this.TopMost = true;
			this.ResumeLayout(false);

		}
		#endregion
	}
}
