/*
 * Base class for the UI tests, run one at a time because they share the working directory and the
 * UI thread. The constructor copies the built sample folder into a fresh temp directory and makes
 * it current, so Form1 reads and writes its game files there. Dispose restores the directory,
 * deletes the copy and fails the test if a UI handler threw. Answer arms a timer that finds the
 * open modal form, fills it and clicks a named button. Other helpers find controls, click, raise
 * protected events and read rows, items and the saved quest file.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Newtonsoft.Json.Linq;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace FenleRex.Tests
{
    // Drives the real Form1, shown, in a fresh copy of sample/ as the game folder.
    public abstract class Editor : IDisposable
    {
        readonly string home = Directory.GetCurrentDirectory();
        /// <summary>
        /// Each test gets its own folder, so copies never collide.
        /// </summary>
        readonly string game = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
        protected Form1 form;
        protected readonly List<string> messages = new List<string>();
        readonly List<Exception> errors = new List<Exception>();
        /// <summary>
        /// A WinForms timer ticks on the UI thread, whose message loop keeps running inside
        /// ShowDialog, so Tick can reach a dialog while the click that opened it is still waiting.
        /// </summary>
        readonly System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer { Interval = 50 };
        /// <summary>
        /// This holds only the latest Answer; a second call before a dialog opens replaces the
        /// first.
        /// </summary>
        Action<Form> answer;

        protected Editor()
        {
            var sample = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "sample");
            foreach (var file in Directory.GetFiles(sample, "*", SearchOption.AllDirectories))
            {
                // The path stays relative to sample, so sample/data/Quests.json is copied to
                // data/Quests.json under the game folder.
                var copy = game + file.Substring(sample.Length);
                Directory.CreateDirectory(Path.GetDirectoryName(copy));
                File.Copy(file, copy);
            }
            Directory.SetCurrentDirectory(game);
            timer.Tick += Tick;
            // The handler is subscribed before Start, so exceptions thrown while Form1 loads are
            // collected too.
            Application.ThreadException += Failed;
        }

        protected void Start()
        {
            form = new Form1();
            form.Show();
            // Lets Form1 handle its pending load and paint messages before the test touches it.
            Application.DoEvents();
        }

        public void Dispose()
        {
            timer.Dispose();
            Application.ThreadException -= Failed;
            // form is null when a test never called Start.
            form?.Dispose();
            Directory.SetCurrentDirectory(home);
            // This must run after the directory change, because Windows will not delete the
            // current directory.
            Directory.Delete(game, true);
            // WinForms hands an exception in a handler to ThreadException instead of the caller.
            Assert.Empty(errors);
        }

        void Failed(object sender, ThreadExceptionEventArgs e) => errors.Add(e.Exception);

        /// <summary>
        /// Reads Form1's private changesMade flag through reflection.
        /// </summary>
        protected bool Unsaved => (bool)typeof(Form1).GetField("changesMade", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);

        /// <summary>
        /// Searches nested controls and takes the first match; a name with no match throws
        /// IndexOutOfRangeException.
        /// </summary>
        protected static T Find<T>(Control root, string name) where T : Control => (T)root.Controls.Find(name, true)[0];

        protected T Get<T>(string name) where T : Control => Find<T>(form, name);

        protected void Click(string name) => Get<Button>(name).PerformClick();

        /// <summary>
        /// Searches each top-level menu and its direct drop-down items, but not deeper submenus.
        /// </summary>
        protected void Menu(string name) => form.MainMenuStrip.Items.Cast<ToolStripMenuItem>()
            .SelectMany(m => m.DropDownItems.Cast<ToolStripItem>().Concat(new[] { m })).First(i => i.Name == name).PerformClick();

        /// <summary>
        /// Invokes one of Control's protected On methods, such as OnClick, for controls that have
        /// no PerformClick.
        /// </summary>
        protected void Raise(Control control, string method, EventArgs e) =>
            typeof(Control).GetMethod(method, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { e });

        // Answers the next dialog or message box from a timer: fill sets its controls, then the button is clicked.
        protected void Answer(string button, Action<Form> fill = null)
        {
            answer = dialog =>
            {
                // When the dialog type has a private msgbox_text field, its text is recorded in
                // messages.
                var text = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                if (text != null) messages.Add((string)text.GetValue(dialog));
                fill?.Invoke(dialog);
                // Matches the caption with & mnemonics removed, so "&OK" matches OK.
                dialog.Controls.OfType<Button>().First(b => b.Text.Replace("&", "") == button).PerformClick();
            };
            timer.Start();
        }

        void Tick(object sender, EventArgs e)
        {
            // The last open modal form is the newest dialog. Until one appears, each tick returns
            // and the timer keeps running.
            var dialog = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Modal);
            if (dialog == null) return;
            // The timer is stopped before answering so the same answer cannot fire twice.
            timer.Stop();
            answer(dialog);
        }

        /// <summary>
        /// Each row's subitems are joined with " / ", the format the tests' expected strings use.
        /// </summary>
        protected string[] Rows(string listView) => Get<ListView>(listView).Items.Cast<ListViewItem>()
            .Select(i => string.Join(" / ", i.SubItems.Cast<ListViewItem.ListViewSubItem>().Select(s => s.Text))).ToArray();

        protected string[] Items(string listBox) => Get<ListBox>(listBox).Items.Cast<object>().Select(o => o.ToString()).ToArray();

        /// <summary>
        /// Reads the quest file relative to the working directory, which is the game copy.
        /// </summary>
        protected static JArray Saved() => JArray.Parse(File.ReadAllText("data/Quests.json"));

        protected void SetQuestCount(int count)
        {
            Answer("OK", d => Find<NumericUpDown>(d, "nudSize").Value = count);
            // button1 opens the quest count dialog that the queued answer fills.
            Click("button1");
        }
    }
}
