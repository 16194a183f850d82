/*
 * A modal form that hosts a CacheSearchPanel, whose settings the constructor loads. OK validates
 * the search filter: a ValidationException shows its message and keeps the dialog open, and
 * otherwise the panel's and the global Settings are saved before it closes with OK.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Microsoft.WindowsCE.Forms;
using Brarira.Framework.CE;
using Ixrinex.GeoScout;

public sealed class SettingsDialog : Brarira.Framework.Forms.Dialog
{
	private System.ComponentModel.IContainer components;
	private CacheSearchPanel cacheSearchPanel;
	private System.Windows.Forms.Button cancelButton;
	private System.Windows.Forms.Button okButton;
	private Microsoft.WindowsCE.Forms.InputPanel inputPanel;

	public SettingsDialog()
	{
		InitializeComponent();
		cacheSearchPanel.LoadSettings();
	}

	private void SettingsDialog_Closing(
		object sender, System.ComponentModel.CancelEventArgs e)
	{
		inputPanel.Enabled = false;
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
		this.cacheSearchPanel = new CacheSearchPanel();
		this.cancelButton = new System.Windows.Forms.Button();
		this.okButton = new System.Windows.Forms.Button();
		this.inputPanel = new Microsoft.WindowsCE.Forms.InputPanel(this.components);
		this.SuspendLayout();

		this.cacheSearchPanel.Location = new System.Drawing.Point(4, 24);
		this.cacheSearchPanel.Name = "userDefinedOptionsPanel";
		this.cacheSearchPanel.Size = new System.Drawing.Size(220, 140);
		this.cacheSearchPanel.TabIndex = 1;

		this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.cancelButton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.cancelButton.Location = new System.Drawing.Point(154, 168);
		this.cancelButton.Name = "cancelButton";
		this.cancelButton.Size = new System.Drawing.Size(70, 20);
		this.cancelButton.TabIndex = 7;
		this.cancelButton.Text = "Cancel";

		this.okButton.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular);
		this.okButton.Location = new System.Drawing.Point(78, 168);
		this.okButton.Name = "okButton";
		this.okButton.Size = new System.Drawing.Size(70, 20);
		this.okButton.TabIndex = 6;
		this.okButton.Text = "OK";
		this.okButton.Click +=
			new System.EventHandler(delegate(object sender, EventArgs e)
			{
				try
				{
					cacheSearchPanel.ValidateSearchFilter();
				}
				catch (Brarira.Windows.Forms.ValidationException e1)
				{
					MessageBox.Show(e1.Message, Brarira.Framework.CE.Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Exclamation, MessageBoxDefaultButton.Button1);
					return;
				}
				cacheSearchPanel.SaveSettings();
				Settings.Save();
				DialogResult = System.Windows.Forms.DialogResult.OK;
				Close();
			});

		this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
		this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
		this.ClientSize = new System.Drawing.Size(232, 194);
		this.Controls.Add(this.cancelButton);
		this.Controls.Add(this.okButton);
		this.Controls.Add(this.cacheSearchPanel);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
		this.Name = "UserDefinedOptionsDialog";
		this.Text = "User Defined Field Names";
		this.Load +=
			new System.EventHandler(delegate(object sender, EventArgs e)
			{
				cacheSearchPanel.Focus();
				Cursor.Current = Cursors.Default;
			});
		this.Closing +=
			new System.ComponentModel.CancelEventHandler(SettingsDialog_Closing);
		this.Controls.SetChildIndex(this.cacheSearchPanel, 0);
		this.Controls.SetChildIndex(this.okButton, 0);
		this.Controls.SetChildIndex(this.cancelButton, 0);
		this.ResumeLayout(false);
	}
}
