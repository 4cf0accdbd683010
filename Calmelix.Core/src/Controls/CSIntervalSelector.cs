/*
 * Provides a date-range slider control. The user picks a low and a high date by dragging two
 * splitters, or the block between them, across a strip that shows a visible window of dates held
 * inside fixed outer bounds. The widths of the left and right panels stand for the time from the
 * window's edges to the selected dates, converted through a ticks-per-pixel scale taken from the
 * strip's width. While a drag is under way, only the dates and labels follow the mouse. When the
 * drag ends, rescale moves the window so the selection fits well inside it, resizes the panels to
 * match, and then IntervalChanged is raised. The property setters rescale and repaint but do not
 * raise the event.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Calmelix.Core.Controls
{
    public class CSIntervalSelector : UserControl
    {
        /// <summary>
        /// Immutable pair of the selected dates handed to IntervalChanged handlers; it does not
        /// derive from EventArgs.
        /// </summary>
        public class IntervalChangedEventArgs
        {
            private DateTime lowValue;
            private DateTime highValue;
            public IntervalChangedEventArgs(DateTime _lowValue, DateTime _highValue)
            {
                highValue = _highValue;
                lowValue = _lowValue;
            }
            public DateTime HighValue { get { return highValue; } }
            public DateTime LowValue { get { return lowValue; } }
        }

        public delegate void IntervalChangedEventHandler(Object sender, IntervalChangedEventArgs e);

        #region Designer fields
        private IContainer components = null;
        private Panel panelMain;
        private Splitter splitterLow;
        private ScaledPanel panelL;
        private ScaledPanel panelMiddle;
        private Splitter splitterHigh;
        private ScaledPanel panelR;
        private LinkLabel linkLabelHigh;
        private LinkLabel linkLabelLow;
        private LinkLabel linkLabelCurrentMax;
        private LinkLabel linkLabelCurrentMin;
        #endregion

        #region Privates
        /// <summary>
        /// Backing delegate for the IntervalChanged event; it is null while nothing is subscribed,
        /// which is why InvokeIntervalChanged checks it first.
        /// </summary>
        private IntervalChangedEventHandler intervalChanged = null;

        /// <summary>
        /// Panel widths captured on MouseDown, so each MouseMove works from the drag's starting
        /// layout rather than adding up per-event deltas.
        /// </summary>
        private int panelMiddleMovePanelLStartWidth = 0;
        private int panelMiddleMovePanelRStartWidth = 0;
        private int panelMiddleMovePanelMiddleStartWidth = 0;
        /// <summary>
        /// Screen X of the mouse when a drag of the middle block began; -1 means no drag is in
        /// progress, and MouseMove does nothing while it holds -1.
        /// </summary>
        private int panelMiddleMoveMouseStartX = -1;
        #endregion

        #region propertyvalues

        /// <summary>
        /// Outer bounds the visible window may not pass; rescaleRec clamps to them as its last
        /// step.
        /// </summary>
        private DateTime maxValue = DateTime.Now.AddYears(1);
        private DateTime minValue = DateTime.Now.AddYears(-20);

        /// <summary>
        /// Smallest width the visible window is widened to, 7 days by default.
        /// </summary>
        private TimeSpan minMinMaxDiff = new TimeSpan(7, 00, 0, 0);

        /// <summary>
        /// Visible window drawn across the strip's full width, which rescaleRec moves to fit the
        /// selection. Assigning these public fields directly skips the rescale that the matching
        /// properties perform.
        /// </summary>
        public DateTime currentMaxValue = DateTime.Now.AddYears(1);
        public DateTime currentMinValue = DateTime.Now.AddYears(-1);

        /// <summary>
        /// Selected interval. The property setters keep it at least 3 hours wide, but the drag
        /// handlers assign these fields directly.
        /// </summary>
        public DateTime highValue = DateTime.Now.AddMonths(6);
        public DateTime lowValue = DateTime.Now.AddMonths(-6);

        private string valueFormat = System.Globalization.CultureInfo.CurrentCulture.DateTimeFormat.ShortDatePattern;
        #endregion

        public CSIntervalSelector()
        {
            InitializeComponent();

            // Each scaled panel gets a reference back to this control.
            panelL.parentControl = this;
            panelMiddle.parentControl = this;
            panelR.parentControl = this;


            // The bounds and the window are cut to midnight, while the selected dates keep their
            // time of day.
            maxValue = new DateTime(maxValue.Year, maxValue.Month, maxValue.Day);
            minValue = new DateTime(minValue.Year, minValue.Month, minValue.Day);
            currentMaxValue = new DateTime(currentMaxValue.Year, currentMaxValue.Month, currentMaxValue.Day);
            currentMinValue = new DateTime(currentMinValue.Year, currentMinValue.Month, currentMinValue.Day);

        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the child layout. The Add order on panelMain makes docking produce, left to
        /// right, panelL, splitterLow, panelMiddle (fill), splitterHigh and panelR, so reordering
        /// those calls changes the layout. Splitter MinSize and MinExtra are 0 so either side panel
        /// can shrink to nothing.
        /// </summary>
        private void InitializeComponent()
        {
            panelMain = new Panel();
            splitterHigh = new Splitter();
            splitterLow = new Splitter();
            linkLabelCurrentMax = new LinkLabel();
            linkLabelCurrentMin = new LinkLabel();
            panelMiddle = new ScaledPanel();
            panelR = new ScaledPanel();
            linkLabelHigh = new LinkLabel();
            panelL = new ScaledPanel();
            linkLabelLow = new LinkLabel();
            panelMain.SuspendLayout();
            panelR.SuspendLayout();
            panelL.SuspendLayout();
            SuspendLayout();
            // 
            // panelMain
            // 
            panelMain.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            panelMain.Controls.Add(panelMiddle);
            panelMain.Controls.Add(splitterHigh);
            panelMain.Controls.Add(panelR);
            panelMain.Controls.Add(splitterLow);
            panelMain.Controls.Add(panelL);
            panelMain.Location = new Point(0, 0);
            panelMain.Name = "panelMain";
            panelMain.Size = new Size(234, 21);
            panelMain.TabIndex = 0;
            panelMain.Resize += new EventHandler(panelMain_Resize);
            // 
            // splitterHigh
            // 
            splitterHigh.BackColor = Color.FromArgb(192, 64, 0);
            splitterHigh.Dock = DockStyle.Right;
            splitterHigh.Location = new Point(149, 0);
            splitterHigh.MinExtra = 0;
            splitterHigh.MinSize = 0;
            splitterHigh.Name = "splitterHigh";
            splitterHigh.Size = new Size(5, 21);
            splitterHigh.TabIndex = 3;
            splitterHigh.TabStop = false;
            splitterHigh.SplitterMoving += new SplitterEventHandler(splitterHigh_SplitterMoving);
            splitterHigh.SplitterMoved += new SplitterEventHandler(splitterHigh_SplitterMoved);
            // 
            // splitterLow
            // 
            splitterLow.BackColor = Color.FromArgb(192, 64, 0);
            splitterLow.Location = new Point(99, 0);
            splitterLow.MinExtra = 0;
            splitterLow.MinSize = 0;
            splitterLow.Name = "splitterLow";
            splitterLow.Size = new Size(5, 21);
            splitterLow.TabIndex = 1;
            splitterLow.TabStop = false;
            splitterLow.SplitterMoving += new SplitterEventHandler(splitterLow_SplitterMoving);
            splitterLow.SplitterMoved += new SplitterEventHandler(splitterLow_SplitterMoved);
            // 
            // linkLabelCurrentMax
            // 
            linkLabelCurrentMax.Anchor = AnchorStyles.Top | AnchorStyles.Right;
            linkLabelCurrentMax.AutoSize = true;
            linkLabelCurrentMax.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            linkLabelCurrentMax.Location = new Point(180, 0);
            linkLabelCurrentMax.Name = "linkLabelCurrentMax";
            linkLabelCurrentMax.Size = new Size(54, 12);
            linkLabelCurrentMax.TabIndex = 3;
            linkLabelCurrentMax.TabStop = true;
            linkLabelCurrentMax.Text = "2012.01.05.";
            linkLabelCurrentMax.Visible = false;
            // 
            // linkLabelCurrentMin
            // 
            linkLabelCurrentMin.AutoSize = true;
            linkLabelCurrentMin.Font = new Font("Arial", 6.75F, FontStyle.Regular, GraphicsUnit.Point, ((byte)(238)));
            linkLabelCurrentMin.Location = new Point(1, 0);
            linkLabelCurrentMin.Name = "linkLabelCurrentMin";
            linkLabelCurrentMin.Size = new Size(54, 12);
            linkLabelCurrentMin.TabIndex = 4;
            linkLabelCurrentMin.TabStop = true;
            linkLabelCurrentMin.Text = "2012.01.05.";
            linkLabelCurrentMin.TextAlign = ContentAlignment.MiddleRight;
            linkLabelCurrentMin.Visible = false;
            // 
            // panelMiddle
            // 
            panelMiddle.BackColor = Color.FromArgb(255, 192, 128);
            panelMiddle.Cursor = Cursors.NoMoveHoriz;
            panelMiddle.Dock = DockStyle.Fill;
            panelMiddle.Location = new Point(104, 0);
            panelMiddle.Name = "panelMiddle";
            panelMiddle.Size = new Size(45, 21);
            panelMiddle.TabIndex = 4;
            panelMiddle.MouseMove += new MouseEventHandler(panelMiddle_MouseMove);
            panelMiddle.MouseDown += new MouseEventHandler(panelMiddle_MouseDown);
            panelMiddle.MouseUp += new MouseEventHandler(panelMiddle_MouseUp);
            // 
            // panelR
            // 
            panelR.BackColor = Color.BlanchedAlmond;
            panelR.Controls.Add(linkLabelHigh);
            panelR.Dock = DockStyle.Right;
            panelR.Location = new Point(154, 0);
            panelR.Name = "panelR";
            panelR.Size = new Size(80, 21);
            panelR.TabIndex = 2;
            // 
            // linkLabelHigh
            // 
            linkLabelHigh.ActiveLinkColor = Color.Blue;
            linkLabelHigh.Anchor = AnchorStyles.Bottom | AnchorStyles.Left;
            linkLabelHigh.AutoSize = true;
            linkLabelHigh.Font = new Font("Arial", 6.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            linkLabelHigh.ForeColor = Color.Blue;
            linkLabelHigh.LinkColor = Color.Blue;
            linkLabelHigh.Location = new Point(1, 11);
            linkLabelHigh.Name = "linkLabelHigh";
            linkLabelHigh.Size = new Size(54, 11);
            linkLabelHigh.TabIndex = 1;
            linkLabelHigh.TabStop = true;
            linkLabelHigh.Text = "2012.01.05.";
            linkLabelHigh.VisitedLinkColor = Color.Blue;
            // 
            // panelL
            // 
            panelL.BackColor = Color.BlanchedAlmond;
            panelL.Controls.Add(linkLabelLow);
            panelL.Dock = DockStyle.Left;
            panelL.Location = new Point(0, 0);
            panelL.Name = "panelL";
            panelL.Size = new Size(99, 21);
            panelL.TabIndex = 0;
            // 
            // linkLabelLow
            // 
            linkLabelLow.ActiveLinkColor = Color.Blue;
            linkLabelLow.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            linkLabelLow.AutoSize = true;
            linkLabelLow.Font = new Font("Arial", 6.75F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(238)));
            linkLabelLow.ForeColor = Color.Blue;
            linkLabelLow.LinkColor = Color.Blue;
            linkLabelLow.Location = new Point(45, 11);
            linkLabelLow.Name = "linkLabelLow";
            linkLabelLow.Size = new Size(54, 11);
            linkLabelLow.TabIndex = 2;
            linkLabelLow.TabStop = true;
            linkLabelLow.Text = "2012.01.05.";
            linkLabelLow.TextAlign = ContentAlignment.TopRight;
            linkLabelLow.VisitedLinkColor = Color.Blue;
            // 
            // CSIntervalSelector
            // 
            AutoScaleDimensions = new SizeF(6F, 13F);
            AutoScaleMode = AutoScaleMode.Font;
            Controls.Add(linkLabelCurrentMin);
            Controls.Add(linkLabelCurrentMax);
            Controls.Add(panelMain);
            Name = "CSIntervalSelector";
            Size = new Size(234, 21);
            panelMain.ResumeLayout(false);
            panelR.ResumeLayout(false);
            panelR.PerformLayout();
            panelL.ResumeLayout(false);
            panelL.PerformLayout();
            ResumeLayout(false);
            PerformLayout();
        }

        #region public properties

        /// <summary>
        /// Each setter stores its value, then rescale recomputes the window, panel widths and
        /// labels, and Refresh repaints; no setter raises IntervalChanged.
        /// </summary>
        public DateTime MaxValue
        {
            get { return maxValue; }
            set
            {
                maxValue = value;

                rescale();

                Refresh();
            }
        }
        public DateTime MinValue
        {
            get { return minValue; }
            set
            {
                minValue = value;

                rescale();

                Refresh();
            }
        }

        public TimeSpan MinMaxValueMinimumDifference
        {
            get { return minMinMaxDiff; }
            set
            {
                minMinMaxDiff = value;

                rescale();

                Refresh();
            }
        }

        public DateTime CurrentMaxValue
        {
            get { return currentMaxValue; }
            set
            {
                currentMaxValue = value;

                rescale();

                Refresh();
            }
        }
        public DateTime CurrentMinValue
        {
            get { return currentMinValue; }
            set
            {
                currentMinValue = value;

                rescale();

                Refresh();
            }
        }

        public DateTime HighValue
        {
            get { return highValue; }
            set
            {
                // Keeps high at least 3 hours after low; for example, with low at 10:00, a value
                // of 11:00 gives high 13:00.
                if (value.Subtract(lowValue) < new TimeSpan(0, 3, 00, 0, 0))
                    highValue = lowValue.Add(new TimeSpan(0, 3, 00, 0, 0));
                else
                    highValue = value;

                rescale();

                Refresh();
            }
        }
        public DateTime LowValue
        {
            get { return lowValue; }
            set
            {
                // Mirror of HighValue: with high at 13:00, a value of 12:00 gives low 10:00.
                if (highValue.Subtract(value) < new TimeSpan(0, 3, 00, 0, 0))
                    lowValue = highValue.Subtract(new TimeSpan(0, 3, 00, 0, 0));
                else
                    lowValue = value;


                rescale();

                Refresh();
            }
        }

        public string ValueFormat
        {
            get { return valueFormat; }
            set
            {
                valueFormat = value;
                rescale();

                Refresh();
            }
        }

        #endregion

        #region privatemethods

        /// <summary>
        /// Ticks of the visible window per pixel of strip width, by integer division. A two-year
        /// window (about 6.3e14 ticks) over 234 pixels gives about 2.7e12 ticks, roughly 3.1 days,
        /// per pixel. A zero width throws and yields -1 instead, and a window shorter in ticks than
        /// the width in pixels gives 0.
        /// </summary>
        private long ValuePerPixel
        {
            get
            {
                long res;

                try
                {
                    res = Convert.ToInt64(currentMaxValue.Subtract(currentMinValue).Ticks / panelMain.Width);
                }
                catch { res = -1; }

                return res;
            }
        }

        /// <summary>
        /// Turns the dates back into panel widths: the time from high to the window's right edge,
        /// in pixels, minus half the splitter so the splitter's centre sits on the date; low is
        /// handled the same way from the left edge. Half of 5 is 2 by integer division. A zero
        /// scale or a result beyond Int32 throws and sets that panel's width to 0.
        /// </summary>
        private void refreshSplitters()
        {
            try
            {
                panelR.Width = Convert.ToInt32(currentMaxValue.Subtract(highValue).Ticks / ValuePerPixel) - splitterHigh.Width / 2;
            }
            catch
            {
                panelR.Width = 0;
            }

            try
            {
                panelL.Width = Convert.ToInt32(lowValue.Subtract(currentMinValue).Ticks / ValuePerPixel) - splitterLow.Width / 2;
            }
            catch
            {
                panelL.Width = 0;
            }
        }
        /// <summary>
        /// Writes the four dates with valueFormat and places the window-edge labels just outside
        /// panelMain; the min label's own width is subtracted so its text ends at the strip's left
        /// edge.
        /// </summary>
        private void refreshLabels()
        {
            linkLabelHigh.Text = highValue.ToString(valueFormat);
            linkLabelLow.Text = lowValue.ToString(valueFormat);
            linkLabelCurrentMax.Text = currentMaxValue.ToString(valueFormat);
            linkLabelCurrentMax.Location = new Point(panelMain.Location.X + panelMain.Width, linkLabelCurrentMax.Location.Y);
            linkLabelCurrentMin.Text = currentMinValue.ToString(valueFormat);
            linkLabelCurrentMin.Location = new Point(panelMain.Location.X - linkLabelCurrentMin.Width, linkLabelCurrentMin.Location.Y);
        }
        /// <summary>
        /// Runs rescaleRec three times because each pass reads values the previous pass moved; for
        /// example, an edge extension can push the percentage out of range, and the next pass
        /// corrects it. Panels and labels are then sized from the settled values. Call this after
        /// changing any date so the panels agree with the fields.
        /// </summary>
        private void rescale()
        {
            rescaleRec();
            rescaleRec();
            rescaleRec();

            refreshSplitters();
            refreshLabels();
        }
        private void rescaleRec()
        {
            long selectionTicks;
            long visibleTicks;
            long expectedpanelvisibilitylimitticks;
            long expectedpanelvisibilitylimitlowticks;
            long factorlong;
            int visiblepercent;

            TimeSpan highSplitterSpan;
            TimeSpan lowSplitterSpan;

            TimeSpan intervalspan = highValue.Subtract(lowValue);
            selectionTicks = intervalspan.Ticks;
            TimeSpan visibilitytimespan = currentMaxValue.Subtract(currentMinValue);
            visibleTicks = visibilitytimespan.Ticks;

            // Share of the window the selection fills, in whole percent, computed once from the
            // values on entry; later steps in the same pass do not recompute it.
            visiblepercent = Convert.ToInt32(selectionTicks * 100 / visibleTicks);

            // Splitter widths converted to time, so the edge checks allow for the splitter's own
            // thickness.
            highSplitterSpan = new TimeSpan(splitterHigh.Width * ValuePerPixel);
            lowSplitterSpan = new TimeSpan(splitterLow.Width * ValuePerPixel);


            // If the high splitter would run past the right edge, that edge moves out by two
            // thirds of the selection, in two steps of a third.
            if (highValue.Add(highSplitterSpan) > currentMaxValue)
            {
                factorlong = selectionTicks / 3;
                // move it right
                TimeSpan factortimespan = new TimeSpan(factorlong);
                currentMaxValue = currentMaxValue.Add(factortimespan)
                    .Add(factortimespan);
            }
            // Same rule on the left: the left edge moves out by two thirds of the selection.
            if (lowValue.Subtract(lowSplitterSpan) < currentMinValue)
            {
                factorlong = selectionTicks / 3;
                // move it left

                TimeSpan factortimespan = new TimeSpan(factorlong);
                currentMinValue = currentMinValue.Subtract(factortimespan)
                    .Subtract(factortimespan);
            }

            // Above 70 percent, the window is widened evenly on both sides to twice the selection.
            // For example, an 80-day selection in a 100-day window gives a target of 160 days, so
            // each side moves by 30 days.
            if (visiblepercent > 70)
            {
                expectedpanelvisibilitylimitticks = 100 * selectionTicks / 50;  // maximum will be 50 % !!!
                factorlong = (expectedpanelvisibilitylimitticks - visibleTicks) / 2;  


                TimeSpan factortimespan = new TimeSpan(factorlong);
                currentMinValue = currentMinValue.Subtract(factortimespan);
                currentMaxValue = currentMaxValue.Add(factortimespan);

                
            }
            // Below 30 percent, the window is rebuilt around the selection with half a selection
            // on each side, so it again spans twice the selection. For example, a 10-day selection
            // in a 100-day window becomes low minus 5 days to high plus 5 days.
            if (visiblepercent < 30)
            {
                expectedpanelvisibilitylimitlowticks = selectionTicks / 2;

                TimeSpan factortimespan = new TimeSpan(expectedpanelvisibilitylimitlowticks);
                currentMinValue = lowValue.Subtract(factortimespan);
                currentMaxValue = HighValue.Add(factortimespan);
            }

            // If the window is narrower than the minimum difference, each side moves out by half
            // the gap between that minimum and the selection's width. For example, a 3-day
            // selection in a 6-day window with the default 7 days moves each side by 2 days,
            // giving a 10-day window.
            if (currentMaxValue.Subtract(currentMinValue) < MinMaxValueMinimumDifference)
            {
                TimeSpan spare = new TimeSpan((MinMaxValueMinimumDifference
                        - (HighValue.Subtract(LowValue))).Ticks / 2);
                currentMinValue = currentMinValue.Subtract(spare);
                currentMaxValue = currentMaxValue.Add(spare);
            }

            // The clamps run in this order: first the window must contain the selection, then it
            // must stay within minValue and maxValue, so the outer bounds win if the two conflict.
            if (currentMinValue > lowValue)
                currentMinValue = lowValue;
            if (currentMaxValue < highValue)
                currentMaxValue = highValue;
            if (currentMinValue < minValue)
                currentMinValue = minValue;
            if (currentMaxValue > maxValue)
                currentMaxValue = maxValue;
        }


        #endregion

        #region events

        /// <summary>
        /// End of a high-splitter drag: reads the date at the splitter's centre from panelR's
        /// width, then rescales, repaints and notifies listeners. This goes around the HighValue
        /// setter, so its 3-hour minimum is not applied here.
        /// </summary>
        private void splitterHigh_SplitterMoved(object sender, SplitterEventArgs e)
        {
            highValue = currentMaxValue.Subtract(new TimeSpan(ValuePerPixel * (panelR.Width + splitterHigh.Width / 2)));

            rescale();

            Refresh();

            InvokeIntervalChanged();
        }

        /// <summary>
        /// Raises IntervalChanged with the current low and high values; it is public, so callers
        /// outside the control can raise it too.
        /// </summary>
        public void InvokeIntervalChanged()
        {
            if (intervalChanged != null)
                intervalChanged(this, new IntervalChangedEventArgs(lowValue, highValue));
        }

        /// <summary>
        /// During the drag, only panelR's width, the high date and the labels change, and the
        /// window stays as it is until SplitterMoved. SplitX is the splitter's new left position,
        /// so the space to its right, less the splitter itself, is panelR.
        /// </summary>
        private void splitterHigh_SplitterMoving(object sender, SplitterEventArgs e)
        {
            panelR.Width = panelMain.Width - e.SplitX - splitterHigh.Width;
            highValue = currentMaxValue.Subtract(new TimeSpan(ValuePerPixel * (panelR.Width + splitterHigh.Width / 2)));

            refreshLabels();
        }

        /// <summary>
        /// End of a low-splitter drag: the low date is read from panelL's width at the splitter's
        /// centre, then the control rescales, repaints and notifies, as for the high splitter.
        /// </summary>
        private void splitterLow_SplitterMoved(object sender, SplitterEventArgs e)
        {
            lowValue = currentMinValue.Add(new TimeSpan(ValuePerPixel * (panelL.Width + splitterLow.Width / 2)));

            rescale();

            Refresh();

            InvokeIntervalChanged();
        }

        private void splitterLow_SplitterMoving(object sender, SplitterEventArgs e)
        {
            // SplitX is directly the width to the left of the splitter.
            panelL.Width = e.SplitX;
            lowValue = currentMinValue.Add(new TimeSpan(ValuePerPixel * (panelL.Width + splitterLow.Width / 2)));

            refreshLabels();
        }

        /// <summary>
        /// On resize the dates stay fixed, and the panel widths are recomputed for the new scale.
        /// </summary>
        private void panelMain_Resize(object sender, EventArgs e)
        {
            refreshSplitters();

            refreshLabels();
        }

        /// <summary>
        /// MousePosition is in screen coordinates, so it is unaffected by panelMiddle moving under
        /// the cursor, whereas e.X would be.
        /// </summary>
        private void panelMiddle_MouseDown(object sender, MouseEventArgs e)
        {
            panelMiddleMoveMouseStartX = MousePosition.X;
            panelMiddleMovePanelLStartWidth = panelL.Width;
            panelMiddleMovePanelRStartWidth = panelR.Width;
            panelMiddleMovePanelMiddleStartWidth = panelMiddle.Width;
        }

        /// <summary>
        /// Ends the drag by setting the sentinel back to -1, then rescales and notifies, as the
        /// splitter handlers do.
        /// </summary>
        private void panelMiddle_MouseUp(object sender, MouseEventArgs e)
        {
            panelMiddleMoveMouseStartX = -1;

            rescale();

            Refresh();

            InvokeIntervalChanged();
        }

        private void panelMiddle_MouseMove(object sender, MouseEventArgs e)
        {
            if (panelMiddleMoveMouseStartX != -1)
            {
                // Moving the mouse right by d pixels widens panelL by d and narrows panelR by d,
                // so the middle block keeps its width.
                int newpanelRwidth = panelMiddleMovePanelRStartWidth - (MousePosition.X - panelMiddleMoveMouseStartX);
                int newpanelLWidth = panelMiddleMovePanelLStartWidth + (MousePosition.X - panelMiddleMoveMouseStartX);

                // If one side would go negative, the overshoot is taken from the other side, which
                // stops the block at the edge. For example, with panelR starting at 10 and a move
                // of 15, panelR comes out at -5, so panelL gets start+15-5 and panelR gets 0.
                if (newpanelRwidth < 0)
                {
                    newpanelLWidth += newpanelRwidth;
                    newpanelRwidth = 0;
                }

                if (newpanelLWidth < 0)
                {
                    newpanelRwidth += newpanelLWidth;
                    newpanelLWidth = 0;
                }

                panelL.Width = newpanelLWidth;
                panelR.Width = newpanelRwidth;

                // Both dates are read back from the new widths at the splitter centres, as the
                // splitter handlers do.
                lowValue = currentMinValue.Add(new TimeSpan(ValuePerPixel * (panelL.Width + splitterLow.Width / 2)));
                highValue = currentMaxValue.Subtract(new TimeSpan(ValuePerPixel * (panelR.Width + splitterHigh.Width / 2)));

                refreshLabels();
            }
        }

        #endregion

        /// <summary>
        /// Left empty, so the control draws nothing itself; what shows on screen are the child
        /// panels and labels.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
        }

        /// <summary>
        /// The custom accessors store handlers in intervalChanged, which InvokeIntervalChanged
        /// calls.
        /// </summary>
        public event IntervalChangedEventHandler IntervalChanged
        {
            add { intervalChanged += value; }
            remove { intervalChanged -= value; }
        }
    }
}
