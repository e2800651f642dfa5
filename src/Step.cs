/*
 * Modal editor for one quest step, held as a five-element JSON array: text, tracked flag, 1-based
 * variable id, maximum and show-percentage flag. The constructor lists the variables and unpacks
 * the array into the controls. OK writes a new array into the public step field, which stays null
 * otherwise.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Newtonsoft.Json.Linq;

namespace FenleRex
{
    public class Step : Form
    {
        public dynamic step;
        private Label lblText;
        private TextBox tbText;
        private CheckBox cbTracked;
        private Label lblVariable;
        private ComboBox cbVariable;
        private Label lblMax;
        private NumericUpDown nudMax;
        private CheckBox cbShowPercentage;
        private Button btnOK;
        private Button btnCancel;

        public Step(dynamic step)
        {
            InitializeComponent();
            // Variable 0 is the empty slot at the top of System.json's list, so the choices start at 1.
            for (int i = 1; i < DataManager.variables.Count; i++)
            {
                cbVariable.Items.Add(String.Format("{0:0000}: {1}", i, DataManager.variables[i]));
            }
            if (step == null)
            {
                // A new step starts untracked, on variable 1, with a maximum of 1 and no
                // percentage.
                step = new JArray { "<Step>", false, 1, 1, false };
            }
            tbText.Text = step[0].ToString();
            cbTracked.Checked = (bool)step[1];
            // Variable id 2 selects list index 1, because the list starts at id 1.
            cbVariable.SelectedIndex = (int)step[2] - 1;
            nudMax.Value = (int)step[3];
            cbShowPercentage.Checked = (bool)step[4];
            // This is called directly so the three tracked-only controls start enabled or disabled
            // to match, even when Checked did not change.
            cbTracked_CheckedChanged(null, EventArgs.Empty);
        }

        private void cbTracked_CheckedChanged(object sender, EventArgs e)
        {
            cbVariable.Enabled = nudMax.Enabled = cbShowPercentage.Enabled = cbTracked.Checked;
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Untracked steps still save the values of the disabled controls, and the variable is
            // stored back as its 1-based id.
            step = new JArray { tbText.Text, cbTracked.Checked, cbVariable.SelectedIndex + 1, (int)nudMax.Value, cbShowPercentage.Checked };
        }

        private void InitializeComponent()
        {
            this.lblText = new Label();
            this.tbText = new TextBox();
            this.cbTracked = new CheckBox();
            this.lblVariable = new Label();
            this.cbVariable = new ComboBox();
            this.lblMax = new Label();
            this.nudMax = new NumericUpDown();
            this.cbShowPercentage = new CheckBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.nudMax)).BeginInit();
            this.lblText.AutoSize = true;
            this.lblText.Location = new Point(12, 15);
            this.lblText.Name = "lblText";
            this.lblText.Text = "Step:";
            this.tbText.Location = new Point(80, 12);
            this.tbText.Name = "tbText";
            this.tbText.Size = new Size(250, 20);
            this.cbTracked.AutoSize = true;
            this.cbTracked.Location = new Point(80, 40);
            this.cbTracked.Name = "cbTracked";
            this.cbTracked.Text = "Tracked";
            this.cbTracked.CheckedChanged += new EventHandler(this.cbTracked_CheckedChanged);
            this.lblVariable.AutoSize = true;
            this.lblVariable.Location = new Point(12, 69);
            this.lblVariable.Name = "lblVariable";
            this.lblVariable.Text = "Variable:";
            this.cbVariable.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbVariable.Location = new Point(80, 66);
            this.cbVariable.Name = "cbVariable";
            this.cbVariable.Size = new Size(250, 21);
            this.lblMax.AutoSize = true;
            this.lblMax.Location = new Point(12, 96);
            this.lblMax.Name = "lblMax";
            this.lblMax.Text = "Max:";
            this.nudMax.Location = new Point(80, 93);
            this.nudMax.Maximum = 99999999;
            this.nudMax.Name = "nudMax";
            this.nudMax.Size = new Size(100, 20);
            this.cbShowPercentage.AutoSize = true;
            this.cbShowPercentage.Location = new Point(80, 120);
            this.cbShowPercentage.Name = "cbShowPercentage";
            this.cbShowPercentage.Text = "Show percentage";
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(174, 150);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(255, 150);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "Cancel";
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(342, 185);
            this.Controls.Add(this.lblText);
            this.Controls.Add(this.tbText);
            this.Controls.Add(this.cbTracked);
            this.Controls.Add(this.lblVariable);
            this.Controls.Add(this.cbVariable);
            this.Controls.Add(this.lblMax);
            this.Controls.Add(this.nudMax);
            this.Controls.Add(this.cbShowPercentage);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Step";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Step";
            ((System.ComponentModel.ISupportInitialize)(this.nudMax)).EndInit();
        }
    }
}
