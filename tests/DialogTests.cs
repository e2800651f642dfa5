/*
 * UI tests that drive the quest editor's dialogs through the Editor base class. Each test starts
 * Form1 on a copy of the sample game, queues an answer for the next modal dialog, then clicks the
 * control that opens it. It then checks the list views, list boxes, icon preview or the saved
 * data/Quests.json. The tests cover adding and editing rewards and steps, adding and renaming
 * categories, resizing the quest count, picking an icon by clicking the sheet, and Cancel leaving
 * the quest data and the unsaved flag alone.
 */
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Xunit;

namespace FenleRex.Tests
{
    public class DialogTests : Editor
    {
        /// <summary>
        /// Focuses a row, queues OK with the given fill, then clicks the edit button. The answer is
        /// queued first because the timer must already be running when the dialog opens.
        /// </summary>
        void Edit(string listView, int row, string button, System.Action<Form> fill)
        {
            Get<ListView>(listView).Items[row].Focused = true;
            Answer("OK", fill);
            Click(button);
        }

        [Fact]
        public void RewardsAreAddedAndEdited()
        {
            Start();
            var before = Saved()[1]["rewards"];
            // Opening and accepting each of the first four rewards unchanged tests that a round
            // trip through Reward keeps them the same, which the saved comparison below checks.
            for (int i = 0; i < 4; i++) Edit("lvRewards", i, "btnEditReward", null);
            Answer("OK", d =>
            {
                Find<ComboBox>(d, "cbType").SelectedItem = "weapon";
                Find<ComboBox>(d, "cbEntry").SelectedIndex = 1;
                Find<NumericUpDown>(d, "nudAmount").Value = 2;
            });
            Click("btnAddReward");
            // The weapon's entry index 1 becomes id 2, shown with that weapon's name from the game
            // data.
            Assert.Equal("weapon / 2 / 0002: Battle Axe / No", Rows("lvRewards")[4]);
            Edit("lvRewards", 0, "btnEditReward", d =>
            {
                Find<ComboBox>(d, "cbType").SelectedItem = "gold";
                Find<NumericUpDown>(d, "nudAmount").Value = 250;
                Find<CheckBox>(d, "cbHidden").Checked = true;
            });
            // Gold has no entry, so the row shows N/A there and Yes for the hidden flag.
            Assert.Equal("gold / 250 / N/A / Yes", Rows("lvRewards")[0]);
            Menu("saveToolStripMenuItem");
            var rewards = (JArray)Saved()[1]["rewards"];
            // Rewards 1 to 3 must be saved unchanged; reward 0 was replaced and reward 4 is new.
            Assert.Equal(before.Skip(1).Select(r => r.ToString()), rewards.Skip(1).Take(3).Select(r => r.ToString()));
            // Gold keeps its amount in the value slot and saves 0 as the amount.
            Assert.Equal(new JArray("gold", 250, 0, true).ToString(), rewards[0].ToString());
            Assert.Equal(new JArray("weapon", 2, 2, false).ToString(), rewards[4].ToString());
        }

        [Fact]
        public void StepsAreAddedAndEdited()
        {
            Start();
            var before = Saved()[1]["steps"];
            // Step 0 is opened and accepted unchanged, then compared with its earlier form after
            // saving.
            Edit("lvSteps", 0, "btnEditStep", null);
            Answer("OK", d =>
            {
                Find<TextBox>(d, "tbText").Text = "Slay wolves";
                Find<CheckBox>(d, "cbTracked").Checked = true;
                Find<ComboBox>(d, "cbVariable").SelectedIndex = 1;
                Find<NumericUpDown>(d, "nudMax").Value = 3;
            });
            Click("btnAddStep");
            // Variable index 1 is shown as id 2, and the added step is the third row.
            Assert.Equal("Slay wolves / Yes / 0002: Wolves Slain / 3 / No", Rows("lvSteps")[2]);
            Edit("lvSteps", 1, "btnEditStep", d => Find<TextBox>(d, "tbText").Text = "Return the cats.");
            // Changing only the text keeps step 1 untracked, so its variable, max and percentage
            // columns show N/A.
            Assert.Equal("Return the cats. / No / N/A / N/A / N/A", Rows("lvSteps")[1]);
            Menu("saveToolStripMenuItem");
            var steps = Saved()[1]["steps"];
            Assert.Equal(before[0].ToString(), steps[0].ToString());
            Assert.Equal(new JArray("Slay wolves", true, 2, 3, false).ToString(), steps[2].ToString());
        }

