using System;

namespace DalvaRen
{
	/// <summary>
	/// Info box: the editor's name and version, as the title bar shows them.
	/// </summary>
	public class Form_About : Form_MessageBoxOK
	{
		public Form_About() : base("Editor V" + Form1.Version, "Info", "Editor V" + Form1.Version, "Info")
		{
		}
	}
}
