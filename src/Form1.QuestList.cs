/*
 * Rebuilds the quest list and both category controls from DataManager.quests, where entry 0 holds
 * the category names and each later entry is a quest.
 */
using System;
using System.Windows.Forms;

namespace FenleRex
{
	public partial class Form1 : Form
	{
		private void RefreshQuests()
		{
			var categories = DataManager.quests[0];
			this.lbQuests.Items.Clear();
			var i = 1;
			while (true)
			{
				if (i >= DataManager.quests.Count)
				{
					this.cbCat.Items.Clear();
					this.lbCats.Items.Clear();
					var j = 0;
					while (true)
					{
						if (j >= categories.Count)
						{
							this.lbCats.SelectedIndex = 0;
							// Restores the saved position, clamped to the last quest; with no
							// quests this gives -1, meaning no selection.
							this.lbQuests.SelectedIndex = Math.Min(this.questIndex, this.lbQuests.Items.Count - 1);
							break;
						}
						this.cbCat.Items.Add(categories[j].ToString());
						this.lbCats.Items.Add(categories[j].ToString());
						j++;
					}
					break;
				}
				var quest = DataManager.quests[i];
				// A category index past the end of the category list is reset to 0 in place.
				if (quest.cat >= categories.Count)
				{
					quest.cat = 0;
				}
				this.lbQuests.Items.Add(string.Format("{0:0000}: {1}", quest.id, quest.name));
				i++;
			}
		}
	}
}
