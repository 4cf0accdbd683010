// Stands in for the Xceed grid library (outside code): the row types.

using System;
using System.ComponentModel;
using Xceed.Grid.Collections;

namespace Xceed.Grid
{
	public abstract class Row : VisualGridElement, ISupportInitialize
	{
		private RowSelector rowSelector;
		private int height = -1;
		private bool canBeCurrent = true;
		internal Group group;

		protected Row()
		{
			rowSelector = new RowSelector();
		}

		protected Row(RowSelector rowSelector)
		{
			this.rowSelector = rowSelector ?? new RowSelector();
		}

		protected Row(Row template)
		{
			rowSelector = template.rowSelector.Clone();
			height = template.height;
			canBeCurrent = template.canBeCurrent;
			Paint = template.Paint;
		}

		public Group ParentGroup
		{
			get { return group; }
		}

		public RowSelector RowSelector
		{
			get { return rowSelector; }
		}

		public int Height
		{
			get { return height; }
			set { height = value; }
		}

		public bool CanBeCurrent
		{
			get { return canBeCurrent; }
			set { canBeCurrent = value; }
		}

		public virtual bool CanBeSelected
		{
			get { return false; }
		}

		public event GridPaintEventHandler Paint;

		/// <summary>Makes the copy of a template row (its settings and event handlers).</summary>
		protected abstract Row CreateInstance();

		internal Row Clone()
		{
			return CreateInstance();
		}

		public virtual void BeginInit()
		{
		}

		public virtual void EndInit()
		{
		}
	}

	public abstract class CellRow : Row
	{
		private readonly CellList cells = new CellList();

		protected CellRow()
		{
		}

		protected CellRow(RowSelector rowSelector)
			: base(rowSelector)
		{
		}

		protected CellRow(CellRow template)
			: base(template)
		{
		}

		public CellList Cells
		{
			get { return cells; }
		}

		public bool IsBeingEdited
		{
			get { return false; }
		}

		public virtual void BeginEdit()
		{
		}

		public virtual void EndEdit()
		{
		}

		public virtual void CancelEdit()
		{
		}
	}

	public class DataRow : CellRow
	{
		public DataRow()
		{
		}

		public DataRow(RowSelector rowSelector)
			: base(rowSelector)
		{
		}

		protected DataRow(DataRow template)
			: base(template)
		{
			CellValueChanged = template.CellValueChanged;
		}

		public override bool CanBeSelected
		{
			get { return true; }
		}

		public bool IsSelected
		{
			get { return false; }
		}

		/// <summary>The System.Data row behind this grid row (null when unbound).</summary>
		public System.Data.DataRowView DataRowView
		{
			get { return null; }
		}

		public void Remove()
		{
		}

		public event EventHandler CellValueChanged;

		protected override Row CreateInstance()
		{
			return new DataRow(this);
		}
	}

	public class InsertionRow : CellRow
	{
		public InsertionRow()
		{
		}

		public InsertionRow(RowSelector rowSelector)
			: base(rowSelector)
		{
		}

		protected InsertionRow(InsertionRow template)
			: base(template)
		{
		}

		protected override Row CreateInstance()
		{
			return new InsertionRow(this);
		}
	}

	public class ColumnManagerRow : CellRow
	{
		public ColumnManagerRow()
		{
		}

		public ColumnManagerRow(RowSelector rowSelector)
			: base(rowSelector)
		{
		}

		protected ColumnManagerRow(ColumnManagerRow template)
			: base(template)
		{
		}

		protected override Row CreateInstance()
		{
			return new ColumnManagerRow(this);
		}
	}

	public class ValueRow : CellRow
	{
		public ValueRow()
		{
		}

		public ValueRow(RowSelector rowSelector)
			: base(rowSelector)
		{
		}

		protected ValueRow(ValueRow template)
			: base(template)
		{
		}

		protected override Row CreateInstance()
		{
			return new ValueRow(this);
		}

		/// <summary>Gives the text of a %variable% of the row's text; string.Empty when unknown.</summary>
		protected virtual string GetVariableText(string variableName)
		{
			return string.Empty;
		}
	}

	public class GroupManagerRow : ValueRow
	{
		private string titleFormat = "%GroupTitle%";

		public GroupManagerRow()
		{
		}

		public GroupManagerRow(RowSelector rowSelector)
			: base(rowSelector)
		{
		}

		protected GroupManagerRow(GroupManagerRow template)
			: base(template)
		{
			titleFormat = template.titleFormat;
		}

		public string TitleFormat
		{
			get { return titleFormat; }
			set { titleFormat = value; }
		}

		protected override Row CreateInstance()
		{
			return new GroupManagerRow(this);
		}

		protected override string GetVariableText(string variableName)
		{
			return string.Empty;
		}
	}

	public class TextRow : Row
	{
		private string text = string.Empty;

		public TextRow()
		{
		}

		public TextRow(string text)
		{
			this.text = text;
		}

		protected TextRow(TextRow template)
			: base(template)
		{
			text = template.text;
		}

		public string Text
		{
			get { return text; }
			set { text = value ?? string.Empty; }
		}

		protected override Row CreateInstance()
		{
			return new TextRow(this);
		}
	}

	public class GroupByRow : Row
	{
		public GroupByRow()
		{
		}

		protected GroupByRow(GroupByRow template)
			: base(template)
		{
		}

		protected override Row CreateInstance()
		{
			return new GroupByRow(this);
		}
	}
}
