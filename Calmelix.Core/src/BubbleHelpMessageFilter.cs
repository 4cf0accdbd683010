using System;
using System.Windows.Forms;

namespace Calmelix.Core
{
	/// <summary>
	/// Watches the application's message loop: a mouse press or key press anywhere but on the bubble
	/// itself hides the help bubble, once it has been shown for a second.
	/// </summary>
	public class BubbleHelpMessageFilter : IMessageFilter
	{
		private const int WM_KEYDOWN = 0x100;
		private const int WM_LBUTTONDOWN = 0x201;
		private const int WM_RBUTTONDOWN = 0x204;
		private const int WM_MBUTTONDOWN = 0x207;

		public bool PreFilterMessage(ref Message m)
		{
			if ((m.Msg == WM_KEYDOWN || m.Msg == WM_LBUTTONDOWN || m.Msg == WM_RBUTTONDOWN || m.Msg == WM_MBUTTONDOWN)
				&& BubbleHelp.IsBeingDisplayed && BubbleHelp.DisplayedSinceSec > 1000)
			{
				Control target = Control.FromHandle(m.HWnd);
				// a click on the bubble's own text or links is theirs
				if (!(target != null && target.Parent != null && target.Parent.Name == "panelBubble") &&
					!(target != null && target.Name == "panelBubble"))
				{
					BubbleHelp.HideBubble(false);
				}
			}
			return false;
		}
	}
}
