using System.Drawing;
using System.Windows.Forms;

namespace Brarira.Framework.Forms
{
	/// <summary>
	/// Start-up notices. ShowRegister tells an unregistered user how much of the evaluation is
	/// left, ShowDisclaimer shows the program's disclaimer. Both give OK to carry on, Yes to
	/// register, and anything else (the user declined or closed the dialog) to quit.
	/// </summary>
	public class Disclaimer : Dialog
	{
		private TextBox textMessage;

		public Disclaimer()
		{
			Location = new Point(4, 24);
			AutoScaleDimensions = new SizeF(96F, 96F);
			AutoScaleMode = AutoScaleMode.Dpi;
			ClientSize = new Size(232, 194);
			Text = Brarira.Framework.CE.Program.Title;

			textMessage = new TextBox();
			textMessage.Parent = this;
			// Below the caption strip, leaving a 36-pixel row for the buttons.
			textMessage.Bounds = new Rectangle(4, 26, ClientSize.Width - 8, ClientSize.Height - 26 - 36);
			textMessage.Multiline = true;
			textMessage.ScrollBars = ScrollBars.Vertical;
			textMessage.ReadOnly = true;
		}

		/// <summary>
		/// Evaluation notice. Continue (OK) is offered only while evaluation days are left.
		/// </summary>
		public DialogResult ShowRegister(int daysLeft)
		{
			string message;
			if (daysLeft > 0)
				message = "This is an evaluation copy of " + Text + ".\r\n\r\n" + daysLeft + " days of the evaluation are left.";
			else
				message = "The evaluation period of " + Text + " has ended.";
			textMessage.Text = message + "\r\n\r\nFor registration go to " + Brarira.Framework.CE.Program.Website;

			AddButton("Quit", DialogResult.Cancel);
			if (daysLeft > 0)
				AddButton("Continue", DialogResult.OK);
			AddButton("Register", DialogResult.Yes);
			return ShowDialog();
		}

		public DialogResult ShowDisclaimer()
		{
			textMessage.Text = Brarira.Framework.CE.Program.DisclaimerText;

			AddButton("Decline", DialogResult.Cancel);
			AddButton("Accept", DialogResult.OK);
			return ShowDialog();
		}

		/// <summary>
		/// Adds a button to the bottom row, right to left in the order of the calls.
		/// </summary>
		private void AddButton(string text, DialogResult result)
		{
			int x = ClientSize.Width;
			foreach (Control control in Controls)
			{
				if (control is Button && control.Left < x)
					x = control.Left;
			}
			Button button = new Button();
			button.Parent = this;
			button.Text = text;
			button.Bounds = new Rectangle(x - 73, textMessage.Bottom + 3, 70, 30);
			button.DialogResult = result;
		}
	}
}
