namespace Calmelix.Modules.Services {
	/// <summary>
	/// Tabs of ServicesForm whose handlers the controls call through TabBase.InvokeMethod:
	/// DoChosenView is the view tab, whose Requery shows the table view chosen in CSServicesView.
	/// </summary>
	public enum TabMethodType {
		DoChosenView = 2
	}
}
