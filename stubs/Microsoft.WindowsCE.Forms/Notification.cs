// Stand-in for Microsoft.WindowsCE.Forms.Notification, the Windows CE notification bubble.
// Plain: no notification tray stands behind it. Visible = true shows Caption and Text in a small
// window over the program's first open form (on that form's thread) for InitialDuration seconds;
// with no form open nothing is shown. The window holds no HTML form, so no response is submitted.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.WindowsCE.Forms
{
	public delegate void ResponseSubmittedEventHandler(object sender, ResponseSubmittedEventArgs e);

	public class ResponseSubmittedEventArgs : EventArgs
	{
		private string response;

		public string Response
		{
			get { return response; }
		}
	}

	public class Notification : Component
	{
		private string caption = String.Empty;
		private string text = String.Empty;
		private int initialDuration;
		private bool critical;
		private bool visible;
		private Form window;

		public event ResponseSubmittedEventHandler ResponseSubmitted;

		public string Caption
		{
			get { return caption; }
			set { caption = value; }
		}

		public string Text
		{
			get { return text; }
			set { text = value; }
		}

		public int InitialDuration
		{
			get { return initialDuration; }
			set { initialDuration = value; }
		}

		public bool Critical
		{
			get { return critical; }
			set { critical = value; }
		}

		public bool Visible
		{
			get { return visible; }
			set
			{
				visible = value;
				FormCollection forms = System.Windows.Forms.Application.OpenForms;
				if (forms.Count == 0) return;
				MethodInvoker action = value ? new MethodInvoker(ShowWindow) : new MethodInvoker(CloseWindow);
				if (forms[0].InvokeRequired) forms[0].BeginInvoke(action); else action();
			}
		}

		private void ShowWindow()
		{
			CloseWindow();
			window = new Form();
			window.Text = caption;
			window.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			window.StartPosition = FormStartPosition.CenterScreen;
			window.ClientSize = new Size(240, 120);
			window.TopMost = true;
			Label label = new Label();
			label.Dock = DockStyle.Fill;
			label.Text = text;
			window.Controls.Add(label);
			if (initialDuration > 0)
			{
				Form shown = window;
				Timer timer = new Timer();
				timer.Interval = initialDuration * 1000;
				timer.Tick += delegate { timer.Dispose(); shown.Close(); };
				timer.Start();
			}
			window.Show();
		}

		private void CloseWindow()
		{
			if (window != null && !window.IsDisposed) window.Close();
			window = null;
		}
	}
}
