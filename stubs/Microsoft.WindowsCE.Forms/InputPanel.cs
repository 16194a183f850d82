// Stand-in for Microsoft.WindowsCE.Forms.InputPanel, the Windows CE soft input panel (SIP).
// Plain: no soft keyboard stands behind it. Enabled is kept and reported through EnabledChanged,
// the panel takes no room (Bounds is empty) and the visible desktop is the whole working area.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Microsoft.WindowsCE.Forms
{
	public class InputPanel : Component
	{
		private bool enabled;

		public event EventHandler EnabledChanged;

		public InputPanel()
		{
		}

		public InputPanel(IContainer container)
		{
			container.Add(this);
		}

		public bool Enabled
		{
			get { return enabled; }
			set
			{
				if (enabled == value) return;
				enabled = value;
				if (EnabledChanged != null) EnabledChanged(this, EventArgs.Empty);
			}
		}

		public Rectangle Bounds
		{
			get { return Rectangle.Empty; }
		}

		public Rectangle VisibleDesktop
		{
			get { return Screen.PrimaryScreen.WorkingArea; }
		}
	}
}
