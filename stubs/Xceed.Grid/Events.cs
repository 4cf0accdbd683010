// Stands in for the Xceed grid library (outside code): event arguments and delegates.

using System;
using System.Drawing;

namespace Xceed.Grid
{
	public class GridPaintEventArgs : EventArgs
	{
		private readonly Graphics graphics;
		private readonly Rectangle clipRectangle;

		public GridPaintEventArgs(Graphics graphics, Rectangle clipRectangle)
		{
			this.graphics = graphics;
			this.clipRectangle = clipRectangle;
		}

		public Graphics Graphics
		{
			get { return graphics; }
		}

		public Rectangle ClipRectangle
		{
			get { return clipRectangle; }
		}
	}

	public delegate void GridPaintEventHandler(object sender, GridPaintEventArgs e);

	public class InitializingNewDataRowEventArgs : EventArgs
	{
		private readonly DataRow dataRow;

		public InitializingNewDataRowEventArgs(DataRow dataRow)
		{
			this.dataRow = dataRow;
		}

		public DataRow DataRow
		{
			get { return dataRow; }
		}
	}

	public delegate void InitializingNewDataRowEventHandler(object sender, InitializingNewDataRowEventArgs e);

	public class AddingDataRowEventArgs : EventArgs
	{
		private readonly DataRow dataRow;

		public AddingDataRowEventArgs(DataRow dataRow)
		{
			this.dataRow = dataRow;
		}

		public DataRow DataRow
		{
			get { return dataRow; }
		}
	}

	public delegate void AddingDataRowEventHandler(object sender, AddingDataRowEventArgs e);

	public class GroupAddedEventArgs : EventArgs
	{
		private readonly Group group;

		public GroupAddedEventArgs(Group group)
		{
			this.group = group;
		}

		public Group Group
		{
			get { return group; }
		}
	}

	public delegate void GroupAddedEventHandler(object sender, GroupAddedEventArgs e);
}
