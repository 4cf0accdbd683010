/*
 * Supports chart axes and conditional point styling. AxisSectionCollection walks an axis's
 * sections tick by tick, drawing section back stripes and swapping in per-section fonts, pens,
 * tick marks and colors. AxisStepperFactory picks a custom, linear or date-time stepper; each
 * stepper rounds a raw step to a readable size, then yields successive tick offsets.
 * AxisStepperBase supplies a shared cursor that can measure steps in bound X data points instead
 * of axis units. Condition tests a value against an interval, and ConditionalAttributes uses it to
 * decide which points receive its attributes. Initialize must precede ApplySectionForValue, and
 * BeginStepping must precede GetNextStep.
 */
using System;
using System.Drawing;
using System.Drawing.Text;
using System.Drawing.Imaging;
using System.Drawing.Drawing2D;
using System.Drawing.Design;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using System.ComponentModel;
using System.Globalization;
using System.Runtime.Remoting;
using Microsoft.Win32;
using System.Xml.Serialization;
using FORM = System.Windows.Forms;
using Forms = System.Windows.Forms;
using Basics = SysaVo.ChartFX.Base;
using SysaVo.ChartFX;
using SysaVo.ChartFX.Design;

#pragma warning disable 1634, 1691

namespace SysaVo.ChartFX
{
	/// <summary>
	/// Keeps a cursor over its sections while an axis draws, so it expects tick values in drawing
	/// order and restores the caller's base styles whenever a value falls outside every section.
	/// </summary>
	public class AxisSectionCollection : DisplayBaseCollection, Basics.IRequiresDisplayInfo
	{
		/// <summary>
		/// A value of -1 means the base styles are not yet captured; otherwise it is the index of
		/// the section last entered.
		/// </summary>
		private int currentIndex;
		/// <summary>
		/// sectionStart and sectionEnd are in direction-multiplied units, so they grow along the
		/// drawing order on both normal and reversed axes.
		/// </summary>
		private double sectionStart;
		private double sectionEnd;
		private int direction;
		private AxisSection currentSection;
		/// <summary>
		/// The base* fields hold the styles passed on the first call after Initialize and are
		/// handed back before any section override is applied.
		/// </summary>
		private Font baseFont;
		/// <summary>
		/// sectionFont and sectionText are created here and owned here; ReleaseSectionObjects
		/// disposes them.
		/// </summary>
		private Font sectionFont;
		private Basics.DrawText baseText;
		private Basics.DrawText sectionText;
		private Pen basePen;
		private Pen sectionPen;
		private TickMark baseTickMark;
		private bool baseGridFlag;
		private Color baseColor;
		private AxisBase ownerAxis;

		public AxisSectionCollection()
		{
		}

		internal AxisSectionCollection(AxisBase axis)
		{
		}

		/// <summary>
		/// Every contained section receives the same display info as the collection.
		/// </summary>
		void Basics.IRequiresDisplayInfo.SetDisplayInfo(Basics.IDisplayInfo displayInfo)
		{
			itemDisplayInfo = displayInfo;

			foreach (Basics.IRequiresDisplayInfo item in itemList)
			{
				item.SetDisplayInfo(displayInfo);
			}
		}

		protected override Basics.IRequiresDisplayInfo NewItem()
		{
			return new AxisSection();
		}

