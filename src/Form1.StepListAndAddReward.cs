/*
 * Lists the steps of the quest at questIndex + 1 in lvSteps and appends rewards from a Reward
 * dialog to that same quest.
 */
using System;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace FenleRex
{
    public partial class Form1 : Form
    {
        private void RefreshSteps(int index = 0)
        {
            lvSteps.Items.Clear();
            dynamic steps = DataManager.quests[questIndex + 1].steps;
            for (int t = 0; t < steps.Count; t++)
            {
                dynamic step = steps[t];
                string text = step[0].ToString();
                string tracked = (bool)step[1] ? "Yes" : "No";
                string variable = "N/A";
                string max = "N/A";
                string showPercentage = "N/A";
                // Only tracked steps use slots 2 to 4; untracked ones show N/A there.
                if ((bool)step[1])
                {
                    // Index 7 displays as 0007 followed by that variable's name.
                    variable = String.Format("{0:0000}: {1}", step[2], DataManager.variables[(int)step[2]]);
                    max = step[3].ToString();
                    showPercentage = (bool)step[4] ? "Yes" : "No";
                }
                ListViewItem newStepItem = new ListViewItem(new string[] { text, tracked, variable, max, showPercentage });
                lvSteps.Items.Add(newStepItem);
                // These are enabled only once a step is listed; nothing here disables them.
                btnEditStep.Enabled = true;
                btnRemoveStep.Enabled = true;
                // An index past the last step leaves no item focused.
                if (t == index)
                {
                    lvSteps.FocusedItem = newStepItem;
                }
            }
        }

        private void btnAddReward_Click(object sender, EventArgs e)
        {
            Reward newReward = new Reward(null);
            if (newReward.ShowDialog() == DialogResult.OK)
            {
                DataManager.quests[questIndex + 1].rewards.Add(newReward.reward);
                changesMade = true;
            }
            // This runs whether the dialog was accepted or cancelled; only OK sets changesMade.
            RefreshQuest();
        }
    }
}
