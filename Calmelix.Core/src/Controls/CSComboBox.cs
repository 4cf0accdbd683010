using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using Calmelix.Log;
using System.ComponentModel;
using System.Reflection;

namespace Calmelix.Core.Controls
{
	/// <summary>
	/// Description résumée de csCombo.
	/// </summary>
	public class CSComboBox : ComboBox
	{
		#region events
		private int lastSelectedIndex = -1;
		private Label l;
		public event System.EventHandler ActionSelected;
		#endregion
		private ImageList ImgList;

		private Type selectedValueType;
		private Type valueMemberType;

		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.Container components;

		public ImageList ImageList
		{
			get
			{
				return this.ImgList;
			}
			set
			{
				this.ImgList = value;
			}
		}

		public Type SelectedValueType
		{
			get
			{
				return this.selectedValueType;
			}
			set
			{
				this.selectedValueType = value;
			}
		}

		public Type ValueMemberType
		{
			get
			{
				return this.valueMemberType;
			}
			set
			{
				this.valueMemberType = value;
			}
		}

		[System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Advanced)]
		[DesignerSerializationVisibility(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public object SelectedItemID
		{
			get
			{
				try
				{
					// Any failure (no item selected, an item that is not a ComboBoxImageItem, an
					// ItemID that is not numeric) yields null rather than throwing.
					return Convert.ToInt32(((ComboBoxImageItem)this.Items[this.SelectedIndex]).ItemID);
				}
				catch
				{
					return null;
				}
			}
			set
			{
				// Items are compared by ItemID converted to Int32. A null or DBNull value matches
				// the first item whose ItemID is null or DBNull.
				int i=0;
				for(;i<this.Items.Count;i++)
				{
					if  (((((ComboBoxImageItem)this.Items[i]).ItemID == null) || (((ComboBoxImageItem)this.Items[i]).ItemID.Equals(System.DBNull.Value)))
						&& ((value == null) || (value.Equals(System.DBNull.Value))))
					{
						base.SelectedIndex = i;
						break;
					}
					else if ((((ComboBoxImageItem)this.Items[i]).ItemID != null) &&
						(!((ComboBoxImageItem)this.Items[i]).ItemID.Equals(System.DBNull.Value)) && 
						(Convert.ToInt32(((ComboBoxImageItem)this.Items[i]).ItemID) == Convert.ToInt32(value)))
					{
						base.SelectedIndex = i;
						break;
					}
				}
				// If the loop ran to the end with no match, the selection is cleared instead of
				// keeping the old one.
				if (i==this.Items.Count)
					base.SelectedIndex = -1;
			}
		}

		public override int SelectedIndex
		{
			get
			{
				return base.SelectedIndex;
			}
			set
			{
				// An out-of-range index clears the selection instead of throwing.
				try
				{
					base.SelectedIndex = value;
				}
				catch
				{
					base.SelectedIndex = -1;
				}
				// TextChanged is raised on every assignment, even when the index is unchanged, so
				// the grey hint label is refreshed.
				this.OnTextChanged(EventArgs.Empty);
			}
		}

		public override string Text
		{
			get
			{
				return base.Text;
			}
			set
			{
				if (value == null)
				{
					this.SelectedIndex = -1;
					return;
				}
				// Text that matches an item exactly (first match from the top) selects that item.
				// Any other text, including text that differs only in case from a DataRowView
				// display value, is set as free text.
				int index = this.FindStringExact(value,-1);
				// This marker never equals a real display value, so the comparison below fails
				// unless DisplayMember yielded a value.
				string dataSourceValue = "#&@NOTINITED#&@";
				if (index!=-1 && this.Items[index] is DataRowView && this.DisplayMember != null && this.DisplayMember != String.Empty)
				{
					dataSourceValue = ((DataRowView)this.Items[index])[this.DisplayMember].ToString();
				}
				// Si value diffère de la valeur de la source ou que pas trouvé => texte
				if (index==-1 || value.ToUpper()!=dataSourceValue.ToUpper())
				{
					base.Text = value;
					return;
				}
				// Si value = valeur de la source et que <> texte du cb => force sélection
				this.SelectedIndex = index;
				// Selecting the index can leave base.Text with a different case. Assigning it
				// afterwards keeps the caller's exact casing.
				if (value.ToUpper() != base.Text.ToUpper())
					// selectedindex = -1 fait que pas le comportement défini au dessus.
					base.Text = value;
			}
		}

		# region BOF public methods
		/// <summary>
		/// Fixe la ligne courante en perdant la valeur courante (si non trouvée)
		/// </summary>
		/// <param name="filterCriteria"></param>
		public void  SetRowFilter(string filterCriteria)
		{
			this.SetRowFilter(filterCriteria, true);
		}

		/// <summary>
		/// Fixe la ligne courante avec choix quand pas trouvée
		/// </summary>
		/// <param name="filterCriteria"></param>
		/// <param name="keepTextIfNotFound">true : garde la valeur courante si non trouvée</param>
		public void  SetRowFilter(string filterCriteria, bool keepTextIfNotFound)
		{
			// Nothing happens unless the source is a DataView and the filter actually changes, so
			// repeated calls do not clear the selection.
			if ((this.DataSource is DataView) && (((DataView)this.DataSource).RowFilter != filterCriteria))
			{
				// The text is saved before the selection is cleared, so it can be restored against
				// the newly filtered rows.
				string strvalue = this.Text;
				this.SelectedIndex = -1;
				try
				{
					((DataView)this.DataSource).RowFilter = filterCriteria;
				}
				catch
				{
					((DataView)this.DataSource).RowFilter = string.Empty;
				}
				// An invalid filter expression falls back to showing every row. The saved text is
				// then matched against the rows that remain visible.
				this.SetText(strvalue,keepTextIfNotFound);
			}
		}

		/// <summary>
		/// Fixe la valeur courante (perdue si non trouvée)
		/// </summary>
		/// <param name="cb_Text"></param>
		public void SetText(string cb_Text)
		{
			this.SetText(cb_Text, true);
		}
		/// <summary>
		/// Fixe la valeur courante
		/// </summary>
		/// <param name="cb_Text"></param>
		/// <param name="keepTextIfNotFound">true = garde la valeur si non trouvée</param>
		public void SetText(string cb_Text, bool keepTextIfNotFound)
		{
			if (cb_Text == null)
			{
				this.SelectedIndex = -1;
				return;
			}
			// FindStringExact ignores case. If the resulting Text differs from the request in
			// case, the match is rejected.
			this.SelectedIndex = this.FindStringExact(cb_Text,-1);
			if (cb_Text.ToUpper() != this.Text.ToUpper())
			{
				this.SelectedIndex = -1;
			}
			if (this.SelectedIndex == -1)
			{
				if (keepTextIfNotFound)
				{
					this.Text = cb_Text;
				}
			}
		}

		#endregion

		/// <summary>
		/// Récupère le type de la valeur du ValueMember
		/// </summary>
		/// <returns></returns>
		private Type GetValueMemberType()
		{
			// The type is read from the first item's ValueMember property through reflection. An
			// empty list, a missing property or a null value returns null.
			try
			{
				// Prend le premier enregistrement pour récupérer le type
				object item = this.Items[0];
				Type itemType = item.GetType();
				PropertyInfo itemProp = itemType.GetProperty(this.ValueMember);
				object itemValue = itemProp.GetValue(item, null);
				Type itemValueType = itemValue.GetType();
				return itemValueType;
			}
			catch
			{
				return null;
			}
		}


		/// <summary>
		/// [ATTENTION ! il ne faut pas utiliser la propriété .SelectedValue sinon boucle infinie] Propose la propriété .SelectedValue initiale en plus typée.
		/// <br/>Permet de récupérer la valeur de la combobox typée suivant la valeur associée à l'objet combobox. 
		/// <br/>Utiliser dans certains contextes (exemple Crystal) où l'on a un problème de récupération.
		/// <br/>Ne fonctionne pas avec un filtre.
		/// <br/>Récupère la valeur dans le type spécifié 'SelectedValueType' si possible, exemple 'Decimal'. Retourne 'null' si 'SelectedValue' est nul.
		/// </summary>
		public object SelectedValue_TypeSafe
		{
			get
			{
				try
				{
					// If selectedValueType is null or the conversion fails, the raw SelectedValue
					// is returned.
					return Convert.ChangeType(this.SelectedValue, this.selectedValueType);
				}
				catch
				{
					return this.SelectedValue;
				}
			}
			set
			{
				try
				{
					// Récupère le type de la valeur du ValueMember si nécessaire
					if (this.valueMemberType == null)
					{
						// The type is resolved lazily on first set and then cached. If the items
						// change type later, the cached type is not refreshed.
						this.valueMemberType  = this.GetValueMemberType();
					}
					this.SelectedValue = Convert.ChangeType(value, this.valueMemberType);
					// Sauvegarde le type passé en paramètre si pas encore défini
					if (this.selectedValueType == null)
					{
						// This runs only after a successful conversion, so the getter later
						// converts back to the caller's type. For example, setting a decimal 5
						// against Int32 values makes the getter return 5m.
						this.selectedValueType = value.GetType();
					}
				}
				catch
				{
					// If the conversion fails, for example because of a null value or an unknown
					// type, the value is assigned unconverted.
					this.SelectedValue = value;
				}
			}
		}

		/// <summary>
		/// Texte par défaut affiché en grisé
		/// </summary>
		public string NullText
		{
			get
			{
				return this.l.Text;
			}
			set
			{
				this.l.Text = value;
			}
		} //EO NullText

		protected override void SetBoundsCore(int x, int y, int width, int height, BoundsSpecified specified)
		{
			// Fix bug when width = 0
			base.SetBoundsCore (x, y, Math.Max(1,width), height, specified);
			// Fin fix bug

			this.l.Size = new Size(Math.Max(1,this.Size.Width - 22),Math.Max(0,this.Size.Height - 6));
			Point p = new Point(5,3);
			p.Offset(this.Location); 
			this.l.Location = p;
		}

		public override Color BackColor
		{
			get
			{
				return base.BackColor;
			}
			set
			{
				base.BackColor = value;
				this.l.BackColor = value;
			}
		} //EO BackColor

		public override Font Font
		{
			get
			{
				return base.Font;
			}
			set
			{
				base.Font = value;
				// The hint label follows the control font but is always drawn in italic.
				this.l.Font = new Font(value.Name,value.Size,FontStyle.Italic);
				this.l.Size = new Size(this.Size.Width - 22,this.Size.Height - 6);
			}
		} //EO Font


		#region bind related declarations

		private string bind_datasetName = string.Empty;
		/// <summary>
		/// This holds the DataPool change number recorded at bind time. ReBind compares it to
		/// decide whether to reload.
		/// </summary>
		private int bind_datasetSCN;
		private string bind_displayMember;
		private string bind_valueMember;
		private string bind_rowFilter;
		private string bind_sort;
		private bool bind_addNull;

		private System.Data.DataSet dataSet = null;
		private object[] actionValues = null;
		private string[] actionTexts = null;
		#endregion bind related declarations

		public CSComboBox()
		{
			this.InitializeComponent();

			#region Show NullText (as Text)
			// Every text change re-evaluates whether the grey hint label is shown.
			this.TextChanged+=new EventHandler(parentTextBox_TextChanged);

			this.l = new Label();
			this.l.Cursor = this.Cursor;
			// This name is fixed before a designer sets Name, so CustomPaint sets it again.
			this.l.Name = "labelNull4"+this.Name;
			this.VisibleChanged +=new EventHandler(CSComboBox_VisibleChanged);

			this.l.Text = string.Empty;
			Point p = new Point(5,3);
			p.Offset(this.Location); 
			this.l.Location = p;
			this.l.Size = new Size(this.Size.Width - 22,this.Size.Height - 6);
			this.l.ForeColor = Color.LightGray;
			this.l.BackColor = this.BackColor;
			this.l.Font = new Font(this.Font.Name,this.Font.Size,FontStyle.Italic);
			this.l.Click +=new EventHandler(l_Click);
			// The label must live in the same parent as the combo. It is moved whenever the combo
			// is re-parented.
			this.ParentChanged+=new EventHandler(CSCombBox_ParentChanged);
			#endregion

			// Both types stay null until first used by SelectedValue_TypeSafe, which then resolves
			// them.
			this.selectedValueType = null;
			this.valueMemberType = null;
		}

		private void CSComboBox_VisibleChanged(object sender, EventArgs e)
		{
			this.CustomPaint();
		}

		// 15/09/2006 Bugs autres contrôles visibles ou non
		private void CSCombBox_ParentChanged(object sender, System.EventArgs e)
		{
			// The label is detached from the old parent first, so it is never left behind in a
			// container the combo has left.
			if (this.l.Parent != null)
				this.l.Parent.Controls.Remove(this.l);

			if (this.Parent != null)
				this.Parent.Controls.Add(this.l);
		}

		private void l_Click(object sender, EventArgs e)
		{
			// A click on the hint label passes focus to the combo and, for a DropDownList, opens
			// the list.
			this.Focus();
			// Pas testé cet effet de bord
			if (this.DropDownStyle == ComboBoxStyle.DropDownList)
				this.DroppedDown = true;
		}

		private void parentTextBox_TextChanged(object sender, EventArgs e)
		{
			this.CustomPaint();
		}

		private void CustomPaint()
		{
			// The label is shown only while the combo is visible and empty.
			if (this.Visible && this.Text == string.Empty)
			{
				this.l.Visible = true;
				if(this.l.Parent != null)
					if (this.l.Parent.Controls.GetChildIndex(this.l) > this.l.Parent.Controls.GetChildIndex(this))
						this.l.Parent.Controls.SetChildIndex(this.l,this.l.Parent.Controls.GetChildIndex(this));
			}
			else
				this.l.Visible = false;
			this.l.Name = "labelNull4"+this.Name;
			// With a default cursor the label shows an I-beam. Otherwise the combo adopts the
			// label's cursor.
			if (this.Cursor == Cursors.Default)
			{
				this.l.Cursor = Cursors.IBeam;
			}
			else
			{
				this.Cursor = this.l.Cursor;
			}
		}

		/// <summary> 
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		protected override void OnDrawItem(DrawItemEventArgs e)
		{
			e.DrawBackground();
			e.DrawFocusRectangle();
			ComboBoxImageItem pitem;
			Size iSize;
			Rectangle rect = e.Bounds;
			try
			{
				// This branch handles ComboBoxImageItem rows with an ImageList. Any other item, a
				// missing ImageList or index -1 throws and is drawn plainly by the catch below.
				iSize = this.ImgList.ImageSize;
				pitem = (ComboBoxImageItem)this.Items[e.Index];
				// The font style is built from the words Bold, Strikeout, Underline and Italic
				// found anywhere in AltValue. These words are case-sensitive.
				Font fnt = new Font(e.Font.FontFamily.Name, 
									e.Font.Size,
									((pitem.AltValue.IndexOf("Bold") == -1)?FontStyle.Regular:FontStyle.Bold) |
									((pitem.AltValue.IndexOf("Strikeout") == -1)?FontStyle.Regular:FontStyle.Strikeout) |
									((pitem.AltValue.IndexOf("Underline") == -1)?FontStyle.Regular:FontStyle.Underline) |
									((pitem.AltValue.IndexOf("Italic") == -1)?FontStyle.Regular:FontStyle.Italic));

				// When an image is drawn, the text is shifted right by the image width.
				if (pitem.ImageIndex != -1)
				{
					this.ImageList.Draw(e.Graphics,rect.Left,rect.Top,pitem.ImageIndex);
					e.Graphics.DrawString(pitem.Text,fnt,new SolidBrush(e.ForeColor),
						(float)(rect.Left+iSize.Width),(float)rect.Top);
				}
				else
				{
					e.Graphics.DrawString(pitem.Text,fnt,new SolidBrush(e.ForeColor),
						(float)rect.Left,(float)rect.Top);
				}
			}
			catch
			{
				if (e.Index == -1)
					e.Graphics.DrawString(Text,e.Font,new SolidBrush(e.ForeColor),
						(float)rect.Left,(float)rect.Top);
				else
					if (this.Items[e.Index].GetType() == typeof(System.Data.DataRowView))
						e.Graphics.DrawString(((DataRowView)this.Items[e.Index])[this.DisplayMember].ToString(),e.Font,new SolidBrush(e.ForeColor),
							(float)rect.Left,(float)rect.Top);
					else
						e.Graphics.DrawString(this.Items[e.Index].ToString(),e.Font,new SolidBrush(e.ForeColor),
							(float)rect.Left,(float)rect.Top);
			}
			base.OnDrawItem(e);
		}

		public void ClearComboDatasource()
		{
			this.DataSource = null;
			this.DisplayMember=null;
			this.ValueMember=null;
		}

		/// <summary>
		/// Bind data to the comboBox
		/// </summary>
		/// <param name="datatable"></param>Source datatable
		/// <param name="displayMember"></param>
		/// <param name="valueMember"></param>
		/// <param name="rowFilter"></param>
		/// <param name="sort"></param>
		/// <param name="addNull"></param>
		public void BindComboDatasource(DataTable datatable, string displayMember , string valueMember , string rowFilter , string sort , bool addNull)
		{
			// The table is copied into a private DataSet, so added null or action rows never touch
			// the caller's table.
			this.dataSet = new DataSet();
			this.dataSet.Tables.Add(datatable.Copy());
			this.BindComboDatasource(displayMember, valueMember, rowFilter, sort, addNull);
		}

		/// <summary>
		/// Bind data to the comboBox
		/// </summary>
		/// <param name="datasetName"></param>
		/// <param name="displayMember"></param>
		/// <param name="valueMember"></param>
		/// <param name="rowFilter"></param>
		/// <param name="sort"></param>
		/// <param name="addNull"></param>
		public void BindComboDatasource(string datasetName, string displayMember, string valueMember, string rowFilter, string sort, bool addNull, object[] _actionValues, string[] _actionStrings)
		{
			// datasetName must name a public DataSet property of DataPool. Otherwise reflection
			// throws.
			PropertyInfo property = typeof(DataPool).GetProperty(datasetName);
			System.Data.DataSet dataSetData = (System.Data.DataSet)property.GetValue(DataPool.Instance,null);
			// The name is cleared first. Only a bind that has action entries keeps the ReBind and
			// action information.
			bind_datasetName = string.Empty;
			this.dataSet = dataSetData.Copy();
			// The data is copied before action rows are added, so the shared DataPool data
			// stays unchanged. Constraints are turned off so these partial rows are
			// accepted.
			this.dataSet.EnforceConstraints = false;
			this.dataSet.AcceptChanges();
			if (_actionValues != null)
			{
				// Action entries are added only when the values and texts arrays have equal,
				// non-zero length. In any other case the binding takes the fallback path.
				if (_actionValues.Length>0 && _actionValues.Length==_actionStrings.Length)
				{
					for (int i=0;i<_actionValues.Length;i++)
					{
						System.Data.DataRow newRow = this.dataSet.Tables[0].NewRow();
						newRow[displayMember] = _actionStrings[i];
						newRow[valueMember] = _actionValues[i];
						this.dataSet.Tables[0].Rows.Add(newRow);
						// Each action row is OR-ed into a non-empty filter so it stays visible.
						// For example, a filter A=1 with action 99 becomes "A=1 or ID = 99".
						if (rowFilter != string.Empty)
						{
							switch (_actionValues[i].GetType().Name)
							{
								case "String":
								case "System.String":
								case "string":	
									rowFilter += " or " + valueMember + " = \"" + _actionValues[i].ToString()+"\"";
									break;
								default:
									rowFilter += " or " + valueMember + " = " + _actionValues[i].ToString()+"";
									break;
							}
						}
					}
					this.actionValues = _actionValues;
					this.actionTexts = _actionStrings;

					// Only this path records the binding, so only combos with action entries
					// refresh in ReBind and raise ActionSelected.
					this.bind_datasetName = datasetName;
					this.bind_datasetSCN = DataPool.GetSCN(dataSetData);
					this.bind_displayMember = displayMember;
					this.bind_valueMember = valueMember;
					this.bind_rowFilter = rowFilter;
					this.bind_sort = sort;
					this.bind_addNull = addNull;
				}
			}
			// Without valid action entries, the copy is bound as it is.
			this.BindComboDatasource(displayMember, valueMember, rowFilter, sort, addNull);
		}

		/// <summary>
		/// Bind the DataSource to the ComboBox
		/// </summary>
		/// <param name="dataset"></param>
		/// <param name="displayMember"></param>
		/// <param name="valueMember"></param>
		/// <param name="rowFilter"></param>
		/// <param name="sort"></param>
		/// <param name="addNull"></param>		
		public void BindComboDatasource(DataSet dataset , string displayMember , string valueMember ,string rowFilter = "" , string sort = "" , bool addNull = false )
		{
			// A DataSet with no tables is ignored and leaves the current binding in place.
			if (dataset.Tables.Count != 0 )
			{
				this.dataSet = dataset.Copy();

				this.BindComboDatasource(displayMember, valueMember , rowFilter , sort , addNull);
			}
		}

		/// <summary>
		/// Bind the DataSource to the ComboBox
		/// </summary>
		/// <param name="displayMember"></param>
		/// <param name="valueMember"></param>
		/// <param name="rowFilter"></param>
		/// <param name="sort"></param>
		/// <param name="addNull"></param>
		private void BindComboDatasource(string displayMember , string valueMember ,string rowFilter , string sort , bool addNull )
		{
			// The empty row is added to the private copy. A non-empty filter is widened with "is
			// NULL" so the empty row stays listed.
			if (addNull)
			{
				this.dataSet.EnforceConstraints=false;
				DataRow dr = this.dataSet.Tables[0].NewRow();
				if (rowFilter != string.Empty )
					rowFilter = rowFilter + " or " + valueMember + " is NULL";
				try
				{
					// A constraint failure while adding the empty row is logged, and the binding
					// still goes ahead.
					this.dataSet.Tables[0].Rows.Add(dr);
				}
				catch(Exception e)
				{
					Calmelix.Core.Log.Instance.HandleException(e);
				}
			}
			// Tables[0] is always the source, whatever else the DataSet holds.
			this.DataSource = (object) new DataView(this.dataSet.Tables[0], rowFilter, sort, DataViewRowState.CurrentRows);
			this.DisplayMember = displayMember;
			this.ValueMember = valueMember;
		}

		/// <summary>
		/// Bind the DataSource into the ComboBox, using arraylist clone as datasource
		/// </summary>
		/// <param name="arrayList"></param>"values"</param>
		/// <param name="displayMember"></param>
		/// <param name="valueMember"></param>
		public void FillComboWithArrayList(ArrayList arrayList, string displayMember , string valueMember)
		{
			FillComboWithArrayList(arrayList, displayMember, valueMember, null, null);
		}

		/// <summary>
		/// Bind the DataSource into the ComboBox, using arraylist clone as datasource
		/// </summary>
		/// <param name="arrayList"></param>"values"</param>
		/// <param name="displayMember"></param>
		/// <param name="valueMember"></param>
		/// <param name="nullValue"></param>Value for the null element given as valueMember
		public void FillComboWithArrayList(ArrayList arrayList, string displayMember , string valueMember,  object nullValue)
		{
			FillComboWithArrayList(arrayList, displayMember, valueMember, nullValue, null);
		}

		/// <summary>
		/// Bind the DataSource into the ComboBox, using arraylist clone as datasource
		/// </summary>
		/// <param name="arrayList"></param>"values"</param>
		/// <param name="displayMember"></param>
		/// <param name="valueMember"></param>
		/// <param name="nullValue"></param>Value for the null element given as valueMember
		/// <param name="nullValuePosition"></param>Position of the null item in the array list (begin = 0)
		public void FillComboWithArrayList(ArrayList arrayList, string displayMember , string valueMember,  object nullValue, object nullValuePosition)
		{
			// A clone is bound, so the null entry is never inserted into the caller's list.
			ArrayList tmpArrayList = (ArrayList)arrayList.Clone();
			if (nullValue != null)
				if (nullValuePosition == null)
					tmpArrayList.Add(nullValue);
				else
					tmpArrayList.Insert(Convert.ToInt32(nullValuePosition), nullValue);
			this.DataSource = tmpArrayList;
			// Members are set only for a non-empty list.
			if (tmpArrayList.Count>0)
			{
				this.DisplayMember = displayMember;
				this.ValueMember = valueMember;
			}
		}

		/// <summary>
		/// Take raw data and multidatasource to put in the comboBox
		/// </summary>
		/// <param name="values"></param>Values used to fill the combobox
		/// <param name="keys"></param>Value associated to a value (can be nul)
		/// <param name="displayColumn"></param>See values
		/// <param name="valueColumn"></param>See keys
		/// <param name="rowFilter"></param>To filter my datas
		/// <param name="sort"></param>
		/// <param name="addNull"></param>[propsed for compability but hasn't any sense]
		public void FillComboDatasource(object[] keys, object[] values, string rowFilter = "" , string sort = "" , bool addNull = false)
		{
			// An empty sort is replaced by sorting on the display column. A null sort is passed
			// through as given.
			if (sort == string.Empty) sort = "VALUES ASC";
			System.Data.DataSet dsCombo = new DataSet();
			dsCombo.Tables.Add(new DataTable("combo"));
			dsCombo.Tables[0].Columns.Add("VALUES");
			dsCombo.Tables[0].Columns.Add("KEY");
			for (int i=0; i<keys.Length;i++)
			{
				// Rows.Add fills columns in order, so keys[i] goes into VALUES and values[i] goes
				// into KEY. values must be at least as long as keys.
				dsCombo.Tables[0].Rows.Add(keys[i], values[i]);
			}
			this.DataSource = (object) new DataView(dsCombo.Tables[0], rowFilter, sort, DataViewRowState.CurrentRows);
			this.DisplayMember = "VALUES";
			this.ValueMember = "KEY";
		}

		/// <summary>
		/// Take raw data to put in the comboBox
		/// </summary>
		/// <param name="values"></param>Values used to fill the combobox
		/// <param name="rowFilter"></param>To filter my datas
		/// <param name="sort"></param>
		/// <param name="addNull"></param>[propsed for compability but hasn't any sense]
		public void FillComboDatasource(object[] values, string rowFilter = "" , string sort = "" , bool addNull = false)
		{
			if (sort == string.Empty) sort = "VALUES ASC";
			System.Data.DataSet dsCombo = new DataSet();
			dsCombo.Tables.Add(new DataTable("combo"));
			dsCombo.Tables[0].Columns.Add("VALUES");
			for (int i=0; i<values.Length;i++)
			{
				dsCombo.Tables[0].Rows.Add(values[i]);
			}
			this.DataSource = (object) new DataView(dsCombo.Tables[0], rowFilter, sort, DataViewRowState.CurrentRows);
			this.DisplayMember = "VALUES";
			this.ValueMember = "VALUES";
		}

		#region Code specific to the CSCombobox
		// our special switch beneath here.
		private void InitializeComponent()
		{
			this.SuspendLayout();
			// 
			// CSCombobox
			// 
			this.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
			this.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
			// CSComboBox est owner drawn
			this.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.Text = "";
			this.SelectionChangeCommitted +=new EventHandler(CSComboBox_SelectionChangeCommitted);
			this.SelectedIndexChanged +=new System.EventHandler(CSComboBox_SelectedIndexChanged);                        
			this.Enter+=new System.EventHandler(CSComboBox_Enter);
			this.DropDown+=new System.EventHandler(CSComboBox_DropDown);
			this.ResumeLayout(false);

		}
		private bool IsActionSelected()
		{
			bool retval = false;
			// actionValues is null unless a bind with action entries happened. The caller checks
			// bind_datasetName first.
			for (int i=0; i<this.actionValues.Length;i++)
			{
				if (this.actionValues[i].Equals(this.SelectedValue))
				{
					retval = true;
					break;
				}
			}
			return retval;
		}
		private void CSComboBox_SelectionChangeCommitted(object sender, EventArgs e)
		{
			try
			{
				// test if the choice is an ActionSelected one
				if (this.bind_datasetName != string.Empty && 
					this.SelectedValue != null && 
					!this.SelectedValue.Equals(System.DBNull.Value) && 
					this.IsActionSelected())
				{
					// raise the event to say it.
					ComboBox_ActionSelectedEventArgs actionArgs = new ComboBox_ActionSelectedEventArgs(this.SelectedValue);
					// The combo goes back to the item chosen before the drop-down, so the action
					// entry does not remain as the value. Each assignment is retried once if it
					// did not stick.
					this.SelectedIndex = this.lastSelectedIndex;
					if(this.SelectedIndex != this.lastSelectedIndex )
						this.SelectedIndex = this.lastSelectedIndex;
					// If the previous item was itself an action entry, the selection is cleared
					// instead.
					if (this.IsActionSelected())
					{
						this.SelectedIndex = -1;
						if(this.SelectedIndex != -1)
							this.SelectedIndex = -1; 
					}
					if (this.ActionSelected!=null)
						this.ActionSelected(sender, actionArgs);
					// A handler may have left an action entry selected, so the check runs again.
					if (this.IsActionSelected())
					{
						this.SelectedIndex = -1;
						if(this.SelectedIndex != -1)
							this.SelectedIndex = -1; 
					}
				}
			}
			catch(Exception ex)
			{
				Log.Instance.HandleException(ex);
			}
		}
		public void ReBind()
		{
			try
			{
				if (this.bind_datasetName != string.Empty )
				{
					PropertyInfo property = typeof(DataPool).GetProperty(this.bind_datasetName);
					System.Data.DataSet dataSetData = (System.Data.DataSet)property.GetValue(DataPool.Instance,null);
					// Ajouté le 08/09/2006 pour rafraichissement quand ActionSelected = fiche client KO car
					// traitement à ajouter avec appel explicite de la méthode ci-dessous
					if (this.bind_datasetSCN < DataPool.GetSCN(dataSetData))
					{
						object sav = this.SelectedValue;

						// Ajouté le 12/09/2006 > rafraichissement tel que filtrage
						this.bind_rowFilter = ((DataView)this.DataSource).RowFilter;
						this.bind_sort = ((DataView)this.DataSource).Sort;
						this.BindComboDatasource(this.bind_datasetName,
							this.bind_displayMember ,
							this.bind_valueMember ,
							this.bind_rowFilter , 
							this.bind_sort , 
							this.bind_addNull,
							this.actionValues,
							this.actionTexts);
						this.bind_datasetSCN = DataPool.GetSCN(dataSetData);
						// Ajouté le 08/09/2006 pour valeur sélectionnée (sinon à  toute la première au update visuellemnt) et rafraichissement
						try
						{
							// The previous value is restored after the reload. If it can no longer
							// be set, the selection is cleared.
							this.SelectedValue = sav;
						}
						catch
						{
							this.SelectedIndex = -1;
						}
					}
				}
			}
			catch(Exception ex)
			{
				Log.Instance.HandleException(ex);
			}
		}

		#region private methods
		#endregion

		#region Events
		private void CSComboBox_Enter(object sender, EventArgs e)
		{
			// Entering the combo picks up data changed elsewhere.
			this.ReBind();
		}
		private void CSComboBox_DropDown(object sender, EventArgs e)
		{
			// This is the index ActionSelected handling returns to.
			this.lastSelectedIndex=this.SelectedIndex;
		}
		private void CSComboBox_SelectedIndexChanged(object sender, System.EventArgs e)
		{
			this.lastSelectedIndex=this.SelectedIndex;
			// Under Mono a DropDownList raises no TextChanged when an item is picked: the hint follows the selection here.
			this.CustomPaint();
		}
		#endregion
		#endregion
	}
}
