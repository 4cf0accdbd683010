/*
 * Implements a scroll-bar item that paints itself in the current style and scrolls the associated
 * item collection when pressed. A press scrolls once immediately. A WinForms timer then waits the
 * system double-click time and repeats the scroll every 70 ms while the button stays pressed and
 * under the pointer. Releasing the mouse, or a tick that finds no press, disposes the timer.
 * Derived parts reuse DrawScrollBarPart for themed drawing, and DoScrollClick turns a step into
 * the largest possible one for a shaft.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Globalization;
using Xceed.SmartUI.Attributes;
using Xceed.SmartUI.UIStyle;


namespace Xceed.SmartUI.ScrollBars
{
	[ActiveInDesigner( true )]
	[InternalSmartItem( true )]
	internal class Button : SmartItem
	{
		public Button( ScrollButtonType scrollButtonType )
		{
			m_buttonType = scrollButtonType;
		}

		public override bool CanBeSelected
		{
			get
			{
				return false;
			}
		}

		protected ScrollButtonType ScrollButtonType
		{
			get
			{
				return m_buttonType;
			}
		}

		/// <summary>
		/// Builds a ThemePart name from the base name plus a state suffix: "Disabled", "Down",
		/// "Over" or none. A thumb keeps the Down look while pressed even after the pointer leaves
		/// it, so it still looks held during a drag. Enum.Parse throws if the built name has no
		/// matching ThemePart member.
		/// </summary>
		protected void DrawScrollBarPart( string baseThemePart, SmartPaint paint )
		{
			if( !this.IsEnabled )
				baseThemePart += "Disabled";
			else
			{
				if( this.HasMouseDown && ( this.HasMouseOver || this is Thumb ) )
					baseThemePart += "Down";
				else if( this.HasMouseOver )
					baseThemePart += "Over";
			}

			paint.DrawThemePart( (ThemePart)Enum.Parse( typeof( ThemePart ), baseThemePart ), paint.Bounds );
		}

		protected override void PaintForeground( SmartItemPaintEventArgs e )
		{
			if( e.SmartPaint.UIStyle == UIStyle.UIStyle.Xceed || e.SmartPaint.UIStyle == UIStyle.UIStyle.Office2003 )
			{
				this.DrawScrollBarPart( "Scroll" + m_buttonType.ToString( CultureInfo.InvariantCulture ) + "Button", e.SmartPaint );
				return;
			}

			// Up is the default, so the Up case needs no branch in the switch below.
			ScrollButton scrollButton = ScrollButton.Up;
			ButtonState buttonState = ButtonState.Normal;

			switch( m_buttonType )
			{
				case ScrollButtonType.Down:
					scrollButton = ScrollButton.Down;
					break;
				case ScrollButtonType.Left:
					scrollButton = ScrollButton.Left;
					break;
				case ScrollButtonType.Right:
					scrollButton = ScrollButton.Right;
					break;
			}

			if( !this.IsEnabled )
				buttonState = ButtonState.Inactive;
			else if( this.HasMouseDown )
				buttonState = ButtonState.Flat | ButtonState.Pushed;

			ControlPaint.DrawScrollButton( e.Graphics, e.Bounds, scrollButton, buttonState );
		}

		protected override Size CalculateSize( Graphics graphics, Font font, StringFormat format )
		{
			return Size.Empty;
		}

		protected override void OnMouseEnter( EventArgs e )
		{
			this.Refresh();
			base.OnMouseEnter( e );
		}

		protected override void OnMouseLeave( EventArgs e )
		{
			this.Refresh();
			base.OnMouseLeave( e );
		}

		protected override void OnMouseDown( MouseEventArgs e )
		{
			this.Invalidate();
			if( m_timerRepeat != null )
				this.KillTimer();

			// The first repeat waits the double-click time; TimerRepeat_Tick then shortens the
			// interval to 70 ms.
			m_timerRepeat = new System.Windows.Forms.Timer();
			m_timerRepeat.Interval = SystemInformation.DoubleClickTime;
			m_timerRepeat.Tick += new System.EventHandler( this.TimerRepeat_Tick );
			m_timerRepeat.Start();

			this.DoScrollClick();

			base.OnMouseDown( e );
		}

		private void KillTimer()
		{
			if( m_timerRepeat != null )
			{
				m_timerRepeat.Stop();
				m_timerRepeat.Dispose();
				m_timerRepeat = null;
			}
		}

		protected override void OnMouseUp( MouseEventArgs e )
		{
			this.Invalidate();
			this.KillTimer();
			base.OnMouseUp( e );
		}

		private void TimerRepeat_Tick( Object sender, EventArgs e )
		{
			// A tick already queued can arrive after KillTimer has cleared the field.
			if( m_timerRepeat == null )
				return;

			if( this.HasMouseDown )
			{
				m_timerRepeat.Interval = 70;
				// While the button is pressed but the pointer is outside it, the timer keeps
				// running without scrolling, so moving back over the button resumes repeating.
				if( this.HasMouseOver )
					this.DoScrollClick();
			}
			else
			{
				this.KillTimer();
			}
		}

		private void DoScrollClick()
		{
			SmartItemCollection items = base.ContainingCollection.AssociatedCollection;
			int scroll = 10;

			// Negating Int32.MaxValue gives -Int32.MaxValue, which fits in an int, so the shaft's
			// step does not overflow for up or left.
			if( this is Shaft )
				scroll = Int32.MaxValue;

			switch( m_buttonType )
			{
				case ScrollButtonType.Up:
					items.DoVerticalScroll( -scroll );
					break;
				case ScrollButtonType.Down:
					items.DoVerticalScroll( scroll );
					break;

				case ScrollButtonType.Left:
					items.DoHorizontalScroll( -scroll );
					break;
				case ScrollButtonType.Right:
					items.DoHorizontalScroll( scroll );
					break;
			}
		}

		private ScrollButtonType m_buttonType = ScrollButtonType.Up;
		private System.Windows.Forms.Timer m_timerRepeat = null;
	}
}
