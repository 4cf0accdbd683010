/*
 * Draws a speech-balloon explanation on a maximized borderless form whose background colour is
 * also its transparency key, so only the painted bubble shows. Explain stores a DataRow, its
 * MsgTEXT and a list of screen points, then repaints; Paint sizes the balloon from the measured
 * text, places it near the points and draws a pointer to each. A click, key press or auto-hide
 * deactivation calls HideBubble, which updates the row's display statistics and ranking, then
 * clears and hides the form.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Drawing.Text;
using System.Windows.Forms;
using System.Data;
using System.Data.SqlClient;



namespace Calmelix.Core.Forms
{
	/// <summary>
	/// Summary description for TransparentForm.
	/// </summary>
	public class TransparentForm : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox txtboxom = new TextBox();
		private string ExpText = string.Empty;
		private DataRow ExpData = null;
		private System.DateTime startShow;
		protected System.ComponentModel.IContainer components;
		public System.Windows.Forms.ToolTip toolTipTransparent;

		public TransparentForm()
		{
			//
			// Required for Windows Form Designer support
			//
			InitializeComponent();
		}




		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.toolTipTransparent = new System.Windows.Forms.ToolTip(this.components);
			this.SuspendLayout();
			// 
			// toolTipTransparent
			// 
			this.toolTipTransparent.AutoPopDelay = 5000;
			this.toolTipTransparent.InitialDelay = 0;
			this.toolTipTransparent.IsBalloon = true;
			this.toolTipTransparent.ReshowDelay = 100;
			this.toolTipTransparent.ToolTipIcon = System.Windows.Forms.ToolTipIcon.Info;
			this.toolTipTransparent.ToolTipTitle = "Title";
			// 
			// TransparentForm
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(192)));
			this.ClientSize = new System.Drawing.Size(560, 518);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "TransparentForm";
			this.Opacity = 0.9;
			this.Text = "TransparentForm";
			this.TransparencyKey = System.Drawing.Color.FromArgb(((System.Byte)(0)), ((System.Byte)(0)), ((System.Byte)(192)));
			this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
			this.Deactivate += new System.EventHandler(this.TransparentForm_Deactivate);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.TransparentForm_Paint);
			this.Click += new System.EventHandler(this.TransparentForm_Click);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TransparentForm_KeyDown);
			this.ResumeLayout(false);

		}
		#endregion

		/// <summary>
		/// Paint reads the points and text set here, and HideBubble times the display from
		/// startShow; Refresh repaints at once.
		/// </summary>
		public void Explain(DataRow d,ArrayList ps)
		{
			points=ps;
			ExpData = d;
			ExpText = ExpData["MsgTEXT"].ToString();
			startShow = System.DateTime.Now;

			Refresh();
		}

		private ArrayList points=null;

		private void TransparentForm_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
		{
		
			try 
			{
			
				if( ExpText != string.Empty )
				{
					// Turns literal backslash-r-backslash-n sequences in the stored text into real
					// line breaks.
					ExpText = ExpText.Replace("\\r\\n","\r\n");

					// calculate center circle position
					SizeF sizeText = new System.Drawing.SizeF(100.0F,100.0F);
					int width = 100;
			
					float ratio = (float)Screen.PrimaryScreen.Bounds.Width/(float)Screen.PrimaryScreen.Bounds.Height;
					// Widens the layout by 10 px from 100 until the block is as wide-to-tall as
					// the screen or reaches 800, so long text isn't drawn as a narrow column.
					while((sizeText.Width/sizeText.Height) < ratio && sizeText.Width < 800 && width <= 800)// adding 30 random char to make sure the circle won't be too slim
					{
						sizeText = e.Graphics.MeasureString(ExpText+"0123456789ExpText.Substring(1,30)\r\n\r\n",new Font("Arial",8), width);
						width = width + 10;
					}
					float w = sizeText.Width;
					float h = sizeText.Height;
					
					float wBoard = (float)(w/Math.Sqrt(2));
					float hBoard = (float)(h/Math.Sqrt(2));
			

					// balloon size
					float a = w*1.4F;
					float b = h*1.55F; 


					int posX = -1;
					int posY = -1;
					
					// Each point proposes a spot two balloon sizes right of and below it, mirrored
					// if that leaves the screen; each proposal is averaged into the running
					// position, so the last of three points weighs half.
					foreach(Point p in points)
					{
						int x = p.X+(int)a*2;
						if(x+a > System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width)
						{
							x = p.X-(int)a*2;
							if(x-a < 0)
								x = (int)a;
						}
						int y = p.Y+(int)b*2;
						if(y+b > System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height)
						{
							y = p.Y-(int)b*2;
							if(y-b < 0)
								y = (int)b;
						}

						if(posX == -1)
						{
							posX = x;
							posY = y;
						}
						else
						{
							posX = (posX+x)/2;
							posY = (posY+y)/2;
						}
					}

					// With no points the balloon centres on the working area.
					if(posX == -1)
					{
						posX = (int)(System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Width/2);
						posY = (int)(System.Windows.Forms.Screen.PrimaryScreen.WorkingArea.Height/2);
					}

					Pen pe = new Pen(Color.Black,1);
					Pen pw = new Pen(Color.Black,2);
					Color ci =Color.FromArgb(255,255,255,168);
					
					SolidBrush bubbleBrush = new SolidBrush(ci);
					SolidBrush pointerBrush = new SolidBrush(ci);

					// Outlines come first, then the ellipse over their inner part, then fills that
					// hide the ellipse border at each wedge; wedges run from 40 px above and below
					// the ellipse centre to the point.
					foreach(Point p in points)
					{
						e.Graphics.DrawPolygon(pw,new Point[]{new Point(posX-(int)a/2,posY-(int)b/2-40),p,new Point(posX-(int)a/2,posY-(int)b/2+40)});
					}

					e.Graphics.FillEllipse(bubbleBrush,posX-(int)a,posY-(int)b,a,b);
					e.Graphics.DrawEllipse(pe,posX-(int)a,posY-(int)b,a,b);

					foreach(Point p in points)
					{
						e.Graphics.FillPolygon(pointerBrush,new Point[]{new Point(posX-(int)a/2,posY-(int)b/2-40),p,new Point(posX-(int)a/2,posY-(int)b/2+40)});
					}

					float x0 = posX-(int)a+((w+a)/4-wBoard/2);
					float y0 = posY-(int)b+((h+b)/4-hBoard/2);
					float x1 = (w+a)/4+wBoard/2;
					float y1 = (h+b)/4+hBoard/2;


					e.Graphics.DrawString(ExpText,new Font("Arial",8),Brushes.Black,new RectangleF(posX-(int)a+((w+a)/4-wBoard/2),posY-(int)b+((h+b)/4-hBoard/2),(w+a)/4+wBoard/2,(h+b)/4+hBoard/2));

					// Kept so Click can hit-test the link drawn below the text.
					dismiss = new RectangleF(x0+x1/8,y0+y1-3,x1,15);
					e.Graphics.DrawString("Dismiss for all",new System.Drawing.Font("Arial",8,System.Drawing.FontStyle.Underline),System.Drawing.Brushes.Blue,dismiss);

					
				}

			}
			catch(Exception ex)
			{
				Log.Instance.HandleException(ex);
			}
		}
				
			private RectangleF dismiss = new RectangleF();

		private void TransparentForm_Click(object sender, System.EventArgs e)
		{
			Point p = System.Windows.Forms.Cursor.Position;

			// Compares the screen cursor position with the link rectangle; inside means dismissed
			// for all, anywhere else an ordinary close.
			if(p.X > dismiss.X && p.X < dismiss.X+dismiss.Width && p.Y > dismiss.Y && p.Y < dismiss.Y + dismiss.Height)
				HideBubble(true);
			else
				HideBubble(false);
		}

		private void TransparentForm_Deactivate(object sender, System.EventArgs e)
		{
			// Losing focus closes the bubble, not dismissed, only when auto-hide is on.
			if(MainForm.BubblesAutoHide == true)
				HideBubble(false);
		}

		private void HideBubble(bool dismissed)
		{
			try
			{
				if(this.ExpData != null)
				{
					
					if(dismissed == false)
					{
						// Expected reading time, 50 seconds per 370 characters in integer
						// division: 740 characters give 100, fewer than 15 give 1.
						ExpData["NormalReadSec"] = Math.Max(1, ExpData["MsgTEXT"].ToString().Length*50/370);
						
						ExpData["DisplayCount"] = Convert.ToInt32(ExpData["DisplayCount"])+1;

						int endShow = 0;
					
						// Whole seconds shown, rounded down plus one, so an instant close counts
						// as 1.
						endShow = (int)System.DateTime.Now.Subtract(this.startShow).TotalSeconds+1;

						// Only displays over 2 seconds retune the global interval, 8 times reading
						// time over shown time in integer division: 100 and 10 give 80.
						if(endShow > 2)
						Settings.Instance.MinBubbleIntervallSec = 8*(Convert.ToInt32(ExpData["NormalReadSec"])/endShow);
						
						ExpData["TotalDisplaySec"] = Convert.ToInt32(ExpData["TotalDisplaySec"])+endShow;

						if(Convert.ToInt32(ExpData["MaxDisplaySec"]) < endShow)
							ExpData["MaxDisplaySec"] = endShow;

						// Ranking grows with total and twice the longest display, both relative to
						// reading time, plus the show count; dismissed rows get 100001 instead.
						ExpData["OrderValue"] = Convert.ToDecimal(ExpData["TotalDisplaySec"]) / Convert.ToDecimal(ExpData["NormalReadSec"]) +
											2 * Convert.ToDecimal(ExpData["MaxDisplaySec"]) / Convert.ToDecimal(ExpData["NormalReadSec"])+
											Convert.ToInt32(ExpData["DisplayCount"]);
					}
					else
					{
						ExpData[ "OrderValue" ] = 100001;
					}

					ExpData.AcceptChanges();
				}
				

				// Clearing ExpText before Refresh makes Paint draw nothing, so no old bubble shows
				// when the form reappears.
				this.ExpData = null;
				this.ExpText = "";
				this.Refresh();
				this.Hide();
			}
			catch(Exception)
			{
			}
		}

		private void TransparentForm_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
		{
				// KeyPreview lets any key close the bubble as not dismissed.
				HideBubble(false);
		}
	}
}
