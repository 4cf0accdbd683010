/*
 * Edits grid cells that hold dates as strings in a set format: activation rewrites the cell's
 * value in that format, SetControlValue fills the text box, and GetControlValue parses the typed
 * text back. Mode decides whether text that fails to parse becomes DBNull or is kept as typed.
 */
using System;

namespace Calmelix.Core.Controls
{
	/// <summary>
	/// Summary description for CSGridDateTextBox.
	/// </summary>
	public class CSGridDateTextBox  : Xceed.Grid.Editors.GridTextBox , Xceed.Grid.ICellEditor
	{
		void Xceed.Grid.ICellEditor.ActivateControl( Xceed.Grid.Cell cell )
		{			
			try
			{
				// An empty cell starts at today's date, so with the default "d" it shows the
				// culture's short date.
				if (cell.Value == DBNull.Value)
				{
					cell.Value = System.DateTime.Today.ToString(formatSpecifier);
				}
				else
				{
					try
					{
						cell.Value = System.DateTime.Parse(cell.Value.ToString()).ToString(formatSpecifier);
					}
					catch
					{
						if (mode == CSGridDateTextBox.Modes.ValidDateOnly)
							cell.Value = DBNull.Value;
						else
							cell.Value = cell.Value.ToString();

					}
				}
			}
			catch(System.Exception)
			{
				cell.Value = DBNull.Value;
			}

		}

		void Xceed.Grid.ICellEditor.SetControlValue( object value, System.IFormatProvider customFormatProvider )
		{
			try
			{
				if (mode == CSGridDateTextBox.Modes.ValidDateOnly)
					this.Text = Convert.ToDateTime( value).ToString(formatSpecifier);
				else
					this.Text = value.ToString();

			}
			catch( System.Exception )
			{
				this.Text = string.Empty;
			}
		}

		object Xceed.Grid.ICellEditor.GetControlValue()
		{
			object ret;

			// Blank text becomes DBNull before any parsing, so clearing the box stores a null.
			if(this.Text == string.Empty)
				return DBNull.Value;
			
			try
			{				
				ret=System.DateTime.Parse(this.Text).ToString(formatSpecifier);
			}
			catch
			{
				if (mode == CSGridDateTextBox.Modes.ValidDateOnly)
					ret = DBNull.Value;
				else
					ret = this.Text;

			}
			return ret;		
		}

		public enum Modes
		{
			ValidDateOnly=0,
			Text=1
		}

		private Modes mode = Modes.ValidDateOnly;
		public Modes Mode
		{
			get
			{
				return mode;
			}
			set
			{
				mode = value;
			}
		}


		/// <summary>
		/// "d" is the .NET short date pattern; any DateTime format string can be set instead.
		/// </summary>
		private string formatSpecifier="d";
		public string FormatSpecifier
		{
			get
			{
				return formatSpecifier;
			}
			set
			{
				formatSpecifier = value;
			}
		}

		public CSGridDateTextBox()
		{

		}


		private void InitializeComponent()
		{
			this.Font = new System.Drawing.Font("MS Sans Serif", 12);
		}
	}
}
