/*
 * Loads the quest chosen by questIndex into the editor controls, rebuilds the rewards list view,
 * then refreshes steps via RefreshSteps(0). The reward edit and remove buttons start disabled and
 * are enabled only once a reward row is added.
 */
using System;
using System.Runtime.Serialization.Json;
using System.Windows.Forms;

namespace FenleRex
{
    public partial class Form1 : Form
    {
        void RefreshQuest()
        {
            btnRemoveReward.Enabled = false;
            btnRemoveStep.Enabled = false;
            btnEditReward.Enabled = false;
            btnEditStep.Enabled = false;
            // The lookup is offset by one, so questIndex 0 reads quests[1].
            dynamic q = DataManager.quests[questIndex + 1];
            tbQuestName.Text = q.name.ToString();
            tbQuestDescription.Text = q.desc.ToString();
            pictureBox1.BackgroundImage = DataManager.GetIcon((int)q.icon);
            cbCat.SelectedIndex = (int)q.cat;

            lvRewards.Items.Clear();
            dynamic rewardsList = q.rewards;
            for (int i = 0; i < rewardsList.Count; i++)
            {
                dynamic r = rewardsList[i];

                // Each reward is a positional array: element 0 is the type and element 3 is the
                // hidden flag, while elements 1 and 2 depend on the type.
                string rewardType = r[0].ToString();
                string rewardAmount = "N/A";
                // Any text other than "true" (in any letter case) shows as "No".
                string rewardHidden = r[3].ToString().ToLower() == "true" ? "Yes" : "No";
                string rewardItem = "N/A";

                switch (rewardType)
                {
                    case "item":
                    case "weapon":
                    case "armor":
                        // An id of 7 displays as "0007: " followed
                        // by that entry's name.
                        rewardItem = string.Format("{0:0000}: {1}", r[1], DataManager.Data(rewardType)[(int)r[1]].name);
                        rewardAmount = r[2].ToString();
                        break;
                    case "gold":
                    case "xp":
                    case "custom":
                        // For these types, element 1 is the amount and the item column stays
                        // "N/A".
                        rewardAmount = r[1].ToString();
                        break;
                    // Unknown types still get a row, with amount and item shown as "N/A".
                    default: break;
                }

                var item = new ListViewItem(new string[] { rewardType, rewardAmount, rewardItem, rewardHidden });
                lvRewards.Items.Add(item);
                btnEditReward.Enabled = true;
                btnRemoveReward.Enabled = true;

                if (i == 0) lvRewards.FocusedItem = item;
            }
            
            RefreshSteps(0);
        }
    }
}