		public AxisSection this[int n]
		{
			get
			{
				CheckIndex(n);
				return (AxisSection)List[n];
			}
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void AddRange(AxisSection[] items)
		{
			AddItems(items);
		}

		[EditorBrowsable(EditorBrowsableState.Never)]
		public void Add(AxisSection axisSections)
		{
			AddRange(new AxisSection[]{axisSections});
		}

		public void CopyTo(AxisSection[] items, int index)
		{
			List.CopyTo(items, index);
		}

		public int IndexOf(AxisSection axisSection)
		{
			return base.IndexOf(axisSection);
		}

		/// <summary>
		/// Must run before each drawing pass; the negative-infinity bounds force the first value
		/// into the advancing loop.
		/// </summary>
		internal void Initialize(AxisBase axis)
		{
			currentIndex = -1;
			// On a reversed axis values are negated, so the walk still moves toward larger
			// numbers.
			direction = axis.IsReversed() ? -1 : 1;
			sectionEnd = sectionStart = double.NegativeInfinity;
			ownerAxis = axis;
			sectionFont = null;
			sectionText = null;
			currentSection = null;
		}

		/// <summary>
		/// Returns the section containing value, or null, and rewrites the ref styles to match.
		/// Example with sections [0,10] and [20,30]: value 5 enters section 0 and draws its stripe;
		/// 15 tries section 1, finds 15 &lt; 20, steps back and returns null with base styles; 25
		/// re-enters section 1.
		/// </summary>
		internal AxisSection ApplySectionForValue(RenderContext context, bool major, double value, ref Font font, ref Basics.DrawText text, ref bool gridFlag, ref Pen pen, ref TickMark tickMark, ref Color color)
		{
			int count = this.itemList.Count;
			bool inSection = true;

			if (this.currentIndex == -1)
			{
				this.baseFont = font;
				this.baseText = text;
				this.basePen = pen;
				this.baseGridFlag = gridFlag;
				this.baseTickMark = tickMark;
				this.baseColor = color;

				// On a reversed axis the cursor starts one past the end, so the first advance
				// lands on the last item and the walk runs backward through the list.
				if (this.direction < 0)
					this.currentIndex = count;
			}

			value *= direction;

			// The value lies in the gap before the next section, so it falls through to the
			// base-style restore.
			if (value < this.sectionStart)
			{
				inSection = false;
			}
			else if (value <= this.sectionEnd)
			{
				return this.currentSection;
			}
			else
			{
				while (value > this.sectionEnd)
				{
					// Stops once the cursor reaches the last section in the walk direction.
					if (this.direction < 0 && this.currentIndex <= 0 || this.direction > 0 && this.currentIndex >= count - 1)
					{
						inSection = false;
						break;
					}

					this.currentIndex += this.direction;
					this.currentSection = (AxisSection)this.itemList[this.currentIndex];
					// For reversed walks the section's To and From are negated and swapped, so
					// start stays below end.
					this.sectionStart = this.direction > 0 ? this.currentSection.From : - this.currentSection.To;
					double end = direction > 0 ? currentSection.To : - currentSection.From;

					// The value lies in the gap before this section. Stepping back lets a later
					// call retry the same section.
					if (value < sectionStart)
					{
						currentIndex -= direction;
						inSection = false;
						break;
					}

					if (currentSection.BackColor != Color.Empty)
					{
						// When the axis has a positive minor step, the stripe is drawn only from
						// the minor pass.
						if (!major || this.ownerAxis.minorStep <= 0.0)
						{
							Stripe stripe = new Stripe();

							stripe.Color = this.currentSection.BackColor;
							stripe.stripeAxis = ownerAxis;
							// Multiplying by direction again converts back to real axis values for
							// drawing.
							stripe.Draw(context, this.direction * this.sectionStart, this.direction * end, false);
						}
					}

					sectionEnd = end;
				}
			}

			// The previous section's font and text are disposed before the base styles are
			// reinstated, so at most one set is alive at a time.
			ReleaseSectionObjects();
			font = this.baseFont;
			text = this.baseText;
			pen = this.basePen;
			gridFlag = this.baseGridFlag;
			tickMark = this.baseTickMark;
			color = this.baseColor;
			if (!inSection)
			{
				// The current object on the context's m_gx is set to the axis outside sections and
				// to this collection inside them.
				context.m_gx.CurrentObject = this.ownerAxis;
			}
			else
			{
				context.m_gx.CurrentObject = this;
				// Font and text color are overridden only on the major pass.
				if (major)
				{
					FontStyle fontStyle = this.currentSection.FontStyle;

					if (fontStyle != font.Style)
					{
						// The new font is disposed on the next call that reaches the restore step
						// or by ReleaseResources.
						font = sectionFont = new Font(font.Name, font.Size, fontStyle);
					}
					Color textColor = this.currentSection.TextColor;
					
					if (textColor != Color.Empty)
					{
						text = sectionText = new Basics.DrawText(text, textColor);
					}
				}
				gridFlag = currentSection.showGrid;
				Line line = major ? currentSection.majorGridLine : currentSection.minorGridLine;

				if (line != null)
				{
					pen = context.CreatePen(line, Basics.ElementColor.Axis, -3, -3);
				}
				TickMark ticktMark = major ? currentSection.majorTickMark : currentSection.minorTickMark;

				// A zero tick mark keeps the base tick mark instead of overriding it.
				if ((int)ticktMark != 0)
				{
					tickMark = ticktMark;
				}
				if (currentSection.labelColor != Color.Empty)
				{
					color = currentSection.labelColor;
				}
				currentSection.sectionAxis = ownerAxis;
				return currentSection;
			}
			return null;
		}

		/// <summary>
		/// Call after drawing so the last section's font and text objects are disposed.
		/// </summary>
		internal void ReleaseResources()
		{
			ReleaseSectionObjects();
		}

		private void ReleaseSectionObjects()
		{
			if (this.sectionFont != null)
			{
				this.sectionFont.Dispose();
				this.sectionFont = null;
			}
			if (this.sectionText != null)
			{
				this.sectionText.Dispose();
				this.sectionText = null;
			}
			if (this.sectionPen != null)
			{
				this.sectionPen.Dispose();
				this.sectionPen = null;
			}
		}
	}

	/// <summary>
	/// Custom steps take precedence. Otherwise a linear stepper is chosen when the label format
	/// value is below 5 or aeu or afb is set, and a date-time stepper in every other case.
	/// </summary>
	internal class AxisStepperFactory
	{
		public static IAxisStepper CreateStepper(AxisBase axis)
		{
			if (axis.customSteps != null)
			{
				return new CustomStepAxisStepper(axis);
			}

			// Bound X values are passed only for axes that follow the data; a null reference keeps
			// the stepper in plain axis units.
			Basics.IDataArrayEx dataReference = axis.FollowsData() ? axis.axisScaleInfo.chartCore.boundData.xValues : null;

			if ((int)axis.LabelsFormat.Format < 5 || axis.aeu != null || axis.afb != null)
			{
				return new LinearAxisStepper(axis, axis.axisScaleInfo, dataReference);
			}

			return new DateTimeAxisStepper(axis, axis.axisScaleInfo, dataReference);
		}
	}

	/// <summary>
	/// Base for the steppers. It holds the signed step size and a cursor that can turn steps into
	/// counts of consumed data points.
	/// </summary>
	internal abstract class AxisStepperBase
	{
		// Fields
		protected double stepSize;
		protected Basics.IAxisBase axis;
		private Basics.IDataArrayEx dataReference;
		/// <summary>
		/// lastPosition is the cursor after the last advance; AdjustEnd substitutes it for the
		/// caller's position in data mode.
		/// </summary>
		private double lastPosition;
		/// <summary>
		/// dataIndex is the index of the next unread X value.
		/// </summary>
		private int dataIndex;
		/// <summary>
		/// currentPosition is the cursor in axis units, starting at axis.Min.
		/// </summary>
		private double currentPosition;
		private Basics.ScaleInfoBase scaleInfo;
		private bool usesData;
		protected bool labelsOnTicks;

