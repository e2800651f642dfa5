/*
 * Gates the editor window's startup on a set of project files. When the form loads, it checks each
 * required data and image path against the current working directory. If any path is absent, it
 * lists them in an error dialog and closes the form. Only when every path exists does it call
 * DataManager.LoadData and then RefreshQuests, so data is loaded before the quest list is
 * refreshed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Windows.Forms;
using System.IO;

namespace FenleRex {
    public partial class Form1 : Form {
        private int questIndex;
        private bool changesMade;
        private IContainer components;
        private ListBox lbQuests;
        private Button button1;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem fileToolStripMenuItem;
        private Label lblQuests;
        private ListBox lbCats;
        private Label lblCats;
        private ToolStripMenuItem saveToolStripMenuItem;
        private Button btnCatAdd;
        private Button btnCatRemove;
        private Button btnCatEdit;
        private ToolStripMenuItem newToolStripMenuItem;
        private ToolStripMenuItem exitToolStripMenuItem;
        private GroupBox gbSteps;
        private Button btnDown;
        private Button btnUp;
        private Button btnEditStep;
        private Button btnRemoveStep;
        private ListView lvSteps;
        private ColumnHeader chStep;
        private ColumnHeader chProgress;
        private ColumnHeader chVariable;
        private ColumnHeader chMax;
        private ColumnHeader chShowPercentage;
        private Button btnAddStep;
        private GroupBox gbInfo;
        private ComboBox cbCat;
        private Label lblCat;
        private PictureBox pictureBox1;
        private Label label3;
        private TextBox tbQuestDescription;
        private Label label1;
        private Label label2;
        private TextBox tbQuestName;
        private GroupBox gbRewards;
        private Button btnEditReward;
        private Button btnRemoveReward;
        private ListView lvRewards;
        private ColumnHeader chRewardType;
        private ColumnHeader chRewardAmount;
        private ColumnHeader chItemID;
        private ColumnHeader chRewardHidden;
        private Button btnAddReward;
        private ToolStripMenuItem aboutToolStripMenuItem;

        public Form1() {
            // InitializeComponent runs in the constructor, so the controls exist before the Load
            // handler uses them.
            InitializeComponent();
        }

        private void Form1_Load(object sender, EventArgs e)
        {
            // These paths are relative, so they resolve against the process's working directory,
            // not the executable's folder. If the program is launched from another directory, all
            // five paths count as missing.
            var needed = new[] { "data/Items.json", "data/Weapons.json", "data/Armors.json", "data/System.json", "img/system/IconSet.png" };
            var missing = new List<string>();
            foreach(string path in needed)
            {
                if (!File.Exists(path))
                {
                    missing.Add(path);
                    continue;
                }
            }

            // All missing paths are collected before reporting, so the dialog names every one of
            // them at once rather than stopping at the first.
            if(missing.Count > 0)
            {
                string s = "This program needs to be ran from your project's root directory. The following files needed are missing:\r\n\r\n";
                foreach(var item in missing)
                {
                    s += item + "\r\n";
                }
                MessageBox.Show(s, "Error");
                // Closing the form and returning here keeps DataManager.LoadData from running when
                // required files are absent.
                this.Close();
                return;
            }
            
            DataManager.LoadData();
            RefreshQuests();
        }
    }
}
