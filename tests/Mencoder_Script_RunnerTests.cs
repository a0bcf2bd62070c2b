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
                Assert.Equal(new[] { "MPEG-4", "Copy" }, form.scripts_arr.Select(s => s.Name));
                Assert.Equal(new[] { "-ovc lavc -lavcopts vcodec=mpeg4 -oac mp3lame", "-ovc copy -oac copy" }, form.scripts_arr.Select(s => s.Script_code));
            }
        }

        [Fact]
        public void Added_files_become_rows_named_without_extension()
        {
            using (Mencoder_Script_Runner form = Started())
            {
                form.AddFilesToBatch(new[] { @"C:\v\clip.avi", @"C:\my.v\clip", "clip", "clip.avi" });
                ListViewItem.ListViewSubItemCollection first = form.BatchFiles.Items[0].SubItems;
                Assert.Equal(new[] { "clip", "", "", @"C:\v\clip.avi" }, first.Cast<ListViewItem.ListViewSubItem>().Select(c => c.Text));
                Assert.Equal(new[] { "clip", "clip", "clip", "clip" }, form.BatchFiles.Items.Cast<ListViewItem>().Select(r => r.SubItems[0].Text));
            }
        }
    }
}