		// Methods
		public AxisStepperBase(Basics.IAxisBase axis, Basics.ScaleInfoBase scaleInfo, Basics.IDataArrayEx dataReference)
		{
			this.dataReference = dataReference;
			this.axis = axis;
			this.scaleInfo = scaleInfo;
		}

		/// <summary>
		/// In data mode the cursor moves by step, then X values are consumed until one reaches it;
		/// the result is the count consumed, minus 0.5 when centered. Example: values 10 and 11,
		/// Min 0, step 2 gives cursor 2 and one point read (10). The cursor jumps by 2·Floor(8/2)
		/// to 10, and 1 is returned.
		/// </summary>
		protected double AdvanceToNextStep(bool centered, double step, ref double position)
		{
			if (!this.usesData)
			{
				return step;
			}

			int pointCount = this.dataReference.DataObj.Points;
			
			// Once every point is consumed, position snaps to the cursor and the step returns in
			// axis units.
			if (this.dataIndex >= pointCount)
			{
				this.lastPosition = position = this.currentPosition;
				return step;
			}
			double dataValue = this.currentPosition;
			int skipped = 0;
			position = this.currentPosition;
			this.currentPosition += step;
			do
			{
				dataValue = this.dataReference[0, this.dataIndex + skipped];
				skipped++;
			}
			while ((this.dataIndex + skipped < pointCount) && (dataValue < this.currentPosition));

			// If the first point read already lies past the cursor, the cursor is pushed forward
			// by whole steps to the last step at or before that point, so empty stretches do not
			// produce one tick per step.
			if (dataValue > this.currentPosition && skipped == 1)
			{
				step = this.stepSize;
				this.currentPosition += step * AxisMath.Floor((dataValue - this.currentPosition) / step);
			}
			this.dataIndex += skipped;
			this.lastPosition = this.currentPosition;
			if (!centered)
			{
				return skipped;
			}
			return (skipped - 0.5);
		}

		/// <summary>
		/// Must be called at the start of each stepping pass. Data mode is on only with a non-null
		/// reference that has data while m_bUseXData is false.
		/// </summary>
		protected void ResetDataCursor()
		{
			this.dataIndex = 0;
			this.usesData = (this.dataReference != null) && this.dataReference.HasData && !this.scaleInfo.m_bUseXData;
			this.currentPosition = this.axis.Min;
		}

		/// <summary>
		/// In data mode stepping always starts at axis.Min, whatever start the caller passed.
		/// </summary>
		protected double AdjustStart(double start)
		{
			if (!this.usesData)
			{
				return start;
			}
			return this.axis.Min;
		}

		protected double AdjustEnd(double position)
		{
			if (!this.usesData)
			{
				return position;
			}
			return this.lastPosition;
		}

		protected bool UsesData
		{
			get
			{
				return this.usesData;
			}
		}
	}

	internal class LinearAxisStepper : AxisStepperBase, IAxisStepper
	{
		// Fields
		private double stepFactor;

		// Methods
		public LinearAxisStepper(Basics.IAxisBase axis, Basics.ScaleInfoBase scaleInfo, Basics.IDataArrayEx dataReference) : base(axis, scaleInfo, dataReference)
		{
		}

		/// <summary>
		/// Rounds min down and max up to powers of ten, lowering the exponent until the span is
		/// within 110% of the original. Example: 3..87 (range 84) at unit 10 gives 0..90, and 90 ≤
		/// 92.4 stops. A zero range leaves both bounds unchanged.
		/// </summary>
		public virtual void AdjustBounds(ref double min, ref double max)
		{
			// With style bit 8192 set and a non-negative min, the lower bound is pinned at zero
			// and only max is rounded.
			bool fromZero = ((int)this.axis.Style & 8192) != 0 && min >= 0;
			if (fromZero)
			{
				min = 0;
			}
			double range = Math.Abs(max - min);

			if (range != 0.0)
			{
				int exponent = (int)AxisMath.Floor(Math.Log10(range));
				double newMin = min;
				double newMax = max;

				do
				{
					double unit = Math.Pow(10, (double)exponent);
					newMax = AxisMath.Ceiling(max / unit) * unit;

					if (!fromZero)
					{
						newMin = AxisMath.Floor(min / unit) * unit;
					}

					exponent--;
					
				}
				while (Math.Abs(newMax - newMin) > 1.1 * range);

				min = newMin;
				max = newMax;
			}
		}

		/// <summary>
		/// Rounds up to the next multiple of the range's power of ten, unless that overshoots by
		/// more than a tenth of the range; then it uses one power lower, if above the decimals
		/// limit. Example: step 7, range 84 gives unit 10, and rounded 10 overshoots by 3 ≤ 8.4, so
		/// the step is 10.
		/// </summary>
		public virtual double RoundToNiceStep(double step, double range, int steps, double size)
		{
			AxisFormat format = this.axis.Format;
			int decimals = this.GetEffectiveDecimals(format, this.axis.Decimals);
			int exponent = (int)AxisMath.Floor(Math.Log10(range));
			double unit = Math.Pow(10, (double)exponent);
			double scale = Math.Pow(10, (double)decimals);

			double rounded = AxisMath.Ceiling(step / unit) * unit;
			if ((rounded - step) > (0.1 * range))
			{
				unit = Math.Pow(10, (double)(exponent - 1));
				if (unit > Math.Pow(10, (double)(-decimals)))
				{
					step = AxisMath.Ceiling(step / unit) * unit;
				}
			}
			else
			{
				step = rounded;
			}

			// Rounds up to the effective number of decimals, so labels never need more digits than
			// the format shows.
			step = AxisMath.Ceiling(step * scale) / scale;
			return step;
		}

