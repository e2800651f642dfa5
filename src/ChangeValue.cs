/*
 * Modal dialog that asks for a number between 1 and 9999, starting at the given size, which
 * NewSize reads back after the dialog closes.
 */
using System.Drawing;
using System.Windows.Forms;

namespace FenleRex
{
    public class ChangeValue : Form
    {
        private NumericUpDown nudSize;
        private Button btnOK;
        private Button btnCancel;

        public ChangeValue(int size)
        {
            InitializeComponent();
            nudSize.Value = size;
        }

        public int NewSize() => (int)nudSize.Value;

        private void InitializeComponent()
        {
            this.nudSize = new NumericUpDown();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.nudSize)).BeginInit();
            this.nudSize.Location = new Point(12, 12);
            this.nudSize.Maximum = 9999;
            this.nudSize.Minimum = 1;
            this.nudSize.Name = "nudSize";
            this.nudSize.Size = new Size(236, 20);
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(92, 40);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Text = "OK";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(173, 40);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "Cancel";
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(260, 75);
            this.Controls.Add(this.nudSize);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChangeValue";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Number of Quests";
            ((System.ComponentModel.ISupportInitialize)(this.nudSize)).EndInit();
        }
    }
}
