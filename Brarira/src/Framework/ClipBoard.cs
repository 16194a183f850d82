/*
 * Wraps the Windows CE clipboard calls in Coredll.dll for Unicode text, and routes Copy and Paste
 * to whichever control holds the focus. Copy and Paste read the focused window handle and then
 * search the given control and its children, depth first, for the control with that handle. A
 * focused Brarira TextBox does the copy or paste itself. Any other focused control, or no match in
 * the tree, gives a beep.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace Brarira.Framework
{
	public static class Clipboard
	{
		#region API Calls
		[DllImport("Coredll.dll")]
		private static extern bool OpenClipboard(IntPtr hWndNewOwner);

		[DllImport("Coredll.dll")]
		private static extern bool CloseClipboard();

		[DllImport("Coredll.dll")]
		private static extern bool EmptyClipboard();

		[DllImport("Coredll.dll")]
		private static extern bool IsClipboardFormatAvailable(UInt32 format);

		[DllImport("Coredll.dll")]
		private static extern IntPtr GetClipboardData(uint uFormat);

		[DllImport("Coredll.dll")]
		private static extern IntPtr SetClipboardData(UInt32 uFormat, IntPtr hMem);

		[DllImport("coredll", SetLastError = true)]
		private static extern IntPtr LocalAlloc(uint uFlags, uint uBytes);

		[DllImport("Coredll.dll")]
		internal extern static IntPtr GetFocus();
		#endregion

		/// <summary>
		/// Allocates zeroed memory for (Length + 1) chars but copies only Length chars, so the last
		/// char stays zero and ends the string. For "abc" that is 8 bytes, with 6 copied.
		/// </summary>
		private static IntPtr CopyStringToGlobalMemory(string s)
		{
			if (s == null) return IntPtr.Zero;
			const int LMEM_ZEROINIT = 0x0040;
			var handle = LocalAlloc(LMEM_ZEROINIT, (uint)((s.Length + 1) * sizeof(char)));
			if (handle == IntPtr.Zero) throw new OutOfMemoryException();
			Marshal.Copy(s.ToCharArray(), 0, handle, s.Length);
			return handle;
		}

		public static void Copy(Control control)
		{
			if (control != null)
			{
				var focusHandle = GetFocusHandle();
				if (FocusCopy(control, focusHandle)) return; //Focused on control
			}
			System.Media.SystemSounds.Beep.Play();
		}

		/// <summary>
		/// Returns true once the focused control is found, even when it only beeps, so the search
		/// stops and Copy does not beep a second time.
		/// </summary>
		private static bool FocusCopy(Control control, IntPtr handle)
		{
			if (handle == control.Handle)
			{
				if (control is Brarira.Windows.Forms.TextBox)
				{
					var textBox = control as Brarira.Windows.Forms.TextBox;
					textBox.Copy();
				}
				else System.Media.SystemSounds.Beep.Play();
				return true;
			}
			foreach (Control childControl in control.Controls)
			{
				if (FocusCopy(childControl, handle)) return true;
			}
			return false;
		}

		public static void Paste(Control control)
		{
			if (control != null)
			{
				var focusHandle = GetFocusHandle();
				if (FocusPaste(control, focusHandle)) return; //Focused on control
			}
			System.Media.SystemSounds.Beep.Play();
		}

		private static bool FocusPaste(Control control, IntPtr handle)
		{
			if (handle == control.Handle)
			{
				if (control is Brarira.Windows.Forms.TextBox)
				{
					var textBox = control as Brarira.Windows.Forms.TextBox;
					textBox.Paste();
				}
				else System.Media.SystemSounds.Beep.Play();
				return true;
			}
			foreach (Control childControl in control.Controls)
			{
				if (FocusPaste(childControl, handle)) return true;
			}
			return false;
		}

		/// <summary>
		/// The string is copied into its own memory block, and the clipboard is emptied after
		/// opening it and before setting the new data, then closed.
		/// </summary>
		public static void SetClipboardText(string text)
		{
			IntPtr data = IntPtr.Zero;
			const int CF_UNICODETEXT = 13;
			IntPtr owner = IntPtr.Zero;
			OpenClipboard(owner);
			data = CopyStringToGlobalMemory(text);
			EmptyClipboard();
			SetClipboardData(CF_UNICODETEXT, data);
			CloseClipboard();
		}

		public static string GetClipboardText()
		{
			IntPtr owner = IntPtr.Zero;
			const int CF_UNICODETEXT = 13;
			OpenClipboard(owner);
			var data = GetClipboardData(CF_UNICODETEXT);
			// The text is read before CloseClipboard, while the clipboard is still open.
			string ret = Marshal.PtrToStringUni(data);
			CloseClipboard();
			return ret;
		}

		public static bool IsClipboardTextAvailable()
		{
			return IsClipboardFormatAvailable(13);
		}

		public static IntPtr GetFocusHandle()
		{
			return GetFocus();
		}
	}
}
