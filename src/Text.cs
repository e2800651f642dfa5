/*
 * Modal dialog that edits a single line of text, here titled Category; Value returns the edited
 * text once the dialog has closed.
 */
using System.Drawing;
using System.Windows.Forms;

namespace FenleRex
{
    public class Text : Form
    {
        private TextBox tbValue;
        private Button btnOK;
        private Button btnCancel;

        public Text(string value)
        {
            InitializeComponent();
            tbValue.Text = value;
        }

        public string Value() => tbValue.Text;

        private void InitializeComponent()
        {
            this.tbValue = new TextBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            this.tbValue.Location = new Point(12, 12);
            this.tbValue.Name = "tbValue";
            this.tbValue.Size = new Size(236, 20);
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
            this.Controls.Add(this.tbValue);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Text";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Category";
        }
    }
}