        [Fact]
        public void CategoriesAreAddedAndRenamed()
        {
            Start();
            Answer("OK", d => Find<TextBox>(d, "tbValue").Text = "Side");
            Click("btnCatAdd");
            Answer("OK", d => Find<TextBox>(d, "tbValue").Text = "Main");
            Click("btnCatEdit");
            // The rename acted on the first category, and the earlier add appended Side at the
            // end.
            Assert.Equal(new[] { "Main", "Gathering", "Ivalice", "Bounties", "Side" }, Items("lbCats"));
            // The quest's category combo box must list the same names in the same order.
            Assert.Equal(Items("lbCats"), Get<ComboBox>("cbCat").Items.Cast<string>());
            Assert.True(Unsaved);
        }

        [Fact]
        public void TheQuestCountGrowsAndShrinks()
        {
            Start();
            // Growing from one quest to three adds placeholder quests named <Name>.
            SetQuestCount(3);
            Assert.Equal(new[] { "0001: Cat Collector", "0002: <Name>", "0003: <Name>" }, Items("lbQuests"));
            Get<ListBox>("lbQuests").SelectedIndex = 2;
            // DataManager.quests is indexed by quest id, so the third quest is element 3. Its icon
            // is -1, and the preview's centre pixel is fully transparent.
            Assert.Equal(-1, (int)DataManager.quests[3].icon);
            Assert.Equal(0, ((Bitmap)Get<PictureBox>("pictureBox1").BackgroundImage).GetPixel(16, 16).A);
            // Shrinking back to one drops the extra quests and keeps the first quest loaded in the
            // fields.
            SetQuestCount(1);
            Assert.Equal(new[] { "0001: Cat Collector" }, Items("lbQuests"));
            Assert.Equal("Cat Collector", Get<TextBox>("tbQuestName").Text);
        }

        /// <summary>
        /// Each cell gets a distinct colour from its column and row, so column 3, row 2 gives (48,
        /// 24, 200).
        /// </summary>
        static Color IconColor(int column, int row) => Color.FromArgb(column * 16, row * 12, 200);

        [Fact]
        public void AnIconIsPickedFromTheSheet()
        {
            // Writes a 16-by-20 grid of 32-pixel cells over the sample's icon sheet before Start,
            // so the editor loads this sheet.
            using (var sheet = new Bitmap(512, 640))
            {
                using (var g = Graphics.FromImage(sheet))
                    for (int i = 0; i < 320; i++)
                        g.FillRectangle(new SolidBrush(IconColor(i % 16, i / 16)), i % 16 * 32, i / 16 * 32, 32, 32);
                sheet.Save("img/system/IconSet.png", ImageFormat.Png);
            }
            Start();
            var icon = Get<PictureBox>("pictureBox1");
            // The first quest's icon is 290, which is column 2, row 18, so the preview's centre
            // shows that cell's colour.
            Assert.Equal(IconColor(2, 18).ToArgb(), ((Bitmap)icon.BackgroundImage).GetPixel(16, 16).ToArgb());
            // The click at (101, 94) falls in column 3, row 2, which is index 2 × 16 + 3 = 35.
            Answer("OK", d => Raise(Find<PictureBox>(d, "pbIcons"), "OnMouseClick", new MouseEventArgs(MouseButtons.Left, 1, 3 * 32 + 5, 2 * 32 + 30, 0)));
            // pictureBox1 is not a Button, so its click is raised through reflection.
            Raise(icon, "OnClick", System.EventArgs.Empty);
            Assert.Equal(35, (int)DataManager.quests[1].icon);
            Assert.Equal(IconColor(3, 2).ToArgb(), ((Bitmap)icon.BackgroundImage).GetPixel(16, 16).ToArgb());
        }

        [Fact]
        public void CancelChangesNothing()
        {
            Start();
            var before = DataManager.quests.ToString();
            // button1 opens the quest count dialog and pictureBox1 opens the icon picker.
            foreach (var button in new[] { "btnAddReward", "btnEditReward", "btnAddStep", "btnEditStep", "btnCatAdd", "btnCatEdit", "button1", "pictureBox1" })
            {
                Answer("Cancel", d =>
                {
                    // Every top-level text box and number is changed, so any value that reached
                    // the data after Cancel would show in the comparison.
                    foreach (var box in d.Controls.OfType<TextBox>()) box.Text = "x";
                    foreach (var number in d.Controls.OfType<NumericUpDown>()) number.Value = 2;
                });
                if (button == "pictureBox1") Raise(Get<PictureBox>(button), "OnClick", System.EventArgs.Empty);
                else Click(button);
            }
            Assert.Equal(before, DataManager.quests.ToString());
            Assert.False(Unsaved);
        }
    }
}
