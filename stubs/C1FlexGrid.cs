// Stand-in for ComponentOne's C1FlexGrid (C1.Win.C1FlexGrid), which no package registry here serves.
// Written from the calls that LANROREX.Components makes: a WinForms control that holds cell data,
// paints it with the fixed row and column as headers, and edits a cell in place when it is clicked.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using C1.Win.C1FlexGrid.Util.BaseControls;

namespace C1.Win.C1FlexGrid.Util.BaseControls
{
	public enum BorderStyleEnum
	{
		None,
		FixedSingle
	}
}

namespace C1.Win.C1FlexGrid
{
	public enum AllowSortingEnum
	{
		None
	}

	/// <summary>
	/// The style definitions are taken and not applied: fixed cells are painted in the Control
	/// colour and the others in the grid's BackColor.
	/// </summary>
	public class CellStyleCollection
	{
		public CellStyleCollection(string styles)
		{
		}
	}

	public class GridTree
	{
		public Color LineColor { get; set; }
		public Image NodeImageCollapsed { get; set; }
		public Image NodeImageExpanded { get; set; }
	}

	public struct CellRange
	{
		public int r1;
		public int c1;
		public int r2;
		public int c2;

		public CellRange(int row, int col)
		{
			r1 = r2 = row;
			c1 = c2 = col;
		}
	}

	public class RangeEventArgs : EventArgs
	{
		public RangeEventArgs(CellRange newRange)
		{
			NewRange = newRange;
		}

		public CellRange NewRange { get; private set; }
	}

	public class RowColEventArgs : EventArgs
	{
		public RowColEventArgs(int row, int col)
		{
			Row = row;
			Col = col;
		}

		public int Row { get; private set; }
		public int Col { get; private set; }
	}

	public delegate void RangeEventHandler(object sender, RangeEventArgs e);
	public delegate void RowColEventHandler(object sender, RowColEventArgs e);

	public class Column
	{
		/// <summary>Items of the drop-down editor, separated by '|'; empty for none.</summary>
		public string ComboList { get; set; }

		/// <summary>Mask of the text editor, as MaskedTextBox takes it; null for none.</summary>
		public string EditMask { get; set; }
	}

	public class ColumnCollection
	{
		private readonly Column[] _Columns;

		internal ColumnCollection(int count)
		{
			_Columns = new Column[count];
			for(int c = 0; c < count; c++)
				_Columns[c] = new Column();
		}

		public Column this[int index]
		{
			get{ return _Columns[index]; }
		}

		public int Count
		{
			get{ return _Columns.Length; }
		}
	}

	public class RowCollection
	{
		private readonly C1FlexGrid _Grid;

		internal RowCollection(C1FlexGrid grid)
		{
			_Grid = grid;
		}

		/// <summary>The number of rows, the fixed one included; a smaller count drops the last rows.</summary>
		public int Count
		{
			get{ return _Grid.Cells.Count; }
			set
			{
				while(_Grid.Cells.Count < value)
					_Grid.Cells.Add(new object[_Grid.Cols.Count]);
				if(_Grid.Cells.Count > value)
					_Grid.Cells.RemoveRange(value, _Grid.Cells.Count - value);
				_Grid.Invalidate();
			}
		}

		public int Fixed
		{
			get{ return 1; }
		}
	}

	public class C1FlexGrid : Control, ISupportInitialize
	{
		private const int FixedCols = 1;
		private const int CellWidth = 120;
		private const int CellHeight = 20;

		internal readonly List<object[]> Cells = new List<object[]>();
		private Control _Editor;
		private int _EditRow;
		private int _EditCol;

		public C1FlexGrid()
		{
			Cols = new ColumnCollection(10);
			Rows = new RowCollection(this);
			Rows.Count = 1;
			Tree = new GridTree();
			DoubleBuffered = true;
		}

		public RowCollection Rows { get; private set; }
		public ColumnCollection Cols { get; private set; }
		public GridTree Tree { get; private set; }
		public AllowSortingEnum AllowSorting { get; set; }
		public BorderStyleEnum BorderStyle { get; set; }
		public ScrollBars ScrollBars { get; set; }
		public CellStyleCollection Styles { get; set; }

		/// <summary>Raised when a cell that is not fixed is clicked, before its editor opens.</summary>
		public event RangeEventHandler BeforeRowColChange;
		/// <summary>Raised when an item chosen from the drop-down list has been stored.</summary>
		public event RowColEventHandler ComboCloseUp;
		/// <summary>Raised when a user's edit has been stored.</summary>
		public event RowColEventHandler AfterEdit;

		public object this[int row, int col]
		{
			get{ return Cells[row][col]; }
		}