		/// <summary>
		/// Resets the data cursor, signs the step by direction and returns the offset from start to
		/// the first tick. A non-zero offset comes only with style bit 4194304 set and factor zero.
		/// Example: start 3, step 2 gives first tick 4 and offset 1 outside data mode.
		/// </summary>
		public virtual double BeginStepping(int direction, bool major, double start, double origin, double factor, ref bool labelsOnTicks)
		{
			base.ResetDataCursor();

			this.stepSize = major ? this.axis.StepBase : this.axis.MinorStep;
			this.stepSize = direction * Math.Abs(this.stepSize);
			this.stepFactor = factor;
			start = base.AdjustStart(start);
			this.labelsOnTicks = labelsOnTicks;

			if (((int)this.axis.Style & 4194304) != 0)
			{
				if (factor == 0)
				{
					double firstStep = Math.Ceiling(start / this.stepSize) * this.stepSize;
					return base.AdvanceToNextStep(true, firstStep - start, ref firstStep);
				}

			}
			return 0;
		}

		/// <summary>
		/// With a non-zero factor the step grows by factor once position+step passes
		/// step·factor+step/factor. Example: factor 10, step 1 puts the threshold at 10.1, so
		/// position 10 switches the step to 10. The changed stepSize persists for later calls.
		/// </summary>
		public virtual double GetNextStep(double position, double end, out bool usesData, out bool showLabel, ref double dataPosition)
		{
			showLabel = true;
			position = base.AdjustEnd(position);

			if (this.stepFactor != 0)
			{
				if (position + this.stepSize > this.stepSize * this.stepFactor + this.stepSize / this.stepFactor)
				{
					this.stepSize *= this.stepFactor;
					showLabel = true;
				}
				else
				{
					// Between growth points a label appears only at position equal to the step, or
					// on every tick when style bit 1048576 is set.
					showLabel = (position == this.stepSize) || (((int)this.axis.Style & 1048576) != 0);
				}
			}
			else
			{
				showLabel = true;
			}
			usesData = this.UsesData;
			return base.AdvanceToNextStep(false, this.stepSize, ref dataPosition);
		}

		public virtual string FormatLabel(double value, Basics.IValueFormat valueFormat)
		{
			return valueFormat.FormatNumber(value);
		}

		/// <summary>
		/// Currency adds two decimals. Scientific subtracts the exponent of the larger of |Min| and
		/// |Max|; for example 12345 gives Ceiling(4.09)−1 = 4, so 2 decimals becomes −2.
		/// </summary>
		private int GetEffectiveDecimals(AxisFormat format, int decimals)
		{
			if (format == (AxisFormat.Currency))
			{
				decimals += 2;
			}
			else if (format == (AxisFormat.Scientific))
			{
				double magnitude = Math.Max(Math.Abs(this.axis.Min), Math.Abs(this.axis.Max));
				int exponent = (int)(Math.Ceiling(Math.Log10(magnitude)) - 1);
				decimals -= exponent;
			}
			return decimals;
		}
	}

	/// <summary>
	/// Cycles endlessly through the axis's CustomSteps array; when no array applies it falls back
	/// to linear stepping.
	/// </summary>
	internal class CustomStepAxisStepper : LinearAxisStepper
	{
		// Fields
		private double[] majorSteps;
		private double[] minorSteps;
		private int stepIndex;
		private bool isMajor;

		// Methods
		public CustomStepAxisStepper(Basics.IAxisBase axis) : base(axis, null, null)
		{
			this.majorSteps = axis.CustomSteps;
			this.minorSteps = null;
		}

		/// <summary>
		/// Walks from origin through the step cycle until reaching start, then returns the offset
		/// to that tick. Example: steps [1,2], origin 0, start 4 visits 1, 3, 4; it returns 0 with
		/// the next step being 2.
		/// </summary>
		public override double BeginStepping(int direction, bool major, double start, double origin, double factor, ref bool labelsOnTicks)
		{
			double[] steps = major ? this.majorSteps : this.minorSteps;
			this.isMajor = major;

			if (steps != null)
			{
				double position = origin;
				this.stepIndex = 0;
				// GetNextStep takes the direction from the sign of stepSize.
				this.stepSize = direction * Math.Abs(steps[0]);

				while ((direction * position) < (direction * start))
				{
					position += direction * steps[this.stepIndex];
					this.stepIndex = (this.stepIndex + 1) % steps.Length;
				}
				return (position - start);
			}

			return base.BeginStepping(direction, major, start, origin, factor, ref labelsOnTicks);
		}

		public override double GetNextStep(double position, double end, out bool usesData, out bool showLabel, ref double dataPosition)
		{
			showLabel = true;
			double[] steps = this.isMajor ? this.majorSteps : this.minorSteps;
			usesData = true;
			if (steps != null)
			{
				// A position of zero restarts the cycle from the first step.
				if (position == 0)
				{
					this.stepIndex = 0;
				}
				// Direction comes from the sign set in BeginStepping, since the array values are
				// used as positives.
				double step = (this.stepSize < 0) ? -steps[this.stepIndex] : steps[this.stepIndex];
				this.stepIndex = (this.stepIndex + 1) % this.majorSteps.Length;
				return step;
			}
			return base.GetNextStep(position, end, out usesData, out showLabel, ref dataPosition);
		}
	}

