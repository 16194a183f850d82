/*
 * A modal prompt with one text field. Prompt sets the title and the text and shows the dialog. The
 * OK handler rejects text that is blank once trimmed, and callers then read the value through
 * GetTrimmedText. SetMultiline switches between a one-line layout and a taller scrolling layout by
 * resizing the box and moving the buttons. Closing disables the soft input panel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.WindowsCE.Forms;
using Brarira.Framework;
using Brarira.Framework.CE;
using Brarira.Windows.Forms;
using Ixrinex.GeoScout;
using Program = Brarira.Framework.CE.Program;

public sealed class InputDialog : Brarira.Framework.Forms.Dialog
{
	private System.ComponentModel.IContainer components;
	private System.Windows.Forms.Button cancelButton;
	private System.Windows.Forms.Button okButton;
	private Brarira.Windows.Forms.TextBox textBox;
	private Microsoft.WindowsCE.Forms.InputPanel inputPanel;

	public InputDialog()
	{
		InitializeComponent();
		this.Location = new Point(4, 48);
	}

	/// <summary>
	/// The result is OK only after the OK handler has accepted text that is not blank once trimmed;
	/// the Cancel button returns Cancel.
	/// </summary>
	public DialogResult Prompt(string title, string code)
	{
		this.Text = title;
		textBox.Text = code;
		Cursor.Current = Cursors.Default;
		return ShowDialog();
	}

	public bool IsMultiline()
	{
		return textBox.Multiline;
	}

	public void SetMultiline(bool value)
	{
		textBox.Multiline = value;
		if (textBox.Multiline)
		{
			textBox.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			textBox.Size = new Size(224, 60);
			okButton.Location = new Point(80, 93);
			cancelButton.Location = new Point(156, textBox.Top + textBox.Height + 4);
			this.Size = new Size(232, textBox.Top + textBox.Height + 4);
			this.ClientSize = new Size(232, 121);
		}
		else
		{
			textBox.ScrollBars = System.Windows.Forms.ScrollBars.None;
			textBox.Size = new Size(224, 19);
			// With the box at top 28 and height 19, the buttons sit 4 pixels below it: 28 + 19 + 4
			// = 51.
			okButton.Location = new Point(80, textBox.Top + textBox.Height + 4);
			cancelButton.Location = new Point(156, textBox.Top + textBox.Height + 4);
			this.Size = new Size(232, 80);
			this.ClientSize = new Size(232, 80);
		}
	}

	private void InputDialog_Closing(
		object sender, System.ComponentModel.CancelEventArgs e)
	{
		inputPanel.Enabled = false;
	}

	public string GetTrimmedText()
	{
		return textBox.Text.Trim();
	}

	protected override void Dispose(bool disposing)
	{
		if (disposing && (null != components))
		{
			components.Dispose();
		}
		base.Dispose(disposing);
	}

	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		this.cancelButton = new System.Windows.Forms.Button();
		this.okButton = new System.Windows.Forms.Button();
		this.textBox = new Brarira.Windows.Forms.TextBox();
		this.inputPanel = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
		this.SuspendLayout();

		this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.cancelButton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.cancelButton.Location = new System.Drawing.Point(156, 52);
		this.cancelButton.Name = "cancelButton";
		this.cancelButton.Size = new System.Drawing.Size(70, 20);
		this.cancelButton.TabIndex = 17;
		this.cancelButton.Text = "Cancel";

		this.okButton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.okButton.Location = new System.Drawing.Point(80, 52);
		this.okButton.Name = "okButton";
		this.okButton.Size = new System.Drawing.Size(70, 20);
		this.okButton.TabIndex = 16;
		this.okButton.Text = "OK";
		this.okButton.Click +=
			new System.EventHandler(delegate(object sender, System.EventArgs e)
			{
				if (textBox.Text.Trim() == string.Empty)
				{
					MessageBox.Show("Please enter the travel bug code.", Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
					return;
				}
				DialogResult = System.Windows.Forms.DialogResult.OK;
				Close();
			});

		this.textBox.Anchor =
			System.Windows.Forms.AnchorStyles.Top |
			System.Windows.Forms.AnchorStyles.Left |
			System.Windows.Forms.AnchorStyles.Right;
		this.textBox.Caption = string.Empty;
		this.textBox.CharacterCasing = Brarira.Windows.Forms.CharacterCasing.Upper;
		this.textBox.DecimalPlaces = 0;
		this.textBox.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.textBox.IsMandatory = false;
		this.textBox.Location = new System.Drawing.Point(4, 28);
		this.textBox.MaxNumericValue = 999999999D;
		this.textBox.MinNumericValue = -999999999D;
		this.textBox.Name = "textBox1";
		this.textBox.NumericValue = 0D;
		this.textBox.Size = new System.Drawing.Size(224, 19);
		this.textBox.Style = Brarira.Windows.Forms.TextBoxStyle.Text;
		this.textBox.TabIndex = 19;

		this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		this.ClientSize = new System.Drawing.Size(232, 80);
		this.Controls.Add(this.textBox);
		this.Controls.Add(this.cancelButton);
		this.Controls.Add(this.okButton);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
		this.Name = "TravelBugEditorDialog";
		this.Text = "Enter Travel Bug Code";
		this.Load +=
			new System.EventHandler(delegate(object sender, EventArgs e)
			{
				textBox.Focus();
			});
		this.Closing += new System.ComponentModel.CancelEventHandler(InputDialog_Closing);
		this.Controls.SetChildIndex(this.okButton, 0);
		this.Controls.SetChildIndex(this.cancelButton, 0);
		this.Controls.SetChildIndex(this.textBox, 0);
		this.ResumeLayout(false);
	}
}
