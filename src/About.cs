/*
 * Shows a fixed About dialog with a bold title and the version number taken from the assembly that
 * holds this class.
 */
using System.Drawing;
using System.Windows.Forms;

namespace FenleRex
{
    public class About : Form
    {
        private Label lblName;
        private Label lblVersion;
        private Button btnOK;

        public About()
        {
            InitializeComponent();
            lblVersion.Text = "Version " + typeof(About).Assembly.GetName().Version;
        }

        private void InitializeComponent()
        {
            this.lblName = new Label();
            this.lblVersion = new Label();
            this.btnOK = new Button();
            this.lblName.AutoSize = true;
            this.lblName.Font = new Font(this.Font.FontFamily, 12F, FontStyle.Bold);
            this.lblName.Location = new Point(12, 12);
            this.lblName.Name = "lblName";
            this.lblName.Text = "Quest Editor";
            this.lblVersion.AutoSize = true;
            this.lblVersion.Location = new Point(14, 40);
            this.lblVersion.Name = "lblVersion";
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(173, 64);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Text = "OK";
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnOK;
            this.ClientSize = new Size(260, 99);
            this.Controls.Add(this.lblName);
            this.Controls.Add(this.lblVersion);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "About";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "About";
        }
    }
}