	/// <summary>
	/// Steps through OLE Automation date values, classifying the step as yearly, monthly,
	/// half-monthly or weekly so ticks snap to calendar boundaries.
	/// </summary>
	internal class DateTimeAxisStepper : AxisStepperBase, IAxisStepper
	{
		// Fields
		private bool snapToMonthEnd;
		private bool monthly;
		private bool yearly;
		private bool halfMonthly;
		private bool weekly;
		private bool quarterly;
		/// <summary>
		/// lastYear is the year of the last monthly label; -1 after BeginStepping so the first
		/// label carries the year suffix.
		/// </summary>
		private int lastYear;
		private string labelFormat;
		private string yearFormat;

		// Methods
		public DateTimeAxisStepper(Basics.IAxisBase axis, Basics.ScaleInfoBase scaleInfo, Basics.IDataArrayEx dataReference) : base(axis, scaleInfo, dataReference)
		{
		}

		/// <summary>
		/// Date axes keep their bounds unchanged.
		/// </summary>
		public void AdjustBounds(ref double min, ref double max)
		{
		}

		/// <summary>
		/// Rounds the step up a fixed ladder; values above the smallest threshold snap, and smaller
		/// ones return unchanged. Example: 40 becomes Ceiling(40/30)·30 = 60, and 10 becomes 15.
		/// </summary>
		public double RoundToNiceStep(double step, double range, int steps, double size)
		{
			AxisFormat Format = this.axis.Format;

			if (step > 180)
			{
				step = (double)(Math.Ceiling(step / 365) * 365);
			}
			else if (step > 90)
			{
				step = (double)(Math.Ceiling(step / 180) * 180);
			}
			else if (step > 60)
			{
				step = (double)(Math.Ceiling(step / 90) * 90);
			}
			else if (step > 14)
			{
				step = (double)(Math.Ceiling(step / 30) * 30);
			}
			else if (step > 7)
			{
				step = 15;
			}
			else if (step > 1)
			{
				step = (double)(Math.Ceiling(step / 7) * 7);
			}
			else if ((step > 0.5) || ((Format != (AxisFormat.Time)) && (Format != (AxisFormat.TimeHHMM))))
			{
				step = Math.Ceiling(step);
			}
			else if (step > 0.25)
			{
				step = 0.5;
			}
			else if (step > 0.125)
			{
				step = 0.25;
			}
			else if (step > 0.08333333333333333)
			{
				step = 0.125;
			}
			else if (step > 0.041666666666666664)
			{
				step = 0.08333333333333333;
			}
			else if (step > 0.020833333333333332)
			{
				step = (double)(Math.Ceiling((double)(step * 24)) / 24.0);
			}
			else if (step > 0.010416666666666666)
			{
				step = (double)(Math.Ceiling((double)((step * 24) * 2)) / 48.0);
			}
			else if (step > 0.006944444444444444)
			{
				step = (double)(Math.Ceiling((double)((step * 24) * 4)) / 96.0);
			}
			else if (step > 0.003472222222222222)
			{
				step = (double)(Math.Ceiling((double)((step * 24) * 6)) / 144.0);
			}
			else if (step > 0.0006944444444444445)
			{
				step = (double)(Math.Ceiling((double)((step * 24) * 12)) / 288.0);
			}
			else if (step > 0.00034722222222222224)
			{
				step = (double)(Math.Ceiling((double)(((step * 24) * 60) * 1)) / 1440.0);
			}
			else if (step > 0.00017361111111111112)
			{
				step = (double)(Math.Ceiling((double)(((step * 24) * 60) * 2)) / 2880.0);
			}
			else if (step > 0.00011574074074074075)
			{
				step = (double)(Math.Ceiling((double)(((step * 24) * 60) * 4)) / 5760.0);
			}
			else if (step > 5.787037037037037E-05)
			{
				step = (double)(Math.Ceiling((double)(((step * 24) * 60) * 6)) / 8640.0);
			}
			else if (step > 1.1574074074074073E-05)
			{
				step = (double)(Math.Ceiling((double)(((step * 24) * 60) * 12)) / 17280.0);
			}
			else if (step > 5.787037037037037E-06)
			{
				step = (double)(Math.Ceiling((double)(((step * 24) * 60) * 60)) / 86400.0);
			}
			return step;
		}

