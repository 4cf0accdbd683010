/*
 * A Windows Forms user control that edits the contact persons of the partner row selected in a
 * parent view. The text boxes are bound to columns of a contacts DataView through the base class's
 * binding maps. LoadContacts reads PARTNER_ID from parentViewBase.CurrentRow, fills the shared
 * table from the database when no rows for that partner are held locally, and filters the view to
 * them. Position changes run OnPosition_Changed, which refreshes the position label, the panel
 * state and the navigation buttons. The New, Delete, Undo and Move buttons hand off to base-class
 * operations, and InitializeNewRow stamps each new row with the parent's PARTNER_ID.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

using Calmelix.Core;
using Calmelix.Core.Controls;

namespace Calmelix.Modules.Company.Controls
{
	/// <summary>
	/// Holds one contact at a time; parentViewBase must be assigned before LoadContacts or the New
	/// button is used.
	/// </summary>
	public class CSContactView : CSViewBase
	{
		/// <summary>
		/// Query parts (Select, DataSource, Where, OrderBy) that LoadContacts joins into the
		/// command for fetching one partner's contacts.
		/// </summary>
		private ClientInfo clientInfoContacts_;

		/// <summary>
		/// Read without a null check by LoadContacts, the New button handler and InitializeNewRow.
		/// </summary>
		public CSViewBase parentViewBase;

		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.GroupBox groupboxContactPersonData;
		private System.Windows.Forms.Panel panelContact;
		private System.Windows.Forms.Label labelContactPersonFax;
		private System.Windows.Forms.TextBox textboxContactPersonRemark;
		private System.Windows.Forms.Label labelContactPersonPhone;
		private System.Windows.Forms.Label labelContactPersonRemark;
		private System.Windows.Forms.TextBox textboxContactEmail;
		private System.Windows.Forms.Label labelContactPersonEmail;
		private System.Windows.Forms.TextBox textboxContactPersonFax;
		private System.Windows.Forms.TextBox textboxContactPersonPhone;
		private System.Windows.Forms.TextBox textboxContactPersonName;
		private System.Windows.Forms.Button buttonContactEmail;
		private System.Windows.Forms.Label labelContactPersonMobile;
		private System.Windows.Forms.Label labelContactPersonName;
		private System.Windows.Forms.TextBox textboxContactPersonMobile;
		private System.Windows.Forms.Button buttonContactPersonMovePrev;
		private System.Windows.Forms.Button buttonContactPersonMoveNext;
		private System.Windows.Forms.Button buttonContactPersonMoveLast;
		private System.Windows.Forms.Button buttonContactPersonMoveFirst;
		private System.Windows.Forms.Label labelContactPersonNavPosition;
		private System.Windows.Forms.Button buttonContactPersonDelete;
		private System.Windows.Forms.Button buttonContactPersonUndo;
		private System.Windows.Forms.Button buttonContactPersonNew;
		private System.Windows.Forms.Panel panelContactButtons;
		private System.Windows.Forms.Label labelNoContacts;
		private System.Windows.Forms.ToolTip toolTip1;

		/// <summary>
		/// Konstructor
		/// </summary>
		public CSContactView()
		{
			try
			{
				InitializeComponent();

				// If the "CONTACTS" lookup fails, the catch below handles it and the rest of the
				// setup is skipped.
				clientInfoContacts_ = ClientInfos.Instance.ClientInfoCollection["CONTACTS"];

				// Bindelések felvétele
				bindings.Add(new BindingMap(textboxContactPersonRemark, "Text", "REMARK"));				
				// Each map ties a text box's Text property to a contacts column by name for the
				// base class's binding.
				bindings.Add(new BindingMap(textboxContactEmail, "Text", "EMAIL"));				
				bindings.Add(new BindingMap(textboxContactPersonFax, "Text", "FAX"));				
				bindings.Add(new BindingMap(textboxContactPersonPhone, "Text", "PHONE"));
				bindings.Add(new BindingMap(textboxContactPersonName, "Text", "CONTACT_NAME"));
				bindings.Add(new BindingMap(textboxContactPersonMobile, "Text", "MOBILE"));
		
				// Tiltjuk a paneleket
				panelContact.Enabled = false;

				// Kezdetben disablelt gombok
				this.buttonContactPersonMoveFirst.Enabled = false;
				this.buttonContactPersonMovePrev.Enabled = false;
				this.buttonContactPersonMoveNext.Enabled = false;
				this.buttonContactPersonMoveLast.Enabled = false;
				
				this.buttonContactPersonDelete.Enabled = false;
				this.buttonContactPersonUndo.Enabled = false;
				this.buttonContactPersonNew.Enabled = false;
	
				// Lost event bekötése mindenhova
				AddLostFocus(this.Controls);
		
				// Errored control coloring kiruakszása
				EnableErrorControlColoring();
			}
			catch (Exception ex)
			{
				// When no main form instance exists, a constructor failure is swallowed without
				// being logged.
				if (MainForm.Instance != null)
				{
					Log.Instance.HandleException(ex);
				}
			}
		}

		/// <summary>
		/// Resetting the error color on the name box restores its pale yellow (255, 255, 128), the
		/// color set in InitializeComponent, rather than the base default.
		/// </summary>
		protected override void ResetErrorColor(Control c)
		{
			if (c == textboxContactPersonName)
			{
				c.BackColor = Color.FromArgb(255, 255, 128);
				return;
			}

			base.ResetErrorColor(c);
		}


		#region Override Methods

		protected override void OnPosition_Changed(object sender, EventArgs e)
		{			
			if (BindingContext[dataview].Count != 0)
			{
				// Position is zero based, so Position 0 with Count 3 shows "1 of total 3".
				labelContactPersonNavPosition.Text = (BindingContext[dataview].Position + 1).ToString() + " of total " + BindingContext[dataview].Count.ToString();
				panelContact.Enabled = true;
			}
			else
			{
				labelContactPersonNavPosition.Text = "No Contacts";
				panelContact.Enabled = false;
			}			

			// The e-mail button is enabled only while the address box has text; the TextChanged
			// handler below keeps this in step while typing.
			this.buttonContactEmail.Enabled = !(textboxContactEmail.Text.Length == 0);

			CustomizeContactFPNLButtons();
			groupboxContactPersonData.Focus();
		}
	
		#endregion Override Methods		

		#region Contact stuffs

		#region Contact buttons


		private void buttonContactPersonNew_Click(object sender, EventArgs e)
		{
			try
			{
				if (parentViewBase.CurrentRow != null)
				{
					object o = parentViewBase.CurrentRow["PARTNER_ID"];
					if (Convert.ToInt32(o) < 0)
					{ 
						o = parentViewBase.CurrentRow["PARTNER_ID"];
					}
					// A new contact is started only when the parent row has a partner id;
					// InitializeNewRow copies that same id into the row.
					if (!o.Equals(DBNull.Value))
					{
						New(sender, e);
					}
				}
			}
			catch (Exception ex)
			{
				Log.Instance.HandleException(ex);
			}
		}

		protected override void InitializeNewRow(DataRow newRow)
		{
			newRow["PARTNER_ID"] = parentViewBase.CurrentRow["PARTNER_ID"];
		}

		private void buttonContactPersonDelete_Click(object sender, EventArgs e)
		{
			try
			{
				Delete(sender, e);
			}
			catch (Exception ex)
			{
				Log.Instance.HandleException(ex);
			}
		}

		private void buttonContactPersonUndo_Click(object sender, EventArgs e)
		{
			try
			{
				Undo(sender, e);
			}
			catch (Exception ex)
			{
				Log.Instance.HandleException(ex);
			}
		}

		private void buttonContactPersonMoveFirst_Click(object sender, EventArgs e)
		{
			MoveFirst(sender, e);
		}

		private void buttonContactPersonMovePrev_Click(object sender, EventArgs e)
		{
			MovePrev(sender, e);
		}

		private void buttonContactPersonMoveNext_Click(object sender, EventArgs e)
		{
			MoveNext(sender, e);
		}

		private void buttonContactPersonMoveLast_Click(object sender, EventArgs e)
		{
			MoveLast(sender, e);
		}

		#endregion Contact buttons


		/// <summary>
		/// Loads and shows the contacts of the parent's current partner; BeginInit and EndInit are
		/// paired, and the finally block runs EndInit and closes the log job even if loading fails.
		/// </summary>
		public void LoadContacts()
		{
			try
			{
				Log.Instance.BeginJob("Company-00034154");
				BeginInit();
			
				// Without a parent row the id stays -1, so the filter below shows no rows and
				// nothing is fetched.
				object o = -1;
				if (parentViewBase.CurrentRow != null)
				{
					o = parentViewBase.CurrentRow["PARTNER_ID"];
				}

				// Kijelöljük azt amire szükségunk van (amire pozícionáltunk)
				DataRow[] rows = dataview.Table.Select("PARTNER_ID = " + Convert.ToInt32(o).ToString());
				// The database is queried only when the table holds no rows for this partner and
				// the id is positive; for example, id 17 with no cached rows triggers a fetch,
				// while id -1 never does.
				if (rows.Length == 0 && Convert.ToInt32(o) > 0)
				{
					DataLayer.Instance.DataAdapter.SelectCommand.CommandText = clientInfoContacts_.Select + " " + clientInfoContacts_.DataSource + clientInfoContacts_.Where + clientInfoContacts_.OrderBy;
					// string.Format places the partner id into any placeholders in the assembled
					// query text.
					DataLayer.Instance.DataAdapter.SelectCommand.CommandText = string.Format(DataLayer.Instance.DataAdapter.SelectCommand.CommandText, o); 
					// Fill adds to the same table, so contacts loaded earlier for other partners
					// stay in it and are hidden only by the RowFilter.
					DataLayer.Instance.DataAdapter.Fill(dataview.Table);
				}

				// Limits the view, and so the bound controls and the navigation count, to this
				// partner's contacts.
				dataview.RowFilter = "PARTNER_ID = " + o.ToString();
			}
			catch (Exception ex)
			{
				Log.Instance.HandleException(ex);
			}
			finally
			{
				EndInit();
				Log.Instance.EndJob();
			}
		}

		private void ValidateContact(DataRow contactRow)
		{                                                        

			// Deleted rows are skipped because their current values cannot be read.
			if (contactRow.RowState != DataRowState.Deleted)
			{
				// Requied fields
				if (contactRow["CONTACT_NAME"] == DBNull.Value || contactRow["CONTACT_NAME"].ToString() == string.Empty)
				{
					throw new Exception("Kontakt személy 'Neve' mező kitöltése kötelező!");
				}
			}        
		}

		private void buttonContactEmail_Click(object sender, EventArgs e)
		{		
			// Hands a mailto address to the shell, which opens the system's default mail handler.
			System.Diagnostics.Process.Start("mailto:"+ textboxContactEmail.Text);
		}

		private void textboxContactEmail_TextChanged(object sender, EventArgs e)
		{
			this.buttonContactEmail.Enabled = !(textboxContactEmail.Text.Length == 0);
		}

		#endregion Contact stuffs


		/// <summary>
		/// Worked case: with Count 3, Position 0 disables First and Prev, Position 2 disables Next
		/// and Last, and Position 1 enables all four.
		/// </summary>
		protected virtual void CustomizeContactFPNLButtons()
		{
			// Tételezzzük fel hogy minden lehetőség szabad
			bool isPrevPossible = true;
			bool isFirstPossible = true;
			bool isNextPossible = true;
			bool isLastPossible = true;

			// labelNoContacts fills the contact panel, so bringing it to the front covers the
			// input fields while the list is empty.
			if (BindingContext[dataview].Count == 0)
			{
				this.labelNoContacts.BringToFront();
			}
			else
			{
				this.labelNoContacts.SendToBack();
			}
			
			// Ha a pozicionálás az első sorra mutat
			if (BindingContext[dataview].Position == 0)
			{
				isFirstPossible = false; // Az első  a kezdetre nem lehet
				isPrevPossible = false;  // Az előzőre sem lehet
			}
			
			// Ha a pozicionálás az utolsó sorra mutat
			if (BindingContext[dataview].Position == BindingContext[dataview].Count - 1)
			{					
				isLastPossible = false; // Az utolsóra nem lehet
				isNextPossible = false; // De a következőre sem
			}
			
			// With zero or one row there is nowhere to move, so all four navigation buttons are
			// disabled regardless of the position checks.
			if ((BindingContext[dataview].Count == 0) || (BindingContext[dataview].Count == 1))
			{
				isFirstPossible = false; // Az első a kezdetre nem lehet
				isPrevPossible = false;  // Az előzőre sem lehet
				isNextPossible = false;  // De a következőre sem
				isLastPossible = false;  // Az utolsóra nem lehet
			}


			// Pozicionálás / Navigálás
			this.buttonContactPersonMoveFirst.Enabled = isFirstPossible;
			this.buttonContactPersonMovePrev.Enabled  = isPrevPossible;
			this.buttonContactPersonMoveNext.Enabled  = isNextPossible;				
			this.buttonContactPersonMoveLast.Enabled  = isLastPossible;
								  
			// Delete and Undo need a current row, while New stays enabled even when the list is
			// empty.
			this.buttonContactPersonDelete.Enabled = !(BindingContext[dataview].Count == 0);
			this.buttonContactPersonUndo.Enabled = !(BindingContext[dataview].Count == 0);
			this.buttonContactPersonNew.Enabled = true;
		}


		#region Disposer
		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				// components holds toolTip1, so disposing it also releases the tooltips.
				if (components != null) 
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}
		#endregion Disposer

		#region Component Designer generated code
		/// <summary>
		/// InitializeComponent 
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CSContactView));
			this.groupboxContactPersonData = new System.Windows.Forms.GroupBox();
			this.panelContact = new System.Windows.Forms.Panel();
			this.labelContactPersonFax = new System.Windows.Forms.Label();
			this.textboxContactPersonRemark = new System.Windows.Forms.TextBox();
			this.labelContactPersonPhone = new System.Windows.Forms.Label();
			this.labelContactPersonRemark = new System.Windows.Forms.Label();
			this.textboxContactEmail = new System.Windows.Forms.TextBox();
			this.labelContactPersonEmail = new System.Windows.Forms.Label();
			this.textboxContactPersonFax = new System.Windows.Forms.TextBox();
			this.textboxContactPersonPhone = new System.Windows.Forms.TextBox();
			this.textboxContactPersonName = new System.Windows.Forms.TextBox();
			this.buttonContactEmail = new System.Windows.Forms.Button();
			this.labelContactPersonMobile = new System.Windows.Forms.Label();
			this.labelContactPersonName = new System.Windows.Forms.Label();
			this.textboxContactPersonMobile = new System.Windows.Forms.TextBox();
			this.panelContactButtons = new System.Windows.Forms.Panel();
			this.buttonContactPersonNew = new System.Windows.Forms.Button();
			this.buttonContactPersonUndo = new System.Windows.Forms.Button();
			this.buttonContactPersonMovePrev = new System.Windows.Forms.Button();
			this.buttonContactPersonDelete = new System.Windows.Forms.Button();
			this.buttonContactPersonMoveNext = new System.Windows.Forms.Button();
			this.labelContactPersonNavPosition = new System.Windows.Forms.Label();
			this.buttonContactPersonMoveLast = new System.Windows.Forms.Button();
			this.buttonContactPersonMoveFirst = new System.Windows.Forms.Button();
			this.labelNoContacts = new System.Windows.Forms.Label();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.groupboxContactPersonData.SuspendLayout();
			this.panelContact.SuspendLayout();
			this.panelContactButtons.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupboxContactPersonData
			// 
			this.groupboxContactPersonData.BackColor = System.Drawing.Color.Transparent;
			this.groupboxContactPersonData.Controls.Add(this.panelContact);
			this.groupboxContactPersonData.Controls.Add(this.panelContactButtons);
			this.groupboxContactPersonData.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.groupboxContactPersonData.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.groupboxContactPersonData.Location = new System.Drawing.Point(0, 4);
			this.groupboxContactPersonData.Name = "groupboxContactPersonData";
			this.groupboxContactPersonData.Size = new System.Drawing.Size(800, 184);
			this.groupboxContactPersonData.TabIndex = 25;
			this.groupboxContactPersonData.TabStop = false;
			this.groupboxContactPersonData.Text = "Kontakt személy adatai";
			// 
			// panelContact
			// 
			this.panelContact.Controls.Add(this.labelContactPersonFax);
			this.panelContact.Controls.Add(this.textboxContactPersonRemark);
			this.panelContact.Controls.Add(this.labelContactPersonPhone);
			this.panelContact.Controls.Add(this.labelContactPersonRemark);
			this.panelContact.Controls.Add(this.textboxContactEmail);
			this.panelContact.Controls.Add(this.labelContactPersonEmail);
			this.panelContact.Controls.Add(this.textboxContactPersonFax);
			this.panelContact.Controls.Add(this.textboxContactPersonPhone);
			this.panelContact.Controls.Add(this.textboxContactPersonName);
			this.panelContact.Controls.Add(this.buttonContactEmail);
			this.panelContact.Controls.Add(this.labelContactPersonMobile);
			this.panelContact.Controls.Add(this.labelContactPersonName);
			this.panelContact.Controls.Add(this.textboxContactPersonMobile);
			this.panelContact.Controls.Add(this.labelNoContacts);
			this.panelContact.Dock = System.Windows.Forms.DockStyle.Fill;
			this.panelContact.Location = new System.Drawing.Point(3, 43);
			this.panelContact.Name = "panelContact";
			this.panelContact.Size = new System.Drawing.Size(794, 138);
			this.panelContact.TabIndex = 24;
			// 
			// labelContactPersonFax
			// 
			this.labelContactPersonFax.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.labelContactPersonFax.Location = new System.Drawing.Point(240, 56);
			this.labelContactPersonFax.Name = "labelContactPersonFax";
			this.labelContactPersonFax.Size = new System.Drawing.Size(108, 16);
			this.labelContactPersonFax.TabIndex = 29;
			this.labelContactPersonFax.Text = "Fax";
			// 
			// textboxContactPersonRemark
			// 
			this.textboxContactPersonRemark.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
				| System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.textboxContactPersonRemark.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.textboxContactPersonRemark.Location = new System.Drawing.Point(368, 24);
			this.textboxContactPersonRemark.MaxLength = 2000;
			this.textboxContactPersonRemark.Multiline = true;
			this.textboxContactPersonRemark.Name = "textboxContactPersonRemark";
			this.textboxContactPersonRemark.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.textboxContactPersonRemark.Size = new System.Drawing.Size(424, 108);
			this.textboxContactPersonRemark.TabIndex = 37;
			// 
			// labelContactPersonPhone
			// 
			this.labelContactPersonPhone.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.labelContactPersonPhone.Location = new System.Drawing.Point(8, 56);
			this.labelContactPersonPhone.Name = "labelContactPersonPhone";
			this.labelContactPersonPhone.Size = new System.Drawing.Size(108, 16);
			this.labelContactPersonPhone.TabIndex = 27;
			this.labelContactPersonPhone.Text = "Telefon";
			// 
			// labelContactPersonRemark
			// 
			this.labelContactPersonRemark.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right)));
			this.labelContactPersonRemark.Font = new System.Drawing.Font("Arial", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.labelContactPersonRemark.Location = new System.Drawing.Point(368, 8);
			this.labelContactPersonRemark.Name = "labelContactPersonRemark";
			this.labelContactPersonRemark.Size = new System.Drawing.Size(248, 16);
			this.labelContactPersonRemark.TabIndex = 36;
			this.labelContactPersonRemark.Text = "Megjegyzés";
			// 
			// textboxContactEmail
			// 
			this.textboxContactEmail.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.textboxContactEmail.Location = new System.Drawing.Point(8, 112);
			this.textboxContactEmail.MaxLength = 60;
			this.textboxContactEmail.Name = "textboxContactEmail";
			this.textboxContactEmail.Size = new System.Drawing.Size(312, 20);
			this.textboxContactEmail.TabIndex = 34;
			this.textboxContactEmail.TextChanged += new System.EventHandler(this.textboxContactEmail_TextChanged);
			// 
			// labelContactPersonEmail
			// 
			this.labelContactPersonEmail.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.labelContactPersonEmail.Location = new System.Drawing.Point(8, 96);
			this.labelContactPersonEmail.Name = "labelContactPersonEmail";
			this.labelContactPersonEmail.Size = new System.Drawing.Size(52, 16);
			this.labelContactPersonEmail.TabIndex = 33;
			this.labelContactPersonEmail.Text = "E-Mail";
			// 
			// textboxContactPersonFax
			// 
			this.textboxContactPersonFax.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.textboxContactPersonFax.Location = new System.Drawing.Point(240, 72);
			this.textboxContactPersonFax.MaxLength = 30;
			this.textboxContactPersonFax.Name = "textboxContactPersonFax";
			this.textboxContactPersonFax.Size = new System.Drawing.Size(120, 20);
			this.textboxContactPersonFax.TabIndex = 32;
			// 
			// textboxContactPersonPhone
			// 
			this.textboxContactPersonPhone.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.textboxContactPersonPhone.Location = new System.Drawing.Point(8, 72);
			this.textboxContactPersonPhone.MaxLength = 30;
			this.textboxContactPersonPhone.Name = "textboxContactPersonPhone";
			this.textboxContactPersonPhone.Size = new System.Drawing.Size(108, 20);
			this.textboxContactPersonPhone.TabIndex = 30;
			// 
			// textboxContactPersonName
			// 
			this.textboxContactPersonName.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(255)), ((System.Byte)(128)));
			this.textboxContactPersonName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.textboxContactPersonName.Location = new System.Drawing.Point(8, 24);
			this.textboxContactPersonName.MaxLength = 60;
			this.textboxContactPersonName.Name = "textboxContactPersonName";
			this.textboxContactPersonName.Size = new System.Drawing.Size(352, 20);
			this.textboxContactPersonName.TabIndex = 26;
			// 
			// buttonContactEmail
			// 
			this.buttonContactEmail.BackColor = System.Drawing.SystemColors.Control;
			this.buttonContactEmail.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonContactEmail.Image = ((System.Drawing.Image)(resources.GetObject("buttonContactEmail.Image")));
			this.buttonContactEmail.Location = new System.Drawing.Point(326, 108);
			this.buttonContactEmail.Name = "buttonContactEmail";
			this.buttonContactEmail.Size = new System.Drawing.Size(24, 24);
			this.buttonContactEmail.TabIndex = 35;
			this.buttonContactEmail.UseVisualStyleBackColor = true;
			this.buttonContactEmail.Click += new System.EventHandler(this.buttonContactEmail_Click);
			// 
			// labelContactPersonMobile
			// 
			this.labelContactPersonMobile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.labelContactPersonMobile.Location = new System.Drawing.Point(120, 56);
			this.labelContactPersonMobile.Name = "labelContactPersonMobile";
			this.labelContactPersonMobile.Size = new System.Drawing.Size(112, 16);
			this.labelContactPersonMobile.TabIndex = 28;
			this.labelContactPersonMobile.Text = "Mobil Telefon";
			// 
			// labelContactPersonName
			// 
			this.labelContactPersonName.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.labelContactPersonName.Location = new System.Drawing.Point(8, 8);
			this.labelContactPersonName.Name = "labelContactPersonName";
			this.labelContactPersonName.Size = new System.Drawing.Size(340, 16);
			this.labelContactPersonName.TabIndex = 25;
			this.labelContactPersonName.Text = "Neve";
			// 
			// textboxContactPersonMobile
			// 
			this.textboxContactPersonMobile.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.textboxContactPersonMobile.Location = new System.Drawing.Point(120, 72);
			this.textboxContactPersonMobile.MaxLength = 30;
			this.textboxContactPersonMobile.Name = "textboxContactPersonMobile";
			this.textboxContactPersonMobile.Size = new System.Drawing.Size(112, 20);
			this.textboxContactPersonMobile.TabIndex = 31;
			// 
			// panelContactButtons
			// 
			this.panelContactButtons.BackColor = System.Drawing.SystemColors.GradientInactiveCaption;
			this.panelContactButtons.Controls.Add(this.buttonContactPersonNew);
			this.panelContactButtons.Controls.Add(this.buttonContactPersonUndo);
			this.panelContactButtons.Controls.Add(this.buttonContactPersonMovePrev);
			this.panelContactButtons.Controls.Add(this.buttonContactPersonDelete);
			this.panelContactButtons.Controls.Add(this.buttonContactPersonMoveNext);
			this.panelContactButtons.Controls.Add(this.labelContactPersonNavPosition);
			this.panelContactButtons.Controls.Add(this.buttonContactPersonMoveLast);
			this.panelContactButtons.Controls.Add(this.buttonContactPersonMoveFirst);
			this.panelContactButtons.Dock = System.Windows.Forms.DockStyle.Top;
			this.panelContactButtons.Location = new System.Drawing.Point(3, 16);
			this.panelContactButtons.Name = "panelContactButtons";
			this.panelContactButtons.Size = new System.Drawing.Size(794, 27);
			this.panelContactButtons.TabIndex = 33;
			// 
			// buttonContactPersonNew
			// 
			this.buttonContactPersonNew.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonContactPersonNew.Image = ((System.Drawing.Image)(resources.GetObject("buttonContactPersonNew.Image")));
			this.buttonContactPersonNew.Location = new System.Drawing.Point(5, 3);
			this.buttonContactPersonNew.Name = "buttonContactPersonNew";
			this.buttonContactPersonNew.Size = new System.Drawing.Size(24, 24);
			this.buttonContactPersonNew.TabIndex = 25;
			this.toolTip1.SetToolTip(this.buttonContactPersonNew, "Add New Contact");
			this.buttonContactPersonNew.Click += new System.EventHandler(this.buttonContactPersonNew_Click);
			// 
			// buttonContactPersonUndo
			// 
			this.buttonContactPersonUndo.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonContactPersonUndo.Image = ((System.Drawing.Image)(resources.GetObject("buttonContactPersonUndo.Image")));
			this.buttonContactPersonUndo.Location = new System.Drawing.Point(53, 3);
			this.buttonContactPersonUndo.Name = "buttonContactPersonUndo";
			this.buttonContactPersonUndo.Size = new System.Drawing.Size(24, 24);
			this.buttonContactPersonUndo.TabIndex = 27;
			this.toolTip1.SetToolTip(this.buttonContactPersonUndo, "Undo Unsaved Changes for this contact");
			this.buttonContactPersonUndo.Click += new System.EventHandler(this.buttonContactPersonUndo_Click);
			// 
			// buttonContactPersonMovePrev
			// 
			this.buttonContactPersonMovePrev.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonContactPersonMovePrev.Image = ((System.Drawing.Image)(resources.GetObject("buttonContactPersonMovePrev.Image")));
			this.buttonContactPersonMovePrev.Location = new System.Drawing.Point(109, 3);
			this.buttonContactPersonMovePrev.Name = "buttonContactPersonMovePrev";
			this.buttonContactPersonMovePrev.Size = new System.Drawing.Size(24, 24);
			this.buttonContactPersonMovePrev.TabIndex = 29;
			this.toolTip1.SetToolTip(this.buttonContactPersonMovePrev, "Go to Previous Contact");
			this.buttonContactPersonMovePrev.Click += new System.EventHandler(this.buttonContactPersonMovePrev_Click);
			// 
			// buttonContactPersonDelete
			// 
			this.buttonContactPersonDelete.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonContactPersonDelete.Image = ((System.Drawing.Image)(resources.GetObject("buttonContactPersonDelete.Image")));
			this.buttonContactPersonDelete.Location = new System.Drawing.Point(29, 3);
			this.buttonContactPersonDelete.Name = "buttonContactPersonDelete";
			this.buttonContactPersonDelete.Size = new System.Drawing.Size(24, 24);
			this.buttonContactPersonDelete.TabIndex = 26;
			this.toolTip1.SetToolTip(this.buttonContactPersonDelete, "Delete this Contact");
			this.buttonContactPersonDelete.Click += new System.EventHandler(this.buttonContactPersonDelete_Click);
			// 
			// buttonContactPersonMoveNext
			// 
			this.buttonContactPersonMoveNext.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonContactPersonMoveNext.Image = ((System.Drawing.Image)(resources.GetObject("buttonContactPersonMoveNext.Image")));
			this.buttonContactPersonMoveNext.Location = new System.Drawing.Point(261, 3);
			this.buttonContactPersonMoveNext.Name = "buttonContactPersonMoveNext";
			this.buttonContactPersonMoveNext.Size = new System.Drawing.Size(24, 24);
			this.buttonContactPersonMoveNext.TabIndex = 30;
			this.toolTip1.SetToolTip(this.buttonContactPersonMoveNext, "Go to Next Contact");
			this.buttonContactPersonMoveNext.Click += new System.EventHandler(this.buttonContactPersonMoveNext_Click);
			// 
			// labelContactPersonNavPosition
			// 
			this.labelContactPersonNavPosition.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(238)));
			this.labelContactPersonNavPosition.Location = new System.Drawing.Point(133, 3);
			this.labelContactPersonNavPosition.Name = "labelContactPersonNavPosition";
			this.labelContactPersonNavPosition.Size = new System.Drawing.Size(124, 24);
			this.labelContactPersonNavPosition.TabIndex = 32;
			this.labelContactPersonNavPosition.Text = "No Records";
			this.labelContactPersonNavPosition.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// buttonContactPersonMoveLast
			// 
			this.buttonContactPersonMoveLast.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonContactPersonMoveLast.Image = ((System.Drawing.Image)(resources.GetObject("buttonContactPersonMoveLast.Image")));
			this.buttonContactPersonMoveLast.Location = new System.Drawing.Point(285, 3);
			this.buttonContactPersonMoveLast.Name = "buttonContactPersonMoveLast";
			this.buttonContactPersonMoveLast.Size = new System.Drawing.Size(24, 24);
			this.buttonContactPersonMoveLast.TabIndex = 31;
			this.toolTip1.SetToolTip(this.buttonContactPersonMoveLast, "Go to Last Contact");
			this.buttonContactPersonMoveLast.Click += new System.EventHandler(this.buttonContactPersonMoveLast_Click);
			// 
			// buttonContactPersonMoveFirst
			// 
			this.buttonContactPersonMoveFirst.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
			this.buttonContactPersonMoveFirst.Image = ((System.Drawing.Image)(resources.GetObject("buttonContactPersonMoveFirst.Image")));
			this.buttonContactPersonMoveFirst.Location = new System.Drawing.Point(85, 3);
			this.buttonContactPersonMoveFirst.Name = "buttonContactPersonMoveFirst";
			this.buttonContactPersonMoveFirst.Size = new System.Drawing.Size(24, 24);
			this.buttonContactPersonMoveFirst.TabIndex = 28;
			this.toolTip1.SetToolTip(this.buttonContactPersonMoveFirst, "Go to First Contact");
			this.buttonContactPersonMoveFirst.Click += new System.EventHandler(this.buttonContactPersonMoveFirst_Click);
			// 
			// labelNoContacts
			// 
			this.labelNoContacts.Dock = System.Windows.Forms.DockStyle.Fill;
			this.labelNoContacts.Location = new System.Drawing.Point(0, 0);
			this.labelNoContacts.Name = "labelNoContacts";
			this.labelNoContacts.Size = new System.Drawing.Size(794, 138);
			this.labelNoContacts.TabIndex = 38;
			this.labelNoContacts.Text = "There is no contact attached to this partner.\r\nClick the \'New Contact\' button to" +
				" add one.";
			this.labelNoContacts.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// CSContactView
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6, 13);
			this.Controls.Add(this.groupboxContactPersonData);
			this.Name = "CSContactView";
			this.Size = new System.Drawing.Size(800, 188);
			this.groupboxContactPersonData.ResumeLayout(false);
			this.panelContact.ResumeLayout(false);
			this.panelContact.PerformLayout();
			this.panelContactButtons.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	}
}
