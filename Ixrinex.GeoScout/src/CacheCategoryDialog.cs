/*
 * Asks the user to pick a cache category: PromptForCategory loads the combo box from the category
 * data set's first table, then shows the dialog modally, and OK closes it only once a value is
 * chosen. Afterwards the caller reads that value through GetSelectedCategory.
 */
using Brarira.Framework.CE;
using Brarira.Windows.Forms;
using System;
using System.Windows.Forms;
using Ixrinex.GeoScout;
using Program = Brarira.Framework.CE.Program;

public sealed partial class CacheCategoryDialog: Brarira.Framework.Forms.Dialog {
    public DialogResult PromptForCategory() {
        this.categoryComboBox.Fill( CacheCategory.GetCacheCategoryDS().Tables[ 0 ], "Name", "Id_CacheCategory" );
        Cursor.Current = System.Windows.Forms.Cursors.Default;

        return base.ShowDialog();
    }

    private void CacheCategoryDialog_Load( object sender, EventArgs e ) {
        this.categoryComboBox.Focus();
    }

    private void okButton_Click( object sender, EventArgs e ) {
        // A SelectedValue of -1 counts as no choice, so the warning returns without closing and
        // the dialog stays open.
        if ( this.categoryComboBox.SelectedValue == -1 ) {
            MessageBox.Show( "Please select a Cache Category.", Program.Title, MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1 );
            return;
        }
        base.DialogResult = DialogResult.OK;
        base.Close();
    }

    public int GetSelectedCategory() {
        return this.categoryComboBox.SelectedValue;
    }
}
