sealed partial class CacheCategoryDialog : Brarira.Framework.Forms.Dialog
{
    private System.ComponentModel.IContainer components = null;
    private System.Windows.Forms.Button cancelButton;
    private System.Windows.Forms.Button okButton;
    private Brarira.Windows.Forms.ComboBox categoryComboBox;
    private Microsoft.WindowsCE.Forms.InputPanel inputPanel;

    public CacheCategoryDialog()
    {
        this.InitializeComponent();
        this.Location = new System.Drawing.Point(4, 48);
    }

    protected override void Dispose(bool disposing)
    {
        if (disposing && (components != null))
        {
            components.Dispose();
        }
        base.Dispose(disposing);
    }

    void InitializeComponent()
    {
        this.components = new System.ComponentModel.Container();
        this.cancelButton = new System.Windows.Forms.Button();
        this.okButton = new System.Windows.Forms.Button();
        this.categoryComboBox = new Brarira.Windows.Forms.ComboBox();
        this.inputPanel = new Microsoft.WindowsCE.Forms.InputPanel(this.components);

        this.SuspendLayout();

        this.cancelButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
        this.cancelButton.Font = new System.Drawing.Font(StringResources.LookupString(-6709507), 8.25F, System.Drawing.FontStyle.Regular);
        this.cancelButton.Location = new System.Drawing.Point(156, 52);
        this.cancelButton.Name = StringResources.LookupString(-6701863);
        this.cancelButton.Size = new System.Drawing.Size(70, 20);
        this.cancelButton.TabIndex = 17;
        this.cancelButton.Text = StringResources.LookupString(-6709689);

        this.okButton.Font = new System.Drawing.Font(StringResources.LookupString(-6709507), 8.25F, System.Drawing.FontStyle.Regular);
        this.okButton.Location = new System.Drawing.Point(80, 52);
        this.okButton.Name = StringResources.LookupString(-6701879);
        this.okButton.Size = new System.Drawing.Size(70, 20);
        this.okButton.TabIndex = 16;
        this.okButton.Text = StringResources.LookupString(-6709724);
        this.okButton.Click += new System.EventHandler(this.okButton_Click);

        this.categoryComboBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
        this.categoryComboBox.Caption = string.Empty;
        this.categoryComboBox.Font = new System.Drawing.Font(StringResources.LookupString(-6709507), 8.25F, System.Drawing.FontStyle.Regular);
        this.categoryComboBox.IsMandatory = false;
        this.categoryComboBox.Location = new System.Drawing.Point(4, 28);
        this.categoryComboBox.Name = StringResources.LookupString(-6708042);
        this.categoryComboBox.Size = new System.Drawing.Size(224, 19);
        this.categoryComboBox.TabIndex = 19;

        this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
        this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
        this.ClientSize = new System.Drawing.Size(232, 80);
        this.Controls.Add(categoryComboBox);
        this.Controls.Add(cancelButton);
        this.Controls.Add(okButton);
        this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
        this.Name = StringResources.LookupString(-6708072);
        this.Text = StringResources.LookupString(-6708094);
        this.Load += new System.EventHandler(this.CacheCategoryDialog_Load);
        this.Closing += delegate
        {
            this.inputPanel.Enabled = false;
        };

        this.Controls.SetChildIndex(okButton, 0);
        this.Controls.SetChildIndex(cancelButton, 0);
        this.Controls.SetChildIndex(categoryComboBox, 0);
        this.ResumeLayout(false);
    }
}
