/*
 * Shows a modal message with one button, using the caller's German or English caption and text
 * according to Form1.BedienerSprache; any language other than DEUTSCH gets the English pair. It is
 * centred from the screen size stored in Form1 and has no control box. Its button sets
 * DialogResult.Yes, which ends ShowDialog.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DalvaRen.Properties;

namespace DalvaRen
{
	public class Form_MessageBoxOK : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label_InfoText;
		private System.Windows.Forms.Button button_Yes;

		/// <summary>
		/// Arguments come in this order: German text, German caption, English text, English
		/// caption.
		/// </summary>
		public Form_MessageBoxOK(string DEInfoText, string DEHeadline, string ENInfoText, string ENHeadline)
		{
			// Required for Windows Form Designer support
			InitializeComponent();

			// Form in der Bildschirmmitte anzeigen
			this.Top  = (Form1.BildschirmGroesseHeight - this.Height) / 2;
			this.Left = (Form1.BildschirmGroesseWith   - this.Width ) / 2;

			// Add any constructor code after InitializeComponent call
			switch(Form1.BedienerSprache)
			{
				case Form1.SprachenType.DEUTSCH:
					this.Text = DEHeadline;
					label_InfoText.Text = DEInfoText;
					break;

				case Form1.SprachenType.ENGLISCH:   
				default:
					this.Text = ENHeadline;
					label_InfoText.Text = ENInfoText;
					break;
			}
		}

		/// <summary>
		/// The result is Yes, not OK, so callers that check it must compare against
		/// DialogResult.Yes.
		/// </summary>
		private void button_Yes_Click(object sender, System.EventArgs e)
		{
			// ok anzeigen
			this.DialogResult = DialogResult.Yes;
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
			this.label_InfoText = new System.Windows.Forms.Label();
			this.button_Yes = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// label_InfoText
			// 
			this.label_InfoText.Location = new System.Drawing.Point(20, 20);
			this.label_InfoText.Name = "label_InfoText";
			this.label_InfoText.Size = new System.Drawing.Size(212, 20);
			this.label_InfoText.Text = "label1";
			// 
			// button_Yes
			// 
			this.button_Yes.Location = new System.Drawing.Point(160, 59);
			this.button_Yes.Name = "button_Yes";
			this.button_Yes.Size = new System.Drawing.Size(72, 30);
			this.button_Yes.TabIndex = 1;
			this.button_Yes.Text = "OK";
			this.button_Yes.Click += new System.EventHandler(this.button_Yes_Click);
			// 
			// Form_MessageBoxOK
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.ClientSize = new System.Drawing.Size(235, 92);
			this.ControlBox = false;
			this.Controls.Add(this.label_InfoText);
			this.Controls.Add(this.button_Yes);
			this.MaximizeBox = false;
			this.Name = "Form_MessageBoxOK";
			this.Text = "Form_MessageBoxOK";
			this.ResumeLayout(false);
		}
		#endregion
	}
}
