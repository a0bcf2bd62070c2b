/*
 * xUnit tests that drive a shown Mencoder_Script_Runner directly. They cover preset parsing from
 * the Scripts setting, rows built from added paths, editing a row through ChangeScript, and real
 * mencoder runs. ShowDialog blocks, so dialog tests start a WinForms timer before raising the
 * double-click; its ticks, pumped by the modal loop, find the dialog and act on it. Tests that
 * change the setting restore the saved value afterwards. The Run test needs a mencoder executable
 * that can be started by name.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace MencoderCyrorioShell.Tests
{
    public class Mencoder_Script_RunnerTests
    {
        /// <summary>
        /// Show raises Load, which is what fills scripts_arr; a form that is only constructed would
        /// leave it empty.
        /// </summary>
        static Mencoder_Script_Runner Started()
        {
            Mencoder_Script_Runner form = new Mencoder_Script_Runner();
            form.Show();
            return form;
        }

        [Fact]
        public void Start_loads_one_script_per_preset_of_the_setting()
        {
            using (Mencoder_Script_Runner form = Started())
            {
                // Relies on the setting holding its default value, which stores MPEG-4 before
                // Copy.
                Assert.Equal(new[] { "MPEG-4", "Copy" }, form.scripts_arr.Select(s => s.Name));
                Assert.Equal(new[] { "-ovc lavc -lavcopts vcodec=mpeg4 -oac mp3lame", "-ovc copy -oac copy" }, form.scripts_arr.Select(s => s.Script_code));
            }
        }

        [Fact]
        public void Added_files_become_rows_named_without_extension()
        {
            using (Mencoder_Script_Runner form = Started())
            {
                // A full path, a folder containing a dot, a bare name and a name with an extension
                // should all display as clip.
                form.AddFilesToBatch(new[] { @"C:\v\clip.avi", @"C:\my.v\clip", "clip", "clip.avi" });
                // A new row starts with an empty script name and script, and keeps the path
                // exactly as given.
                Assert.Equal(new[] { "clip", "", "", @"C:\v\clip.avi" }, Row(form, 0));
                Assert.Equal(new[] { "clip", "clip", "clip", "clip" }, form.BatchFiles.Items.Cast<ListViewItem>().Select(r => r.SubItems[0].Text));
            }
        }

        // Double-clicks the focused row and, once its ChangeScript is up, hands it to act.
        static void OpenFocusedRow(Mencoder_Script_Runner form, Action<ChangeScript> act)
        {
            // A Windows Forms timer ticks on the UI thread, so it keeps firing inside the dialog's
            // modal message loop.
            Timer timer = new Timer { Interval = 50 };
            timer.Tick += (sender, e) =>
            {
                ChangeScript change = Application.OpenForms.OfType<ChangeScript>().FirstOrDefault();
                // The dialog is not open yet on early ticks, so the timer retries every 50 ms.
                if (change == null) { return; }
                // Stopping before act runs means act runs only once, even if it pumps messages
                // itself.
                timer.Stop();
                try { act(change); }
                finally { if (change.Visible) { change.Close(); } }
            };
            timer.Start();
            // OnDoubleClick is protected, so reflection raises it as a user double-click would;
            // the call returns only after the dialog has closed.
            typeof(Control).GetMethod("OnDoubleClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(form.BatchFiles, new object[] { EventArgs.Empty });
            timer.Dispose();
        }

        [Fact]
        public void Picked_preset_and_new_name_go_back_into_the_focused_row_only()
        {
            using (Mencoder_Script_Runner form = Started())
            {
                form.AddFilesToBatch(new[] { @"C:\v\one.avi", @"C:\v\two.avi" });
                // The handler reads FocusedItem, so the second row is chosen to show the first row
                // stays untouched.
                form.BatchFiles.FocusedItem = form.BatchFiles.Items[1];
                String[] opened = null;
                OpenFocusedRow(form, change =>
                {
                    // Captures the boxes before any edit, to check what the dialog was filled
                    // with.
                    opened = new[] { change.txt_FileName.Text, change.txt_ScriptName.Text, change.txt_Script.Text, change.txt_FilePath.Text };
                    change.txt_FileName.Text = "renamed";
                    ComboBox combo = (ComboBox)change.Controls["comboBox1"];
                    combo.SelectedIndex = 1;
                    // Raises DropDownClosed as if the user closed the list after picking index 1,
                    // the Copy preset.
                    typeof(ComboBox).GetMethod("OnDropDownClosed", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(combo, new object[] { EventArgs.Empty });
                    ((Button)change.Controls["Ok"]).PerformClick();
                });
                Assert.Equal(new[] { "two", "", "", @"C:\v\two.avi" }, opened);
                // Ok should write back the new name and the chosen preset's name and code, while
                // the path stays the same.
                Assert.Equal(new[] { "renamed", "Copy", "-ovc copy -oac copy", @"C:\v\two.avi" }, Row(form, 1));
                Assert.Equal(new[] { "one", "", "", @"C:\v\one.avi" }, Row(form, 0));
                // ShowDialog disables its owner while it is open, so this checks the owner is
                // usable again afterwards.
                Assert.True(form.Enabled);
            }
        }

        // Runs act with the Scripts setting set to value, then puts the saved setting back.
        static void WithScripts(String value, Action act)
        {
            String saved = Properties.Settings.Default.Scripts;
            // The form must be created inside act so that its Load reads the temporary value.
            Properties.Settings.Default.Scripts = value;
            try { act(); }
            finally { Properties.Settings.Default.Scripts = saved; }
        }

        [Fact]
        public void Blank_setting_lists_no_preset_and_Ok_writes_the_boxes_back()
        {
            // Splitting an empty string with RemoveEmptyEntries yields no entries, so no presets
            // are loaded.
            WithScripts("", () =>
            {
                using (Mencoder_Script_Runner form = Started())
                {
                    form.AddFilesToBatch(new[] { @"C:\v\one.avi" });
                    form.BatchFiles.Items[0].SubItems[1].Text = "MPEG-4";
                    form.BatchFiles.FocusedItem = form.BatchFiles.Items[0];
                    ComboBox combo = null;
                    OpenFocusedRow(form, change =>
                    {
                        combo = (ComboBox)change.Controls["comboBox1"];
                        Assert.Empty(combo.Items);
                        Assert.Equal("", combo.Text);
                        change.txt_Script.Text = "-ovc copy";
                        ((Button)change.Controls["Ok"]).PerformClick();
                    });
                    Assert.NotNull(combo);
                    Assert.Equal(new[] { "one", "MPEG-4", "-ovc copy", @"C:\v\one.avi" }, Row(form, 0));
                }
            });
        }

        [Fact]
        public void Presets_with_an_empty_name_or_code_or_no_separator_still_load_in_both_windows()
        {
            // Traced: "||-ovc copy" gives name "" with code "-ovc copy", "Bare" gives empty code,
            // and "Nothing||" gives empty code from its trailing empty part.
            WithScripts("||-ovc copy|||Bare|||Nothing||", () =>
            {
                using (Mencoder_Script_Runner form = Started())
                {
                    Assert.Equal(new[] { "", "Bare", "Nothing" }, form.scripts_arr.Select(s => s.Name));
                    Assert.Equal(new[] { "-ovc copy", "", "" }, form.scripts_arr.Select(s => s.Script_code));
                    form.AddFilesToBatch(new[] { @"C:\v\one.avi" });
                    form.BatchFiles.FocusedItem = form.BatchFiles.Items[0];
                    object[] listed = null;
                    OpenFocusedRow(form, change => listed = ((ComboBox)change.Controls["comboBox1"]).Items.Cast<object>().ToArray());
                    Assert.Equal(new object[] { "", "Bare", "Nothing" }, listed);
                }
            });
        }

        [Fact]
        public void Run_encodes_each_row_into_its_named_avi_beside_the_input()
        {
            // A random folder under the temp path keeps runs from colliding and is removed in the
            // finally block.
            String folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(folder);
            try
            {
                using (Mencoder_Script_Runner form = Started())
                {
                    String[] names = { "first", "second" };
                    foreach (String name in names)
                    {
                        String input = Path.Combine(folder, name + "_input.yuv");
                        File.WriteAllBytes(input, new byte[0]);
                        form.AddFilesToBatch(new[] { input });
                        ListViewItem row = form.BatchFiles.Items[form.BatchFiles.Items.Count - 1];
                        // Renaming the row makes the output first.avi, distinct from the
                        // first_input.yuv input.
                        row.SubItems[0].Text = name;
                        row.SubItems[2].Text = "-demuxer rawvideo -rawvideo w=32:h=32 -ovc lavc -nosound";
                    }
                    ((Button)form.Controls["Run"]).PerformClick();
                    foreach (String name in names)
                    {
                        FileInfo output = new FileInfo(Path.Combine(folder, name + ".avi"));
                        Assert.True(output.Exists && output.Length > 0, output.FullName);
                    }
                }
            }
            finally { Directory.Delete(folder, true); }
        }

        static String[] Row(Mencoder_Script_Runner form, int index)
        {
            // Returns every cell's text in column order, which keeps row comparisons to a single
            // array.
            return form.BatchFiles.Items[index].SubItems.Cast<ListViewItem.ListViewSubItem>().Select(c => c.Text).ToArray();
        }
    }
}
