/*
 * Handles moving a quest's steps up and down, the menu commands and the save prompt on closing the
 * main form. The up and down buttons swap the focused step with its neighbour in
 * DataManager.quests[questIndex + 1].steps, redraw the list and set changesMade. Closing the form
 * checks that flag to offer a save, and the New command clears it after reloading the data.
 */
using System;
using System.Windows.Forms;

namespace FenleRex
{
    public partial class Form1 : Form
    {
        private void btnUp_Click(object sender, EventArgs e)
        {
            ListViewItem selectedItem = lvSteps.FocusedItem;
            dynamic selectedQuest = DataManager.quests[questIndex + 1];

            // Nothing focused means no step to move, and the first step has nothing above it, so
            // the click is ignored.
            if (selectedItem == null || selectedItem.Index == 0) { return;}

            dynamic stepAbove = selectedQuest.steps[selectedItem.Index - 1];
            dynamic step = selectedQuest.steps[selectedItem.Index];

            // The two neighbours trade places in the list. For a focused step at index 3, steps 2
            // and 3 swap and RefreshSteps receives 2, the moved step's new position.
            selectedQuest.steps[selectedItem.Index] = stepAbove;
            selectedQuest.steps[selectedItem.Index - 1] = step;

            RefreshSteps(selectedItem.Index - 1);
            changesMade = true;
        }

        private void btnDown_Click(object sender, EventArgs e)
        {
            ListViewItem selectedItem = lvSteps.FocusedItem;
            dynamic selectedQuest = DataManager.quests[questIndex + 1];
            // The last step, at Count - 1, has nothing below it, so it cannot move further down.
            if (selectedItem == null || selectedItem.Index == selectedQuest.steps.Count - 1) { return; }

            dynamic stepBelow = selectedQuest.steps[selectedItem.Index + 1];
            dynamic step = selectedQuest.steps[selectedItem.Index];
            
            selectedQuest.steps[selectedItem.Index] = stepBelow;
            selectedQuest.steps[selectedItem.Index + 1] = step;

            RefreshSteps(selectedItem.Index + 1);
            changesMade = true;
        }

        private void Form1_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The prompt appears only while there are unsaved edits. Yes saves and then closes, No
            // closes without saving, and Cancel sets e.Cancel so the form stays open.
            if (changesMade == true)
            {
                DialogResult result = MessageBox.Show("Changes have been made. Save before closing?", "Warning", MessageBoxButtons.YesNoCancel);

                if (result == DialogResult.Yes)
                {
                    DataManager.SaveQuests();
                }
                if (result == DialogResult.Cancel)
                {
                    e.Cancel = true;
                }
            }
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Close raises FormClosing, so leaving through the menu still gets the save prompt.
            this.Close();
        }

        private void newToolStripMenuItem_Click(object sender, EventArgs e)
        {
            DialogResult result = MessageBox.Show("This will reset all your quest data. Are you sure?", "Warning", MessageBoxButtons.YesNo);
            if (result == DialogResult.Yes)
            {
                // After CreateQuest, the data is reloaded and the quest list redrawn. changesMade
                // is cleared so the close prompt does not fire for the fresh data.
                DataManager.CreateQuest();
                DataManager.LoadData();
                RefreshQuests();
                changesMade = false;
            }
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            About aboutWindow = new About();
            aboutWindow.ShowDialog();
        }

        protected override void Dispose(bool disposing)
        {
            // The components container is released only when disposing is true.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
