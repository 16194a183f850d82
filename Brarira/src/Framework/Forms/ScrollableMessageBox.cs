using System.Drawing;
using System.Windows.Forms;

namespace Brarira.Framework.Forms
{
	public class ScrollableMessageBox : Dialog
	{
        /// <summary>
        /// Builds a message box whose text can scroll, for messages too long for the standard box.
        /// </summary>
        public ScrollableMessageBox(string message, string caption, MessageBoxButtons buttons)
		{
            Location = new Point(4, 24);
            Name = "Form";
            Size = new Size(220, 140);
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            ClientSize = new Size(232, 194);
            FormBorderStyle = FormBorderStyle.None;
            Text = caption;
            
            TextBox textbox1 = new TextBox();
            textbox1.Parent = this;
            // The text box fills the client area except for a 36-pixel strip at the bottom: a
            // 30-pixel button row plus a 3-pixel gap above and below.
            textbox1.Bounds = ClientRectangle;
            textbox1.Height -= 36;		// Make room for buttons
            textbox1.Multiline = true;
            textbox1.ScrollBars = ScrollBars.Vertical;
            textbox1.ReadOnly = true;		// Prevent editing the message
            textbox1.Text = message;

            // Add buttons in order from right-to-left.
            int x = ClientRectangle.Width;
            // Buttons are placed from the right edge leftward, each 73 pixels apart (70 wide plus
            // a 3-pixel gap). Cancel is checked first so it always sits rightmost. For example,
            // with YesNoCancel on a 232-wide client area, Cancel starts at x=159, No at 86 and Yes
            // at 13.
            if (buttons == MessageBoxButtons.OKCancel || buttons == MessageBoxButtons.RetryCancel ||
                buttons == MessageBoxButtons.YesNoCancel)
            {
                Button button1 = new Button();
                button1.Parent = this;
                button1.Text = "Cancel";
                x -= 73;
                button1.Bounds = new Rectangle(x, textbox1.Bottom + 3, 70, 30);
                button1.DialogResult = DialogResult.Cancel;
            }
            if ( buttons == MessageBoxButtons.AbortRetryIgnore )
            {
                Button button2 = new Button();
                button2.Parent = this;
                button2.Text = "Ignore";
                x -= 73;
                button2.Bounds = new Rectangle(x, textbox1.Bottom + 3, 70, 30);
                button2.DialogResult = DialogResult.Ignore;
            }
            if ( buttons == MessageBoxButtons.AbortRetryIgnore || 
                buttons == MessageBoxButtons.RetryCancel)
            {
                Button button3 = new Button();
                button3.Parent = this;
                button3.Text = "Retry";
                x -= 73;
                button3.Bounds = new Rectangle(x, textbox1.Bottom + 3, 70, 30);
                button3.DialogResult = DialogResult.Retry;
            }
            if ( buttons == MessageBoxButtons.AbortRetryIgnore )
            {
                Button button4 = new Button();
                button4.Parent = this;
                button4.Text = "Abort";
                x -= 73;
                button4.Bounds = new Rectangle(x, textbox1.Bottom + 3, 70, 30);
                button4.DialogResult = DialogResult.Abort;
            }
            if ( buttons == MessageBoxButtons.OK || buttons == MessageBoxButtons.OKCancel )
            {
                Button button5 = new Button();
                button5.Parent = this;
                button5.Text = "OK";
                x -= 73;
                button5.Bounds = new Rectangle(x, textbox1.Bottom + 3, 70, 30);
                button5.DialogResult = DialogResult.OK;
            }
            if ( buttons == MessageBoxButtons.YesNo || 
                buttons == MessageBoxButtons.YesNoCancel )
            {
                Button button6 = new Button();
                button6.Parent = this;
                button6.Text = "No";
                x -= 73;
                button6.Bounds = new Rectangle(x, textbox1.Bottom + 3, 70, 30);
                button6.DialogResult = DialogResult.No;
                Button button7 = new Button();
                button7.Parent = this;
                button7.Text = "Yes";
                x -= 73;
                button7.Bounds = new Rectangle(x, textbox1.Bottom + 3, 70, 30);
                button7.DialogResult = DialogResult.Yes;
            }
		}

		/// <summary>
		/// Hides the inherited Show. The dialog is disposed when it closes, and the button the user
		/// chose is returned.
		/// </summary>
		public static new DialogResult Show(string message, string caption, MessageBoxButtons buttons)
		{
			using (ScrollableMessageBox myDialog = new ScrollableMessageBox(message, caption, buttons))
				return myDialog.ShowDialog();
		}

	}
}
