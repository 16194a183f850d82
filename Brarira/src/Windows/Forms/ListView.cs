/*
 * Sorts its rows by a clicked column and keeps column widths as strings for saving. A click flips
 * that column's direction, wraps each item with the column index, sorts the wrappers with a
 * comparer that follows the column's SortMode, and re-adds the items in order. sortIndex remembers
 * the last sorted column so Sort can sort it again in the same direction.
 */
using System;
using System.Collections;
using System.Windows.Forms;

namespace Brarira.Windows.Forms
{
	public class ListView : System.Windows.Forms.ListView
	{
		private int sortIndex = -1;
		public enum SortMode {Text,Numeric,DateTime}

		/// <summary>
		/// Pairs an item with a column index so the comparer reads the sub-item of that column.
		/// </summary>
		class ListViewItemSorter
		{
			private ListViewItem li;
			private int index;
			public ListViewItemSorter(ListViewItem l, int i)
			{
				li = l;
				index = i;
			}
			public ListViewItem ListViewItem
			{
				get
				{
					return li;
				}
			}
			public int Index
			{
				get
				{
					return index;
				}	
			}
			private string itemText
			{
				get
				{
					return li.SubItems[index].Text; 
				}
			}
			private DateTime itemDate
			{
				get
				{
					try
					{
						return DateTime.Parse(li.SubItems[index].Text);
					}
					catch
					{
						// An unparseable date becomes MinValue, so it sorts first when ascending.
						return DateTime.MinValue;
					}
				}
			}
			private double itemNumber
			{
				get
				{
					try
					{
						return Convert.ToDouble(li.SubItems[index].Text);
					}
					catch
					{
						// Text that is not a number becomes double.MinValue and sorts first when
						// ascending.
						return double.MinValue;
					}
				}
			}
			internal class Comparer : IComparer
			{
				private ColumnHeader columnHeader;
				public Comparer(ColumnHeader ch)
				{
					columnHeader = ch;
				}
				public int Compare(object x, object y)
				{
					ListViewItemSorter lixi = (ListViewItemSorter)x;
					ListViewItemSorter liyi = (ListViewItemSorter)y;

					switch (columnHeader.SortMode)
					{
						case SortMode.Numeric:
							// The sign flips for descending: numbers 3 and 10 compare as -1, and
							// as 1 when descending.
							return lixi.itemNumber.CompareTo(liyi.itemNumber) * (columnHeader.Ascending ? 1 : -1);
						case SortMode.DateTime:
							return lixi.itemDate.CompareTo(liyi.itemDate) * (columnHeader.Ascending ? 1 : -1);
						default:
							// Text compares as strings, so "10" sorts before "3".
							return lixi.itemText.CompareTo(liyi.itemText) * (columnHeader.Ascending ? 1 : -1);
					}
				}
			}
		}

		public ListView()
		{}

		public string[] ColumnWidths
		{
			get
			{
				string[] widths = new string[this.Columns.Count];

				for (int i=0;i<this.Columns.Count;i++)
				{
					widths[i] = this.Columns[i].Width.ToString();
				}

				return widths;
			}

			set
			{
				// Extra values are ignored, columns without a value keep their width, and a
				// non-numeric string makes Convert.ToInt32 throw.
				for(int i=0;i<this.Columns.Count;i++)
				{
					if (i < value.Length)

						this.Columns[i].Width = Convert.ToInt32(value[i]);
				}
			}
		}

		protected override void OnColumnClick(ColumnClickEventArgs e)
		{
			// Every column must be the Brarira ColumnHeader, or the cast throws.
			ColumnHeader ch = (ColumnHeader)this.Columns[e.Column];
			// A column's direction starts false, so its first click sorts ascending.
			ch.SetAscending(!ch.Ascending);

			sortIndex = e.Column;
			this.BeginUpdate();
			ArrayList lis = new ArrayList();
			for (int i=0; i<this.Items.Count;i++)
			{
				lis.Add(new ListViewItemSorter(this.Items[i],e.Column));
			}
			lis.Sort(0,lis.Count,new ListViewItemSorter.Comparer(ch));
			// Items are removed and added back in sorted order between BeginUpdate and EndUpdate,
			// so the list redraws once.
			this.Items.Clear();
			for (int i=0; i<lis.Count;i++)
			{
				this.Items.Add(((ListViewItemSorter)lis[i]).ListViewItem);
			}	
			this.EndUpdate();
		}

		public int SortIndex
		{
			get
			{
				return sortIndex;
			}
			set
			{
				sortIndex = value;
				if (sortIndex != -1)
				{
					ColumnHeader ch = (ColumnHeader)this.Columns[sortIndex];
					// Setting the index toggles the direction, so with Sort's two toggles the next
					// Sort reverses it: a new column sorts ascending, as on its first tap.
					ch.SetAscending(!ch.Ascending);
				}
			}
		}
		
		public void Sort()
		{
			if (sortIndex == -1)
				return;

			ColumnHeader ch = (ColumnHeader)this.Columns[sortIndex];
			// This toggle is undone by the one in OnColumnClick, so the last direction is used
			// again: true becomes false, then true.
			ch.SetAscending(!ch.Ascending);
			OnColumnClick(new ColumnClickEventArgs(sortIndex));
		}
	}	
}