		/// <summary>
		/// Classifies the step, picks label formats and returns the centered offset to the first
		/// snapped tick. Example: step 90 is monthly with 3 months, so it counts as quarterly and a
		/// single period; 400 is yearly and a single period because it is below 730.
		/// </summary>
		public double BeginStepping(int direction, bool major, double start, double origin, double factor, ref bool labelsOnTicks)
		{
			AxisFormat Format = this.axis.Format;
			bool singlePeriod = false;

			base.ResetDataCursor();

			start = base.AdjustStart(start);

			this.monthly = this.yearly = this.halfMonthly = this.weekly = this.snapToMonthEnd = this.quarterly = false;
			this.lastYear = -1;
			this.stepSize = Math.Abs(major ? this.axis.StepBase : this.axis.MinorStep);

			if (this.stepSize >= 365)
			{
				this.yearly = true;
				singlePeriod = this.stepSize < 730;
			}
			else
			{
				// Integer division means only exact multiples of 30 count as monthly; 45 gives 1
				// month, 30 ≠ 45, so it is not monthly.
				int months = (int)this.stepSize / 30;

				if ((months * 30) == this.stepSize)
				{
					this.monthly = true;
					this.snapToMonthEnd = true;

					if (months == 3)
					{
						this.quarterly = true;
						singlePeriod = true;
					}
					else
					{
						singlePeriod = (months == 1);
					}
				}
				else if (this.stepSize == 15)
				{
					this.halfMonthly = true;
				}
				else if (this.stepSize == 7)
				{
					this.weekly = true;
				}
			}

			this.stepSize = direction * this.stepSize;
			this.labelFormat = this.yearFormat = null;

			// Without style bit 4194304 the offset is 0 and both formats stay null, so FormatLabel
			// falls back to number formatting.
			if (((int)this.axis.Style & 4194304) == 0)
			{
				return 0;
			}

			if (((int)this.axis.Style & 8388608) != 0)
			{
				if (singlePeriod)
				{
					labelsOnTicks = true;
				}
			}

			this.labelsOnTicks = labelsOnTicks;

			// The custom format splits on ';' into slots: 0 for other steps, 1 for months, 2 for
			// the monthly year suffix, 3 for quarters and 4 for years. Missing slots fall to the
			// defaults below.
			if (labelsOnTicks)
			{
				this.labelFormat = axis.GetValueFormat(false).CustomFormat;
				this.yearFormat = null;
				if (this.labelFormat != null && this.labelFormat.Length > 0)
				{
					string[] sectionFormats = this.labelFormat.Split(';');
					if (this.monthly)
					{
						if (this.quarterly)
						{
							this.labelFormat = (sectionFormats.Length >= 4 ? sectionFormats[3] : null);
						}
						else
						{
							this.labelFormat = (sectionFormats.Length >= 2 ? sectionFormats[1] : null);
						}
						this.yearFormat = (sectionFormats.Length >= 3 ? sectionFormats[2] : null);
					}
					else if (this.yearly)
					{
						this.labelFormat = (sectionFormats.Length >= 5 ? sectionFormats[4] : null);
					}
					else
					{
						this.labelFormat = sectionFormats[0];
					}
				}
				if (this.yearFormat == null)
				{
					this.yearFormat = " `yy";
				}
				if (this.labelFormat == null || this.labelFormat.Length == 0)
				{
					if (this.monthly)
					{
						if (this.quarterly)
						{
							this.labelFormat = "Q{q}";
						}
						else
						{
							this.labelFormat = (this.axis.Format == (AxisFormat.MonthNameYear)) ? "MMMM" : "MMM";
						}
					}
					else if (this.yearly)
					{
						this.labelFormat = "yyyy";
					}
					else
					{
						this.labelFormat = null;
					}
				}
			}

			// The first tick snaps to the end of the period containing start; for quarters, month
			// 5 gives (5+2)/3·3 = 6, the last day of month 6.
			DateTime date = AxisMath.FromOADate(start);
			if (this.monthly)
			{
				if (this.quarterly)
				{
					int month = ((date.Month + 2) / 3) * 3;
					date = new DateTime(date.Year, month, DateTime.DaysInMonth(date.Year, month));
				}
				else
				{
					int daysInMonth = DateTime.DaysInMonth(date.Year, date.Month);
					if (date.Day != daysInMonth)
					{
						date = new DateTime(date.Year, date.Month, daysInMonth);
					}
				}
			}
			else if (this.halfMonthly)
			{
				if (date.Day > 15)
				{
					date = new DateTime(date.Year, date.Month, DateTime.DaysInMonth(date.Year, date.Month));
				}
				else
				{
					date = new DateTime(date.Year, date.Month, 15);
				}
			}
			else if (this.weekly)
			{
				// Adds 7 minus the DayOfWeek number, landing on the next Sunday; a start already
				// on Sunday moves a full week.
				date = date.AddDays((double)(7 - (int)date.DayOfWeek));
			}
			else if (this.yearly)
			{
				date = new DateTime(date.Year, 12, DateTime.DaysInMonth(date.Year, 12));
			}
			double position = AxisMath.ToOADate(date);
			return base.AdvanceToNextStep(true, position - start, ref position);
		}

		/// <summary>
		/// Past the end it returns 1 and, in data mode, reports the cursor through dataPosition.
		/// Otherwise it measures the next tick as a day difference, in data points when
		/// data-driven.
		/// </summary>
		public double GetNextStep(double position, double end, out bool usesData, out bool showLabel, ref double dataPosition)
		{
			showLabel = true;
			usesData = base.UsesData;

			if (position >= end)
			{
				if (base.UsesData)
				{
					dataPosition = base.AdjustEnd(position);
				}
				return 1;
			}

			DateTime date;
			position = base.AdjustEnd(position);
			date = AxisMath.FromOADate(position);
			if (this.monthly)
			{
				date = date.AddMonths((int)(this.stepSize / 30));
				// Re-snapping keeps ticks on month ends: from the last day of a 30-day month,
				// AddMonths gives day 30 of a 31-day month, which moves to day 31.
				if (this.snapToMonthEnd)
				{
					int daysInMonth = DateTime.DaysInMonth(date.Year, date.Month);
					if (date.Day < daysInMonth)
					{
						date = date.AddDays((double)(daysInMonth - date.Day));
					}
				}
			}
			else if (this.yearly)
			{
				date = date.AddYears((int)(this.stepSize / 365));
			}
			else if (this.halfMonthly)
			{
				// Half-monthly ticks alternate between the 15th and the month end; from a month
				// end the next tick is the 15th of the following month.
				if (date.Day == 15)
				{
					date = new DateTime(date.Year, date.Month, DateTime.DaysInMonth(date.Year, date.Month));
				}
				else
				{
					date = new DateTime(date.Year, date.Month, 15);
					date = date.AddMonths(1);
				}
			}
			else
			{
				// Weekly and unclassified steps advance by the plain signed step.
				return base.AdvanceToNextStep(false, this.stepSize, ref dataPosition);
			}
			return base.AdvanceToNextStep(false, AxisMath.ToOADate(date) - position, ref dataPosition);
		}

