/*
 * Modal editor for one quest reward, held as a four-element JSON array of type, value, amount and
 * hidden flag. The constructor unpacks the array into the controls. Choosing a type rebuilds the
 * entry list and enables only the fields that type uses. OK packs the controls back into a new
 * array in the public reward field.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using Newtonsoft.Json.Linq;

namespace FenleRex
{
    public class Reward : Form
    {
        public dynamic reward;
        private Label lblType;
        private ComboBox cbType;
        private Label lblEntry;
        private ComboBox cbEntry;
        private Label lblAmount;
        private NumericUpDown nudAmount;
        private Label lblCustom;
        private TextBox tbCustom;
        private CheckBox cbHidden;
        private Button btnOK;
        private Button btnCancel;

        public Reward(dynamic reward)
        {
            InitializeComponent();
            if (reward == null)
            {
                // A new reward starts as one of item id 1, not hidden.
                reward = new JArray { "item", 1, 1, false };
            }
            string type = reward[0].ToString();
            // When the selection changes, this raises cbType_SelectedIndexChanged, which fills
            // cbEntry before the switch below selects an entry in it.
            cbType.SelectedItem = type;
            switch (type)
            {
                case "item":
                case "weapon":
                case "armor":
                    // The list begins at id 1, so id 2 maps to index 1.
                    cbEntry.SelectedIndex = (int)reward[1] - 1;
                    nudAmount.Value = (int)reward[2];
                    break;
                case "gold":
                case "xp":
                    nudAmount.Value = (int)reward[1];
                    break;
                default:
                    tbCustom.Text = reward[1].ToString();
                    break;
            }
            // The flag is compared as text rather than cast, so a JSON boolean and the string
            // "true" both read as checked.
            cbHidden.Checked = reward[3].ToString().ToLower() == "true";
        }

        /// <summary>
        /// This relies on the order of cbType's items, where indexes 0 to 2 are item, weapon and
        /// armor. It is also true when nothing is selected.
        /// </summary>
        bool HasEntry() => cbType.SelectedIndex < 3;

        private void cbType_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Item, weapon and armor rewards name an entry of the game's list for that type.
            cbEntry.Items.Clear();
            if (HasEntry())
            {
                // Element 0 is skipped so that list index i-1 holds id i, matching the -1 in the
                // constructor and the +1 in btnOK_Click.
                dynamic data = DataManager.Data(cbType.Text);
                for (int i = 1; i < data.Count; i++)
                {
                    cbEntry.Items.Add(String.Format("{0:0000}: {1}", i, data[i].name));
                }
                // An empty list leaves no selection instead of an invalid index 0.
                cbEntry.SelectedIndex = cbEntry.Items.Count > 0 ? 0 : -1;
            }
            cbEntry.Enabled = HasEntry();
            // Only custom rewards use the free text; every other type uses the amount.
            nudAmount.Enabled = cbType.Text != "custom";
            tbCustom.Enabled = cbType.Text == "custom";
        }

        private void btnOK_Click(object sender, EventArgs e)
        {
            // Custom is the fallback case: its value is the text and its amount stays 0.
            object value = tbCustom.Text;
            int amount = 0;
            if (HasEntry())
            {
                // For example, the second entry, index 1, is stored as id 2, with the amount in
                // the third slot.
                value = cbEntry.SelectedIndex + 1;
                amount = (int)nudAmount.Value;
            }
            else if (cbType.Text != "custom")
            {
                // Gold and xp keep their number in the value slot and leave the amount at 0.
                value = (int)nudAmount.Value;
            }
            // Only this handler assigns the field, so after Cancel it stays null.
            reward = new JArray { cbType.Text, value, amount, cbHidden.Checked };
        }

        private void InitializeComponent()
        {
            this.lblType = new Label();
            this.cbType = new ComboBox();
            this.lblEntry = new Label();
            this.cbEntry = new ComboBox();
            this.lblAmount = new Label();
            this.nudAmount = new NumericUpDown();
            this.lblCustom = new Label();
            this.tbCustom = new TextBox();
            this.cbHidden = new CheckBox();
            this.btnOK = new Button();
            this.btnCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.nudAmount)).BeginInit();
            this.lblType.AutoSize = true;
            this.lblType.Location = new Point(12, 15);
            this.lblType.Name = "lblType";
            this.lblType.Text = "Type:";
            this.cbType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbType.Items.AddRange(new object[] { "item", "weapon", "armor", "gold", "xp", "custom" });
            this.cbType.Location = new Point(80, 12);
            this.cbType.Name = "cbType";
            this.cbType.Size = new Size(120, 21);
            this.cbType.SelectedIndexChanged += new EventHandler(this.cbType_SelectedIndexChanged);
            this.lblEntry.AutoSize = true;
            this.lblEntry.Location = new Point(12, 42);
            this.lblEntry.Name = "lblEntry";
            this.lblEntry.Text = "Entry:";
            this.cbEntry.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cbEntry.Location = new Point(80, 39);
            this.cbEntry.Name = "cbEntry";
            this.cbEntry.Size = new Size(250, 21);
            this.lblAmount.AutoSize = true;
            this.lblAmount.Location = new Point(12, 69);
            this.lblAmount.Name = "lblAmount";
            this.lblAmount.Text = "Amount:";
            this.nudAmount.Location = new Point(80, 66);
            this.nudAmount.Maximum = 99999999;
            this.nudAmount.Name = "nudAmount";
            this.nudAmount.Size = new Size(120, 20);
            this.lblCustom.AutoSize = true;
            this.lblCustom.Location = new Point(12, 95);
            this.lblCustom.Name = "lblCustom";
            this.lblCustom.Text = "Text:";
            this.tbCustom.Location = new Point(80, 92);
            this.tbCustom.Name = "tbCustom";
            this.tbCustom.Size = new Size(250, 20);
            this.cbHidden.AutoSize = true;
            this.cbHidden.Location = new Point(80, 118);
            this.cbHidden.Name = "cbHidden";
            this.cbHidden.Text = "Hidden";
            this.btnOK.DialogResult = DialogResult.OK;
            this.btnOK.Location = new Point(174, 148);
            this.btnOK.Name = "btnOK";
            this.btnOK.Size = new Size(75, 23);
            this.btnOK.Text = "OK";
            this.btnOK.Click += new EventHandler(this.btnOK_Click);
            this.btnCancel.DialogResult = DialogResult.Cancel;
            this.btnCancel.Location = new Point(255, 148);
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.Size = new Size(75, 23);
            this.btnCancel.Text = "Cancel";
            this.AcceptButton = this.btnOK;
            this.CancelButton = this.btnCancel;
            this.ClientSize = new Size(342, 183);
            this.Controls.Add(this.lblType);
            this.Controls.Add(this.cbType);
            this.Controls.Add(this.lblEntry);
            this.Controls.Add(this.cbEntry);
            this.Controls.Add(this.lblAmount);
            this.Controls.Add(this.nudAmount);
            this.Controls.Add(this.lblCustom);
            this.Controls.Add(this.tbCustom);
            this.Controls.Add(this.cbHidden);
            this.Controls.Add(this.btnOK);
            this.Controls.Add(this.btnCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "Reward";
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "Reward";
            ((System.ComponentModel.ISupportInitialize)(this.nudAmount)).EndInit();
        }
    }
}
