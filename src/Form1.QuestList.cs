using System;
using System.Windows.Forms;

namespace FenleRex
{
	public partial class Form1 : Form
	{
		/// <summary>
		/// Element 0 of DataManager.quests holds the category list; real quests start at index 1.
		/// Any quest whose category index is past the end of that list is reset to category 0.
		/// </summary>
		private void RefreshQuests()
		{
			var quests1 = DataManager.quests[0];
			this.lbQuests.Items.Clear();
			var num = 1;
			while (true)
			{
				if (num >= DataManager.quests.Count)
				{
					this.cbCat.Items.Clear();
					this.lbCats.Items.Clear();
					var num2 = 0;
					while (true)
					{
						if (num2 >= quests1.Count)
						{
							// Requires at least one category, otherwise setting index 0 throws.
							this.lbCats.SelectedIndex = 0;
							this.lbQuests.SelectedIndex = Math.Min(this.questIndex, this.lbQuests.Items.Count - 1);
							break;
						}
						this.cbCat.Items.Add(quests1[num2].ToString());
						this.lbCats.Items.Add(quests1[num2].ToString());
						num2++;
					}
					break;
				}
				var quests3 = DataManager.quests;
				var quest = quests3[num];
				if (quest.cat >= quests1.Count)
				{
					quest.cat = 0;
				}
				// Ids are zero-padded to four digits, so id 7 shows as "0007: name".
				this.lbQuests.Items.Add(string.Format("{0:0000}: {1}", quest.id, quest.name));
				num++;
			}
		}
	}
}
