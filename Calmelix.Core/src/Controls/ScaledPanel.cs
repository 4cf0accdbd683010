/*
 * Paints a tick scale for one of three named sub-panels of a CSIntervalSelector. The panel's Name
 * picks which date span it takes from the parent, and that span is spread over its width and
 * marked with month, week and day lines along the top edge. parentControl must be assigned before
 * the first paint, because minDate and maxDate read it for the known names. Every paint refills
 * the background and redraws all ticks. The finer layers appear only when the scale is fine
 * enough, and an exception inside a layer just leaves that layer out.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace Calmelix.Core.Controls
{
    public class ScaledPanel : System.Windows.Forms.Panel
    {
        #region Overrides

        ///<summary>
        ///Dispose-ok
        ///</summary>
        protected override void Dispose(bool disposing)
        {

            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);

        }

        #endregion

        #region Component Designer generated code
        ///<summary>
        ///Required methods for Designer
        ///</summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }


        ///<summary>
        ///Required field for Component Designer
        ///</summary>
        private System.ComponentModel.IContainer components;
        #endregion

        /// <summary>
        /// Set from outside. The date properties below dereference it for panelL, panelMiddle and
        /// panelR, so it must not be null when one of those panels paints.
        /// </summary>
        public CSIntervalSelector parentControl;
        public ScaledPanel()
        {
            InitializeComponent();
            // ResizeRedraw repaints the whole panel on every size change, which is needed because
            // every tick position depends on Width. The other styles route all painting through
            // OnPaint into a double buffer.
            this.SetStyle(ControlStyles.ResizeRedraw, true);
            this.SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.UserPaint, true);
        }

        /// <summary>
        /// Gives the left edge of the shown span: panelL covers currentMinValue to lowValue,
        /// panelMiddle covers lowValue to highValue, and panelR covers highValue to
        /// currentMaxValue. Any other Name gives DateTime.MinValue for both ends, so its span is
        /// empty.
        /// </summary>
        private DateTime minDate
        {
            get
            {
                if (this.Name == "panelL") //lowSelector
                    return parentControl.currentMinValue;
                else if (this.Name == "panelMiddle")
                    return parentControl.lowValue;
                else if (this.Name == "panelR") //highSelector
                    return parentControl.highValue;
                else
                    return DateTime.MinValue;
            }
        }

        private DateTime maxDate
        {
            get
            {
                if (this.Name == "panelL") //lowSelector
                    return parentControl.lowValue;
                else if (this.Name == "panelMiddle")
                    return parentControl.highValue;
                else if (this.Name == "panelR") //highSelector
                    return parentControl.currentMaxValue;
                else
                    return DateTime.MinValue;
            }
        }

        /// <summary>
        /// Ticks per pixel, by integer division; for example, a 60-day span on a 60-pixel panel
        /// gives one day's ticks per pixel. A zero Width throws inside the try and yields -1, and a
        /// span shorter in ticks than Width yields 0.
        /// </summary>
        private long ValuePerPixel
        {
            get
            {
                long longValuePerPixel;
                try
                {
                    longValuePerPixel = Convert.ToInt64(maxDate.Subtract(minDate).Ticks / this.Width);
                }
                catch
                {
                    longValuePerPixel = -1;
                }
                return longValuePerPixel;
            }
        }

        /// <summary>
        /// Left empty so the background is painted only by the FillRectangle in OnPaint, on the
        /// same buffer as the ticks.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
        }
        protected override void OnPaint(PaintEventArgs pe)
        {
            base.OnPaint(pe);
            DateTime tempDate;
            Graphics g = pe.Graphics;

            //Drawing the lines
            Pen p = new Pen(Color.Blue);

            // Fills the whole client area first, since OnPaintBackground paints nothing.
            Brush bgBrush = new SolidBrush(BackColor);
            g.FillRectangle(bgBrush, ClientRectangle);

            int xPixel = 0;
            int lineHeight;

            //Drawing month lines
            lineHeight = 10;
            try
            {
                // Starts at the first of minDate's month, so the first line may lie left of the
                // panel at a negative x. December starts are drawn 15 pixels tall and other months
                // 10.
                tempDate = new DateTime(minDate.Year, minDate.Month, 1);
                while (tempDate < maxDate)
                {
                    lineHeight = 10;
                    if (tempDate.Month == 12)
                        lineHeight = 15;
                    // Divides the tick's offset from minDate by the ticks per pixel; at one day
                    // per pixel, a month start 17 days after minDate lands at x = 17. A
                    // ValuePerPixel of 0 throws here, and the catch skips the remaining month
                    // lines.
                    xPixel = Convert.ToInt32(-((minDate.Subtract(tempDate).Ticks) / ValuePerPixel));
                    g.DrawLine(p, new Point(xPixel, 0), new Point(xPixel, lineHeight));
                    tempDate = tempDate.AddMonths(1);
                }
            }
            catch
            {
            }

            //Drawing week lines
            try
            {
                // Draws week lines only when 20 pixels span fewer than 6 days, that is, below 0.3
                // day per pixel. They start on the Sunday on or before minDate's date, because
                // DayOfWeek counts from Sunday = 0.
                if (new TimeSpan(20 * ValuePerPixel).Days < 6)
                {
                    tempDate = new DateTime(minDate.Year, minDate.Month, minDate.Day);
                    tempDate = tempDate.Subtract(new TimeSpan((int)minDate.DayOfWeek, 0, 0, 0, 0));
                    xPixel = 0;
                    lineHeight = 5;
                    while (tempDate < maxDate)
                    {
                        xPixel = Convert.ToInt32(-((minDate.Subtract(tempDate).Ticks) / ValuePerPixel));
                        g.DrawLine(p, new Point(xPixel, 0), new Point(xPixel, lineHeight));
                        tempDate = tempDate.AddDays(7);
                    }
                }
            }
            catch
            {
            }

            //Drawing day lines
            try
            {
                // Draws day lines only below 0.1 day per pixel (20 pixels under 2 days). They
                // start one day before minDate's date, so the tick at or just left of the edge is
                // included.
                if (new TimeSpan(20 * ValuePerPixel).Days < 2)
                {
                    tempDate = new DateTime(minDate.Year, minDate.Month, minDate.Day);
                    tempDate = tempDate.Subtract(new TimeSpan(1, 0, 0, 0, 0));
                    xPixel = 0;
                    lineHeight = 2;
                    while (tempDate < maxDate)
                    {
                        xPixel = Convert.ToInt32(-((minDate.Subtract(tempDate).Ticks) / ValuePerPixel));
                        g.DrawLine(p, new Point(xPixel, 0), new Point(xPixel, lineHeight));
                        tempDate = tempDate.AddDays(1);
                    }
                }
            }
            catch
            {
            }
        }
    }
}
