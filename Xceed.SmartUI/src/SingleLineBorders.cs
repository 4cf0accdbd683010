/*
 * Draws a single rectangle outline around the paint bounds in one configurable color. Changing the
 * color repaints the border and then raises ColorChanged, but only when the new value differs from
 * the stored one.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

using System.ComponentModel;

namespace Xceed.SmartUI
{	
	public class SingleLineBorders : SmartBorders	
	{
		#region Private members
		private System.Drawing.Color m_borderColor = System.Drawing.Color.Black;
		#endregion Private members
		//**********
		#region Constructors
		public SingleLineBorders() : base( 1, 1, 1, 1)
		{
		}

		#endregion Constructors
		//**********
		#region Public properties
		[Category("Property Changed")]
		[Description("Raised when the value of the Color property is changed.")]
		public event System.EventHandler ColorChanged;
		/// <summary>
		/// Matches the field's initial value, so Black counts as the default color.
		/// </summary>
		[DefaultValue(typeof(Color), "Black")]
		public System.Drawing.Color Color
		{
			get{ return m_borderColor; }
			set																						
			{
				// Assigning an equal color skips both the repaint and the event.
				if( m_borderColor.Equals( value ) == false )
				{
					m_borderColor = value;
					// The repaint happens after the new color is stored and before ColorChanged
					// handlers run.
					Refresh();
					OnColorChanged( System.EventArgs.Empty );
				}
			}

		}
		#endregion Public properties
		//**********
		#region Overriden Methods

		protected virtual void OnColorChanged( EventArgs e )
		{
			// With no subscribers the event is null, so nothing is raised.
			if(ColorChanged != null)
				ColorChanged(this,e);
		}
		protected override void OnPaint( SmartPaintEventArgs e )
		{
			// The outline is drawn on e.Bounds exactly as given.
			e.SmartPaint.DrawRectangle( m_borderColor, e.Bounds );
			base.OnPaint( e );
		}
		#endregion Overriden Methods
	}
}
