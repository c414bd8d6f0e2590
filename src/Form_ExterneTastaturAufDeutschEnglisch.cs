/*
 * Lets the operator switch an external keyboard between German and English layouts by running a
 * helper program from the \Windows folder. The dialog waits for that program to end before it
 * closes. It is centred from the screen size stored in Form1 and gets English captions when
 * Form1.BedienerSprache is ENGLISCH. No DialogResult is set, so a caller cannot tell which button
 * was used, and the close button runs nothing.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DalvaRen.Properties;

namespace DalvaRen
{
	public class Form_ExterneTastaturAufDeutschEnglisch : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button button_Deutsch;
		private System.Windows.Forms.Button button_Schliessen;
		private System.Windows.Forms.Button button_Englisch;

		public Form_ExterneTastaturAufDeutschEnglisch()
		{
			// Required for Windows Form Designer support
			InitializeComponent();

			// Form in der Bildschirmmitte anzeigen
			this.Top  = (Form1.BildschirmGroesseHeight - this.Height) / 2;
			this.Left = (Form1.BildschirmGroesseWith   - this.Width ) / 2;

			// Add any constructor code after InitializeComponent call
			switch(Form1.BedienerSprache)
			{
				// German needs no change, since the designer captions are already German.
				case Form1.SprachenType.DEUTSCH:
					break;
				case Form1.SprachenType.ENGLISCH:
					this.Text = "extern keyboard to english / german";
					button_Deutsch.Text = "--> Keyboard german";
					button_Englisch.Text = "--> Keyboard english";
					button_Schliessen.Text = "Close";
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
			this.button_Deutsch = new System.Windows.Forms.Button();
			this.button_Schliessen = new System.Windows.Forms.Button();
			this.button_Englisch = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// button_Deutsch
			// 
			this.button_Deutsch.Location = new System.Drawing.Point(3, 3);
			this.button_Deutsch.Name = "button_Deutsch";
			this.button_Deutsch.Size = new System.Drawing.Size(211, 40);
			this.button_Deutsch.TabIndex = 0;
			this.button_Deutsch.Text = "--> deutsche Tastatur";
			this.button_Deutsch.Click += new System.EventHandler(this.button_Deutsch_Click);
			// 
			// button_Schliessen
			// 
			this.button_Schliessen.Location = new System.Drawing.Point(220, 49);
			this.button_Schliessen.Name = "button_Schliessen";
			this.button_Schliessen.Size = new System.Drawing.Size(80, 40);
			this.button_Schliessen.TabIndex = 1;
			this.button_Schliessen.Text = "Schliessen";
			this.button_Schliessen.Click += new System.EventHandler(this.button_Schliessen_Click);
			// 
			// button_Englisch
			// 
			this.button_Englisch.Location = new System.Drawing.Point(3, 49);
			this.button_Englisch.Name = "button_Englisch";
			this.button_Englisch.Size = new System.Drawing.Size(211, 40);
			this.button_Englisch.TabIndex = 2;
			this.button_Englisch.Text = "--> englische Tastatur";
			this.button_Englisch.Click += new System.EventHandler(this.button_Englisch_Click);
			// 
			// Form_ExterneTastaturAufDeutschEnglisch
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(306, 102);
			this.Controls.Add(this.button_Englisch);
			this.Controls.Add(this.button_Schliessen);
			this.Controls.Add(this.button_Deutsch);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form_ExterneTastaturAufDeutschEnglisch";
			this.Text = "externe Tastatur auf deutsch / englisch";
			this.ResumeLayout(false);
		}
		#endregion


		private void button_Deutsch_Click(object sender, System.EventArgs e)
		{
			// deutsche Tastaturbelegung festlegen
			System.Diagnostics.Process TstKeyDeutsch = new System.Diagnostics.Process();
			TstKeyDeutsch.StartInfo.FileName = @"\Windows\KeyboardDeutsch.exe";
			TstKeyDeutsch.Start();
			// WaitForExit blocks the UI thread until the helper ends, so the form closes only
			// after the layout switch has finished; if Start throws, the exception leaves the
			// handler before Close runs.
			TstKeyDeutsch.WaitForExit();
			TstKeyDeutsch.Dispose();
			this.Close();
		}

		private void button_Englisch_Click(object sender, System.EventArgs e)
		{
			// englische Tastaturbelegung festlegen
			System.Diagnostics.Process TstKeyEnglish = new System.Diagnostics.Process();
			// Same start, wait, dispose and close sequence as the German button; only the helper's
			// file name differs.
			TstKeyEnglish.StartInfo.FileName = @"\Windows\KeyboardEnglish.exe";
			TstKeyEnglish.Start();
			TstKeyEnglish.WaitForExit();
			TstKeyEnglish.Dispose();
			this.Close();
		}

		private void button_Schliessen_Click(object sender, System.EventArgs e)
		{
			this.Close();		}
	}
}
