/*
 * Shows a message in a borderless dialog, using a read-only multiline text box with a vertical
 * scroll bar, above a row of buttons chosen from a MessageBoxButtons value. The constructor sizes
 * the text box and then places the buttons from the right edge leftward. Each button sits 73
 * pixels left of the previous one, which is its 70-pixel width plus a 3-pixel gap. Each button
 * carries a DialogResult, so a click closes the modal dialog with that value. The static Show
 * builds the dialog, runs it modally and disposes it.
 */
using System.Drawing;
using System.Windows.Forms;

namespace Brarira.Framework.Forms
{
	public class ScrollableMessageBox : Dialog
	{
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
            
            TextBox textMessage = new TextBox();
            textMessage.Parent = this;
            // The text box fills the client area, less 36 pixels for the 30-pixel buttons and
            // their gaps. With the 194-pixel client height, the text ends at 158 and the buttons
            // start at 161.
            textMessage.Bounds = ClientRectangle;
            textMessage.Height -= 36;		// Make room for buttons
            textMessage.Multiline = true;
            textMessage.ScrollBars = ScrollBars.Vertical;
            textMessage.ReadOnly = true;		// Prevent editing the message
            textMessage.Text = message;

            // Add buttons in order from right-to-left.
            int x = ClientRectangle.Width;
            // The order of these blocks sets the button order from right to left. For YesNoCancel,
            // with a width of 232, Cancel lands at x 159, No at 86 and Yes at 13. For
            // AbortRetryIgnore, Ignore lands at 159, Retry at 86 and Abort at 13.
            if (buttons == MessageBoxButtons.OKCancel || buttons == MessageBoxButtons.RetryCancel ||
                buttons == MessageBoxButtons.YesNoCancel)
            {
                Button buttonCancel = new Button();
                buttonCancel.Parent = this;
                buttonCancel.Text = "Cancel";
                x -= 73;
                buttonCancel.Bounds = new Rectangle(x, textMessage.Bottom + 3, 70, 30);
                // Because the button has a DialogResult, clicking it ends ShowDialog with Cancel,
                // and no Click handler is needed.
                buttonCancel.DialogResult = DialogResult.Cancel;
            }
            if ( buttons == MessageBoxButtons.AbortRetryIgnore )
            {
                Button buttonIgnore = new Button();
                buttonIgnore.Parent = this;
                buttonIgnore.Text = "Ignore";
                x -= 73;
                buttonIgnore.Bounds = new Rectangle(x, textMessage.Bottom + 3, 70, 30);
                buttonIgnore.DialogResult = DialogResult.Ignore;
            }
            if ( buttons == MessageBoxButtons.AbortRetryIgnore || 
                buttons == MessageBoxButtons.RetryCancel)
            {
                Button buttonRetry = new Button();
                buttonRetry.Parent = this;
                buttonRetry.Text = "Retry";
                x -= 73;
                buttonRetry.Bounds = new Rectangle(x, textMessage.Bottom + 3, 70, 30);
                buttonRetry.DialogResult = DialogResult.Retry;
            }
            if ( buttons == MessageBoxButtons.AbortRetryIgnore )
            {
                Button buttonAbort = new Button();
                buttonAbort.Parent = this;
                buttonAbort.Text = "Abort";
                x -= 73;
                buttonAbort.Bounds = new Rectangle(x, textMessage.Bottom + 3, 70, 30);
                buttonAbort.DialogResult = DialogResult.Abort;
            }
            // For OKCancel, Cancel has already taken x 159, so OK lands at 86, to its left.
            if ( buttons == MessageBoxButtons.OK || buttons == MessageBoxButtons.OKCancel )
            {
                Button buttonOK = new Button();
                buttonOK.Parent = this;
                buttonOK.Text = "OK";
                x -= 73;
                buttonOK.Bounds = new Rectangle(x, textMessage.Bottom + 3, 70, 30);
                buttonOK.DialogResult = DialogResult.OK;
            }
            if ( buttons == MessageBoxButtons.YesNo || 
                buttons == MessageBoxButtons.YesNoCancel )
            {
                // No is placed before Yes so that Yes ends up on the left.
                Button buttonNo = new Button();
                buttonNo.Parent = this;
                buttonNo.Text = "No";
                x -= 73;
                buttonNo.Bounds = new Rectangle(x, textMessage.Bottom + 3, 70, 30);
                buttonNo.DialogResult = DialogResult.No;
                Button buttonYes = new Button();
                buttonYes.Parent = this;
                buttonYes.Text = "Yes";
                x -= 73;
                buttonYes.Bounds = new Rectangle(x, textMessage.Bottom + 3, 70, 30);
                buttonYes.DialogResult = DialogResult.Yes;
            }
		}

		/// <summary>
		/// The new modifier hides the inherited Show member. The using block disposes the form and
		/// its child controls once ShowDialog returns the chosen result.
		/// </summary>
		public static new DialogResult Show(string message, string caption, MessageBoxButtons buttons)
		{
			using (ScrollableMessageBox myDialog = new ScrollableMessageBox(message, caption, buttons))
				return myDialog.ShowDialog();
		}

	}
}
