namespace Calmelix.Core
{
	// The two delegates of BubbleEventArgs.2.cs, whose older BubbleEventArgs class is left out of the build.
	public delegate void BubbleShowEventHandler(object sender, BubbleEventArgs e);
	public delegate void BubbleHideEventHandler(object sender, System.EventArgs e);
}
