/*
 * Turns a PictureBox into an image button whose bitmap tracks its state: normal, disabled, or
 * pressed while the mouse is down. Setting Style to a built-in value derives four resource names
 * from a root word, and SetImage loads them from this assembly's embedded resources. With the
 * Custom style the four image setters store resource names instead, and these are loaded from
 * Brarira.Framework.Program.Assembly. Mouse down, mouse up and Enabled changes each call SetImage
 * to switch bitmaps.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Reflection;

namespace Brarira.Windows.Forms
{
	/// <summary>
	/// Style must be set to Custom before the image setters, because each setter ignores its value
	/// under any other style.
	/// </summary>
	public class ActionButton : PictureBox
	{
		private ActionButtonStyle fStyle;
		private string fHiLightImage;
		private string fEnabledImage;
		private string fDisabledImage;
		private string fPressedImage;
		private System.ComponentModel.IContainer components = null;

		public ActionButton()
		{
			this.InitializeComponent();
		}

		public ActionButtonStyle Style
		{
			get { return fStyle; }
			set
			{
				// Any value without a case, Custom included, clears all four names and returns
				// without loading a bitmap, so the current Image stays.
				fStyle = value;
				
				string imageRoot;
				switch (fStyle)
				{
					case ActionButtonStyle.Add :
						imageRoot = "Add";
						break;
					case ActionButtonStyle.Edit :
						imageRoot = "Edit";
						break;
					case ActionButtonStyle.Find :
						imageRoot = "Find";
						break;
					case ActionButtonStyle.Delete :
						imageRoot = "Delete";
						break;
					case ActionButtonStyle.Save :
						imageRoot = "Save";
						break;
					case ActionButtonStyle.Cancel :
						imageRoot = "Cancel";
						break;
					case ActionButtonStyle.Close :
						imageRoot = "Close";
						break;
					case ActionButtonStyle.Goto :
						imageRoot = "Goto";
						break;
					case ActionButtonStyle.Up :
						imageRoot = "Up";
						break;
					case ActionButtonStyle.Down :
						imageRoot = "Down";
						break;
					default :
						fHiLightImage = String.Empty;
						fEnabledImage = String.Empty;
						fDisabledImage = String.Empty;
						fPressedImage = String.Empty;
						return;
				}

				// For example, Save gives "Save.Normal.bmp" and "Save.Disabled.bmp", and both the
				// highlight and pressed names become "Save.Hilight.bmp".
				fHiLightImage = imageRoot + ".Hilight.bmp";
				fEnabledImage = imageRoot + ".Normal.bmp";
				fDisabledImage = imageRoot + ".Disabled.bmp";
				fPressedImage = imageRoot + ".Hilight.bmp";

				this.SetImage(this.Enabled ? fEnabledImage : fDisabledImage);
			}
		}

		public string HiLightImage
		{
			set
			{ 
				if (this.Style != ActionButtonStyle.Custom)
					return;
				fHiLightImage = value;
			}
		}

		public string EnabledImage
		{
			set
			{ 
				if (this.Style != ActionButtonStyle.Custom)
					return;
				fEnabledImage = value;
				// Only the bitmap for the current Enabled state is loaded at once; the other one
				// waits for OnEnabledChanged.
				if (this.Enabled)
					this.SetImage(fEnabledImage);
			}
		}

		public string DisabledImage
		{
			set
			{ 
				if (this.Style != ActionButtonStyle.Custom)
					return;
				fDisabledImage = value;
				if (!this.Enabled)
					this.SetImage(fDisabledImage);
			}
		}

		public string PressedImage
		{
			set
			{ 
				if (this.Style != ActionButtonStyle.Custom)
					return;
				fPressedImage = value;
			}
		}

		/// <summary>
		/// Every exception is swallowed, so a missing or unreadable resource leaves the previous
		/// Image on screen.
		/// </summary>
		private void SetImage(string image)
		{
			try
			{
				if (this.Style == ActionButtonStyle.Custom)
				{
					Assembly asm = Brarira.Framework.Program.Assembly;
					asm.GetManifestResourceNames();
					this.Image = new Bitmap(asm.GetManifestResourceStream(image));
				}
				else
				{
					// An empty name, as left by the default case, skips loading for built-in
					// styles.
					if (image != String.Empty)
					{
						string rootName = "Brarira.Framework.Resources.Graphics.Images.";
						// A built-in name is prefixed here, so "Save.Normal.bmp" is read as
						// "Brarira.Framework.Resources.Graphics.Images.Save.Normal.bmp".
						this.Image = new Bitmap(Assembly.GetExecutingAssembly().GetManifestResourceStream(rootName+image));
					}
				}
			}
			catch
			{
			}
		}

		protected override void OnMouseDown(MouseEventArgs e)
		{
			if (this.Enabled)
				this.SetImage(fPressedImage);
			
			// The pressed bitmap is set before the base raises MouseDown, so handlers already see
			// it.
			base.OnMouseDown (e);
		}

		protected override void OnMouseUp(MouseEventArgs e)
		{
			if (this.Enabled)
				this.SetImage(fEnabledImage);

			base.OnMouseUp (e);
		}

		protected override void OnEnabledChanged(EventArgs e)
		{
			// The base runs first, so Enabled already holds its new value when the bitmap is
			// chosen.
			base.OnEnabledChanged (e);

			this.SetImage(this.Enabled ? fEnabledImage : fDisabledImage);
		}

		public void BeginInit()
		{
			// Designer Support
		}

		public void EndInit()
		{
			// Designer Support		
		}		
		
		protected override void Dispose( bool disposing )
		{
			if( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this.SizeMode = PictureBoxSizeMode.StretchImage;
		}
	}
}