		public object GetData(int row, int col)
		{
			return Cells[row][col];
		}

		/// <summary>Stores a value, as code does: no event is raised.</summary>
		public void SetData(int row, int col, object value)
		{
			Cells[row][col] = value;
			Invalidate();
		}

		/// <summary>Adds a row whose cells, from column 0 on, take the tab-separated parts of item.</summary>
		public void AddItem(string item)
		{
			object[] row = new object[Cols.Count];
			string[] parts = item.Split('\t');
			Array.Copy(parts, row, Math.Min(parts.Length, row.Length));
			Cells.Add(row);
			Invalidate();
		}

		public void FinishEditing()
		{
			FinishEditing(true);
		}

		/// <summary>Closes the cell editor, storing its text when commit is true and dropping it otherwise.</summary>
		public void FinishEditing(bool commit)
		{
			Control editor = _Editor;
			if(editor == null)
				return;
			_Editor = null;
			// A drop-down choice is stored as it is made, so the list has nothing left to commit.
			if(commit && !(editor is ComboBox))
				StoreEdit(editor.Text, false);
			Controls.Remove(editor);
			editor.Dispose();
		}

		private void StoreEdit(string text, bool chosenFromList)
		{
			RowColEventArgs args = new RowColEventArgs(_EditRow, _EditCol);
			SetData(_EditRow, _EditCol, text);
			if(chosenFromList && ComboCloseUp != null)
				ComboCloseUp(this, args);
			if(AfterEdit != null)
				AfterEdit(this, args);
		}

		private Rectangle CellBounds(int row, int col)
		{
			return new Rectangle(col * CellWidth, row * CellHeight, CellWidth, CellHeight);
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			base.OnMouseDown(e);
			int row = e.Y / CellHeight;
			int col = e.X / CellWidth;
			if(row < Rows.Fixed || row >= Rows.Count || col < FixedCols || col >= Cols.Count)
				return;

			FinishEditing();
			if(BeforeRowColChange != null)
				BeforeRowColChange(this, new RangeEventArgs(new CellRange(row, col)));
			StartEditing(row, col);
		}

		private void StartEditing(int row, int col)
		{
			Column column = Cols[col];
			string text = Convert.ToString(Cells[row][col]);
			_EditRow = row;
			_EditCol = col;

			ComboBox combo = null;
			if(!string.IsNullOrEmpty(column.ComboList))
			{
				combo = new ComboBox();
				combo.DropDownStyle = ComboBoxStyle.DropDownList;
				combo.Items.AddRange(column.ComboList.Split('|'));
				combo.SelectedItem = text;
				combo.SelectionChangeCommitted += delegate { StoreEdit((string)combo.SelectedItem, true); };
				_Editor = combo;
			}
			else if(!string.IsNullOrEmpty(column.EditMask))
				_Editor = new MaskedTextBox(column.EditMask);
			else
				_Editor = new TextBox();

			if(combo == null)
				_Editor.Text = text;
			_Editor.Bounds = CellBounds(row, col);
			_Editor.KeyDown += Editor_KeyDown;
			_Editor.Leave += delegate { FinishEditing(); };
			Controls.Add(_Editor);
			_Editor.Focus();
			if(combo != null)
				combo.DroppedDown = true;
		}

		private void Editor_KeyDown(object sender, KeyEventArgs e)
		{
			if(e.KeyCode == Keys.Enter)
				FinishEditing();
			else if(e.KeyCode == Keys.Escape)
				FinishEditing(false);
		}

		protected override void OnPaint(PaintEventArgs e)
		{
			base.OnPaint(e);
			for(int row = 0; row < Rows.Count; row++)
			{
				for(int col = 0; col < Cols.Count; col++)
				{
					Rectangle cell = CellBounds(row, col);
					if(!cell.IntersectsWith(e.ClipRectangle))
						continue;
					bool isFixed = row < Rows.Fixed || col < FixedCols;
					using(Brush back = new SolidBrush(isFixed ? SystemColors.Control : BackColor))
						e.Graphics.FillRectangle(back, cell);
					e.Graphics.DrawRectangle(SystemPens.ControlDark, cell);
					TextRenderer.DrawText(e.Graphics, Convert.ToString(Cells[row][col]), Font, cell, ForeColor,
						TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis);
				}
			}
			if(BorderStyle == BorderStyleEnum.FixedSingle)
				e.Graphics.DrawRectangle(SystemPens.ControlDarkDark, 0, 0, Width - 1, Height - 1);
		}

		void ISupportInitialize.BeginInit()
		{
		}

		void ISupportInitialize.EndInit()
		{
		}
	}
}
