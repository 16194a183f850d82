/*
 * Provides a Windows Forms control for entering one coordinate component, latitude or longitude,
 * as whole degrees, decimal minutes and a direction. The constructor builds two numeric text boxes
 * and a direction combo, setting their ranges from the component type, while InitializeComponent
 * adds the degree and minute symbol labels. Value converts between the three fields and signed
 * decimal degrees. ReadOnly, IsMandatory and ValidationDescription apply each setting to all three
 * child controls.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Brarira.Windows.Forms;

namespace Ixrinex.NavStation.Controls
{
	public class Position : System.Windows.Forms.Control
	{
		private PositionComponent	_type;
		private string				_validationDescription;

		private Brarira.Windows.Forms.TextBox txtDegrees;
		private Brarira.Windows.Forms.TextBox txtMinutes;
		private Brarira.Windows.Forms.ComboBox cboDirection;

		private System.Windows.Forms.Label lblMinutes;
		private System.Windows.Forms.Label lblDegrees;

		public Position(PositionComponent type)
		{
			_type = type;
			// InitializeComponent only creates the labels, so it can run before the child text
			// boxes and combo exist.
			InitializeComponent();
			txtDegrees = new Brarira.Windows.Forms.TextBox();
			txtMinutes = new Brarira.Windows.Forms.TextBox();
			cboDirection = new Brarira.Windows.Forms.ComboBox();

			txtDegrees.Parent = this;
			txtMinutes.Parent = this;
			cboDirection.Parent = this;

			//
			// txtDegrees
			//
			txtDegrees.Font = new Font("MS Sans Serif", 8.25f, FontStyle.Regular);
			txtDegrees.Bounds = new Rectangle(0, 0, 25, 20);

			// Two digits cover latitudes up to 90 and three cover longitudes up to 180, matching
			// the numeric maximums set below.
			txtDegrees.MaxLength = (_type == PositionComponent.Latitude) ? 2 : 3;
			txtDegrees.Text = "";

			txtDegrees.Style = TextBoxStyle.Numeric;
			txtDegrees.DecimalPlaces = 0;
			txtDegrees.MinNumericValue = 0;
			if (_type == PositionComponent.Latitude) 
			{
				txtDegrees.MaxNumericValue = 90;
			}
			else
			{
				txtDegrees.MaxNumericValue = 180;
			}
			txtDegrees.Caption = _type.ToString()+" degrees";

			//
			// txtMinutes
			//
			txtMinutes.Font =new Font("MS Sans Serif", 8.25f, FontStyle.Regular);
			txtMinutes.Bounds = new Rectangle(40, 0, 41, 20);

			// Six characters fit the widest allowed entry, "59.999", with three decimal places.
			txtMinutes.MaxLength = 6;
			txtMinutes.Text = "";

			txtMinutes.Style = TextBoxStyle.Numeric;
			txtMinutes.DecimalPlaces = 3;
			txtMinutes.MinNumericValue = 0;
			txtMinutes.MaxNumericValue = 59.999;
			txtMinutes.Caption = _type.ToString()+" minutes";

			//
			// cboDirection
			//
			cboDirection.Font = new Font("MS Sans Serif", 8.25f, FontStyle.Regular);
			cboDirection.Bounds = new Rectangle(96, 0, 33, 20);
			cboDirection.Caption = _type.ToString()+" direction";

			if (_type == PositionComponent.Latitude)
			{
				// Item order matters: Value reads index 1 (S or W) as negative and index 0 as
				// positive.
				cboDirection.Items.Add(new Brarira.Windows.Forms.ComboItem(1, "N"));
				cboDirection.Items.Add(new Brarira.Windows.Forms.ComboItem(2, "S"));
			}
			else
			{
				cboDirection.Items.Add(new Brarira.Windows.Forms.ComboItem(1, "E"));
				cboDirection.Items.Add(new Brarira.Windows.Forms.ComboItem(2, "W"));
			}
		}

		#region " Windows Form Designer generated code "

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			lblDegrees = new System.Windows.Forms.Label();
			lblMinutes = new System.Windows.Forms.Label();

			//
			// lblDegrees
			//
			lblDegrees.Location = new System.Drawing.Point(28, 0);
			lblDegrees.Size = new System.Drawing.Size(9, 20);
			lblDegrees.Text = "°";

			//
			// lblMinutes
			//
			lblMinutes.Location = new System.Drawing.Point(84, 0);
			lblMinutes.Size = new System.Drawing.Size(9, 20);
			lblMinutes.Text = "'";

			//
			// Position
			//
			ClientSize = new System.Drawing.Size(130, 20);
			Controls.Add(lblMinutes);
			Controls.Add(lblDegrees);
			this.Text = "Position";
		}		
		#endregion

		#region " Properties "
		public bool ReadOnly 
		{
			get
			{
				// Reads only the degrees box, which the setter keeps in step with the other two.
				return txtDegrees.ReadOnly;
			}
			set
			{
				txtDegrees.ReadOnly = value;
				txtMinutes.ReadOnly = value;
				cboDirection.ReadOnly = value;
			}
		}

		public bool IsMandatory
		{
			get
			{
				return txtDegrees.IsMandatory;
			}
			set
			{
				txtDegrees.IsMandatory = value;
				txtMinutes.IsMandatory = value;
				cboDirection.IsMandatory = value;
			}
		}

		public bool IsNull
		{
			get
			{
				// Returns true if any one of the three fields is blank, even when the others are
				// filled.
				if(txtDegrees.Text == "" || 
					txtMinutes.Text == "" || 
					cboDirection.SelectedIndex == -1)
				{
					return true;
				}
				else
				{
					return false;
				}
			}
		}

		public string ValidationDescription
		{
			get
			{
				// Falls back to the type name, such as "Latitude", when no description has been
				// set.
				if(string.IsNullOrEmpty(_validationDescription))
				{
					return _type.ToString();
				}
				else
				{
					return _validationDescription;
				}
			}
			set
			{
				_validationDescription = value;
				txtDegrees.Caption = value +" degrees";
				txtMinutes.Caption = value + " minutes";
				cboDirection.Caption = value +" direction";
			}
		}

		public bool IsValid
		{
			get
			{
				try
				{
					// Only ApplicationException maps to false; any other exception from Validate
					// propagates to the caller.
					Validate();
					return true;
				}
				catch(ApplicationException)
				{
					return false;
				}
			}
		}

		public double Value
		{
			get
			{
				if(txtDegrees.Text == "" ||
					txtMinutes.Text == "" ||
					cboDirection.SelectedIndex == -1)
				{
					// An incomplete entry reads as 0, the same as a real zero, so callers check
					// IsNull to tell them apart.
					return 0;
				}
				else
				{
					double dblValue;

					// For example, "51" and "30.000" with S selected give -(51 + 30/60) = -51.5.
					dblValue = double.Parse(txtDegrees.Text) + (double.Parse(txtMinutes.Text) / 60);
					if(cboDirection.SelectedIndex == 1) //This is southern or westerly
					{
						dblValue *= -1;
					}

					return dblValue;
				}
			}
			set
			{
				// Tracing -51.5: degrees becomes 51, minutes (51.5 - 51) * 60 = 30 formats as
				// "30.000", and direction index 1 is chosen.
				int degrees = (int)Math.Floor(Math.Abs(value));
				txtDegrees.Text = degrees.ToString();
				txtMinutes.Text = ((Math.Abs(value)- degrees)*60).ToString("n3");
				if(value<0)
				{
					cboDirection.SelectedIndex = 1;
				}
				else
				{
					cboDirection.SelectedIndex = 0;
				}
			}
		}
		#endregion

		public void Clear()
		{
			txtDegrees.Text = "";
			txtMinutes.Text = "";
			// Index -1 clears the selection, which IsNull and Value treat as empty.
			cboDirection.SelectedIndex = -1;
		}

		public void Validate()
		{
			// If one child's Validate throws, the later children are not checked.
			txtDegrees.Validate();
			txtMinutes.Validate();
			cboDirection.Validate();
		}
	}
}
