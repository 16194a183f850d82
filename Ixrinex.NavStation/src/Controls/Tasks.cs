/*
 * Shows a task page with two views: a list of tasks read from the database, and a detail form for
 * one task. SetView switches between them and sets the height, the visible panel and which buttons
 * of the shared toolbar show. The caller passes in the toolbar, and the click handler routes each
 * button by image index to SetView, ShowTask, SaveTask or DeleteTask. The _task field carries one
 * task from ShowTask, which loads it into the form, to SaveTask or DeleteTask. The list reloads
 * only when empty, so saves and deletes patch its rows in place.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Ixrinex.NavStation;
using Brarira.Data;
using Brarira.Windows.Forms;

namespace Ixrinex.NavStation.Controls
{
	public class Tasks : Brarira.Framework.Forms.PageControl
	{
		#region Enumerations
		/// <summary>
		/// Each view has its own full-size panel, and SetView shows one while hiding the other.
		/// </summary>
		private enum TasksView
		{
			List,
			Detail
		}
		/// <summary>
		/// These values are positions in the toolbar's button collection, so their order must match
		/// the order in which InitializeNonDesigner adds the buttons.
		/// </summary>
		private enum ToolbarAction
		{
			List,
			New,
			Goto,
			Save,
			Delete
		}
		#endregion

		/// <summary>
		/// Holds the task in the detail view. An id of -1 marks a task not yet saved: SaveTask then
		/// inserts a new row, and SetView hides Delete for any id not above 0.
		/// </summary>
		private Task _task;

		private System.Windows.Forms.ToolBar tbrTasks;
		private System.Windows.Forms.Panel pnlList;
		private System.Windows.Forms.Panel pnlDetail;
		private System.Windows.Forms.Label lblTasksTitle;
		private System.Windows.Forms.Label lblTaskTitle;
		private System.Windows.Forms.ListView lvwTasks;
		private System.Windows.Forms.Label lblDescription;
		private Brarira.Windows.Forms.TextBox txtDescription;
		private Brarira.Windows.Forms.ComboBox cboIntervalUnits;
		private Brarira.Windows.Forms.TextBox txtIntervalValue;
		private Brarira.Windows.Forms.TextBox txtComments;
		private System.Windows.Forms.DateTimePicker dteDueDate;
		private System.Windows.Forms.DateTimePicker dteCompletedDate;
      private System.Windows.Forms.CheckBox chkShowCompleted;
      private System.Windows.Forms.Label lblDueDate;
      private System.Windows.Forms.Label lblRepeatInterval;
      private System.Windows.Forms.Label lblRepeatUnits;
      private System.Windows.Forms.Label lblIsRecurring;
      private System.Windows.Forms.Label lblComments;
      private System.Windows.Forms.Label lblCompletedDate;
      private System.Windows.Forms.CheckBox chkIsRecurring;
      private System.Windows.Forms.Label lblIsCompleted;
      private System.Windows.Forms.CheckBox chkIsCompleted;

      /// <summary>
      /// The toolbar belongs to the caller and is expected to have no buttons yet, since buttons
      /// are addressed by ToolbarAction index starting at 0.
      /// </summary>
      public Tasks(System.Windows.Forms.ToolBar tbrTasks)
      {
         this.tbrTasks = tbrTasks;

         InitializeComponent();
         // This call must follow InitializeComponent because it parents new controls to pnlDetail.
         // The combo filled below exists only after this call.
         InitializeNonDesigner();

         this.Size = new System.Drawing.Size(240, 268);

         // The designer places pnlDetail at x 540. Both panels are moved to the origin so that
         // each one fills the 240 by 268 control when shown.
         pnlList.Location = new System.Drawing.Point(0,0);
         pnlDetail.Location = new System.Drawing.Point(0,0);

         this.lvwTasks.Font = new System.Drawing.Font("Microsoft Sans Serif", 7F, System.Drawing.FontStyle.Regular);
         this.lvwTasks.Columns.Add("Due Date", 60, HorizontalAlignment.Center);
         this.lvwTasks.Columns.Add("Description", 100, HorizontalAlignment.Left);
         this.lvwTasks.Columns.Add("Completed", 60, HorizontalAlignment.Center);
         // This zero-width column holds the task id. Code reads the id as the last subitem of a
         // row and never from the shown text.
         this.lvwTasks.Columns.Add("Id", 0, HorizontalAlignment.Left);

         this.cboIntervalUnits.Items.Clear();
         // A blank first entry with value -1 stands for no units. ShowTask skips it when matching
         // stored units because its text is empty.
         this.cboIntervalUnits.Items.Add(new ComboItem(-1, ""));
         this.cboIntervalUnits.Items.Add(new ComboItem(1, "Days"));
         this.cboIntervalUnits.Items.Add(new ComboItem(2, "Months"));
         this.cboIntervalUnits.Items.Add(new ComboItem(3, "Years"));
      }

      protected override void Dispose( bool disposing )
		{
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		private void InitializeComponent()
		{
         this.pnlList = new System.Windows.Forms.Panel();
         this.chkShowCompleted = new System.Windows.Forms.CheckBox();
         this.lblTasksTitle = new System.Windows.Forms.Label();
         this.lvwTasks = new System.Windows.Forms.ListView();
         this.pnlDetail = new System.Windows.Forms.Panel();
         this.chkIsRecurring = new System.Windows.Forms.CheckBox();
         this.lblCompletedDate = new System.Windows.Forms.Label();
         this.lblComments = new System.Windows.Forms.Label();
         this.lblDueDate = new System.Windows.Forms.Label();
         this.lblRepeatInterval = new System.Windows.Forms.Label();
         this.lblRepeatUnits = new System.Windows.Forms.Label();
         this.lblIsRecurring = new System.Windows.Forms.Label();
         this.lblDescription = new System.Windows.Forms.Label();
         this.lblTaskTitle = new System.Windows.Forms.Label();
         this.lblIsCompleted = new System.Windows.Forms.Label();
         this.chkIsCompleted = new System.Windows.Forms.CheckBox();
         // 
         // pnlList
         // 
         this.pnlList.Controls.Add(this.chkShowCompleted);
         this.pnlList.Controls.Add(this.lblTasksTitle);
         this.pnlList.Controls.Add(this.lvwTasks);
         this.pnlList.Size = new System.Drawing.Size(240, 268);
         this.pnlList.Visible = false;
         this.pnlList.Paint += new System.Windows.Forms.PaintEventHandler(this.pnl_Paint);
         // 
         // chkShowCompleted
         // 
         this.chkShowCompleted.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
         this.chkShowCompleted.Location = new System.Drawing.Point(4, 28);
         this.chkShowCompleted.Size = new System.Drawing.Size(108, 21);
         this.chkShowCompleted.Text = "Show Completed";
         this.chkShowCompleted.CheckStateChanged += new System.EventHandler(this.chkShowCompleted_CheckStateChanged);
         // 
         // lblTasksTitle
         // 
         this.lblTasksTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
         this.lblTasksTitle.ForeColor = System.Drawing.Color.Navy;
         this.lblTasksTitle.Location = new System.Drawing.Point(4, 4);
         this.lblTasksTitle.Size = new System.Drawing.Size(200, 16);
         this.lblTasksTitle.Text = "Tasks";
         // 
         // lvwTasks
         // 
         this.lvwTasks.FullRowSelect = true;
         this.lvwTasks.Location = new System.Drawing.Point(4, 56);
         this.lvwTasks.Size = new System.Drawing.Size(232, 204);
         this.lvwTasks.View = System.Windows.Forms.View.Details;
         this.lvwTasks.SelectedIndexChanged += new System.EventHandler(this.lvwTasks_SelectedIndexChanged);
         // 
         // pnlDetail
         // 
         this.pnlDetail.Controls.Add(this.chkIsCompleted);
         this.pnlDetail.Controls.Add(this.lblIsCompleted);
         this.pnlDetail.Controls.Add(this.chkIsRecurring);
         this.pnlDetail.Controls.Add(this.lblCompletedDate);
         this.pnlDetail.Controls.Add(this.lblComments);
         this.pnlDetail.Controls.Add(this.lblDueDate);
         this.pnlDetail.Controls.Add(this.lblRepeatInterval);
         this.pnlDetail.Controls.Add(this.lblRepeatUnits);
         this.pnlDetail.Controls.Add(this.lblIsRecurring);
         this.pnlDetail.Controls.Add(this.lblDescription);
         this.pnlDetail.Controls.Add(this.lblTaskTitle);
         this.pnlDetail.Location = new System.Drawing.Point(540, 0);
         this.pnlDetail.Size = new System.Drawing.Size(240, 268);
         this.pnlDetail.Visible = false;
         this.pnlDetail.Paint += new System.Windows.Forms.PaintEventHandler(this.pnl_Paint);
         // 
         // chkIsRecurring
         // 
         this.chkIsRecurring.Location = new System.Drawing.Point(80, 124);
         // CheckedChanged, as Mono raises CheckStateChanged only on a click, not when ShowTask sets Checked.
         this.chkIsRecurring.CheckedChanged += new System.EventHandler(this.chkIsRecurring_CheckStateChanged);
         // 
         // lblCompletedDate
         // 
         this.lblCompletedDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
         this.lblCompletedDate.ForeColor = System.Drawing.SystemColors.WindowText;
         this.lblCompletedDate.Location = new System.Drawing.Point(4, 100);
         this.lblCompletedDate.Size = new System.Drawing.Size(65, 20);
         this.lblCompletedDate.Text = "Date:";
         // 
         // lblComments
         // 
         this.lblComments.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
         this.lblComments.ForeColor = System.Drawing.SystemColors.WindowText;
         this.lblComments.Location = new System.Drawing.Point(4, 196);
         this.lblComments.Size = new System.Drawing.Size(65, 20);
         this.lblComments.Text = "Comments:";
         // 
         // lblDueDate
         // 
         this.lblDueDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
         this.lblDueDate.ForeColor = System.Drawing.SystemColors.WindowText;
         this.lblDueDate.Location = new System.Drawing.Point(4, 52);
         this.lblDueDate.Size = new System.Drawing.Size(65, 20);
         this.lblDueDate.Text = "Due:";
         // 
         // lblRepeatInterval
         // 
         this.lblRepeatInterval.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
         this.lblRepeatInterval.ForeColor = System.Drawing.SystemColors.WindowText;
         this.lblRepeatInterval.Location = new System.Drawing.Point(4, 172);
         this.lblRepeatInterval.Size = new System.Drawing.Size(65, 20);
         this.lblRepeatInterval.Text = "Interval:";
         // 
         // lblRepeatUnits
         // 
         this.lblRepeatUnits.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
         this.lblRepeatUnits.ForeColor = System.Drawing.SystemColors.WindowText;
         this.lblRepeatUnits.Location = new System.Drawing.Point(4, 148);
         this.lblRepeatUnits.Size = new System.Drawing.Size(65, 20);
         this.lblRepeatUnits.Text = "Units:";
         // 
         // lblIsRecurring
         // 
         this.lblIsRecurring.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
         this.lblIsRecurring.ForeColor = System.Drawing.SystemColors.WindowText;
         this.lblIsRecurring.Location = new System.Drawing.Point(4, 124);
         this.lblIsRecurring.Size = new System.Drawing.Size(65, 20);
         this.lblIsRecurring.Text = "Recurs:";
         // 
         // lblDescription
         // 
         this.lblDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
         this.lblDescription.ForeColor = System.Drawing.SystemColors.WindowText;
         this.lblDescription.Location = new System.Drawing.Point(4, 28);
         this.lblDescription.Size = new System.Drawing.Size(65, 20);
         this.lblDescription.Text = "Description:";
         // 
         // lblTaskTitle
         // 
         this.lblTaskTitle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold);
         this.lblTaskTitle.ForeColor = System.Drawing.Color.Navy;
         this.lblTaskTitle.Location = new System.Drawing.Point(4, 4);
         this.lblTaskTitle.Size = new System.Drawing.Size(200, 16);
         this.lblTaskTitle.Text = "Task";
         // 
         // lblIsCompleted
         // 
         this.lblIsCompleted.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
         this.lblIsCompleted.ForeColor = System.Drawing.SystemColors.WindowText;
         this.lblIsCompleted.Location = new System.Drawing.Point(4, 76);
         this.lblIsCompleted.Size = new System.Drawing.Size(65, 20);
         this.lblIsCompleted.Text = "Completed:";
         // 
         // chkIsCompleted
         // 
         this.chkIsCompleted.Location = new System.Drawing.Point(80, 76);
         this.chkIsCompleted.CheckedChanged += new System.EventHandler(this.chkIsCompleted_CheckStateChanged);
         // 
         // Tasks
         // 
         this.ClientSize = new System.Drawing.Size(1022, 663);
         this.Controls.Add(this.pnlDetail);
         this.Controls.Add(this.pnlList);
         this.Text = "NavStation";

      }
		#endregion

		#region Non-Designer code
		/// <summary>
		/// Builds the detail fields that are not in designer code, then the toolbar buttons. Each
		/// field sits at x 80 beside its label at the same y.
		/// </summary>
		private void InitializeNonDesigner()
		{
         // create dynamic text boxes

         this.txtDescription = new Brarira.Windows.Forms.TextBox();
         this.dteDueDate = new System.Windows.Forms.DateTimePicker();
         this.dteCompletedDate = new System.Windows.Forms.DateTimePicker();
         this.cboIntervalUnits = new Brarira.Windows.Forms.ComboBox();
         this.txtIntervalValue = new Brarira.Windows.Forms.TextBox();
         this.txtComments = new Brarira.Windows.Forms.TextBox();
         
         this.txtDescription.Parent = this.pnlDetail;
         this.dteDueDate.Parent = this.pnlDetail;
         this.dteCompletedDate.Parent = this.pnlDetail;
         this.cboIntervalUnits.Parent = this.pnlDetail;
         this.txtIntervalValue.Parent = this.pnlDetail;
         this.txtComments.Parent = this.pnlDetail;
         
         this.txtDescription.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
         this.txtDescription.Bounds = new System.Drawing.Rectangle(80, 28, 136, 20);
         this.txtDescription.MaxLength = 50;
         // The description is flagged mandatory and given a caption for the Validate call in
         // SaveTask.
         txtDescription.IsMandatory = true;
         txtDescription.Caption = "Description";

         this.dteDueDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular);
         this.dteDueDate.Bounds = new System.Drawing.Rectangle(80, 52, 80, 20);
         this.dteDueDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;

         this.dteCompletedDate.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular);
         this.dteCompletedDate.Bounds = new System.Drawing.Rectangle(80, 100, 80, 20);
         this.dteCompletedDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
         // The completed date stays disabled until Completed is ticked, and
         // chkIsCompleted_CheckStateChanged keeps it in step.
         this.dteCompletedDate.Enabled = false;

         this.cboIntervalUnits.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
         this.cboIntervalUnits.Bounds = new System.Drawing.Rectangle(80, 148, 136, 20);
         this.cboIntervalUnits.IsMandatory = false;
         // Units and interval value start disabled and optional, and
         // chkIsRecurring_CheckStateChanged enables them and makes them mandatory together.
         this.cboIntervalUnits.Enabled = false;
         this.cboIntervalUnits.Caption = "Interval units";

         this.txtIntervalValue.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
         this.txtIntervalValue.Bounds = new System.Drawing.Rectangle(80, 172, 68, 20);
         this.txtIntervalValue.MaxLength = 10;
         // The interval is set up for whole numbers of at least 1, with at most 10 characters.
         this.txtIntervalValue.Style = Brarira.Windows.Forms.TextBoxStyle.Numeric;
         this.txtIntervalValue.DecimalPlaces = 0;
         this.txtIntervalValue.MinNumericValue = 1;
         this.txtIntervalValue.IsMandatory = false;
         this.txtIntervalValue.Enabled = false;
         this.txtIntervalValue.Caption = "Interval value";

         this.txtComments.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular);
         this.txtComments.Bounds = new System.Drawing.Rectangle(80, 196, 136, 60);
         this.txtComments.MaxLength = 255;
         this.txtComments.Style = Brarira.Windows.Forms.TextBoxStyle.Text;
         this.txtComments.Multiline = true;
         this.txtComments.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
         this.txtComments.Caption = "Comments";

         // set up toolbar
         this.tbrTasks.Buttons.Add(new System.Windows.Forms.ToolBarButton());
         // Each Add appends one button. With an empty toolbar, the index used right after it
         // equals the ToolbarAction value: List 0, New 1, Goto 2, Save 3, Delete 4.
         this.tbrTasks.Buttons[(int)ToolbarAction.List].ImageIndex = (int)ToolBarImage.Find;

         this.tbrTasks.Buttons.Add(new System.Windows.Forms.ToolBarButton());
         this.tbrTasks.Buttons[(int)ToolbarAction.New].ImageIndex = (int)ToolBarImage.New;

         this.tbrTasks.Buttons.Add(new System.Windows.Forms.ToolBarButton());
         this.tbrTasks.Buttons[(int)ToolbarAction.Goto].ImageIndex = (int)ToolBarImage.Goto;

         this.tbrTasks.Buttons.Add(new System.Windows.Forms.ToolBarButton());
         this.tbrTasks.Buttons[(int)ToolbarAction.Save].ImageIndex = (int)ToolBarImage.Save;

         this.tbrTasks.Buttons.Add(new System.Windows.Forms.ToolBarButton());
         this.tbrTasks.Buttons[(int)ToolbarAction.Delete].ImageIndex = (int)ToolBarImage.Delete;

         this.tbrTasks.Buttons.Add(new System.Windows.Forms.ToolBarButton());

         this.tbrTasks.ButtonClick += new ToolBarButtonClickEventHandler(tbrTasks_ButtonClick);
      }
		
		/// <summary>
		/// Public entry point that shows the list view. The view reads tasks from the database the
		/// first time, while the list is still empty.
		/// </summary>
		public void ShowTasks()
		{
			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
			
         this.SetView(TasksView.List);

			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
		}
		#endregion

		#region Event handlers
      private void pnl_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
      {
         // Draws a rule under the title labels. They sit at y 4 with height 16, so their bottom
         // edge is y 20, where the line runs across the full 240 width.
         e.Graphics.DrawLine(new System.Drawing.Pen(System.Drawing.Color.Black), 0, 20, 240, 20);
      }

      private void tbrTasks_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
      {
         System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

         // Buttons are told apart by image index rather than position. Changing an ImageIndex in
         // InitializeNonDesigner needs the matching case changed here.
         switch (e.Button.ImageIndex)
         {
            case (int)ToolBarImage.Find :
               this.SetView(TasksView.List);
               break;

            // An id of -1 asks ShowTask for a blank new task.
            case (int)ToolBarImage.New :
               this.ShowTask(-1);
               break;

            case (int)ToolBarImage.Goto :
               if (this.lvwTasks.SelectedIndices.Count == 0)
               {
                  System.Windows.Forms.MessageBox.Show("A task must be selected.", Brarira.Framework.Application.Title, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
                  return;
               }

               System.Windows.Forms.ListViewItem item = this.lvwTasks.Items[this.lvwTasks.SelectedIndices[0]];
               // The id comes from the hidden last column, which is index 3 given the four columns
               // added in the constructor.
               this.ShowTask(int.Parse(item.SubItems[item.SubItems.Count-1].Text));
               break;

            case (int)ToolBarImage.Save :
               this.SaveTask();
               break;

            case (int)ToolBarImage.Delete :
               this.DeleteTask();
               break;
         }

			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
      }

      private void lvwTasks_SelectedIndexChanged(object sender, EventArgs e)
      {
         // Goto and Delete act on the selected row, so they show only while a row is selected.
         tbrTasks.Buttons[(int)ToolbarAction.Goto].Visible = (this.lvwTasks.SelectedIndices.Count > 0);
         tbrTasks.Buttons[(int)ToolbarAction.Delete].Visible = (this.lvwTasks.SelectedIndices.Count > 0);
      }

      private void chkShowCompleted_CheckStateChanged(object sender, EventArgs e)
      {
         // Clearing the rows makes SetView reload them, now filtered by the new checkbox state.
         // Otherwise SetView would keep the existing rows.
         this.lvwTasks.Items.Clear();
         this.SetView(TasksView.List);
      }

      private void chkIsCompleted_CheckStateChanged(object sender, System.EventArgs e)
      {
         // This handler is wired to CheckedChanged, so it also runs when ShowTask sets Checked
         // from a loaded task, but only when the value actually changes.
         this.dteCompletedDate.Enabled = chkIsCompleted.Checked;
      }

      private void chkIsRecurring_CheckStateChanged(object sender, System.EventArgs e)
      {
         // Units and value are enabled and mandatory only for a recurring task, which matches
         // SaveTask validating them only in that case.
         this.cboIntervalUnits.Enabled = this.chkIsRecurring.Checked;
         this.cboIntervalUnits.IsMandatory = this.chkIsRecurring.Checked;
         this.txtIntervalValue.Enabled = this.chkIsRecurring.Checked;
         this.txtIntervalValue.IsMandatory = this.chkIsRecurring.Checked;
         
         if (!this.chkIsRecurring.Checked)
         {
            // Unticking clears both fields so no old units or value remain for a later save.
            this.cboIntervalUnits.SelectedIndex = -1;
            this.txtIntervalValue.Text = string.Empty;
         }
      }

		#endregion

		#region Private methods
      /// <summary>
      /// Switches to a view by setting the toolbar buttons, the control height to the panel's
      /// height, and which panel shows. The list view loads rows only when the list is empty. The
      /// detail view needs _task already set because it reads the task's id.
      /// </summary>
      private void SetView(TasksView view)
      {
         // toolbar

         tbrTasks.Buttons[(int)ToolbarAction.List].Visible = (view != TasksView.List);
         // Goto needs both the list view and a selected row.
         tbrTasks.Buttons[(int)ToolbarAction.Goto].Visible = (view == TasksView.List && lvwTasks.SelectedIndices.Count > 0);
         tbrTasks.Buttons[(int)ToolbarAction.New].Visible = (view == TasksView.List);
         tbrTasks.Buttons[(int)ToolbarAction.Save].Visible = (view == TasksView.Detail);
 
         switch (view)
         {
            case TasksView.List :
               this.Height = this.pnlList.Height;
               tbrTasks.Buttons[(int)ToolbarAction.Delete].Visible = (lvwTasks.SelectedIndices.Count > 0);

               // Rows load only when the list is empty. Rows added or changed by SaveTask and
               // DeleteTask stay as they are, and chkShowCompleted clears the list to force a
               // reload.
               if (this.lvwTasks.Items.Count == 0)
               {
						System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

                  this.tbrTasks.Buttons[(int)ToolbarAction.Goto].Visible = false;
                  this.tbrTasks.Buttons[(int)ToolbarAction.Delete].Visible = false;

                  this.lvwTasks.BeginUpdate();
                  // The Show Completed state is passed to Task.GetTasksReader. Each row gives the
                  // due date, the description, Yes or No for whether CompletedDate is non-null,
                  // and the id for the hidden column.
                  System.Data.SqlServerCe.SqlCeDataReader rs = Task.GetTasksReader(this.chkShowCompleted.Checked);
                  while (rs.Read())
                  {
                     string[] values = {Sql.DBDate(rs["DueDate"]).ToShortDateString(),
                                          Sql.DBString(rs["Description"]),
                                          (rs["CompletedDate"] == System.DBNull.Value ? "No" :"Yes"),
                                          Sql.DBInt32(rs["Id"]).ToString()};
                     System.Windows.Forms.ListViewItem item = new System.Windows.Forms.ListViewItem(values);
                     this.lvwTasks.Items.Add(item);
                  }

                  // The reader is closed once every row is read, and EndUpdate then redraws the
                  // list once for the whole batch.
                  rs.Close();
                  rs.Dispose();
                  this.lvwTasks.EndUpdate();

						System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
               }

               this.lvwTasks.Visible = true;

               break;

            case TasksView.Detail :
               this.Height = this.pnlDetail.Height;
               // A task with id 0 or less, such as a new one with -1, has nothing to delete, so
               // Delete is hidden.
               this.tbrTasks.Buttons[(int)ToolbarAction.Delete].Visible = (_task.Id > 0);
               break;

            // This branch is reached only by a value outside the two views.
            default :
               this.Height = 268;
               this.tbrTasks.Buttons[(int)ToolbarAction.Delete].Visible = false;
               break;
         }

         this.pnlList.Visible = (view == TasksView.List);
         this.pnlDetail.Visible = (view == TasksView.Detail);

         // After every view change, the parent's scroll bar is set up again for the new height and
         // its input panel is turned off.
         this.Parent.SetupScrollBar(true);
			this.Parent.InputPanel.Enabled = false;
		}

      /// <summary>
      /// Loads the task with this id, or a new one for -1, into the detail fields and switches to
      /// the detail view.
      /// </summary>
      private void ShowTask(int id)
      {
         System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

         _task = new Task(id);

         this.txtDescription.Text = _task.Description;
         this.dteDueDate.Value = _task.DueDate;
         // A CompletedDate of DateTime.MinValue means not completed, and SaveTask writes that
         // value back when Completed is unticked.
         this.chkIsCompleted.Checked = _task.CompletedDate!=DateTime.MinValue;
         // The picker refuses MinValue: an open task shows today, which is used only if Completed is ticked.
         this.dteCompletedDate.Value = (_task.CompletedDate == DateTime.MinValue ? DateTime.Today : _task.CompletedDate);
         // Setting Checked runs chkIsRecurring_CheckStateChanged when the value changes. That
         // enables or clears the interval fields before they are filled below.
         this.chkIsRecurring.Checked = _task.IsRecurring;

         if (_task.IsRecurring == true)
         {
            foreach (ComboItem item in this.cboIntervalUnits.Items)
            {
               // Units are stored as one upper-case letter matched to the first letter of the
               // combo text: D for Days, M for Months, Y for Years. The blank item is skipped.
               if (item.Text.Length > 0 && item.Text.Substring(0,1).ToUpper() == _task.IntervalUnits.ToUpper())
               {
                  this.cboIntervalUnits.SelectedItem = item;
                  break;
               }
            }
            this.txtIntervalValue.NumericValue = _task.IntervalValue;
         }
         else
         {
            // Cleared here as well, since the handler does not run when Checked was already false.
            this.cboIntervalUnits.SelectedIndex = -1;
            this.txtIntervalValue.Text = string.Empty;
         }

         this.txtComments.Text = _task.Comments;

         this.SetView(TasksView.Detail);

         System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
      }

      /// <summary>
      /// Validates the form, copies it into _task, saves the task and updates its list row, then
      /// returns to the list view. A validation or save failure shows a message and leaves the
      /// detail view as it is.
      /// </summary>
      private void SaveTask()
      {
         System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

         // Taken before Save so the choice between inserting and updating a row depends on the id
         // the task was loaded with.
         bool isNew = _task.Id == -1;

         try
         {
            this.txtDescription.Validate();
            // Units and value are checked only for a recurring task.
            if (this.chkIsRecurring.Checked == true)
            {
               this.cboIntervalUnits.Validate();
               this.txtIntervalValue.Validate();
            }
            this.txtComments.Validate();
         }
         catch (Brarira.Windows.Forms.ValidationException ex)
         {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            MessageBox.Show(ex.Message, Brarira.Framework.Application.Title, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            return;
         }

         _task.Description = this.txtDescription.Text;
         // .Date drops the time of day and keeps only the calendar date.
         _task.DueDate = this.dteDueDate.Value.Date;
         if (this.chkIsCompleted.Checked == true)
         {
            _task.CompletedDate = this.dteCompletedDate.Value.Date;
         }
         else
         {
            _task.CompletedDate = DateTime.MinValue;
         }
         _task.IsRecurring = this.chkIsRecurring.Checked;
         if (_task.IsRecurring == true)
         {
            // Stores the first letter of the chosen units, so Months gives M, the form ShowTask
            // matches against.
            _task.IntervalUnits = this.cboIntervalUnits.SelectedText.Substring(0, 1).ToUpper();
            _task.IntervalValue = (int)this.txtIntervalValue.NumericValue;
         }
         else
         {
            // A non-recurring task stores empty units and an interval of 0.
            _task.IntervalUnits = string.Empty;
            _task.IntervalValue = 0;
         }
         _task.Comments = this.txtComments.Text;

         // add to database

         try
         {
            _task.Save();
         }
         catch (ApplicationException ex)
         {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            MessageBox.Show(ex.Message, Brarira.Framework.Application.Title, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            return;
         }

			// add to list

         if (isNew == true)
         {
            // A new task's row goes at the top and is selected. The id column is written after
            // Save, so it holds whatever id the task has at that point.
            ListViewItem item = new ListViewItem(_task.DueDate.ToShortDateString());

            item.SubItems.Add(_task.Description);
            item.SubItems.Add(_task.CompletedDate==DateTime.MinValue ? "No" : "Yes");
            item.SubItems.Add(_task.Id.ToString());

            lvwTasks.Items.Insert(0, item);

            item.Selected = true;
         }
         else
         {
            // For an existing task, the selected row's first three columns are updated in place,
            // and the id column is unchanged.
            ListViewItem item = this.lvwTasks.Items[this.lvwTasks.SelectedIndices[0]];
            item.Text = _task.DueDate.ToShortDateString();
            item.SubItems[1].Text = _task.Description;
            item.SubItems[2].Text = _task.CompletedDate==DateTime.MinValue ? "No" : "Yes";
         }

         // The list is not empty, so SetView keeps the patched rows instead of reloading.
         this.SetView(TasksView.List);

         System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
      }

      /// <summary>
      /// Deletes a task after confirmation. From the list view, the task is loaded from the
      /// selected row's id. From the detail view, the task already in _task is used.
      /// </summary>
      private void DeleteTask()
		{
         if (this.pnlList.Visible == true)
         {
            // get reference to task being deleted
            if (this.lvwTasks.SelectedIndices.Count == 0)
            {
               System.Windows.Forms.MessageBox.Show("A task must be selected.", Brarira.Framework.Application.Title, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
               return;
            }
            
            System.Windows.Forms.ListViewItem item = this.lvwTasks.Items[this.lvwTasks.SelectedIndices[0]];
            _task = new Task(int.Parse(item.SubItems[item.SubItems.Count-1].Text));
         }

			// Cancel is the default button, so deleting needs a deliberate OK.
			if (System.Windows.Forms.MessageBox.Show("Are you sure you want to delete this task?", Brarira.Framework.Application.Title, System.Windows.Forms.MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button2) == System.Windows.Forms.DialogResult.Cancel)
				return;

			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

			// delete from database

         try
         {
            _task.Delete();
         }
         catch (ApplicationException ex)
         {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            MessageBox.Show(ex.Message, Brarira.Framework.Application.Title, System.Windows.Forms.MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            return;
         }

			// remove from listbox

         this.lvwTasks.Items.Remove(this.lvwTasks.Items[this.lvwTasks.SelectedIndices[0]]);
         
         // The row is already removed, so SetView shows the list without a reload unless the list
         // is now empty, in which case it reads the tasks again.
         this.SetView(TasksView.List);

			System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
		}
		#endregion
	}
}
