/*
 * Lets the form edit the shared DataManager quest list: category and icon changes write to the
 * entry at questIndex + 1, and a resize dialog trims or appends entries at the end, each setting
 * changesMade.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace FenleRex
{
    public partial class Form1 : Form
    {

        private void cbCat_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Checked before the write below, so only a real category change sets the flag.
            if (this.Quest().cat != cbCat.SelectedIndex)
                changesMade = true;
            DataManager.quests[questIndex + 1].cat = cbCat.SelectedIndex;
        }

        private void button1_Click(object sender, EventArgs e)
        {
            // The size shown excludes the first entry, matching the +1 indexing elsewhere.
            int count = DataManager.quests.Count - 1;
            ChangeValue changeValue = new ChangeValue(count);
            if (changeValue.ShowDialog() == DialogResult.OK)
            {
                // Entries change only at the end: a count of 5 with a new size of 3 removes the
                // last two.
                if (changeValue.NewSize() < count)
                {
                    while (changeValue.NewSize() < count)
                    {
                        count--;
                        DataManager.quests.RemoveAt(DataManager.quests.Count - 1);
                    }
                }
                else if (changeValue.NewSize() > count)
                {
                    while (changeValue.NewSize() > count)
                    {
                        count++;
                        DataManager.quests.Add(DataManager.NewQuest());
                    }
                }
                RefreshQuests();
                // Set on any OK, even when the size is unchanged.
                changesMade = true;
            }
        }

        private void pictureBox1_Click(object sender, EventArgs e)
        {
            // The current icon becomes the dialog's starting choice.
            IconSelector iconSelector = new IconSelector((int)DataManager.quests[questIndex + 1].icon);
            if (iconSelector.ShowDialog() == DialogResult.OK)
            {
                DataManager.quests[questIndex + 1].icon = iconSelector.IconIndex();
                pictureBox1.BackgroundImage = iconSelector.GetIcon();
                changesMade = true;
            }
        }
    }
}