		/// <summary>
		/// Labels must be formatted in order, because the year suffix is added only to the first
		/// monthly label of each new year. {q} becomes the quarter number; month 5 gives (4/3)+1 =
		/// 2.
		/// </summary>
		public string FormatLabel(double value, Basics.IValueFormat valueFormat)
		{
			if (this.labelFormat == null)
			{
				return valueFormat.FormatNumber(value);
			}
		
			DateTime date = AxisMath.FromOADate(value);
			int year = date.Year;
			string format;

			if (this.quarterly)
			{
				format = this.labelFormat.Replace("{q}", (((date.Month - 1) / 3) + 1).ToString());
			}
			else
			{
				format = this.labelFormat;
			}

			if (this.monthly && (this.lastYear != year))
			{
				this.lastYear = year;
				return date.ToString(format + this.yearFormat, valueFormat.Culture);
			}

			return date.ToString(format, valueFormat.Culture);
		}
	}

	/// <summary>
	/// ToString formats as X,Y using the current culture.
	/// </summary>
	internal struct IntPoint
	{
		public int X;
		public int Y;

		public IntPoint(int xValue, int yValue)
		{
			this.X = xValue;
			this.Y = yValue;
		}

		public override string ToString()
		{
			return string.Format(CultureInfo.CurrentCulture, "{0},{1}", this.X, this.Y);
		}
	}

	/// <summary>
	/// Tests values against an interval whose ends can each be open or closed, optionally inverted;
	/// the defaults accept every non-NaN value. Each property setter notifies the owner.
	/// </summary>
	[TypeConverter(typeof(ExpandableObjectConverter))]
	public class Condition : MarshalByRefObject, Basics.IPersistable
	{
		// Fields
		private double from;
		private double to;
		private bool fromOpen;
		private bool toOpen;
		private bool inverse;
		private bool active;
		private Basics.DataElement dataElement;
		internal IConditionOwner owner;

		// Methods
		public Condition()
		{
			this.from = double.NegativeInfinity;
			this.to = double.PositiveInfinity;
			this.active = true;
			this.dataElement = Basics.DataElement.YValue;
		}

		internal Condition(IConditionOwner container) : this()
		{
			this.owner = container;
		}

		/// <summary>
		/// The keys' default values match the constructor defaults.
		/// </summary>
		void Basics.IPersistable.Serialize(bool isSaving, Basics.IPersistBase persist)
		{
			persist.Serialize("From", ref this.from, double.NegativeInfinity);
			persist.Serialize("To", ref this.to, double.PositiveInfinity);
			persist.Serialize("FromOpen", ref this.fromOpen, false);
			persist.Serialize("ToOpen", ref this.toOpen, false);
			persist.Serialize("Inverse", ref this.inverse, false);
			persist.Serialize("Active", ref this.active, true);
			this.dataElement = (Basics.DataElement)persist.Serialize("DataElement", this.dataElement, Basics.DataElement.YValue);
		}

		[SfxDescription("Condition.From"), DefaultValue(double.NegativeInfinity), NotifyParentProperty(true)]
		public double From
		{
			get
			{
				return this.from;
			}
			set
			{
				this.from = value;
				this.NotifyOwner();
			}
		}

		[DefaultValue(false), SfxDescription("Condition.FromOpen"), NotifyParentProperty(true)]
		public bool FromOpen
		{
			get
			{
				return this.fromOpen;
			}
			set
			{
				this.fromOpen = value;
				this.NotifyOwner();
			}
		}

		[DefaultValue(double.PositiveInfinity), SfxDescription("Condition.To"), NotifyParentProperty(true)]
		public double To
		{
			get
			{
				return this.to;
			}
			set
			{
				this.to = value;
				this.NotifyOwner();
			}
		}

		[SfxDescription("Condition.ToOpen"), DefaultValue(false), NotifyParentProperty(true)]
		public bool ToOpen
		{
			get
			{
				return this.toOpen;
			}
			set
			{
				this.toOpen = value;
				this.NotifyOwner();
			}
		}

		[DefaultValue(false), SfxDescription("Condition.Inverse"), NotifyParentProperty(true)]
		public bool Inverse
		{
			get
			{
				return this.inverse;
			}
			set
			{
				this.inverse = value;
				this.NotifyOwner();
			}
		}

		[SfxDescription("Condition.Active"), DefaultValue(true), NotifyParentProperty(true)]
		public bool Active
		{
			get
			{
				return this.active;
			}
			set
			{
				this.active = value;
				this.NotifyOwner();
			}
		}

		[SfxDescription("Condition.DataElement"), DefaultValue(Basics.DataElement.YValue), NotifyParentProperty(true)]
		public Basics.DataElement DataElement
		{
			get
			{
				return this.dataElement;
			}
			set
			{
				this.dataElement = value;
				this.NotifyOwner();
			}
		}

