/*
 * Edits steps, categories and the current quest's name in DataManager.quests, where slot 0 holds
 * the category names and quests follow, so quest questIndex sits at questIndex + 1. Each handler
 * sets changesMade on a change, then redraws with RefreshQuest or RefreshQuests.
 */
using System;
using System.Windows.Forms;

namespace FenleRex
{
    public partial class Form1 : Form
    {
        private void btnAddStep_Click(object sender, EventArgs e)
        {
            Step s = new Step(null);
            if(s.ShowDialog() == DialogResult.OK)
            {
                DataManager.quests[questIndex + 1].steps.Add(s.step);
                changesMade = true;
            }
            RefreshQuest();
        }

        private void btnCatRemove_Click(object sender, EventArgs e)
        {
            // Keeping one category ensures category 0 exists as the fallback for quests whose
            // category is removed below.
            if (DataManager.quests[0].Count == 1)
            {
                MessageBox.Show("You have to have at least one category", "Error");
                return;
            }
            int val = lbCats.SelectedIndex;
            DataManager.quests[0].RemoveAt(val);
            // Quests in later categories follow their category down one slot; those in the removed
            // one go to category 0, as RefreshQuests does for a category that no longer exists.
            for (int i = 1; i < DataManager.quests.Count; i++)
            {
                dynamic quest = DataManager.quests[i];
                // Example: removing category 2 moves a quest in category 3 to 2, and one in
                // category 2 to 0.
                if (quest.cat > val) quest.cat = quest.cat - 1;
                else if (quest.cat == val) quest.cat = 0;
            }
            RefreshQuests();
            changesMade = true;
        }

        private void btnCatEdit_Click(object sender, EventArgs e)
        {
            Text t = new Text(DataManager.quests[0][lbCats.SelectedIndex].ToString());
            if(t.ShowDialog() == DialogResult.OK)
            {
                // Renaming in place keeps every index, so the quests' category numbers stay valid.
                DataManager.quests[0][lbCats.SelectedIndex] = t.Value();
                changesMade = true;
            }
            RefreshQuests();
        }

        private void btnCatAdd_Click(object sender, EventArgs e)
        {
            Text t = new Text("");
            if (t.ShowDialog() == DialogResult.OK)
            {
                // Appending keeps existing category indices unchanged.
                DataManager.quests[0].Add(t.Value());
                changesMade = true;
            }
            RefreshQuests();
        }

        dynamic Quest() => DataManager.quests[questIndex + 1];
        
        private void tbQuestName_TextChanged(object sender, EventArgs e)
        {
            // Comparing before the assignment flags a change only when the text really differs.
            if (Quest().name != tbQuestName.Text)
                changesMade = true;
            DataManager.quests[questIndex + 1].name = tbQuestName.Text;
            RefreshQuests();
        }
    }
}
