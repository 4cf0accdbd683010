/*
 * Offers a clickable prompt that sets a transaction direction and shows a matching arrow image.
 * The label and the picture both fill the same panel, and the picture sits in front, so the label
 * shows only while the picture is hidden. Each click moves Direction through "", INCOMING and
 * OUTGOING, and the setter swaps the image and raises DirectionChanged.
 */
namespace Calmelix.Core.Controls
{
	using System;
	using System.Drawing;
	using System.ComponentModel;
	using System.Windows.Forms;
	using Calmelix.Core;

	/// <summary>
	/// Summary description for CSTransactionDirectionSelector.
	/// </summary>
	public class CSTransactionDirectionSelector : System.Windows.Forms.UserControl
	{
		private System.ComponentModel.IContainer components;

		protected System.Windows.Forms.GroupBox groupBoxDirection;
		protected System.Windows.Forms.Panel panelDirection;
		private System.Windows.Forms.PictureBox pictureBoxDirection;
		private System.Windows.Forms.Label labelClickDirection;

		/// <summary>
		/// Holds "", "INCOMING" or "OUTGOING"; "" matches the picture starting hidden.
		/// </summary>
		string direction = string.Empty;
		public CSTransactionDirectionSelector()
		{
			// This call is required by the Windows.Forms Designer.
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

		#region Component Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.groupBoxDirection = new System.Windows.Forms.GroupBox();
			this.panelDirection = new System.Windows.Forms.Panel();
			this.pictureBoxDirection = new System.Windows.Forms.PictureBox();
			this.labelClickDirection = new System.Windows.Forms.Label();
			this.groupBoxDirection.SuspendLayout();
			this.panelDirection.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxDirection)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBoxDirection
			// 
			this.groupBoxDirection.Controls.Add(this.panelDirection);
			this.groupBoxDirection.Cursor = System.Windows.Forms.Cursors.Default;
			this.groupBoxDirection.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBoxDirection.Location = new System.Drawing.Point(0, 0);
			this.groupBoxDirection.Name = "groupBoxDirection";
			this.groupBoxDirection.Size = new System.Drawing.Size(414, 98);
			this.groupBoxDirection.TabIndex = 18;
			this.groupBoxDirection.TabStop = false;
			this.groupBoxDirection.Text = "Direction of Transaction";
			// 
			// panelDirection
			// 
			this.panelDirection.Controls.Add(this.pictureBoxDirection);
			this.panelDirection.Controls.Add(this.labelClickDirection);
			this.panelDirection.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelDirection.Location = new System.Drawing.Point(3, 16);
			this.panelDirection.Name = "panelDirection";
			this.panelDirection.Size = new System.Drawing.Size(408, 79);
			this.panelDirection.TabIndex = 0;
			// 
			// pictureBoxDirection
			// 
			this.pictureBoxDirection.Cursor = System.Windows.Forms.Cursors.Hand;
			this.pictureBoxDirection.Dock = System.Windows.Forms.DockStyle.Fill;
			this.pictureBoxDirection.Image = global::Calmelix.Core.Properties.Resources.arrow5DC;
			this.pictureBoxDirection.Location = new System.Drawing.Point(0, 0);
			this.pictureBoxDirection.Name = "pictureBoxDirection";
			this.pictureBoxDirection.Size = new System.Drawing.Size(408, 79);
			this.pictureBoxDirection.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
			this.pictureBoxDirection.TabIndex = 8;
			this.pictureBoxDirection.TabStop = false;
			this.pictureBoxDirection.Visible = false;
			this.pictureBoxDirection.Click += new System.EventHandler(this.pictureBoxDirection_Click);
			// 
			// labelClickDirection
			// 
			this.labelClickDirection.Cursor = System.Windows.Forms.Cursors.Hand;
			this.labelClickDirection.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelClickDirection.Font = new System.Drawing.Font("Trebuchet MS", 12F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(238)));
			this.labelClickDirection.Location = new System.Drawing.Point(0, 0);
			this.labelClickDirection.Name = "labelClickDirection";
			this.labelClickDirection.Size = new System.Drawing.Size(408, 79);
			this.labelClickDirection.TabIndex = 9;
			this.labelClickDirection.Text = "Click here to select direction for this transaction!";
			this.labelClickDirection.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.labelClickDirection.Click += new System.EventHandler(this.pictureBoxDirection_Click);
			// 
			// CSTransactionDirectionSelector
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBoxDirection);
			this.Name = "CSTransactionDirectionSelector";
			this.Size = new System.Drawing.Size(414, 98);
			this.groupBoxDirection.ResumeLayout(false);
			this.panelDirection.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxDirection)).EndInit();
			this.ResumeLayout(false);

		}
		#endregion

		#region Direction DirectionChanged Event
		public event System.EventHandler DirectionChanged=null;
		#endregion

		#region Public Properties
		public string Direction
		{
			get 
			{
				return direction;
			}
			set 
			{
				// Assigning the current value again does nothing and raises no event.
				if (direction != value)
				{
					direction = value;
					// A string other than the three cases leaves the image and its visibility
					// unchanged, but the event below still fires.
					switch(direction)
					{
						case "":
							pictureBoxDirection.Visible = false;
							break;
						case "OUTGOING":
							pictureBoxDirection.Image = Calmelix.Core.Properties.Resources.arrow5CD;
							pictureBoxDirection.Visible = true;
							break;
						case "INCOMING":	
							pictureBoxDirection.Image = Calmelix.Core.Properties.Resources.arrow5DC;	
							pictureBoxDirection.Visible = true;
							break;
					}
					if(DirectionChanged != null)
					{
						// Handlers receive the new value through DirectionChangedArgs.
						DirectionChanged(this, new DirectionChangedArgs(direction));
					}
				}
			}
		}
		#endregion

		#region Event Handlers
		/// <summary>
		/// Both the label and the picture route here. Starting from "": first click gives INCOMING,
		/// the next gives OUTGOING, then INCOMING again.
		/// </summary>
		private void pictureBoxDirection_Click(object sender, System.EventArgs e)
		{
			if(direction == string.Empty)
			{
				Direction = "INCOMING";
			}
			else if(direction == "OUTGOING")
			{
				Direction = "INCOMING";
			}
			else 
			{
				// Covers INCOMING and any other non-empty value.
				Direction = "OUTGOING";
			}
		}
		#endregion
	}
}
