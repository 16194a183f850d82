/*
 * Edits a favourite location in a modal, borderless form. ShowDialog copies the location's name,
 * position, default and active flags into the controls, then shows the form. OK validates the name
 * and position controls; on a ValidationException it shows a warning and keeps the dialog open.
 * Otherwise it writes the values back, calls Save and closes with OK. Cancel writes nothing back,
 * and closing turns the soft keyboard off.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;
using Ixrinex.GeoScout;
using Microsoft.WindowsCE.Forms;
using Ixrinex.Gps;
using Ixrinex.Gps.Controls;
using Brarira.Framework.Forms;
using Brarira.Windows.Forms;
using Translations;

/// <summary>
/// Dialog for editing the details of a favourite location.
/// </summary>
public sealed class FavouriteLocationDialog : Dialog
{
	#region Private data members

	/// <summary>
	/// Set by ShowDialog and changed in place by the OK handler, so the caller's object receives
	/// the edits.
	/// </summary>
	private FavouriteLocation favouriteLocation;

	private System.Windows.Forms.Button okButton;
	private System.Windows.Forms.Button cancelButton;
	private Brarira.Windows.Forms.TextBox textBox;
	private Microsoft.WindowsCE.Forms.InputPanel inputPanel;
	private Brarira.Windows.Forms.GroupBox groupBox;
	private System.Windows.Forms.CheckBox checkBox;
	private System.Windows.Forms.CheckBox activeCheckBox;
	private System.Windows.Forms.Label label;
	private Ixrinex.Gps.Controls.Position2 positionCtl;

	/// <summary>
	/// Owns the input panel, which Dispose releases through this container.
	/// </summary>
	private System.ComponentModel.IContainer components = null;

	#endregion

	#region Public methods

	public FavouriteLocationDialog() : base()
	{
		//
		// Required for Windows Form Designer support
		//
		this.InitializeComponent();
	}

	/// <summary>
	/// Call this overload rather than the parameterless one, because the OK handler dereferences
	/// the stored location.
	/// </summary>
	public DialogResult ShowDialog(FavouriteLocation favouriteLocation)
	{
		this.favouriteLocation = favouriteLocation;

		// Show favourite location details
		textBox.Text = favouriteLocation.Name;
		positionCtl.Position = favouriteLocation.Position;
		checkBox.Checked = favouriteLocation.IsDefault;
		activeCheckBox.Checked = favouriteLocation.IsActive;

		Cursor.Current = Cursors.Default;
		// Returns OK only after a successful Save; Cancel returns Cancel and leaves the location
		// untouched.
		return base.ShowDialog();
	}

	#endregion

	#region Private methods

	private void FavouriteLocationDialog_Load(object sender, System.EventArgs e)
	{
		// Move focus to name textbox
		textBox.Focus();
	}

	#endregion

	#region Windows generated code

	#region Dispose methods

	/// <summary>
	/// Clean up any resources being used.
	/// </summary>
	protected override void Dispose( bool disposing )
	{
		if( disposing )
		{
			if (components != null) 
			{
				components.Dispose();
			}
		}
		base.Dispose(disposing);
	}

	#endregion

	#region InitializeComponent

	/// <summary>
	/// Required method for Designer support - do not modify
	/// the contents of this method with the code editor.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		this.cancelButton = new System.Windows.Forms.Button();
		this.okButton = new System.Windows.Forms.Button();
		this.textBox = new Brarira.Windows.Forms.TextBox();
		this.inputPanel = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
		this.groupBox = new Brarira.Windows.Forms.GroupBox();
		this.positionCtl = new Ixrinex.Gps.Controls.Position2();
		this.label = new System.Windows.Forms.Label();
		this.checkBox = new System.Windows.Forms.CheckBox();
		this.activeCheckBox = new System.Windows.Forms.CheckBox();
		this.groupBox.SuspendLayout();
		this.SuspendLayout();

		// cancelButton
		this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.cancelButton.Font = new System.Drawing.Font(StringResources.LookupString(-6709507), 8.25F, System.Drawing.FontStyle.Regular);
		this.cancelButton.Location = new System.Drawing.Point(154, 150);
		this.cancelButton.Name = "cancelButton";
		this.cancelButton.Size = new System.Drawing.Size(70, 20);
		this.cancelButton.TabIndex = 4;
		this.cancelButton.Text = Resources.GetString_Cancel;

		// okButton
		this.okButton.Font = new System.Drawing.Font(StringResources.LookupString(-6709507), 8.25F, System.Drawing.FontStyle.Regular);
		this.okButton.Location = new System.Drawing.Point(78, 150);
		this.okButton.Name = "okButton";
		this.okButton.Size = new System.Drawing.Size(70, 20);
		this.okButton.TabIndex = 3;
		this.okButton.Text = Resources.GetString_OK;
		this.okButton.Click += new System.EventHandler(delegate(object sender, EventArgs e)
			{
				try
				{
					// Validate contents of controls on the form
					textBox.Validate();
					positionCtl.Validate();
				}
				catch (ValidationException exc)
				{
					MessageBox.Show(exc.Message, Brarira.Framework.CE.Program.Title, 
						MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
					return;
				}

				// Update favourite location with new details
				favouriteLocation.Name = textBox.Text;
				favouriteLocation.Position = positionCtl.Position;
				favouriteLocation.IsDefault = checkBox.Checked;
				favouriteLocation.IsActive = activeCheckBox.Checked;
				favouriteLocation.Save();

				// Close dialog
				this.DialogResult = DialogResult.OK;
				this.Close();
			}
		);

		// Favourite name
		this.textBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		this.textBox.Caption = Resources.GetString_Name;
		this.textBox.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Upper;
		this.textBox.DecimalPlaces = 0;
		this.textBox.Font = new System.Drawing.Font(StringResources.LookupString(-6709507), 8.25F, System.Drawing.FontStyle.Regular);
		this.textBox.IsMandatory = true;
		this.textBox.Location = new System.Drawing.Point(80, 28);
		this.textBox.MaxLength = 50;
		this.textBox.MaxNumericValue = 999999999D;
		this.textBox.MinNumericValue = -999999999D;
		this.textBox.Name = "FavouriteLocationName";
		this.textBox.NumericValue = 0D;
		this.textBox.Size = new System.Drawing.Size(144, 19);
		this.textBox.Style = Brarira.Windows.Forms.TextBoxStyle.Text;
		this.textBox.TabIndex = 0;

		// Favourite location
		this.groupBox.Controls.Add(this.positionCtl);
		this.groupBox.Font = new System.Drawing.Font(StringResources.LookupString(-6709507), 8.25F, System.Drawing.FontStyle.Regular);
		this.groupBox.Location = new System.Drawing.Point(8, 53);
		this.groupBox.Name = "groupBox1";
		this.groupBox.Size = new System.Drawing.Size(216, 68);
		this.groupBox.TabIndex = 1;
		this.groupBox.TabStop = false;
		this.groupBox.Text = Resources.GetString_Favourite;

		// Row/Column controls
		this.positionCtl.IsMandatory = true;
		this.positionCtl.Location = new System.Drawing.Point(4, 20);
		this.positionCtl.Name = "Row/ColumnItem";
		this.positionCtl.Size = new System.Drawing.Size(196, 44);
		this.positionCtl.TabIndex = 0;

		// Name prompt
		this.label.BackColor = Color.White;
		this.label.Font = new System.Drawing.Font(StringResources.LookupString(-6709507), 8.25F, System.Drawing.FontStyle.Regular);
		this.label.Location = new System.Drawing.Point(8, 30);
		this.label.Name = "NamePrompt";
		this.label.Size = new System.Drawing.Size(60, 16);
		this.label.Text = Resources.GetString_Name + ":";

		// Default favourite
		this.checkBox.Font = new System.Drawing.Font(StringResources.LookupString(-6709507), 8.25F, System.Drawing.FontStyle.Regular);
		this.checkBox.Location = new System.Drawing.Point(8, 128);
		this.checkBox.Name = "IsDefault";
		this.checkBox.Size = new System.Drawing.Size(66, 20);
		this.checkBox.TabIndex = 2;
		this.checkBox.Text = Resources.GetString_Default;

		// Active favourite
		this.activeCheckBox.Font = new System.Drawing.Font(StringResources.LookupString(-6709507), 8.25F, System.Drawing.FontStyle.Regular);
		this.activeCheckBox.Location = new System.Drawing.Point(80, 128);
		this.activeCheckBox.Name = "IsActive";
		this.activeCheckBox.Size = new System.Drawing.Size(60, 20);
		this.activeCheckBox.TabIndex = 3;
		this.activeCheckBox.Text = Resources.GetString_Active;

		// FavouriteLocationDialog
		this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		this.ClientSize = new System.Drawing.Size(232, 180);
		this.Controls.Add(this.activeCheckBox);
		this.Controls.Add(this.checkBox);
		this.Controls.Add(this.label);
		this.Controls.Add(this.groupBox);
		this.Controls.Add(this.textBox);
		this.Controls.Add(this.cancelButton);
		this.Controls.Add(this.okButton);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
		this.Name = "TextInputDlg";
		this.Text = Resources.GetString_EditDestination;
		this.Load += new System.EventHandler(this.FavouriteLocationDialog_Load);
		this.Closing += new System.ComponentModel.CancelEventHandler(delegate(object sender, CancelEventArgs e)
		{
			// Hide soft keyboard
			this.inputPanel.Enabled = false;
		});
		this.Controls.SetChildIndex(this.okButton, 0);
		this.Controls.SetChildIndex(this.cancelButton, 0);
		this.Controls.SetChildIndex(this.textBox, 0);
		this.Controls.SetChildIndex(this.groupBox, 0);
		this.Controls.SetChildIndex(this.label, 0);
		this.Controls.SetChildIndex(this.checkBox, 0);
		this.Controls.SetChildIndex(this.activeCheckBox, 0);
		this.groupBox.ResumeLayout(false);
		this.ResumeLayout(false);
	}

	#endregion

	#endregion
}
