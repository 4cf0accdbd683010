namespace Calmelix.Modules.Bill.Properties
{
    /// <summary>
    /// A strongly-typed resource class, for looking up localized strings, etc.
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "2.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal class Resources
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
        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (object.ReferenceEquals(resourceMan, null))
                {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("Calmelix.Modules.Bill.Properties.Resources", typeof(Resources).Assembly);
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
        internal static global::System.Globalization.CultureInfo Culture
        {
            get { return resourceCulture; }
            set { resourceCulture = value; }
        }

        internal static global::System.Drawing.Bitmap _1283636170_filter_data
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("1283636170_filter_data", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap _2_invoice
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("2-invoice", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap arrow_blue_down
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("arrow_blue_down", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap arrow_blue_left
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("arrow_blue_left", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap arrow_blue_right
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("arrow_blue_right", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap arrow_blue_up
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("arrow_blue_up", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap bar_chart_16
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("bar_chart 16", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap bar_chart_icon_32
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("bar-chart-icon 32", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap calc4
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("calc4", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap calculator_LONG
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("calculator-LONG", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap Database_26
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Database_26", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap Document20x20
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Document20x20", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap FolderDOc2SMALL
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("FolderDOc2SMALL", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap FolderDOc2SMALL1
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("FolderDOc2SMALL1", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap FolderDOc2SMALLGray
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("FolderDOc2SMALLGray", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap google_search
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("google search", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap info_blue_small
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("info_blue_small", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap info_blue_small1
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("info_blue_small1", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap invoice16
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("invoice16", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap invoice16___ADD1
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("invoice16 - ADD1", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap PeriodicalInv
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("PeriodicalInv", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap PR_32
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("PR_32", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap print3
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("print3", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap print4
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("print4", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap print5
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("print5", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap print5_2
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("print5_2", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap Qmark1
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("Qmark1", resourceCulture); }
        }

        internal static global::System.Drawing.Bitmap toolDelete
        {
            get { return (global::System.Drawing.Bitmap)ResourceManager.GetObject("toolDelete", resourceCulture); }
        }
    }
}
