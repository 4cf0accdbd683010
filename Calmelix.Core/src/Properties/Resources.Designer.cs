namespace Calmelix.Core.Properties
{
    /// <summary>
    /// A strongly-typed resource class, for looking up localized strings, etc.
    /// Public: the modules use it too (e.g. Bill uses save_16).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    public class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        private static global::System.Globalization.CultureInfo resourceCulture;

        internal Resources()
        {
        }

        /// <summary>
        /// Returns the cached ResourceManager instance used by this class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calmelix.Core.Properties.Resources", typeof(Resources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }

        /// <summary>
        /// Overrides the current thread's CurrentUICulture property for all
        /// resource lookups using this strongly typed resource class.
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        public static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        public static global::System.Drawing.Bitmap Accounting32
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Accounting32", resourceCulture); }
        }

        public static global::System.Drawing.Bitmap arrow5CD
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("arrow5CD", resourceCulture); }
        }

        public static global::System.Drawing.Bitmap arrow5DC
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("arrow5DC", resourceCulture); }
        }

        public static global::System.Drawing.Bitmap back16
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("back16", resourceCulture); }
        }

        public static global::System.Drawing.Bitmap BankAccounts32
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("BankAccounts32", resourceCulture); }
        }

        public static global::System.Drawing.Bitmap BlackExitWButton
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("BlackExitWButton", resourceCulture); }
        }

        public static global::System.Drawing.Bitmap BlackMinWButton
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("BlackMinWButton", resourceCulture); }
        }

        public static global::System.Drawing.Bitmap BlackResWButton
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("BlackResWButton", resourceCulture); }
        }

        public static global::System.Drawing.Bitmap Calculator
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Calculator", resourceCulture); }
        }

        public static global::System.Drawing.Bitmap cei
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("cei", resourceCulture); }
        }

        public static global::System.Drawing.Bitmap Charts32
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Charts32", resourceCulture); }
        }

        public static global::System.Drawing.Bitmap CloseButton
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("CloseButton", resourceCulture); }
        }

        public static global::System.Drawing.Bitmap Dashboard
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Dashboard", resourceCulture); }
        }

        public static global::System.Drawing.Bitmap delete_16
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("delete_16", resourceCulture); }
        }

        public static global::System.Drawing.Bitmap Document32
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Document32", resourceCulture); }
        }

        public static global::System.Drawing.Bitmap emblem_library32x32
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("emblem_library32x32", resourceCulture); }
        }

        public static global::System.Drawing.Bitmap Employee32
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Employee32", resourceCulture); }
        }

        public static global::System.Drawing.Bitmap Equation32
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Equation32", resourceCulture); }
        }

        public static global::System.Drawing.Bitmap Exchange16
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Exchange16", resourceCulture); }
        }

        public static global::System.Drawing.Bitmap Exchange_Blue_32
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Exchange_Blue_32", resourceCulture); }
        }

        public static global::System.Drawing.Bitmap Help
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Help", resourceCulture); }
        }

        public static global::System.Drawing.Bitmap Inventory32
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Inventory32", resourceCulture); }
        }

        public static global::System.Drawing.Bitmap invoice16
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("invoice16", resourceCulture); }
        }

        public static global::System.Drawing.Bitmap Invoice32
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Invoice32", resourceCulture); }
        }

        public static global::System.Drawing.Bitmap load_data16
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("load_data16", resourceCulture); }
        }

        public static global::System.Drawing.Bitmap Login32
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Login32", resourceCulture); }
        }

        public static global::System.Drawing.Bitmap Macro32
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Macro32", resourceCulture); }
        }

        public static global::System.Drawing.Bitmap MinimizeButtonDouble
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("MinimizeButtonDouble", resourceCulture); }
        }

        public static global::System.Drawing.Bitmap MinimizeButtonPlain
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("MinimizeButtonPlain", resourceCulture); }
        }

        public static global::System.Drawing.Bitmap network_status_busy
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("network_status_busy", resourceCulture); }
        }

        public static global::System.Drawing.Bitmap network_status_error
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("network_status_error", resourceCulture); }
        }

        public static global::System.Drawing.Bitmap network_status_offline
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("network_status_offline", resourceCulture); }
        }

        public static global::System.Drawing.Bitmap network_status_ok
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("network_status_ok", resourceCulture); }
        }

        public static global::System.Drawing.Bitmap new32
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("new32", resourceCulture); }
        }

        public static global::System.Drawing.Bitmap P_NoS
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("P_NoS", resourceCulture); }
        }

        public static global::System.Drawing.Bitmap P_S
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("P_S", resourceCulture); }
        }

        public static global::System.Drawing.Bitmap Partner32
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Partner32", resourceCulture); }
        }

        public static global::System.Drawing.Bitmap Password16
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Password16", resourceCulture); }
        }

        public static global::System.Drawing.Bitmap PeriodicalInvoice32
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("PeriodicalInvoice32", resourceCulture); }
        }

        public static global::System.Drawing.Bitmap PR_32
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("PR_32", resourceCulture); }
        }

        public static global::System.Drawing.Bitmap Project32
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Project32", resourceCulture); }
        }

        public static global::System.Drawing.Bitmap Reports32
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Reports32", resourceCulture); }
        }

        public static global::System.Drawing.Bitmap RestoreButton
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("RestoreButton", resourceCulture); }
        }

        public static global::System.Drawing.Bitmap Salary32
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Salary32", resourceCulture); }
        }

        public static global::System.Drawing.Bitmap save_16
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("save_16", resourceCulture); }
        }

        public static global::System.Drawing.Bitmap save_all_16
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("save_all_16", resourceCulture); }
        }

        public static global::System.Drawing.Bitmap Schedule32
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Schedule32", resourceCulture); }
        }

        public static global::System.Drawing.Bitmap SecuritySettings32
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("SecuritySettings32", resourceCulture); }
        }

        public static global::System.Drawing.Bitmap Setiings32
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Setiings32", resourceCulture); }
        }

        public static global::System.Drawing.Bitmap tick_16
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("tick_16", resourceCulture); }
        }

        public static global::System.Drawing.Bitmap Translocation32
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Translocation32", resourceCulture); }
        }

        public static global::System.Drawing.Bitmap Variable32
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Variable32", resourceCulture); }
        }

        public static global::System.Drawing.Bitmap waiting
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("waiting", resourceCulture); }
        }

        public static global::System.Drawing.Bitmap X_H_R
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("X_H_R", resourceCulture); }
        }

        public static global::System.Drawing.Bitmap X_H_W
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("X_H_W", resourceCulture); }
        }

        public static global::System.Drawing.Bitmap zero_reset
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("zero_reset", resourceCulture); }
        }
    }
}
