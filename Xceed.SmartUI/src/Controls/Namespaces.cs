// Namespaces of SmartUI controls that the Calmelix files import (Calmelix.Core, TabBase, CEI_UI,
// Filter, CSJournalList, DashboardSelector, CSAccountFilter, BillPayment) without using a type from
// them. A namespace exists only through a type, so each holds one internal marker; its name clashes
// with no name those files use.
namespace Xceed.SmartUI.Controls.ButtonBar { internal static class NamespaceMarker { } }
namespace Xceed.SmartUI.Controls.ComboBox { internal static class NamespaceMarker { } }
namespace Xceed.SmartUI.Controls.StepBrowser { internal static class NamespaceMarker { } }
namespace Xceed.SmartUI.Controls.ImageBox { internal static class NamespaceMarker { } }
namespace Xceed.SmartUI.Controls.Buttons { internal static class NamespaceMarker { } }
namespace Xceed.SmartUI.Controls.ButtonGroup { internal static class NamespaceMarker { } }
namespace Xceed.SmartUI.Controls.ProgressBar { internal static class NamespaceMarker { } }
namespace Xceed.SmartUI.Controls.TabControl { internal static class NamespaceMarker { } }
namespace Xceed.SmartUI.Controls.List { internal static class NamespaceMarker { } }
namespace Xceed.SmartUI.Controls.CheckBox { internal static class NamespaceMarker { } }
namespace Xceed.SmartUI.Controls.Docking { internal static class NamespaceMarker { } }
namespace Xceed.SmartUI.Controls.OutlookBar { internal static class NamespaceMarker { } }
namespace Xceed.SmartUI.Controls.ExplorerBar { internal static class NamespaceMarker { } }
namespace Xceed.SmartUI.Controls.Carousel { internal static class NamespaceMarker { } }
