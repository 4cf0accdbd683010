using System;
using System.Data;
using System.Windows.Forms;
using Calmelix.Core.Controls;
using Xunit;

namespace Calmelix.Tests
{
	public class CSDateTimePickerTests
	{
		/// <summary>
		/// Bound as EmployeeManagerForm binds its dates: an unchecked picker writes DBNull into the
		/// column and a checked one writes its date; a DBNull in the row unchecks it.
		/// </summary>
		[Fact]
		public void BoundPickerWritesDBNullWhenUncheckedAndTheDateWhenChecked()
		{
			DataSet dataset = new DataSet();
			DataTable employees = dataset.Tables.Add("employees");
			employees.Columns.Add("BIRTH_DATE", typeof(DateTime));
			DataRow row = employees.Rows.Add(new object[] { new DateTime(1980, 5, 6) });

			using (CSDateTimePicker picker = new CSDateTimePicker())
			{
				picker.ShowCheckBox = true;
				picker.DefaultDate = new DateTime(2009, 11, 17);
				// As on a shown form: a binding is active once the control has a binding context
				// and has been created.
				picker.BindingContext = new BindingContext();
				picker.CreateControl();
				Binding binding = picker.DataBindings.Add("Value", dataset, "employees.BIRTH_DATE");

				Assert.True(picker.Checked);
				Assert.Equal(new DateTime(1980, 5, 6), picker.Value);

				picker.Checked = false;
				binding.WriteValue();
				Assert.Equal(DBNull.Value, row["BIRTH_DATE"]);

				picker.Checked = true;
				picker.Value = new DateTime(2001, 2, 3);
				binding.WriteValue();
				Assert.Equal(new DateTime(2001, 2, 3), row["BIRTH_DATE"]);

				// A DBNull read back from the row clears the box again.
				row["BIRTH_DATE"] = DBNull.Value;
				binding.ReadValue();
				Assert.False(picker.Checked);
				Assert.Equal(DBNull.Value, picker.Value);
			}
		}
	}
}
