using System.Drawing;
using System.Windows.Forms;

namespace Brarira.Framework.Forms
{
	/// <summary>
	/// Fatal error dialog: shows the error, its inner errors and where it happened. ShowDialog
	/// gives Abort when the user quits the program and Retry when the user carries on.
	/// </summary>
	public class Exception : Dialog
	{
		public Exception(System.Exception exception)
		{
			Location = new Point(4, 24);
			AutoScaleDimensions = new SizeF(96F, 96F);
			AutoScaleMode = AutoScaleMode.Dpi;
			ClientSize = new Size(232, 194);
			Text = "Application Error";

			string details = string.Empty;
			for (System.Exception e = exception; e != null; e = e.InnerException)
			{
				details += e.GetType().Name + ": " + e.Message + "\r\n";
			}
			details += "\r\n" + exception.StackTrace;

			TextBox textDetails = new TextBox();
			textDetails.Parent = this;
			// Below the caption strip, leaving a 36-pixel row for the buttons.
			textDetails.Bounds = new Rectangle(4, 26, ClientSize.Width - 8, ClientSize.Height - 26 - 36);
			textDetails.Multiline = true;
			textDetails.ScrollBars = ScrollBars.Vertical;
			textDetails.ReadOnly = true;
			textDetails.Text = details;

			Button buttonContinue = new Button();
			buttonContinue.Parent = this;
			buttonContinue.Text = "Continue";
			buttonContinue.Bounds = new Rectangle(ClientSize.Width - 146, textDetails.Bottom + 3, 70, 30);
			buttonContinue.DialogResult = DialogResult.Retry;

			Button buttonQuit = new Button();
			buttonQuit.Parent = this;
			buttonQuit.Text = "Quit";
			buttonQuit.Bounds = new Rectangle(ClientSize.Width - 73, textDetails.Bottom + 3, 70, 30);
			buttonQuit.DialogResult = DialogResult.Abort;
		}
	}
}
