/*
 * Gathers the connection settings for SQL Server CE replication through a scrolling form on a
 * Windows CE device. The fields sit on one panel that is taller than the screen, and a vertical
 * scroll bar moves that panel. The scroll bar's height follows whether the on-screen input panel
 * is enabled. Pressing OK copies every text box and the new-subscription check box into a fresh
 * ReplicationData object, which Data exposes; Cancel assigns nothing to it.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.WindowsCE.Forms;

namespace Brarira.Data
{
	/// <summary>
	/// Holds the values typed into the Replication form; only the two IIS credential fields start
	/// as empty strings, and the rest start null.
	/// </summary>
	public class ReplicationData
	{
		public string IpAddress;
		public string IpUserid = "";
		public string IpPassword = "";
		public string SqlServer;
		public string SqlDatabase;
		public string SqlUserid;
		public string SqlPassword;
		public string Publication;
		public string Subscription;
		public string DBPassword;
		public bool IsNew;
	}
}

namespace Brarira.Data.Forms
{
	internal class Replication : System.Windows.Forms.Form
	{
		/// <summary>
		/// Stays null until OK is pressed; each OK press replaces it with a new object.
		/// </summary>
		private ReplicationData _replicationData;
		private System.Windows.Forms.SaveFileDialog dlgSave;
		private System.Windows.Forms.MainMenu mnuMain;
		private System.Windows.Forms.Button btnCancel;
		private System.Windows.Forms.Button btnOK;
		private System.Windows.Forms.TextBox txtIISPassword;
		private System.Windows.Forms.Label label8;
		private System.Windows.Forms.TextBox txtIISUserid;
		private System.Windows.Forms.Label label9;
		private System.Windows.Forms.Label label7;
		private System.Windows.Forms.RadioButton optAuthBasic;
		private System.Windows.Forms.RadioButton optAuthAnon;
		private System.Windows.Forms.TextBox txtDBPassword;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.TextBox txtPublication;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox txtSQLPassword;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox txtSQLDatabase;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtSQLServer;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.TextBox txtIPAddress;
		private System.Windows.Forms.Label lblIPAddress;
		private System.Windows.Forms.OpenFileDialog dlgOpen;
		private System.Windows.Forms.CheckBox chkNew;
		private System.Windows.Forms.TextBox txtSubscription;
		private System.Windows.Forms.Label label10;
		private System.Windows.Forms.VScrollBar vScroll;
		private System.Windows.Forms.Panel pnlMain;
		private InputPanel sip;
		private System.Windows.Forms.TextBox txtSQLUserid;

		public Replication()
		{
			this.InitializeComponent();
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			this.mnuMain = new System.Windows.Forms.MainMenu();
			this.dlgSave = new System.Windows.Forms.SaveFileDialog();
			this.vScroll = new System.Windows.Forms.VScrollBar();
			this.pnlMain = new System.Windows.Forms.Panel();
			this.txtSubscription = new System.Windows.Forms.TextBox();
			this.label10 = new System.Windows.Forms.Label();
			this.chkNew = new System.Windows.Forms.CheckBox();
			this.btnCancel = new System.Windows.Forms.Button();
			this.btnOK = new System.Windows.Forms.Button();
			this.txtIISPassword = new System.Windows.Forms.TextBox();
			this.label8 = new System.Windows.Forms.Label();
			this.txtIISUserid = new System.Windows.Forms.TextBox();
			this.label9 = new System.Windows.Forms.Label();
			this.label7 = new System.Windows.Forms.Label();
			this.optAuthBasic = new System.Windows.Forms.RadioButton();
			this.optAuthAnon = new System.Windows.Forms.RadioButton();
			this.txtDBPassword = new System.Windows.Forms.TextBox();
			this.label6 = new System.Windows.Forms.Label();
			this.txtPublication = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.txtSQLPassword = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.txtSQLUserid = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.txtSQLDatabase = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.txtSQLServer = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.txtIPAddress = new System.Windows.Forms.TextBox();
			this.lblIPAddress = new System.Windows.Forms.Label();
			this.dlgOpen = new System.Windows.Forms.OpenFileDialog();
			this.sip = new Microsoft.WindowsCE.Forms.InputPanel();
			// 
			// dlgSave
			// 
			this.dlgSave.FileName = "doc1";
			// 
			// vScroll
			// 
			this.vScroll.LargeChange = 50;
			this.vScroll.Location = new System.Drawing.Point(228, 0);
			this.vScroll.Maximum = 91;
			this.vScroll.Size = new System.Drawing.Size(13, 255);
			this.vScroll.SmallChange = 20;
			this.vScroll.ValueChanged += new System.EventHandler(this.vScroll_ValueChanged);
			// 
			// pnlMain
			// 
			this.pnlMain.Controls.Add(this.txtSubscription);
			this.pnlMain.Controls.Add(this.label10);
			this.pnlMain.Controls.Add(this.chkNew);
			this.pnlMain.Controls.Add(this.btnCancel);
			this.pnlMain.Controls.Add(this.btnOK);
			this.pnlMain.Controls.Add(this.txtIISPassword);
			this.pnlMain.Controls.Add(this.label8);
			this.pnlMain.Controls.Add(this.txtIISUserid);
			this.pnlMain.Controls.Add(this.label9);
			this.pnlMain.Controls.Add(this.label7);
			this.pnlMain.Controls.Add(this.optAuthBasic);
			this.pnlMain.Controls.Add(this.optAuthAnon);
			this.pnlMain.Controls.Add(this.txtDBPassword);
			this.pnlMain.Controls.Add(this.label6);
			this.pnlMain.Controls.Add(this.txtPublication);
			this.pnlMain.Controls.Add(this.label5);
			this.pnlMain.Controls.Add(this.txtSQLPassword);
			this.pnlMain.Controls.Add(this.label4);
			this.pnlMain.Controls.Add(this.txtSQLUserid);
			this.pnlMain.Controls.Add(this.label3);
			this.pnlMain.Controls.Add(this.txtSQLDatabase);
			this.pnlMain.Controls.Add(this.label2);
			this.pnlMain.Controls.Add(this.txtSQLServer);
			this.pnlMain.Controls.Add(this.label1);
			this.pnlMain.Controls.Add(this.txtIPAddress);
			this.pnlMain.Controls.Add(this.lblIPAddress);
			this.pnlMain.Size = new System.Drawing.Size(224, 324);
			// 
			// txtSubscription
			// 
			this.txtSubscription.Location = new System.Drawing.Point(88, 152);
			this.txtSubscription.Size = new System.Drawing.Size(132, 20);
			this.txtSubscription.Text = "";
			// 
			// label10
			// 
			this.label10.Location = new System.Drawing.Point(4, 152);
			this.label10.Size = new System.Drawing.Size(84, 20);
			this.label10.Text = "Subsc\'n Name:";
			// 
			// chkNew
			// 
			this.chkNew.Checked = true;
			this.chkNew.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkNew.Location = new System.Drawing.Point(88, 272);
			this.chkNew.Size = new System.Drawing.Size(128, 20);
			this.chkNew.Text = "New subscription?";
			// 
			// btnCancel
			// 
			this.btnCancel.Location = new System.Drawing.Point(156, 296);
			this.btnCancel.Size = new System.Drawing.Size(64, 20);
			this.btnCancel.Text = "Cancel";
			this.btnCancel.Click += new System.EventHandler(this.btnCancel_Click);
			// 
			// btnOK
			// 
			this.btnOK.Location = new System.Drawing.Point(88, 296);
			this.btnOK.Size = new System.Drawing.Size(64, 20);
			this.btnOK.Text = "OK";
			this.btnOK.Click += new System.EventHandler(this.btnOK_Click);
			// 
			// txtIISPassword
			// 
			this.txtIISPassword.Location = new System.Drawing.Point(88, 248);
			this.txtIISPassword.Size = new System.Drawing.Size(132, 20);
			this.txtIISPassword.Text = "";
			// 
			// label8
			// 
			this.label8.Location = new System.Drawing.Point(4, 248);
			this.label8.Size = new System.Drawing.Size(84, 20);
			this.label8.Text = "IIS Password:";
			// 
			// txtIISUserid
			// 
			this.txtIISUserid.Location = new System.Drawing.Point(88, 224);
			this.txtIISUserid.Size = new System.Drawing.Size(132, 20);
			this.txtIISUserid.Text = "";
			// 
			// label9
			// 
			this.label9.Location = new System.Drawing.Point(4, 224);
			this.label9.Size = new System.Drawing.Size(84, 20);
			this.label9.Text = "IIS Userid:";
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(4, 200);
			this.label7.Size = new System.Drawing.Size(84, 20);
			this.label7.Text = "Authentication:";
			// 
			// optAuthBasic
			// 
			this.optAuthBasic.Location = new System.Drawing.Point(148, 200);
			this.optAuthBasic.Size = new System.Drawing.Size(56, 20);
			this.optAuthBasic.Text = "Basic";
			// 
			// optAuthAnon
			// 
			this.optAuthAnon.Checked = true;
			this.optAuthAnon.Location = new System.Drawing.Point(92, 200);
			this.optAuthAnon.Size = new System.Drawing.Size(56, 20);
			this.optAuthAnon.Text = "Anon";
			// 
			// txtDBPassword
			// 
			this.txtDBPassword.Location = new System.Drawing.Point(88, 176);
			this.txtDBPassword.Size = new System.Drawing.Size(132, 20);
			this.txtDBPassword.Text = "";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(4, 176);
			this.label6.Size = new System.Drawing.Size(84, 20);
			this.label6.Text = "DB Password:";
			// 
			// txtPublication
			// 
			this.txtPublication.Location = new System.Drawing.Point(88, 128);
			this.txtPublication.Size = new System.Drawing.Size(132, 20);
			this.txtPublication.Text = "";
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(4, 128);
			this.label5.Size = new System.Drawing.Size(84, 20);
			this.label5.Text = "Public\'n Name:";
			// 
			// txtSQLPassword
			// 
			this.txtSQLPassword.Location = new System.Drawing.Point(88, 104);
			this.txtSQLPassword.Size = new System.Drawing.Size(132, 20);
			this.txtSQLPassword.Text = "";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(4, 104);
			this.label4.Size = new System.Drawing.Size(84, 20);
			this.label4.Text = "SQL Password:";
			// 
			// txtSQLUserid
			// 
			this.txtSQLUserid.Location = new System.Drawing.Point(88, 80);
			this.txtSQLUserid.Size = new System.Drawing.Size(132, 20);
			this.txtSQLUserid.Text = "";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(4, 80);
			this.label3.Size = new System.Drawing.Size(84, 20);
			this.label3.Text = "SQL Userid:";
			// 
			// txtSQLDatabase
			// 
			this.txtSQLDatabase.Location = new System.Drawing.Point(88, 56);
			this.txtSQLDatabase.Size = new System.Drawing.Size(132, 20);
			this.txtSQLDatabase.Text = "";
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(4, 56);
			this.label2.Size = new System.Drawing.Size(84, 20);
			this.label2.Text = "SQL Database:";
			// 
			// txtSQLServer
			// 
			this.txtSQLServer.Location = new System.Drawing.Point(88, 32);
			this.txtSQLServer.Size = new System.Drawing.Size(132, 20);
			this.txtSQLServer.Text = "";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(4, 32);
			this.label1.Size = new System.Drawing.Size(84, 20);
			this.label1.Text = "SQL Server:";
			// 
			// txtIPAddress
			// 
			this.txtIPAddress.Location = new System.Drawing.Point(88, 8);
			this.txtIPAddress.Size = new System.Drawing.Size(132, 20);
			this.txtIPAddress.Text = "";
			// 
			// lblIPAddress
			// 
			this.lblIPAddress.Location = new System.Drawing.Point(4, 8);
			this.lblIPAddress.Size = new System.Drawing.Size(84, 20);
			this.lblIPAddress.Text = "IIS URL:";
			// 
			// sip
			// 
			this.sip.EnabledChanged += new System.EventHandler(this.sip_EnabledChanged);
			// 
			// Replication
			// 
			this.ClientSize = new System.Drawing.Size(240, 380);
			this.ControlBox = false;
			this.Controls.Add(this.pnlMain);
			this.Controls.Add(this.vScroll);
			this.Menu = this.mnuMain;
			this.Text = "SQL Replication";
			this.Load += new System.EventHandler(this.Replication_Load);

		}

		public ReplicationData Data
		{
			get { return _replicationData; }
		}

		public new DialogResult ShowDialog()
		{
			return base.ShowDialog();
		}

		private void Replication_Load(object sender, System.EventArgs e)
		{
			this.vScroll.Value = 0;
			// Runs the resize logic once at load, so the scroll bar is sized before any input
			// panel change is raised.
			this.sip_EnabledChanged(sender, e);
		}

		private void btnCancel_Click(object sender, System.EventArgs e)
		{
			this.DialogResult = DialogResult.Cancel;
			this.Close();
		}

		private void btnOK_Click(object sender, System.EventArgs e)
		{
			_replicationData = new ReplicationData();
			_replicationData.IpAddress = this.txtIPAddress.Text;
			_replicationData.IpUserid = this.txtIISUserid.Text;
			_replicationData.IpPassword = this.txtIISPassword.Text;
			_replicationData.SqlServer = this.txtSQLServer.Text;
			_replicationData.SqlDatabase = this.txtSQLDatabase.Text;
			_replicationData.SqlUserid = this.txtSQLUserid.Text;
			_replicationData.SqlPassword = this.txtSQLPassword.Text;
			_replicationData.Publication = this.txtPublication.Text;
			_replicationData.Subscription = this.txtSubscription.Text;
			_replicationData.DBPassword = this.txtDBPassword.Text; 
			_replicationData.IsNew = this.chkNew.Checked;
			this.DialogResult = DialogResult.OK;
			this.Close();
		}
		
		private void sip_EnabledChanged(object sender, EventArgs e)
		{
			// adjust form depending on whether on-screen keyboard is available
			if (this.sip.Enabled)
				this.vScroll.Height = this.sip.VisibleDesktop.Height;
			else
				this.vScroll.Height = 268;
			// With the panel 324 pixels tall, the scroll range becomes 0 to 324, and a large step
			// equals the visible bar height, for example 268 when the input panel is disabled.
			this.vScroll.Maximum = this.pnlMain.Height;
			this.vScroll.LargeChange = this.vScroll.Height;
			this.vScroll.SmallChange = 20;
		}

		private void vScroll_ValueChanged(object sender, System.EventArgs e)
		{
			// Shifts the panel up by the scroll value, so a value of 56 moves the SQL Database row
			// (y=56) to the top edge.
			this.pnlMain.Top = -vScroll.Value;
		}
	}
}
