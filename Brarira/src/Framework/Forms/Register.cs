/*
 * A modal keypad dialog that collects a five-character unlock key and checks it through the
 * VerifyKey delegate. Each keypad click writes its button text into the next read-only box. The
 * fifth click joins the five boxes and passes that key to VerifyKey, together with either the
 * chosen year or 1. On success the dialog closes with DialogResult.Yes. On failure it shows an
 * error and clears the boxes for another try. digitCount is the only state shared between
 * numberClick and clear_Click, and it ties each click to its box.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Brarira.Framework.Forms
{
	public class Register : System.Windows.Forms.Form
	{
        private System.Windows.Forms.MainMenu mainMenu;
        private TextBox keyBox1;
        private TextBox keyBox2;
        private TextBox keyBox3;
        private TextBox keyBox4;
        private TextBox keyBox5;
        private Button nine;
        private Button six;
        private Button three;
        private Button point;
        private Button eight;
        private Button five;
        private Button two;
        private Button zero;
        private Button seven;
        private Button four;
        private Button one;
        /// <summary>
        /// Count of key characters entered so far, from 0 to 5. numberClick raises it before
        /// choosing a box, and clear_Click sets it back to 0.
        /// </summary>
        private int digitCount;
        /// <summary>
        /// Fixed at construction. When it is false, the year controls stay hidden and numberClick
        /// passes 1 as the year.
        /// </summary>
        private bool requiresYear;
        private System.Windows.Forms.NumericUpDown numYear;
        private System.Windows.Forms.Label lblYear;
        private System.Windows.Forms.Label ownerName;

        /// <summary>
        /// Checks and stores the unlock key for the year. The older framework generation
        /// (Brarira.Framework.Application) sets its own Register here.
        /// </summary>
        public Func<string, int, bool> VerifyKey = CE.Program.VerifyKey;
		
		public Register (bool requiresYear)
		{
			InitializeComponent();
            this.Text = CE.Program.Title;

            this.requiresYear = requiresYear;
            if (this.requiresYear)
            {
                // Order matters here. The designer leaves Maximum at 2005, and NumericUpDown
                // throws when Value is outside Minimum..Maximum, so Maximum must be raised before
                // Value is set to the current year.
                numYear.Minimum = 2001;
                numYear.Maximum = DateTime.Today.Year + 1;
                numYear.Value = DateTime.Today.Year;
                numYear.Visible = true;
                lblYear.Visible = true;
            }
		}
		
		#region Windows Form Designer generated code
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent() 
        {
            this.keyBox1 = new System.Windows.Forms.TextBox();
            this.keyBox2 = new System.Windows.Forms.TextBox();
            this.keyBox3 = new System.Windows.Forms.TextBox();
            this.keyBox4 = new System.Windows.Forms.TextBox();
            this.keyBox5 = new System.Windows.Forms.TextBox();
            this.nine = new System.Windows.Forms.Button();
            this.six = new System.Windows.Forms.Button();
            this.three = new System.Windows.Forms.Button();
            this.point = new System.Windows.Forms.Button();
            this.eight = new System.Windows.Forms.Button();
            this.five = new System.Windows.Forms.Button();
            this.two = new System.Windows.Forms.Button();
            this.zero = new System.Windows.Forms.Button();
            this.seven = new System.Windows.Forms.Button();
            this.four = new System.Windows.Forms.Button();
            this.one = new System.Windows.Forms.Button();
            this.numYear = new System.Windows.Forms.NumericUpDown();
            this.lblYear = new System.Windows.Forms.Label();
            this.ownerName = new System.Windows.Forms.Label();
            this.mainMenu = new System.Windows.Forms.MainMenu();
            this.SuspendLayout();
            // 
            // keyBox1
            // 
            this.keyBox1.BackColor = System.Drawing.Color.White;
            this.keyBox1.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.keyBox1.Location = new System.Drawing.Point(33, 56);
            this.keyBox1.Name = "keyBox1";
            this.keyBox1.ReadOnly = true;
            this.keyBox1.Size = new System.Drawing.Size(30, 29);
            this.keyBox1.TabIndex = 18;
            // 
            // keyBox2
            // 
            this.keyBox2.BackColor = System.Drawing.Color.White;
            this.keyBox2.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.keyBox2.Location = new System.Drawing.Point(69, 56);
            this.keyBox2.Name = "keyBox2";
            this.keyBox2.ReadOnly = true;
            this.keyBox2.Size = new System.Drawing.Size(30, 29);
            this.keyBox2.TabIndex = 17;
            // 
            // keyBox3
            // 
            this.keyBox3.BackColor = System.Drawing.Color.White;
            this.keyBox3.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.keyBox3.Location = new System.Drawing.Point(105, 56);
            this.keyBox3.Name = "keyBox3";
            this.keyBox3.ReadOnly = true;
            this.keyBox3.Size = new System.Drawing.Size(30, 29);
            this.keyBox3.TabIndex = 16;
            // 
            // keyBox4
            // 
            this.keyBox4.BackColor = System.Drawing.Color.White;
            this.keyBox4.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.keyBox4.Location = new System.Drawing.Point(141, 56);
            this.keyBox4.Name = "keyBox4";
            this.keyBox4.ReadOnly = true;
            this.keyBox4.Size = new System.Drawing.Size(30, 29);
            this.keyBox4.TabIndex = 15;
            // 
            // keyBox5
            // 
            this.keyBox5.BackColor = System.Drawing.Color.White;
            this.keyBox5.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.keyBox5.Location = new System.Drawing.Point(177, 56);
            this.keyBox5.Name = "keyBox5";
            this.keyBox5.ReadOnly = true;
            this.keyBox5.Size = new System.Drawing.Size(30, 29);
            this.keyBox5.TabIndex = 14;
            // 
            // nine
            // 
            this.nine.Font = new System.Drawing.Font("Tahoma", 20.25F, System.Drawing.FontStyle.Regular);
            this.nine.Location = new System.Drawing.Point(33, 91);
            this.nine.Name = "nine";
            this.nine.Size = new System.Drawing.Size(30, 30);
            this.nine.TabIndex = 13;
            this.nine.Text = "9";
            this.nine.Click += new System.EventHandler(this.numberClick);
            // 
            // six
            // 
            this.six.Font = new System.Drawing.Font("Tahoma", 20.25F, System.Drawing.FontStyle.Regular);
            this.six.Location = new System.Drawing.Point(69, 91);
            this.six.Name = "six";
            this.six.Size = new System.Drawing.Size(30, 30);
            this.six.TabIndex = 12;
            this.six.Text = "6";
            this.six.Click += new System.EventHandler(this.numberClick);
            // 
            // three
            // 
            this.three.Font = new System.Drawing.Font("Tahoma", 20.25F, System.Drawing.FontStyle.Regular);
            this.three.Location = new System.Drawing.Point(105, 91);
            this.three.Name = "three";
            this.three.Size = new System.Drawing.Size(30, 30);
            this.three.TabIndex = 11;
            this.three.Text = "3";
            this.three.Click += new System.EventHandler(this.numberClick);
            // 
            // point
            // 
            this.point.Font = new System.Drawing.Font("Tahoma", 20.25F, System.Drawing.FontStyle.Regular);
            this.point.Location = new System.Drawing.Point(141, 91);
            this.point.Name = "point";
            this.point.Size = new System.Drawing.Size(30, 30);
            this.point.TabIndex = 10;
            this.point.Text = ".";
            this.point.Click += new System.EventHandler(this.numberClick);
            // 
            // eight
            // 
            this.eight.Font = new System.Drawing.Font("Tahoma", 20.25F, System.Drawing.FontStyle.Regular);
            this.eight.Location = new System.Drawing.Point(177, 91);
            this.eight.Name = "eight";
            this.eight.Size = new System.Drawing.Size(30, 30);
            this.eight.TabIndex = 9;
            this.eight.Text = "8";
            this.eight.Click += new System.EventHandler(this.numberClick);
            // 
            // five
            // 
            this.five.Font = new System.Drawing.Font("Tahoma", 20.25F, System.Drawing.FontStyle.Regular);
            this.five.Location = new System.Drawing.Point(33, 127);
            this.five.Name = "five";
            this.five.Size = new System.Drawing.Size(30, 30);
            this.five.TabIndex = 8;
            this.five.Text = "5";
            this.five.Click += new System.EventHandler(this.numberClick);
            // 
            // two
            // 
            this.two.Font = new System.Drawing.Font("Tahoma", 20.25F, System.Drawing.FontStyle.Regular);
            this.two.Location = new System.Drawing.Point(69, 127);
            this.two.Name = "two";
            this.two.Size = new System.Drawing.Size(30, 30);
            this.two.TabIndex = 7;
            this.two.Text = "2";
            this.two.Click += new System.EventHandler(this.numberClick);
            // 
            // zero
            // 
            this.zero.Font = new System.Drawing.Font("Tahoma", 20.25F, System.Drawing.FontStyle.Regular);
            this.zero.Location = new System.Drawing.Point(105, 127);
            this.zero.Name = "zero";
            this.zero.Size = new System.Drawing.Size(30, 30);
            this.zero.TabIndex = 6;
            this.zero.Text = "0";
            this.zero.Click += new System.EventHandler(this.numberClick);
            // 
            // seven
            // 
            this.seven.Font = new System.Drawing.Font("Tahoma", 20.25F, System.Drawing.FontStyle.Regular);
            this.seven.Location = new System.Drawing.Point(141, 127);
            this.seven.Name = "seven";
            this.seven.Size = new System.Drawing.Size(30, 30);
            this.seven.TabIndex = 5;
            this.seven.Text = "7";
            this.seven.Click += new System.EventHandler(this.numberClick);
            // 
            // four
            // 
            this.four.Font = new System.Drawing.Font("Tahoma", 20.25F, System.Drawing.FontStyle.Regular);
            this.four.Location = new System.Drawing.Point(177, 127);
            this.four.Name = "four";
            this.four.Size = new System.Drawing.Size(30, 30);
            this.four.TabIndex = 4;
            this.four.Text = "4";
            this.four.Click += new System.EventHandler(this.numberClick);
            // 
            // one
            // 
            this.one.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Regular);
            this.one.Location = new System.Drawing.Point(141, 163);
            this.one.Name = "one";
            this.one.Size = new System.Drawing.Size(66, 23);
            this.one.TabIndex = 3;
            this.one.Text = "1";
            this.one.Click += new System.EventHandler(this.clear_Click);
            // 
            // numYear
            // 
            this.numYear.Location = new System.Drawing.Point(105, 28);
            this.numYear.Maximum = System.Convert.ToDecimal(2005); 
            this.numYear.Minimum = System.Convert.ToDecimal(2001); 
            this.numYear.Name = "numYear";
            this.numYear.Size = new System.Drawing.Size(64, 22);
            this.numYear.TabIndex = 2;
            this.numYear.Value = System.Convert.ToDecimal(2001); 
            this.numYear.Visible = false;
            // 
            // lblYear
            // 
            this.lblYear.BackColor = System.Drawing.Color.LightSteelBlue;
            this.lblYear.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.lblYear.Location = new System.Drawing.Point(62, 28);
            this.lblYear.Name = "lblYear";
            this.lblYear.Size = new System.Drawing.Size(35, 20);
            this.lblYear.Text = "Year:";
            this.lblYear.Visible = false;
            // 
            // ownerName
            // 
            this.ownerName.BackColor = System.Drawing.Color.LightSteelBlue;
            this.ownerName.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Bold);
            this.ownerName.Location = new System.Drawing.Point(4, 4);
            this.ownerName.Name = "ownerName";
            this.ownerName.Size = new System.Drawing.Size(216, 16);
            this.ownerName.Text = "Registered to: ";
            // 
            // Register
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.Color.LightSteelBlue;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.Controls.Add(this.ownerName);
            this.Controls.Add(this.lblYear);
            this.Controls.Add(this.numYear);
            this.Controls.Add(this.one);
            this.Controls.Add(this.four);
            this.Controls.Add(this.seven);
            this.Controls.Add(this.zero);
            this.Controls.Add(this.two);
            this.Controls.Add(this.five);
            this.Controls.Add(this.eight);
            this.Controls.Add(this.point);
            this.Controls.Add(this.three);
            this.Controls.Add(this.six);
            this.Controls.Add(this.nine);
            this.Controls.Add(this.keyBox5);
            this.Controls.Add(this.keyBox4);
            this.Controls.Add(this.keyBox3);
            this.Controls.Add(this.keyBox2);
            this.Controls.Add(this.keyBox1);
            this.MaximizeBox = false;
            this.Menu = this.mainMenu;
            this.MinimizeBox = false;
            this.Name = "Register";
            this.Text = "Register";
            this.ResumeLayout(false);

		}
        
        protected override void Dispose (bool disposing)
        {
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// Write-only, and it keeps the "Registered to: " prefix in front of the value.
        /// </summary>
        public string OwnerName
        {
            set { ownerName.Text = "Registered to: " + value; }
        }

        private void numberClick(object sender, System.EventArgs e)
        {
            Button btn = (Button) sender;
            string d = btn.Text;

            // Incrementing first maps the first click to keyBox1 and the fifth to the check.
            // Clicks after the fifth match no case and do nothing until clear_Click resets the
            // count.
            digitCount++;
            switch(digitCount)
            {
                case 1:
                    keyBox1.Text = d;
                    break;

                case 2:
                    keyBox2.Text = d;
                    break;

                case 3:
                    keyBox3.Text = d;
                    break;

                case 4:
                    keyBox4.Text = d;
                    break;

                case 5:
                    keyBox5.Text = d;

                    int primedYear;
                    if (requiresYear)
                        primedYear = (int) numYear.Value;
                    else
                        primedYear = 1;

                    // The key is the five texts joined in box order, so clicks on "9", "6", ".",
                    // "0", "4" give "96.04".
                    string unlockKey = keyBox1.Text + keyBox2.Text + keyBox3.Text 
                        + keyBox4.Text + keyBox5.Text;

                    if (VerifyKey(unlockKey, primedYear))
                    {
                        MessageBox.Show("Thank you for registering!", 
                            CE.Program.Title, MessageBoxButtons.OK, 
                            MessageBoxIcon.Asterisk, MessageBoxDefaultButton.Button1);
                        // Setting DialogResult on a form shown with ShowDialog closes it, and the
                        // caller receives Yes.
                        this.DialogResult = DialogResult.Yes;
                    }
                    else
                    {
                        MessageBox.Show("Registration failed.  Please try again.", 
                            CE.Program.Title, MessageBoxButtons.OK, 
                            MessageBoxIcon.Hand, MessageBoxDefaultButton.Button1);
                        // Resets the count and the boxes so that the next click starts again at
                        // keyBox1.
                        clear_Click(sender, e);
                    }	
                    break;
            }
        }

        private void clear_Click(object sender, System.EventArgs e)
        {
            digitCount = 0;
            keyBox1.Text = string.Empty;
            keyBox2.Text = string.Empty;
            keyBox3.Text = string.Empty;
            keyBox4.Text = string.Empty;
            keyBox5.Text = string.Empty;
        }
	}
}
