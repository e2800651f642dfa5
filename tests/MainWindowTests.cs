/*
 * Exercises the quest editor window end to end through helpers inherited from Editor. Each test
 * calls Start, drives controls found by name through Get, Click and Menu, then checks shown text
 * through Items and Rows and written quest data through Saved. Dialog replies are set with Answer
 * before the action that raises the dialog, and shown texts collect in messages, so Answer must
 * come before the triggering call. Unsaved reports whether edits are pending since the last save.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace FenleRex.Tests
{
    /// <summary>
    /// xUnit builds a new instance for each Fact, so each test starts from its own Editor state.
    /// </summary>
    public class MainWindowTests : Editor
    {
        [Fact]
        public void StartListsTheSampleAndWritesIt()
        {
            Start();
            // The sample holds a single quest, listed with its number padded to four digits, then
            // its name.
            Assert.Equal(new[] { "0001: Cat Collector" }, Items("lbQuests"));
            Assert.Equal(new[] { "Story", "Gathering", "Ivalice", "Bounties" }, Items("lbCats"));
            // Saved holds two entries for the one sample quest (see NewResetsToTheSample), and the
            // quest sits at index 1.
            Assert.Equal("Cat Collector", (string)Saved()[1]["name"]);
        }

        [Fact]
        public void StartWithoutAGameFileNamesItAndCloses()
        {
            // With one game data file gone, startup names only that file, disposes the form and
            // writes no Quests.json.
            File.Delete("data/Weapons.json");
            // The reply is queued before Start because the missing-file message is raised during
            // startup.
            Answer("OK");
            Start();
            Assert.Single(messages);
            Assert.Contains("data/Weapons.json", messages[0]);
            Assert.DoesNotContain("data/Items.json", messages[0]);
            Assert.True(form.IsDisposed);
            Assert.False(File.Exists("data/Quests.json"));
        }

        [Fact]
        public void SelectingAQuestShowsIt()
        {
            Start();
            // The second quest carries the placeholder name and one step, as the next asserts
            // show.
            SetQuestCount(2);
            Get<ListBox>("lbQuests").SelectedIndex = 1;
            Assert.Equal("<Name>", Get<TextBox>("tbQuestName").Text);
            Assert.Single(Rows("lvSteps"));
            // A cleared list leaves no selection; the shown quest stays the one edited.
            Get<ListBox>("lbQuests").SelectedIndex = -1;
            Get<TextBox>("tbQuestName").Text = "Second";
            // With no selection, the rename still lands on the second entry, the quest last shown.
            Assert.Equal("0002: Second", Items("lbQuests")[1]);
            Get<ListBox>("lbQuests").SelectedIndex = 0;
            Assert.Equal("Cat Collector", Get<TextBox>("tbQuestName").Text);
            Assert.StartsWith("Mrs. Buttersworth lost", Get<TextBox>("tbQuestDescription").Text);
            Assert.Equal("Gathering", Get<ComboBox>("cbCat").Text);
            // Step columns are joined with " / ", and N/A fills columns that do not apply to a
            // step.
            Assert.Equal(new[] { "Collect all 5 cats. / Yes / 0001: Cats Found / 5 / No", "Talk to Mrs. Buttersworth. / No / N/A / N/A / N/A" }, Rows("lvSteps"));
            Assert.Equal(new[] { "custom / Kiss from Mrs. Buttersworth / N/A / No", "item / 5 / 0001: Potion / No", "gold / 100 / N/A / No", "xp / 100 / N/A / No" }, Rows("lvRewards"));
        }

        [Fact]
        public void EditingTheQuestMarksUnsaved()
        {
            Start();
            Get<TextBox>("tbQuestName").Text = "Dog";
            // Two edits in a row still leave a single entry, renamed in place.
            Get<TextBox>("tbQuestName").Text = "Dog Walker";
            Assert.Equal(new[] { "0001: Dog Walker" }, Items("lbQuests"));
            Assert.True(Unsaved);
            // Saving between edits clears Unsaved, so each later assert shows that this one kind
            // of edit alone marks the quest unsaved.
            Menu("saveToolStripMenuItem");
            Get<TextBox>("tbQuestDescription").Text = "Walk the dogs.";
            Assert.True(Unsaved);
            Menu("saveToolStripMenuItem");
            Get<ComboBox>("cbCat").SelectedIndex = 3;
            Assert.True(Unsaved);
            Menu("saveToolStripMenuItem");
            var quest = Saved()[1];
            // The category is stored as its index, so 3 means the fourth category, Bounties.
            Assert.Equal(new object[] { "Dog Walker", "Walk the dogs.", 3 }, new object[] { (string)quest["name"], (string)quest["desc"], (int)quest["cat"] });
        }

        [Fact]
        public void StepsMoveUpAndDownAndStepsAndRewardsAreRemoved()
        {
            Start();
            // The first Down moves the first step below the second, and a second Down on the
            // bottom step changes nothing.
            Click("btnDown");
            Assert.StartsWith("Talk to", Rows("lvSteps")[0]);
            Click("btnDown");
            Assert.StartsWith("Talk to", Rows("lvSteps")[0]);
            Click("btnUp");
            Assert.StartsWith("Collect", Rows("lvSteps")[0]);
            Click("btnRemoveStep");
            Assert.Equal(new[] { "Talk to Mrs. Buttersworth. / No / N/A / N/A / N/A" }, Rows("lvSteps"));
            // Removal acts on the focused reward, here the third row, the gold reward.
            Get<ListView>("lvRewards").Items[2].Focused = true;
            Click("btnRemoveReward");
            Assert.Equal(new[] { "custom", "item", "xp" }, System.Array.ConvertAll(Rows("lvRewards"), r => r.Split(' ')[0]));
            Assert.True(Unsaved);
        }

        [Fact]
        public void RemovingCategoriesKeepsQuestsInTheirsAndRefusesTheLast()
        {
            Start();
            // After one removal the quest still shows Gathering, and once only Bounties is left
            // the quest shows Bounties.
            Click("btnCatRemove");
            Assert.Equal("Gathering", Get<ComboBox>("cbCat").Text);
            for (int i = 0; i < 2; i++) Click("btnCatRemove");
            Assert.Equal(new[] { "Bounties" }, Items("lbCats"));
            // Removing the last category is refused with a message, so its reply is queued first.
            Answer("OK");
            Click("btnCatRemove");
            Assert.Equal(new[] { "You have to have at least one category" }, messages.ToArray());
            Assert.Equal(new[] { "Bounties" }, Items("lbCats"));
            Assert.Equal("Bounties", Get<ComboBox>("cbCat").Text);
        }

        [Fact]
        public void NewResetsToTheSample()
        {
            Start();
            SetQuestCount(2);
            Get<ListBox>("lbQuests").SelectedIndex = 1;
            Click("btnCatRemove");
            // The Yes reply answers the prompt New raises for the pending changes, after which New
            // restores and writes the sample.
            Answer("Yes");
            Menu("newToolStripMenuItem");
            Assert.Equal(new[] { "0001: Cat Collector" }, Items("lbQuests"));
            Assert.Equal(4, Items("lbCats").Length);
            Assert.Equal(2, Saved().Count);
            Assert.False(Unsaved);
        }

        [Fact]
        public void ClosingWithUnsavedChangesAsks()
        {
            Start();
            Get<TextBox>("tbQuestName").Text = "Lost Cats";
            // Cancel on the exit prompt keeps the form open, and the later Yes saves the pending
            // name before disposing, giving two prompts in all.
            Answer("Cancel");
            Menu("exitToolStripMenuItem");
            Assert.False(form.IsDisposed);
            Answer("Yes");
            form.Close();
            Assert.Equal(2, messages.Count);
            Assert.True(form.IsDisposed);
            Assert.Equal("Lost Cats", (string)Saved()[1]["name"]);
        }

        [Fact]
        public void AboutOpensAndOKClosesIt()
        {
            Start();
            string title = null;
            // Answer also takes a callback that is given the dialog, used here to read the About
            // label before OK closes it.
            Answer("OK", d => title = d.Controls.Find("lblName", true)[0].Text);
            Menu("aboutToolStripMenuItem");
            Assert.Equal("Quest Editor", title);
            Assert.DoesNotContain(Application.OpenForms.Cast<Form>(), f => f is About);
        }
    }
}
