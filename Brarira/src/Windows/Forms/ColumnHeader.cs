/*
 * Adds a sort direction and a sort mode to the list view column header; Brarira's ListView reads
 * both when a column is sorted and toggles the direction.
 */
namespace Brarira.Windows.Forms
{
	public class ColumnHeader : System.Windows.Forms.ColumnHeader
	{
		private bool fAscending;
		private ListView.SortMode fSortMode;

		public ColumnHeader()
		{
			fAscending = false;
		}

		public ColumnHeader(string text, int width, System.Windows.Forms.HorizontalAlignment textAlign)
		{
			this.Text = text;
			this.Width = width;
			this.TextAlign = textAlign;
			fAscending = false;
		}

		internal bool Ascending
		{
			get {return fAscending;}
		}

		/// <summary>
		/// Internal, so only code in this assembly, such as ListView, changes the direction.
		/// </summary>
		internal void SetAscending(bool a)
		{
			fAscending = a;
		}

		public ListView.SortMode SortMode
		{
			get {return fSortMode;}
			set {fSortMode = value;}
		}
	}
}
