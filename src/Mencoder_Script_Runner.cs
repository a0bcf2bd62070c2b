/*
 * Builds a Windows Forms window that holds a batch of video files as list rows. Each row has a
 * display name, a preset name, mencoder arguments and the input path. Files are added through a
 * multi-select dialog. A double-click opens a ChangeScript dialog filled from the focused row. Run
 * passes each row's path and arguments to mencoder, one row after another. When the window loads,
 * presets are parsed from the Scripts user setting into scripts_arr.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace MencoderCyrorioShell
{
    public class Mencoder_Script_Runner : Form
    {
        /// <summary>
        /// Public so the tests can read and set rows directly; each row's sub-items are, in order,
        /// file name, script name, script and input path, matching the four columns.
        /// </summary>
        public System.Windows.Forms.ListView BatchFiles;
        private System.Windows.Forms.ColumnHeader col_FileName;
        private System.Windows.Forms.ColumnHeader col_ScriptName;
        private System.Windows.Forms.ColumnHeader col_Script;
        private System.Windows.Forms.ColumnHeader col_FilePath;
        private System.Windows.Forms.Button AddFiles;
        private System.Windows.Forms.Button Run;
        /// <summary>
        /// Filled by the Load handler, one Script per stored preset in setting order.
        /// </summary>
        public List<Script> scripts_arr = new List<Script>();

        public Mencoder_Script_Runner()
        {
            InitializeComponent();
        }

        private void AddFiles_Click(object sender, EventArgs e)
        {
            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Multiselect = true;
            if (dialog.ShowDialog(this) == DialogResult.OK) { AddFilesToBatch(dialog.FileNames); }
        }

        internal void AddFilesToBatch(String[] paths)
        {
            foreach (String path in paths)
            {
                Item_To_Encode item = new Item_To_Encode();
                item.setFilePathAndFileName_MissingExtension(path);
                // This sub-item order fixes the indexes that the double-click and Run handlers
                // read back.
                this.BatchFiles.Items.Add(new ListViewItem(new String[] { item.getfileName_MissingExtension(), item.getScriptName(), item.getScript(), item.getFilePath() }));
            }
        }

        private void BatchFiles_DoubleClick(object sender, EventArgs e)
        {
            // The using block disposes the dialog once the modal ShowDialog call returns.
            using (ChangeScript change = new ChangeScript())
            {
                change.txt_FileName.Text = this.BatchFiles.FocusedItem.SubItems[0].Text;
                change.txt_ScriptName.Text = this.BatchFiles.FocusedItem.SubItems[1].Text;
                change.txt_Script.Text = this.BatchFiles.FocusedItem.SubItems[2].Text;
                change.txt_FilePath.Text = this.BatchFiles.FocusedItem.SubItems[3].Text;
                change.ShowDialog(this);
            }
        }

        /// <summary>
        /// Runs mencoder over each row in order, writing the row's file name plus ".avi" in the
        /// input's folder, and waits for each run to end before the next.
        /// </summary>
        private void Run_Click(object sender, EventArgs e)
        {
            foreach (ListViewItem row in this.BatchFiles.Items)
            {
                // Rebuilds the item from the cell texts, so any edits made in the list are what
                // gets encoded.
                Item_To_Encode item = new Item_To_Encode(row.SubItems[0].Text, row.SubItems[1].Text, row.SubItems[2].Text, row.SubItems[3].Text);
                // For example, input C:\tmp\first_input.yuv in a row named first gives
                // C:\tmp\first.avi.
                String output = Path.Combine(Path.GetDirectoryName(item.getFilePath()), item.getfileName_MissingExtension() + ".avi");
                // Both paths are quoted so they survive spaces, while the script cell is inserted
                // unquoted so mencoder sees its separate options.
                ProcessStartInfo start = new ProcessStartInfo("mencoder", "\"" + item.getFilePath() + "\" " + item.getScript() + " -o \"" + output + "\"");
                start.UseShellExecute = false;
                using (Process mencoder = Process.Start(start)) { mencoder.WaitForExit(); }
            }
        }

        private System.ComponentModel.IContainer components;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        private void InitializeComponent()
        {
            this.BatchFiles = new System.Windows.Forms.ListView();
            this.col_FileName = new System.Windows.Forms.ColumnHeader();
            this.col_ScriptName = new System.Windows.Forms.ColumnHeader();
            this.col_Script = new System.Windows.Forms.ColumnHeader();
            this.col_FilePath = new System.Windows.Forms.ColumnHeader();
            this.AddFiles = new System.Windows.Forms.Button();
            this.Run = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // BatchFiles
            // 
            this.BatchFiles.BackColor = System.Drawing.SystemColors.InfoText;
            this.BatchFiles.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.col_FileName,
            this.col_ScriptName,
            this.col_Script,
            this.col_FilePath});
            this.BatchFiles.ForeColor = System.Drawing.Color.LimeGreen;
            this.BatchFiles.FullRowSelect = true;
            this.BatchFiles.Location = new System.Drawing.Point(12, 12);
            this.BatchFiles.Name = "BatchFiles";
            this.BatchFiles.Size = new System.Drawing.Size(723, 238);
            this.BatchFiles.TabIndex = 0;
            this.BatchFiles.UseCompatibleStateImageBehavior = false;
            this.BatchFiles.View = System.Windows.Forms.View.Details;
            this.BatchFiles.DoubleClick += new System.EventHandler(this.BatchFiles_DoubleClick);
            // 
            // col_FileName
            // 
            this.col_FileName.Text = "File Name";
            this.col_FileName.Width = 150;
            // 
            // col_ScriptName
            // 
            this.col_ScriptName.Text = "Script Name";
            this.col_ScriptName.Width = 100;
            // 
            // col_Script
            // 
            this.col_Script.Text = "Script";
            this.col_Script.Width = 250;
            // 
            // col_FilePath
            // 
            this.col_FilePath.Text = "File Path";
            this.col_FilePath.Width = 200;
            // 
            // AddFiles
            // 
            this.AddFiles.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.AddFiles.Location = new System.Drawing.Point(12, 256);
            this.AddFiles.Name = "AddFiles";
            this.AddFiles.Size = new System.Drawing.Size(82, 24);
            this.AddFiles.TabIndex = 1;
            this.AddFiles.Text = "Add Files";
            this.AddFiles.UseVisualStyleBackColor = true;
            this.AddFiles.Click += new System.EventHandler(this.AddFiles_Click);
            // 
            // Run
            // 
            this.Run.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.Run.Location = new System.Drawing.Point(653, 256);
            this.Run.Name = "Run";
            this.Run.Size = new System.Drawing.Size(82, 24);
            this.Run.TabIndex = 2;
            this.Run.Text = "Run";
            this.Run.UseVisualStyleBackColor = true;
            this.Run.Click += new System.EventHandler(this.Run_Click);
            // 
            // Mencoder_Script_Runner
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(747, 292);
            this.Controls.Add(this.Run);
            this.Controls.Add(this.AddFiles);
            this.Controls.Add(this.BatchFiles);
            this.Name = "Mencoder_Script_Runner";
            this.Text = "Mencoder Script Runner";
            this.Load += new System.EventHandler(this.Mencoder_Script_Runner_Load);
            this.ResumeLayout(false);

        }
        /// <summary>
        /// Runs only when the window is first shown, so a form that was only constructed keeps an
        /// empty scripts_arr.
        /// </summary>
        private void Mencoder_Script_Runner_Load(object sender, EventArgs e)
        {
            // Same format as ChangeScript_Load_1 reads: entries joined by "|||", each a name and
            // code joined by "||".
            foreach (String str in Properties.Settings.Default.Scripts.Split(new String[] { "|||" }, StringSplitOptions.RemoveEmptyEntries))
            {
                // Splitting on the outer separator first keeps the inner one intact; None keeps an
                // empty name, so "||-ovc copy" gives name "" and code "-ovc copy".
                String[] parts = str.Split(new String[] { "||" }, StringSplitOptions.None);
                Script s = new Script();
                s.Name = parts[0];
                // An entry without the inner separator, such as "Bare", gets empty code instead of
                // indexing past the array.
                s.Script_code = parts.Length > 1 ? parts[1] : "";
                this.scripts_arr.Add(s);
            }
        }
    }
}
