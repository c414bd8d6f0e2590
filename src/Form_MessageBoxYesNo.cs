/*
 * Shows a modal yes/no question centred on the screen, using the screen size stored in Form1.
 * Form1.BedienerSprache picks the title and text; DEUTSCH keeps the designer's "Ja"/"Nein"
 * captions, and any other language gets the English texts and captions. Each button sets
 * DialogResult, which closes the modal dialog and hands Yes or No back to the caller of
 * ShowDialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DalvaRen.Properties;

namespace DalvaRen
{
	/// <summary>
	/// Two-button dialog. The caller passes texts for both languages, and every language other
	/// than DEUTSCH gets the English ones.
	/// </summary>
	public class Form_MessageBoxYesNo : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Button button_Yes;
		private System.Windows.Forms.Button button_No;
		private System.Windows.Forms.Label label_InfoText;

		public Form_MessageBoxYesNo(string DEInfoText, string DEHeadline, string ENInfoText, string ENHeadline)
		{
			// Required for Windows Form Designer support
			InitializeComponent();

			// Form in der Bildschirmmitte anzeigen
			this.Top  = (Form1.BildschirmGroesseHeight - this.Height) / 2;
			// Runs after InitializeComponent because Height and Width only then have the designed
			// size; with a 240-pixel-wide screen and a form 235 wide, Left is (240 - 235) / 2 = 2.
			this.Left = (Form1.BildschirmGroesseWith   - this.Width ) / 2;

			switch(Form1.BedienerSprache)
			{
				case Form1.SprachenType.DEUTSCH:
					this.Text = DEHeadline;
					label_InfoText.Text = DEInfoText;
				break;

				case Form1.SprachenType.ENGLISCH:   
				// Any language value other than DEUTSCH falls in here with ENGLISCH.
				default:
					this.Text = ENHeadline;
					label_InfoText.Text = ENInfoText;
					button_Yes.Text = "Yes";
					button_No.Text = "No";
					break;
			}
		}

		/// <summary>
		/// Assigning DialogResult ends a ShowDialog call, so no explicit Close is needed.
		/// </summary>
		private void button_Yes_Click(object sender, System.EventArgs e)
		{
			// yes anzeigen
			this.DialogResult = DialogResult.Yes;
		}

		private void button_No_Click(object sender, System.EventArgs e)
		{
			// no anzeigen
			this.DialogResult = DialogResult.No;
		}

		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			// The container is released only on an explicit Dispose; the null check guards a
			// container that was never created.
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
			this.button_Yes = new System.Windows.Forms.Button();
			this.button_No = new System.Windows.Forms.Button();
			this.label_InfoText = new System.Windows.Forms.Label();
			this.SuspendLayout();
			// 
			// button_Yes
			// 
			this.button_Yes.Location = new System.Drawing.Point(3, 55);
			this.button_Yes.Name = "button_Yes";
			this.button_Yes.Size = new System.Drawing.Size(72, 30);
			this.button_Yes.TabIndex = 0;
			this.button_Yes.Text = "Ja";
			this.button_Yes.Click += new System.EventHandler(this.button_Yes_Click);
			// 
			// button_No
			// 
			this.button_No.Location = new System.Drawing.Point(81, 55);
			this.button_No.Name = "button_No";
			this.button_No.Size = new System.Drawing.Size(72, 30);
			this.button_No.TabIndex = 1;
			this.button_No.Text = "Nein";
			this.button_No.Click += new System.EventHandler(this.button_No_Click);
			// 
			// label_InfoText
			// 
			this.label_InfoText.Location = new System.Drawing.Point(20, 10);
			this.label_InfoText.Name = "label_InfoText";
			this.label_InfoText.Size = new System.Drawing.Size(211, 40);
			this.label_InfoText.Text = "label1";
			// 
			// Form_MessageBoxYesNo
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(235, 92);
			this.ControlBox = false;
			this.Controls.Add(this.label_InfoText);
			this.Controls.Add(this.button_No);
			this.Controls.Add(this.button_Yes);
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form_MessageBoxYesNo";
			this.Text = "Form_Messagebox";
			this.ResumeLayout(false);
		}
		#endregion

	}
}
