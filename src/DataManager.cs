/*
 * Loads game data tables from JSON files under data/ into shared static fields, crops 32-pixel
 * icons out of one icon sheet, and creates, saves or seeds the quest list. LoadData must run
 * before the other methods, because GetIcon reads iconSet and NewQuest, Data and SaveQuests read
 * the loaded arrays. If the quest file is missing, LoadData first writes a sample and then parses
 * it as usual.
 */
using System.IO;
using System.Drawing;
using System.Windows.Forms;

using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace FenleRex
{
    public static class DataManager
    {
        public static dynamic items;
        public static dynamic weapons;
        public static dynamic armors;
        public static dynamic quests;
        public static dynamic variables;
        public static Image iconSet;

        public static void LoadData()
        {
            iconSet = Image.FromFile("img/system/IconSet.png");
            items = JArray.Parse(File.ReadAllText("data/Items.json"));
            weapons = JArray.Parse(File.ReadAllText("data/Weapons.json"));
            armors = JArray.Parse(File.ReadAllText("data/Armors.json"));
            if (!File.Exists("data/Quests.json"))
            {
                CreateQuest();
            }
            quests = JArray.Parse(File.ReadAllText("data/Quests.json"));
            // Only the "variables" property of the System.json root object is kept, not the whole
            // file.
            variables = JObject.Parse(File.ReadAllText("data/System.json"))["variables"];
        }

        public static Image GetIcon(int iconIndex)
        {
            var bitmap = new Bitmap(32, 32);
            // A negative index returns the new 32x32 bitmap with nothing drawn on it.
            if (iconIndex < 0)
            {
                return bitmap;
            }
            // The sheet holds 16 icons per row, so index 290 gives column 2 and row 18, and the
            // source rectangle starts at (64, 576).
            var sx = iconIndex % 16 * 32;
            var sy = iconIndex / 16 * 32;
            var g = Graphics.FromImage(bitmap);
            g.DrawImage(iconSet, new Rectangle(0, 0, 32, 32), new Rectangle(sx, sy, 32, 32), GraphicsUnit.Pixel);
            g.Dispose();
            return bitmap;
        }
        public static dynamic NewQuest()
        {
            dynamic quest = new JObject();
            // The id equals the array length, which is the index the quest gets if appended; in
            // the seeded file, index 0 holds the category names and the sample quest with id 1
            // sits at index 1.
            quest.id = quests.Count;
            quest.icon = -1;
            quest.name = "<Name>";
            quest.steps = new JArray();
            quest.rewards = new JArray();
            quest.cat = 0;
            quest.desc = "<Description>";

            var reward = new JArray { "item", 1, 1, false };
            var step = new JArray { "<Step>", false, 1, 1, false };
            quest.rewards.Add(reward);
            quest.steps.Add(step);

            return quest;
        }
        public static dynamic Data(string type)
        {
            switch (type)
            {
                case "item": return items;
                case "weapon": return weapons;
                case "armor": return armors;
                // Any other type string falls back to items.
                default: return items;
            }
        }

        public static void SaveQuests()
        {
            // Replaces the whole file with the in-memory array, written without indentation.
            File.WriteAllText("data/Quests.json", JsonConvert.SerializeObject(quests));
        }

        public static string CreateQuest()
        {
            var sample = @"
[
    [""Story"", ""Gathering"", ""Ivalice"", ""Bounties""],
	{
		""id"": 1,
        ""icon"": 290,
        ""cat"": 1,
		""name"": ""Cat Collector"",
		""desc"": ""Mrs. Buttersworth lost all of her cats. Can you find all five of them?"",
		""steps"": [
			[""Collect all 5 cats."", true, 1, 5, false],
			[""Talk to Mrs. Buttersworth."", false, 1, 1, false]
		],
		""rewards"": [
			[""custom"", ""Kiss from Mrs. Buttersworth"", 0, false],
			[""item"", 1, 5, false],
			[""gold"", 100, 0, false],
			[""xp"", 100, 0, false]
		]
	}
]
";
            File.WriteAllText("data/Quests.json", sample);
            // Returns the sample text encoded as a JSON string literal, not parsed data; LoadData
            // ignores this value.
            return JsonConvert.SerializeObject(sample);
        }
    }
}
