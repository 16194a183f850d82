/*
 * Subclasses the WinForms text box so that a TextBoxStyle shapes input: Numeric filters keystrokes
 * and formats text as "N" with DecimalPlaces, PostCode forces upper case and nine characters, and
 * Time caps the length at five and normalises the value in Validate. The Text setter does the
 * numeric formatting, so setting Style or DecimalPlaces, pasting, and losing focus all reformat by
 * writing back through it. Casing is applied both on each keystroke and when Text is read. Set
 * Style before Text, because setting Style clears the text.
 */
using System;
using System.Drawing;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Globalization;
using Brarira.Framework;

namespace Brarira.Windows.Forms
{
	public partial class TextBox : System.Windows.Forms.TextBox
	{
		#region Property fields

		private TextBoxStyle style;
		private bool isMandatory;
		private int decimalPlaces;
		/// <summary>
		/// Inclusive bounds that only Validate checks; typing outside them is not blocked.
		/// </summary>
		private double minNumeric = -999999999d;
		private double maxNumeric = 999999999d;
		/// <summary>
		/// Needs an explicit initialiser because the enum's zero value is Lower, not Normal.
		/// </summary>
		private Brarira.Windows.Forms.CharacterCasing characterCasing = Brarira.Windows.Forms.CharacterCasing.Normal;
		private string caption;

		[DllImport("coredll.dll", EntryPoint="SipShowIM")]
		private static extern int SipShowIM(SIP p);
		#endregion

		#region Contructors

		public TextBox()
			: base()
		{}

		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the predefined style that governs input.
		/// </summary>
		public TextBoxStyle Style 
		{
			get {return this.style;} 
			set 
			{
				style = value;
				switch(this.style)
				{
					case TextBoxStyle.Numeric:
						this.MaxLength = 10;
						this.TextAlign = HorizontalAlignment.Right;
						break;
					case TextBoxStyle.PostCode:
						// This resolves to this class's own CharacterCasing property, which hides
						// the base one, so the base control's casing stays untouched and casing is
						// applied in OnKeyPress and the Text getter instead.
						this.CharacterCasing = CharacterCasing.Upper;
						this.MaxLength = 9;
						break;
					case TextBoxStyle.Time:
						this.MaxLength = 5;
						break;
				}

				// Any text set before the style is discarded here.
				this.Text = string.Empty;
			}
		}
		public Brarira.Windows.Forms.CharacterCasing CharacterCasing
		{
			set
			{
				this.characterCasing = value;
			}
			get
			{
				return this.characterCasing;
			}
		}
		public string Caption
		{
			set
			{
				this.caption = value;
			}
			get
			{
				if(this.caption == null)
					return string.Empty;
				else
					return this.caption;
			}
		}

		/// <summary>
		/// Gets whether or not the control contains valid data
		/// </summary>
		public bool IsValid 
		{
			get 
			{
				// Validate can rewrite Text for the Time style, so reading this property is not
				// free of side effects.
				try {
					Validate();
					return true;
				} catch(ApplicationException) {
					return false;
				}
			}
		}
		/// <summary>
		/// Gets or sets whether or not the control must have a value entered
		/// </summary>
		public bool IsMandatory	
		{
			get {return this.isMandatory;}
			set {this.isMandatory = value;}
		}
		/// <summary>
		/// Gets or sets the number of decimal places to display
		/// </summary>
		public int DecimalPlaces
		{
			get {return this.decimalPlaces;}
			set 
			{
				this.decimalPlaces = value;
				// Writes the raw text back through the setter to reformat it, e.g. "1.5" becomes
				// "1.50" once the places are set to 2 (with '.' as the culture's decimal
				// separator).
				this.Text = base.Text;
			}
		}
		/// <summary>
		/// Gets or sets the minimum value of the control
		/// </summary>
		public double MinNumericValue
		{
			get {return this.minNumeric;}
			set {this.minNumeric = value;}
		}
		/// <summary>
		/// Gets or sets the maximum value of the control
		/// </summary>
		public double MaxNumericValue
		{
			get {return this.maxNumeric;}
			set {this.maxNumeric = value;}
		}
		/// <summary>
		/// Gets or sets the Text associated with this control.
		/// </summary>
		public override string Text
		{
			get 
			{
				// Casing is applied on every read, so Text can differ from what base.Text holds.
				switch(this.CharacterCasing)
				{
					case Brarira.Windows.Forms.CharacterCasing.Upper:
						return base.Text.ToUpper();
					case Brarira.Windows.Forms.CharacterCasing.Lower:
						return base.Text.ToLower();
					default:
						return base.Text;
				}
			}
			set 
			{
				switch(this.style)
				{
					case TextBoxStyle.Numeric:
						// Empty input stays empty instead of turning into zero.
						if(value.Length == 0)
						{
							base.Text = string.Empty;
							return;
						}
						// For example, "1,234.5" with 2 places gives 1234.5 from TextToNumeric and
						// then "1,234.50"; text that cannot be parsed becomes 0 and shows as
						// "0.00".
						value = TextToNumeric(value).ToString("N" + this.decimalPlaces.ToString());
						break;
				}
				base.Text = value;
			}
		}

