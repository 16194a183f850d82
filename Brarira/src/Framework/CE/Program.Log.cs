/*
 * Stamps the message with the current short date and time, leaving an empty message unstamped, and
 * appends it to a .log file named after the assembly in Location. The file is opened and closed on
 * each call. If a text box is given, the line is also added to it on a new line, and DoEvents lets
 * the box repaint.
 */
using System;
using System.IO;
using System.Windows.Forms;

namespace Brarira.Framework.CE
{
	public partial class Program : Brarira.Framework.Program
	{
		/// <summary>
		/// Logs a message to a program log file
		/// </summary>
		public static void WriteLog(string message, TextBox txtMessages)
		{
			if (message != string.Empty) message = DateTime.Now.ToShortDateString() + " " + DateTime.Now.ToShortTimeString() + ": " + message;
			//Log to file
			var logFile = File.AppendText(Path.Combine(Location, Path.GetFileNameWithoutExtension(Assembly.GetName().CodeBase)) + ".log");
			logFile.WriteLine(message);
			logFile.Close();
			if (txtMessages != null)
			{
				if (txtMessages.Text != string.Empty) txtMessages.Text += "\r\n";
				txtMessages.Text += message;
				Application.DoEvents();
			}
		}
	}
}
