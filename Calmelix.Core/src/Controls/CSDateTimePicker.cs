using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Calmelix.Core.Controls
{
	/// <summary>
	/// Date picker that can be bound to a nullable date column. Its Value is an object: DBNull
	/// while the check box is cleared and the shown date while it is ticked, so a binding writes
	/// DBNull for an unchecked picker and the date for a checked one.
	/// </summary>
	public class CSDateTimePicker : System.Windows.Forms.DateTimePicker
	{
		/// <summary>
		/// The date shown while the value is DBNull, and so the date a user starts from when the
		/// box is ticked again.
		/// </summary>
		private object defaultDate = DateTime.Today;

		public CSDateTimePicker()
		{
			this.CustomFormat = null;
		}

		/// <summary>
		/// A Custom picker given no format of its own, or an empty one, shows the short date, as on
		/// Windows (Mono would show nothing).
		/// </summary>
		public new string CustomFormat
		{
			get { return base.CustomFormat; }
			set { base.CustomFormat = string.IsNullOrEmpty(value) ? System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern : value; }
		}

		[Bindable(true), Browsable(true)]
		public object DefaultDate
		{
			get
			{
				return this.defaultDate;
			}
			set
			{
				// A null or DBNull default is ignored; the previous default stays.
				if (value == null || value == DBNull.Value)
				{
					return;
				}
				this.defaultDate = value;

				// While unchecked the picker shows the default date, so a new default is shown at
				// once. The box stays cleared.
				if (!this.Checked)
				{
					base.Value = Convert.ToDateTime(this.defaultDate);
					this.Checked = false;
				}
			}
		}

		/// <summary>
		/// DBNull (or null) clears the check box and shows the default date; any other value is
		/// converted to a date, shown and ticked.
		/// </summary>
		[Bindable(true), Browsable(true), RefreshProperties(RefreshProperties.All)]
		public new object Value
		{
			get
			{
				if (!this.Checked)
				{
					return DBNull.Value;
				}
				return base.Value;
			}
			set
			{
				if (value == null || value == DBNull.Value)
				{
					base.Value = Convert.ToDateTime(this.defaultDate);
					this.Checked = false;
				}
				else
				{
					base.Value = Convert.ToDateTime(value);
					this.Checked = true;
				}
			}
		}
	}
}