		/// <summary>
		/// Gets or sets the numeric value of the control
		/// </summary>
		public double NumericValue
		{
			get 
			{
				if (this.style == TextBoxStyle.Numeric) 
				{
					try 
					{
						// The default style of double.Parse allows group separators, so formatted
						// text such as "1,234.50" parses; a failure gives 0, which cannot be told
						// apart from a real zero.
						return double.Parse(this.Text);
					} 
					catch 
					{
						return 0;
					}
				}
				// Styles other than Numeric always read as 0, and the setter below ignores them.
				return 0;
			}
			set 
			{
				if (this.style == TextBoxStyle.Numeric) 
					this.Text = value.ToString("N" + this.decimalPlaces.ToString());
			}
		}
		#endregion

		#region Base Class Method Overrides

		protected override void OnKeyPress(KeyPressEventArgs e)
		{
			if(!this.ReadOnly)
			{
				switch(this.style)
				{
					case TextBoxStyle.Numeric:
						// A rejected key is marked handled so that the base control never inserts
						// it.
						e.Handled = !ValidNumericKey(e.KeyChar);
						break;
				}

				// if the key pressed was a letter
				if(char.IsLetter(e.KeyChar) && this.characterCasing != CharacterCasing.Normal)
				{
					string c = string.Empty;

					// depending on the case, set the corresponding character
					switch(this.characterCasing)
					{
						case CharacterCasing.Upper:
							c = char.ToUpper(e.KeyChar).ToString();
							break;
						case CharacterCasing.Lower:
							c = char.ToLower(e.KeyChar).ToString();
							break;
					}

					// get the selection start
					int startPos = this.SelectionStart;

					// left hand part of the string
					string newText = string.Empty;
					// Rebuilds the text by replacing the selection with the cased character: for
					// text "ab", caret 1, no selection and 'c' with Upper, the result is "a" + "C"
					// + "b" = "aCb" and the caret moves to 2.
					if(startPos >0)
						newText = this.Text.Substring(0,startPos);

					newText += c;

					// if there are characters left
					if(startPos + this.SelectionLength < this.Text.Length)
						newText += this.Text.Substring(startPos + this.SelectionLength);


					// enusre that the max length has not been entered
					if(newText.Length > this.MaxLength)
						newText = newText.Substring(0, this.MaxLength);
				
					// update the text
					this.Text = newText;

					this.SelectionStart = startPos + 1;

					// ensure that the base control doesn't process this key
					e.Handled = true;
				}
			}

			// Still called so that handlers run; a handled key is not inserted by the base
			// control.
			base.OnKeyPress(e);
		}

		protected override void OnTextChanged(EventArgs e)
		{
			if(this.style == TextBoxStyle.Numeric)
				this.ForeColor = (this.Text.StartsWith("-")) ? Color.Red : Color.Black;
			
			base.OnTextChanged(e);
		}

		protected override void OnGotFocus(EventArgs e)
		{
			base.OnGotFocus(e);
		}
		protected override void OnLostFocus(EventArgs e)
		{
			if(Enabled && !ReadOnly) 
			{
				// Writing the text back reformats a numeric entry on leaving the box, e.g. "12"
				// becomes "12.00" with 2 places.
				this.Text = base.Text;
			}

			base.OnLostFocus(e);
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}


		#endregion

		#region Methods

		public void Copy()
		{
			Brarira.Framework.Clipboard.SetClipboardText(this.SelectedText);
		}
		public void Paste()
		{
			// Beeps and changes nothing when the box cannot be edited.
			if(this.ReadOnly || !this.Enabled)
			{
				System.Media.SystemSounds.Beep.Play();
				return;
			}
			// Replaces the selection with the clipboard text; because this goes through the Text
			// setter, a Numeric box reformats the result.
			this.Text = this.Text.Substring(0, this.SelectionStart) + Brarira.Framework.Clipboard.GetClipboardText() + this.Text.Substring(this.SelectionStart + this.SelectionLength);
		}

