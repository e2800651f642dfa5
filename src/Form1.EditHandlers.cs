/*
 * Handlers for the quest editor form change the selected quest's rewards, steps and description in
 * place in DataManager.quests and set changesMade. The list edits then redraw through
 * RefreshQuest. Saving writes the quests and clears the flag.
 */
using System;
using System.Windows.Forms;

namespace FenleRex
{
	public partial class Form1 : Form
	{
		void btnEditReward_Click(object sender, EventArgs e)
		{
			// The dialog starts from the focused reward; only OK writes reward.reward back into
			// that slot, but the view is redrawn either way.
			Reward reward = new Reward( DataManager.quests [questIndex + 1].rewards [lvRewards.FocusedItem.Index] );
			if( reward.ShowDialog() == DialogResult.OK ) {
				DataManager.quests [questIndex + 1].rewards [lvRewards.FocusedItem.Index] = reward.reward;
				changesMade = true;
			}
			RefreshQuest();
		}

		void lbQuests_SelectedIndexChanged(object sender, EventArgs e)
		{
			// The list position maps to DataManager.quests with a one-slot offset, so every
			// handler reads quests[questIndex + 1] for the selected quest.
			// Clearing the list leaves no selection; questIndex keeps the quest to select again.
			if( lbQuests.SelectedIndex < 0 ) return;
			questIndex = lbQuests.SelectedIndex;
			RefreshQuest();
		}

		void btnRemoveReward_Click(object sender, EventArgs e)
		{	
			int selIndex = lvRewards.FocusedItem.Index;
			DataManager.quests [questIndex + 1].rewards.RemoveAt( selIndex );
			RefreshQuest();
			changesMade = true;
		}

		void saveToolStripMenuItem_Click(object sender, EventArgs e)
		{
			// changesMade is cleared only after SaveQuests returns, so a throwing save leaves it
			// set.
			DataManager.SaveQuests();
			changesMade = false;
		}

		void tbQuestDescription_TextChanged(object sender, EventArgs e)
		{
			// The comparison must run before the assignment below. Text equal to the stored
			// description leaves changesMade untouched.
			if( Quest().desc != tbQuestDescription.Text ) {
				changesMade = true;
			}
			DataManager.quests [questIndex + 1].desc = tbQuestDescription.Text;
		}

		void btnRemoveStep_Click(object sender, EventArgs e)
		{
			int selIndex = lvSteps.FocusedItem.Index;
			DataManager.quests[ questIndex + 1 ].steps.RemoveAt( selIndex );
			RefreshQuest();
			changesMade = true;
		}
		
		void btnEditStep_Click(object sender, EventArgs e)
		{
			Step step = new Step (DataManager.quests [questIndex + 1].steps [lvSteps.FocusedItem.Index]) ;
			if (step.ShowDialog () == DialogResult.OK) {
				// The focused index is read again after the dialog closes, and the edited step
				// replaces that entry.
				DataManager.quests [questIndex + 1].steps [lvSteps.FocusedItem.Index] = step.step;
				changesMade = true;
			}
			RefreshQuest ();
		}
	}
}
