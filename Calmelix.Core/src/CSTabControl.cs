/*
 * Adds small image buttons over a TabControl: an optional add button just after the last tab and
 * an optional close button on each tab. The buttons are not children of the tab control; they go
 * into the parent's Controls collection and are brought to the front with SetChildIndex(…, 0).
 * SetButtonX creates, moves and disposes them, and it runs on every Layout event and after either
 * button is clicked. Each close button stores its tab index in its Name, and the click handler
 * reads it back. While close buttons are enabled, tab titles are padded with spaces to leave room
 * for the button, and this.Parent must be set before any of this runs.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Calmelix.Core
{
    public class CSTabControl : TabControl
    {
        /// <summary>
        /// Stays null while no add button is shown; SetButtonX creates it when first needed and
        /// disposes it and resets it to null when it is turned off or there are no tabs.
        /// </summary>
        Button buttonAdd;
        /// <summary>
        /// Holds one close button per tab position, so SetButtonX indexes it by tab index; it grows
        /// when there are more than 32 tabs.
        /// </summary>
        Button[] arrayButtonX = new Button[32];
        /// <summary>
        /// Turns on the per-tab close buttons in SetButtonX and the title padding in
        /// tabPage_TextChanged.
        /// </summary>
        private bool allowCloseTabButtons;
        private bool allowAddTabButton;
        /// <summary>
        /// Re-entry guard: assigning tp.Text inside tabPage_TextChanged raises TextChanged again.
        /// </summary>
        private bool tabPageTextChanging;
        private System.ComponentModel.IContainer components;

        public CSTabControl()
        {
            InitializeComponent();
        }

        private void tabControl1_DrawItem(object sender, DrawItemEventArgs e)
        {

        }

        /// <summary>
        /// The location set here is a placeholder; SetButtonX moves the button before it is seen.
        /// </summary>
        private Button ButtonAddFactory()
        {
            Button button = new Button();
            button.FlatAppearance.BorderSize = 0;
            button.FlatAppearance.BorderColor = Color.White;
            button.FlatStyle = FlatStyle.Flat;
            button.BackColor = Color.Transparent;
            button.Image = Properties.Resources.P_NoS;
            button.MouseEnter += new EventHandler(buttonAdd_MouseEnter);
            button.MouseLeave += new EventHandler(buttonAdd_MouseLeave);
            button.Location = new System.Drawing.Point(40, 5);
            button.Name = "buttonAdd";
            button.Size = new System.Drawing.Size(12, 12);
            button.TabIndex = 3;
            button.UseVisualStyleBackColor = true;
            button.Click += new EventHandler(buttonAdd_Click);
            this.Parent.Controls.Add(button);
            this.Parent.Controls.SetChildIndex(button, 0);
            return button;
        }

        /// <summary>
        /// The name "buttonX_" plus the index is how button3_Click finds out which tab to remove.
        /// </summary>
        private Button ButtonXFactory(int index)
        {
            Button button = new Button();
            button.FlatAppearance.BorderSize = 0;
            button.FlatAppearance.BorderColor = Color.White;
            button.FlatStyle = FlatStyle.Flat;
            button.BackColor = Color.Transparent;
            button.Image = Properties.Resources.X_H_W;
            button.MouseEnter += new EventHandler(button3_MouseEnter);
            button.MouseLeave += new EventHandler(button3_MouseLeave);
            button.Location = new System.Drawing.Point(40, 5);
            button.Name = "buttonX_" + index;
            button.Size = new System.Drawing.Size(7, 7);
            button.TabIndex = 3;
            button.UseVisualStyleBackColor = true;
            button.Click += new EventHandler(button3_Click);
            this.Parent.Controls.Add(button);
            this.Parent.Controls.SetChildIndex(button, 0);
            return button;
        }

        private void button3_Click(object sender, EventArgs e)
        {
            Button button = (Button)sender;
            // Gets the tab index from the name, so "buttonX_2" removes the third tab. Buttons are
            // named by array slot, not by page, so after SetButtonX re-places them, each name
            // still matches the tab it sits on.
            int i = Convert.ToInt32(button.Name.Replace("buttonX_", String.Empty));
            this.TabPages.RemoveAt(i);
            SetButtonX();            
        }

        private void button3_MouseLeave(object sender, EventArgs e)
        {
            ((Button)sender).Image = Properties.Resources.X_H_W;
        }

        private void button3_MouseEnter(object sender, EventArgs e)
        {
            ((Button)sender).Image = Properties.Resources.X_H_R;
        }

        private void buttonAdd_Click(object sender, EventArgs e)
        {
            SetButtonX();
        }

        private void buttonAdd_MouseLeave(object sender, EventArgs e)
        {
            ((Button)sender).Image = Properties.Resources.P_NoS;
        }

        private void buttonAdd_MouseEnter(object sender, EventArgs e)
        {
            ((Button)sender).Image = Properties.Resources.P_S;
        }

        private void CSTabControl_ControlAdded(object sender, ControlEventArgs e)
        {
            // The cast assumes every control added to a TabControl is a TabPage.
            TabPage t = (TabPage)e.Control;
            t.TextChanged += new EventHandler(tabPage_TextChanged);
        }

        void tabPage_TextChanged(object sender, EventArgs e)
        {
            if (!tabPageTextChanging) //recursion prevention
            {
                try
                {
                    tabPageTextChanging = true;
                    TabPage tp = (TabPage)sender;
                    if (this.allowCloseTabButtons && MainForm.Instance != null)
                    {
                        // Each text change from outside appends four spaces, so "Log" becomes "Log
                        // ". The assignment re-raises TextChanged, but the guard makes that inner
                        // call do nothing.
                        tp.Text = tp.Text + "    "; 
                    }
                }
                finally { tabPageTextChanging = false; }
            }
        }

        private void CSTabControl_ControlRemoved(object sender, ControlEventArgs e)
        {
            TabPage t = (TabPage)e.Control;
            // A new delegate for the same method and target compares equal, so this removes the
            // handler added in CSTabControl_ControlAdded.
            t.TextChanged -= new EventHandler(tabPage_TextChanged);
        }

        void SetButtonX()
        {
            if (this.allowAddTabButton)
            {
                if (buttonAdd == null)
                {
                    buttonAdd = ButtonAddFactory();
                }

                // The button sits 3 px right of the last tab and is centred vertically. For
                // example, a 20 px tab and a 12 px button give a 4 px drop. this.Location is added
                // because the button uses the parent's coordinates.
                if (this.TabCount > 0)
                {
                    Rectangle tabRect = this.GetTabRect(this.TabCount - 1);
                    buttonAdd.Location = tabRect.Location + new Size(this.Location.X + tabRect.Width + 3, this.Location.Y + (tabRect.Height - buttonAdd.Height) / 2);
                    this.Parent.Controls.SetChildIndex(buttonAdd, 0);
                }
                else
                {
                    // With no tabs the add button is removed and disposed; a later call recreates
                    // it.
                    this.Parent.Controls.Remove(buttonAdd);
                    buttonAdd.Dispose();
                    buttonAdd = null;
                }
            }
            else if (buttonAdd != null) // i.e. remove it
            {
                this.Parent.Controls.Remove(buttonAdd);
                buttonAdd.Dispose();
                buttonAdd = null;
            }

            // i is shared by both loops. After the close-button loop it equals TabCount, so the
            // cleanup loop disposes only the buttons past the last tab. With close buttons off it
            // stays 0, and every close button is disposed.
            int i = 0;
            if (this.allowCloseTabButtons)
            {
                while (i < this.TabCount)
                {
                    Rectangle tabRect = this.GetTabRect(i);
                    // The array grows one slot at a time; the 33rd tab (i = 32) resizes it to 33.
                    if (i == arrayButtonX.Length)
                        Array.Resize(ref arrayButtonX, i + 1);
                    if (arrayButtonX[i] == null)
                    {
                        arrayButtonX[i] = ButtonXFactory(i);
                    }

                    Button buttonX = arrayButtonX[i];

                    // The selected tab's button sits flush with the tab's top-right corner. Every
                    // other tab's button is inset 4 px left and 2 px down.
                    if (i == this.SelectedIndex)
                    {
                        buttonX.Location = tabRect.Location + new Size(this.Location.X + tabRect.Width - buttonX.Size.Width, this.Location.Y);
                    }
                    else
                    {
                        buttonX.Location = tabRect.Location + new Size(this.Location.X + tabRect.Width - buttonX.Size.Width - 4, this.Location.Y + 2);
                    }
                    this.Parent.Controls.SetChildIndex(buttonX, 0);

                    i++;
                }
            }
            while (i < arrayButtonX.Length)
            {
                if (arrayButtonX[i] != null)
                {
                    Button buttonX = arrayButtonX[i];
                    this.Parent.Controls.Remove(buttonX);
                    buttonX.Dispose();
                    arrayButtonX[i] = null;
                }
                i++;
            }
            
        }

        /// <summary>
        /// Any layout pass of the control re-places all the floating buttons.
        /// </summary>
        private void tabControl1_Layout(object sender, LayoutEventArgs e)
        {
            SetButtonX();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Hooks up Layout for button placement and ControlAdded/ControlRemoved to attach and
        /// detach the title-padding handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.Layout += new LayoutEventHandler(tabControl1_Layout);
            this.ControlAdded += new ControlEventHandler(CSTabControl_ControlAdded);
            this.ControlRemoved += new ControlEventHandler(CSTabControl_ControlRemoved);
            this.ResumeLayout(false);
        }
    }
}