		public void Validate()
		{
			// Blank or whitespace-only text fails only when the box is mandatory and enabled, and
			// otherwise passes without any style checks.
			if(this.Text.Trim() == string.Empty)
			{
				if(this.isMandatory == true && this.Enabled)
					throw new ValidationException(this.caption + " is a mandatory field");
				else
					return;
			}

			switch(this.style)
			{
				case TextBoxStyle.Numeric:
					if(this.NumericValue > this.maxNumeric || this.NumericValue < this.minNumeric)
						throw new ValidationException(this.caption + " must be between " + this.minNumeric.ToString() + " and " + this.maxNumeric.ToString() + " inclusive");
					break;
				case TextBoxStyle.Time:
					try
					{
						// Normalises to a 24-hour value, e.g. "9:05 pm" becomes "21:05"; any parse
						// failure is reported as a ValidationException.
						DateTime d = DateTime.Parse(this.Text);
						this.Text = d.ToString("HH:mm");
					}
					catch
					{
						throw new ValidationException(this.caption + " is invalid");
					}
					break;
			}
		}

		/// <summary>
		/// Strips the current culture's currency symbol and group separator, then converts using
		/// the same culture: "$1,000.5" becomes "1000.5" and then 1000.5; any failure gives 0.
		/// </summary>
		private double TextToNumeric(string s)
		{
			try
			{
				NumberFormatInfo ni = NumberFormatInfo.CurrentInfo;
				// take away the currency symbol
				s = s.Replace(ni.CurrencySymbol, "");

				// take away the thousands separator
				s = s.Replace(ni.NumberGroupSeparator, "");

				return Convert.ToDouble(s);
			}catch{return 0;}
		}

		private bool ValidNumericKey(char key)
		{
			if(this.ReadOnly)
				return true;

			// Convert.ToChar throws unless the culture's decimal separator is exactly one
			// character long.
			char decimalSeparator = Convert.ToChar(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
			string txt = this.Text;
			// Judges the key against the text as it would be once the selection is replaced.
			if(this.SelectionLength > 0)
				txt = txt.Remove(this.SelectionStart, this.SelectionLength);

			bool hasDecimal = txt.IndexOf(decimalSeparator) > -1;
			int textLength = txt.Length;
			int cursorPos = this.SelectionStart;
			int decimalPos = txt.IndexOf(decimalSeparator);

			if(Char.IsDigit(key)) 
			{
				// disallow number to be entered before a minus
				if(txt.IndexOf("-") > -1 && txt.IndexOf("-") > cursorPos-1)
					return false;

				// Stops a digit from following a leading "0" or "-0", so "05" cannot be formed.
				if(
					(txt.StartsWith("0") && cursorPos == 1) || 
					(txt.StartsWith("-0") && cursorPos == 2)
					)
					return false;

				// A digit after the separator is rejected once it would exceed the allowed places,
				// e.g. with 2 places, "1.23" and the caret at 4, 4 - 1 = 3 > 2.
				if(hasDecimal && cursorPos > decimalPos) 
				{
					if(cursorPos - decimalPos > this.decimalPlaces)
						return false;
					else if(textLength - decimalPos > this.decimalPlaces) 
					{
						// When the fraction is full, the digit overwrites the one at the caret
						// instead: "1.23" with the caret at 2 and key '5' becomes "1.53", the
						// caret moves to 3, and the key itself is rejected.
						string f = txt.Remove(cursorPos, 1);
						f = f.Insert(cursorPos, key.ToString());
						this.Text = f;
						this.SelectionStart = cursorPos +1;
						return false;
					}
				}

				// A leading zero is refused in front of existing digits or straight after a
				// leading minus.
				if(key == '0')
				{
					if(txt.StartsWith("-") && textLength > 1 && cursorPos == 1)
						return false;
					else if(textLength > 0 && cursorPos == 0)
						return false;
				}

				return true;
			} 
			else if(key == decimalSeparator && hasDecimal == false && this.decimalPlaces > 0) 
			{
				// A separator is allowed only if the digits after the caret fit: for "12345" with
				// 2 places and the caret at 1, 5 - 1 = 4 > 2, so it is rejected.
				if(textLength - cursorPos > this.decimalPlaces)
					return false;
				return true;
			} 
			else if(key == '-' && txt.StartsWith("-") == false && cursorPos == 0)
			{
				// A minus is allowed only at the start and only once.
				return true;
			} 
			else if(key == '\b') 
				return true;
	
			// Letters, spaces and any other keys are refused.
			return false;
		}

		#endregion
	}
	
}
