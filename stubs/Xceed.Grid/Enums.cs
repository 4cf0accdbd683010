// Stands in for the Xceed grid library (outside code): alignment and image style enums.

namespace Xceed.Grid
{
	public enum HorizontalAlignment
	{
		Default = 0,
		Left = 1,
		Center = 2,
		Right = 3
	}

	public enum VerticalAlignment
	{
		Default = 0,
		Top = 1,
		Center = 2,
		Bottom = 3
	}

	public enum ImageStyle
	{
		Centered = 0,
		Stretched = 1,
		Tiled = 2
	}
}

namespace Xceed.Grid.DataTypes
{
	// The namespace is imported by callers (CSGridCurrencyBox.cs); nothing in it is used.
	internal static class NamespaceHolder
	{
	}
}
