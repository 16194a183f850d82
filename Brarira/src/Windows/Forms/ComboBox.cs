using System;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using Brarira;
using Brarira.Data;

namespace Brarira.Windows.Forms
{
	public class ComboBox : System.Windows.Forms.ComboBox
	{
		private bool fMandatory;
		private bool fReadOnly = false;
		private bool fEnabled = true;
		private string fCaption;

		public ComboBox()
		{
		}

		
		/// <summary>
		/// Item 0 is always a blank entry with value -1, which SelectedValue and Validate treat as
		/// "nothing chosen".
		/// </summary>
		public void Fill(DataTable dt, string valueColumn, string displayColumn)
		{
			this.Items.Clear();
			this.Items.Add(new ComboItem(-1,String.Empty));

			foreach (DataRow dr in dt.Rows)
			{
				ComboItem ci = new ComboItem();
				// The value column must convert to Int32, or Fill throws partway with the list
				// half built.
				ci.Value = System.Convert.ToInt32(dr[valueColumn]);
				ci.Text = System.Convert.ToString(dr[displayColumn]);
				this.Items.Add(ci);
			}

			this.SelectedIndex = -1;		
		}

		/// <summary>
		/// Like Fill, from a reader, which is closed afterwards; there is no blank item, so nothing
		/// chosen is SelectedIndex -1.
		/// </summary>
		public void Load(System.Data.SqlServerCe.SqlCeDataReader reader, string valueColumn, string displayColumn)
		{
			this.Items.Clear();
			while (reader.Read())
				this.Items.Add(new ComboItem(System.Convert.ToInt32(reader[valueColumn]), System.Convert.ToString(reader[displayColumn])));

			reader.Close();
			this.SelectedIndex = -1;
		}

		/// <summary>
		/// The caption of the control, used in validation, etc
		/// </summary>
		public string Caption
		{
			get {return fCaption == null ? String.Empty : fCaption;}
			set {fCaption = value;}
		}

		/// <summary>
		/// Checks whether the entry in the control is valid. 
		/// </summary>
		public bool IsValid
		{
			get
			{
				try
				{
					// Validate throws ValidationException; it counts as invalid here only if that
					// derives from ApplicationException.
					this.Validate();
					return true;
				}
				catch (ApplicationException)
				{
					return false;
				}
			}		
		}
		
		public int SelectedValue
		{
			get
			{
				if (this.SelectedIndex == -1)
					return -1;

				ComboItem ci = (ComboItem) this.SelectedItem;
				return ci.Value;
			}
			
			// Every item that does not match sets the index back to -1, so it ends at -1 only if
			// no item matches.
			set
			{
				for (int i=0; i<this.Items.Count;i++)
				{
					ComboItem ci = (ComboItem) this.Items[i];

					if (ci.Value == value)
					{
						this.SelectedIndex = i;
						return;
					}
					else  
						// invalid item selected
						this.SelectedIndex = -1;
				}
			}
		}
		
		public string SelectedText
		{
			get
			{
				if (this.SelectedIndex == -1)
					return String.Empty;

				ComboItem ci = (ComboItem) this.SelectedItem;
				return ci.Text;
			}
			
			set
			{
				for (int i=0; i<this.Items.Count;i++)
				{
					ComboItem ci = (ComboItem) this.Items[i];

					if (ci.Text == value)
					{
						this.SelectedIndex = i;
						return;
					}
					else  
						// invalid item index
						this.SelectedIndex = -1;
				}
			}
		}
		
		/// <summary>
		/// Keeps the caller's wish apart from base.Enabled, so ReadOnly can disable the box without
		/// losing it.
		/// </summary>
		public new bool Enabled
		{
			get { return fEnabled; }
			set 
			{ 
				fEnabled = value;
				base.Enabled = value && !fReadOnly;
			}
		}
		
		/// <summary>
		/// Makes the combo box read only.
		/// </summary>
		public bool ReadOnly
		{
			get { return fReadOnly; }
			set 
			{ 
				fReadOnly = value;

				// Read-only always disables; clearing ReadOnly restores only what Enabled last
				// asked for.
				base.Enabled = !fReadOnly && fEnabled;
				
				base.BackColor = fReadOnly ? Color.LightGray : SystemColors.Window;				
			}
		}

		/// <summary>
		/// Indicates whether the combo box is a mandatory control
		/// </summary>
		public bool IsMandatory
		{
			get {return fMandatory;}
			set {fMandatory = value;}
		}

		/// <summary>
		/// Throws an error if a control is mandatory and does not have a valid item selected
		/// </summary>
		public void Validate()
		{
			// The blank first item, value -1, counts as no selection.
			if (this.SelectedValue == -1 && fMandatory)
			{
				throw new ValidationException(fCaption + " must be selected");
			}
		}
	}

	public class ComboItem 
	{
		private int fValue;
		private string fText;
		
		public ComboItem()
		{}


		public ComboItem(int value, string text)
		{
			fValue = value;
			fText = text;
		}
		
		public int Value
		{
			get {return fValue;}
			set {fValue=value;}
		}
		
		public string Text
		{
			get {return fText;}
			set {fText=value;}
		}

		public override string ToString()
		{
			return fText;
		}
	}
}
