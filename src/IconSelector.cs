/*
 * Lets the user pick one icon from DataManager's icon sheet by clicking on it. The chosen index is
 * kept in a field and outlined in red on each repaint, and IconIndex or GetIcon reads it back
 * after the dialog closes.
 */
using System.Drawing;
using System.Windows.Forms;

namespace FenleRex
{
    public class IconSelector : Form
    {
        private int iconIndex;
        private Panel pnlIcons;
        private PictureBox pbIcons;
        private Button btnOK;
        private Button btnCancel;

        public IconSelector(int iconIndex)
        {
            InitializeComponent();
            this.iconIndex = iconIndex;
            pbIcons.Image = DataManager.iconSet;
        }

        public int IconIndex() => iconIndex;

        public Image GetIcon() => DataManager.GetIcon(iconIndex);

        private void pbIcons_MouseClick(object sender, MouseEventArgs e)
        {
            // The same grid that DataManager.GetIcon cuts: 16 icons of 32 pixels a row.
            iconIndex = e.Y / 32 * 16 + e.X / 32;
            // For example, a click at (101, 94) lands in column 3, row 2, which gives index 35.
            // Invalidate then repaints so the outline moves to that cell.
            pbIcons.Invalidate();
        }

        private void pbIcons_Paint(object sender, PaintEventArgs e)
        {
            if (iconIndex >= 0)
            {
                // This reverses the click mapping: index 35 gives column 3 and row 2, so the
                // 31-pixel box starts at (96, 64). A negative index draws nothing.
                e.Graphics.DrawRectangle(Pens.Red, iconIndex % 16 * 32, iconIndex / 16 * 32, 31, 31);
            }
        }

        private void InitializeComponent()
        {
            this.pnlIcons = new Panel();
            this.pbIcons = new PictureBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.pbIcons)).BeginInit();
            this.pnlIcons.AutoScroll = true;
            this.pnlIcons.Controls.Add(this.pbIcons);
            this.pnlIcons.Location = new Point(12, 12);
            this.pnlIcons.Name = "pnlIcons";
            this.pnlIcons.Size = new Size(532, 400);
            this.pbIcons.BackColor = Color.White;
            this.pbIcons.Location = new Point(0, 0);
            this.pbIcons.Name = "pbIcons";
            this.pbIcons.SizeMode = PictureBoxSizeMode.AutoSize;
            this.pbIcons.MouseClick += new MouseEventHandler(this.pbIcons_MouseClick);
            this.pbIcons.Paint += new PaintEventHandler(this.pbIcons_Paint);
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(388, 420);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Text = "OK";
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(469, 420);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "Cancel";
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(556, 455);
            this.Controls.Add(this.pnlIcons);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "IconSelector";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Select Icon";
            ((System.ComponentModel.ISupportInitialize)(this.pbIcons)).EndInit();
        }
    }
}
