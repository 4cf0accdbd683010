/*
 * Draws a raised edge as two nested one-pixel frames derived from a single base color: an outer
 * frame pairing the base color with its darkest shade, and an inner frame pairing its lightest
 * shade with a darkened shade.
 */
using System.Drawing;
using System.Windows.Forms;


using Xceed.Utils.Drawing;

namespace Xceed.SmartUI
{
	public class RaisedBorders : SmartBorders
	{
		#region Private memebers
		private Color m_baseColor					= SystemColors.Control;
		#endregion Private memebers
		//**********
		#region Constructors

		public RaisedBorders() : base( 2, 2, 2, 2)
		{
		}

        /// <summary>
        /// Chains to the parameterless constructor so the base-class edge values of 2 are set
        /// before the color is stored.
        /// </summary>
        public RaisedBorders(Color baseColor)
            : this()
		{
			m_baseColor = baseColor;
		}
		#endregion Constructors
		//**********
		#region Public properties
		public Color BaseColor
		{
			get{ return m_baseColor; }
			set{ m_baseColor = value; }
		}
		#endregion Public properties
		//**********
		#region Overriden Methods
		protected override void OnPaint( SmartPaintEventArgs e )
		{
			//Drawn the borders.
			//Exterior.
			e.SmartPaint.DrawBorder(
				m_baseColor,
				ControlPaint.DarkDark( m_baseColor ),
				new Rectangle( 0, 0, e.Bounds.Width, e.Bounds.Height ) );

			//Interior.
			Rectangle interiorRec = new Rectangle( 1, 1, e.Bounds.Width - 2, e.Bounds.Height - 2 );
			// The interior frame is inset one pixel on every side, so bounds of 20×10 give a
			// rectangle at (1,1) sized 18×8.
			e.SmartPaint.DrawBorder(
				ControlPaint.LightLight( m_baseColor ),
                XceedColor.Dark(m_baseColor, 0.31f),
				interiorRec );

			// The base painting runs only after both frames are drawn.
			base.OnPaint( e );
		}
		#endregion Overriden methods
	}
}
