/*
 * Carries what a notify-icon balloon needs: the mouse position, the NotifyIcon, a title and a
 * body. All four are set once in the constructor and exposed read-only, and two delegate types
 * describe the handlers for showing and hiding the balloon.
 */
using System;

namespace Calmelix.Core
{
	public partial class BubbleEventArgs : System.EventArgs
  {
    private System.Drawing.Point mousePosition;
    public System.Drawing.Point MousePosition {get {return mousePosition;}}

    private System.Windows.Forms.NotifyIcon notifyIcon;
    public System.Windows.Forms.NotifyIcon NotifyIcon {get {return notifyIcon;}}
    
    private string title;
    public string Title {get {return title;}}
    
    private string body;
    public string Body {get {return body;}}

    public BubbleEventArgs(System.Drawing.Point mousePosition, System.Windows.Forms.NotifyIcon notifyIcon, 
      string title, string body)
    {
      this.mousePosition = mousePosition;
      this.notifyIcon = notifyIcon;      
      this.title = title;
      this.body = body;
    }		
	}

  /// <summary>
  /// The show handler gets the full BubbleEventArgs, while the hide handler gets plain EventArgs
  /// and so carries no balloon data.
  /// </summary>
  public delegate void BubbleShowEventHandler(object sender, BubbleEventArgs e);
  public delegate void BubbleHideEventHandler(object sender, System.EventArgs e);
}