		/// <summary>
		/// Example: From 0 open, To 10 closed rejects 0 and accepts 10; Inverse flips both. NaN
		/// fails both comparisons, so it is rejected normally and accepted when inverted.
		/// </summary>
		public bool Evaluate(double value)
		{
			bool aboveFrom = this.fromOpen ? value > this.from : value >= this.from;
			bool belowTo = this.toOpen ? value < this.to : value <= this.to;
			if (!this.inverse)
			{
				if (aboveFrom)
				{
					return belowTo;
				}
				return false;
			}
			return !aboveFrom || !belowTo;
		}

		private void NotifyOwner()
		{
			if (this.owner != null)
			{
				this.owner.OnConditionChanged();
			}
		}

		/// <summary>
		/// An inactive condition never matches. Y and initial values without data give NaN and no
		/// match.
		/// </summary>
		internal bool EvaluateDataPoint(int series, int point, Basics.IData data)
		{
			if (!this.active)
			{
				return false;
			}

			Basics.IDataArrayEx values;
			double value = double.NaN;
			switch (this.dataElement)
			{
				case Basics.DataElement.YValue:
				{
					values = data.Values;
					break;
				}
				case Basics.DataElement.XValue:
				{
					values = data.XValues;
					// X values without data fall back to the one-based point number.
					value = (point + 1);
					break;
				}
				case Basics.DataElement.IniValue:
				default:
				{
					values = data.IniValues;
					break;
				}
			}

			if (values.HasData)
			{
				value = values[series, point];
			}
			else if (double.IsNaN(value))
			{
				return false;
			}
			return this.Evaluate(value);
		}
	}

	/// <summary>
	/// Point attributes that apply only where the condition matches; series -1 means every series.
	/// </summary>
	[TypeConverter("SysaVo.ChartFX.Designer.InstanceDescriptorConverter,ChartFX.Designer, Version=6.2.1342.0")]
	public sealed class ConditionalAttributes : PointAttributes, Basics.IPersistable, Basics.IRequiresDisplayInfo, IConditionOwner
	{
		// Fields
		internal Condition condition;
		private string legend;
		private ChartCore chart;
		private int series;
		/// <summary>
		/// matched is reset on every MatchesPoint call and stays true only after a match.
		/// </summary>
		internal bool matched;

		// Methods
		public ConditionalAttributes()
		{
			this.series = -1;
		}

		void Basics.IPersistable.Serialize(bool isSaving, Basics.IPersistBase persist)
		{
			this.SerializeAttributes(isSaving, persist);
			persist.Serialize("Label", ref this.legend, null);
			persist.Serialize("Series", ref this.series, -1);
			// After loading, the condition's owner is restored so later edits reach
			// OnConditionChanged.
			this.condition = (Condition)persist.Serialize("Condition", this.condition, "Condition", Basics.ObjFlags.None);
			if ((!isSaving) && (this.condition != null))
			{
				this.condition.owner = this;
			}
		}

		void Basics.IRequiresDisplayInfo.SetDisplayInfo(Basics.IDisplayInfo displayInfo)
		{
			ChartDisplayInfo cfx = (ChartDisplayInfo)displayInfo;

			base.SetCore(cfx);
			this.chart = cfx.chartCore;
		}

		/// <summary>
		/// Condition edits trigger recalculation only in design mode.
		/// </summary>
		void IConditionOwner.OnConditionChanged()
		{
			if ((this.chart != null) && this.chart.IsDesignMode)
			{
				this.chart.ownerChart.Recalculate();
			}
		}

		internal bool MatchesPoint(int series, int point, Basics.IData data)
		{
			this.matched = false;
			if (this.condition != null)
			{
				if ((this.series == -1) || (this.series == series))
				{
					if (this.condition.EvaluateDataPoint(series, point, data))
					{
						this.matched = true;
						return true;
					}
				}
			}
			return false;
		}

		[DesignerSerializationVisibility(DesignerSerializationVisibility.Content), SfxDescription("ConditionalAttributes.Condition")]
		public Condition Condition
		{
			// Created lazily with this object as owner.
			get
			{
				if (this.condition == null)
				{
					this.condition = new Condition(this);
				}
				return this.condition;
			}
			set
			{
				this.condition = value;
				if (this.chart != null)
				{
					this.chart.ownerChart.Recalculate();
				}
			}
		}

		[DefaultValue(null), NotifyParentProperty(true)]
		public string Legend
		{
			get
			{
				return this.legend;
			}
			set
			{
				this.legend = value;
				// Changing the legend marks paint and sort as outdated, invalidates the whole
				// chart and repaints when attached.
				this.NotifyChanged(Basics.SetPropFlag.OutdateActionPaint | Basics.SetPropFlag.OutdateActionSort | Basics.SetPropFlag.InvalidateEntireChart);
				if (this.chart != null)
				{
					this.chart.ownerChart.Repaint();
				}
			}
		}

		[DefaultValue(-1), NotifyParentProperty(true), SfxDescription("ConditionalAttributes.Series")]
		public int Series
		{
			get
			{
				return this.series;
			}
			set
			{
				this.series = value;
				if (this.chart != null)
				{
					this.chart.ownerChart.Recalculate();
				}
			}
		}

		/// <summary>
		/// Shows the legend text when set, otherwise the base description.
		/// </summary>
		public override string ToString()
		{
			if (this.legend == null)
			{
				return base.ToString();
			}
			return this.legend;
		}
	}
}
