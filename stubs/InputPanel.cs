// Stand-in for the Windows CE panel's on-screen keyboard (Microsoft.WindowsCE.Forms.InputPanel of
// the Compact Framework), which no registry serves. It only keeps Enabled; no keyboard is shown.
using System.ComponentModel;

namespace Microsoft.WindowsCE.Forms
{
	public class InputPanel : Component
	{
		public bool Enabled { get; set; }
	}
}
