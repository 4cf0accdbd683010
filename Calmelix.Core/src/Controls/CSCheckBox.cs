namespace Calmelix.Core.Controls
{
	/// <summary>
	/// Summary description for CSCheckBox.
	/// </summary>
	public class CSCheckBox : System.Windows.Forms.CheckBox
	{
		public string DbBoolenValue
		{
			get
			{
				if(this.Checked)
					return "Y";
				else
					return "N";
			}
			set
			{
				// Only an exact, case-sensitive "Y" checks the box; null, "y" or anything else
				// unchecks it.
				if(value == "Y")
					this.Checked=true;
				else
					this.Checked=false;
			}

		}
		public CSCheckBox() : base()
		{
			InitializeComponent();
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose (disposing);

		}

		private void InitializeComponent()
		{			
		}
	}
}
