/*
 * Lets the user edit one queued row of the owner form's BatchFiles list. On load, the combo box is
 * filled with script names parsed from the Scripts setting and shows the current script name.
 * Closing the drop-down looks up the chosen name in the owner's scripts_arr and copies that
 * script's name and code into the text boxes. Ok writes the four text boxes back into the focused
 * row and closes. The owner must be a Mencoder_Script_Runner with a focused item, and the public
 * text boxes must be filled before the form loads.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace MencoderCyrorioShell
{
    public class ChangeScript : Form
    {
        private System.Windows.Forms.Button Ok;
        private System.Windows.Forms.ComboBox comboBox1;
        public System.Windows.Forms.TextBox txt_FileName;
        public System.Windows.Forms.TextBox txt_FilePath;
        public System.Windows.Forms.TextBox txt_ScriptName;
        public System.Windows.Forms.TextBox txt_Script;
        private System.Windows.Forms.Label lbl_File_Name;
        private System.Windows.Forms.Label lbl_File_Path;
        private System.Windows.Forms.Label lbl_Script_Name;
        private System.Windows.Forms.Label lbl_Script;

        public ChangeScript()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Copies into subitems 0 to 3 of the focused row, in order: file name, script name, script
        /// code, file path. Owner and FocusedItem are read again for each line, so they must not
        /// change while this runs.
        /// </summary>
        private void Ok_Click(object sender, EventArgs e)
        {
            ((Mencoder_Script_Runner)this.Owner).BatchFiles.Items[((Mencoder_Script_Runner)this.Owner).BatchFiles.FocusedItem.Index].SubItems[0].Text = txt_FileName.Text;
            ((Mencoder_Script_Runner)this.Owner).BatchFiles.Items[((Mencoder_Script_Runner)this.Owner).BatchFiles.FocusedItem.Index].SubItems[1].Text = txt_ScriptName.Text;
            ((Mencoder_Script_Runner)this.Owner).BatchFiles.Items[((Mencoder_Script_Runner)this.Owner).BatchFiles.FocusedItem.Index].SubItems[2].Text = txt_Script.Text;
            ((Mencoder_Script_Runner)this.Owner).BatchFiles.Items[((Mencoder_Script_Runner)this.Owner).BatchFiles.FocusedItem.Index].SubItems[3].Text = txt_FilePath.Text;
            this.Close();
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
            this.Ok = new System.Windows.Forms.Button();
            this.lbl_File_Name = new System.Windows.Forms.Label();
            this.lbl_File_Path = new System.Windows.Forms.Label();
            this.lbl_Script_Name = new System.Windows.Forms.Label();
            this.lbl_Script = new System.Windows.Forms.Label();
            this.comboBox1 = new System.Windows.Forms.ComboBox();
            this.txt_FileName = new System.Windows.Forms.TextBox();
            this.txt_FilePath = new System.Windows.Forms.TextBox();
            this.txt_ScriptName = new System.Windows.Forms.TextBox();
            this.txt_Script = new System.Windows.Forms.TextBox();
            this.SuspendLayout();
            // 
            // Ok
            // 
            this.Ok.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.Ok.Location = new System.Drawing.Point(331, 262);
            this.Ok.Name = "Ok";
            this.Ok.Size = new System.Drawing.Size(82, 24);
            this.Ok.TabIndex = 0;
            this.Ok.Text = "Ok";
            this.Ok.UseVisualStyleBackColor = true;
            this.Ok.Click += new System.EventHandler(this.Ok_Click);
            // 
            // lbl_File_Name
            // 
            this.lbl_File_Name.AutoSize = true;
            this.lbl_File_Name.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lbl_File_Name.Location = new System.Drawing.Point(11, 42);
            this.lbl_File_Name.Name = "lbl_File_Name";
            this.lbl_File_Name.Size = new System.Drawing.Size(57, 13);
            this.lbl_File_Name.TabIndex = 1;
            this.lbl_File_Name.Text = "File Name:";
            this.lbl_File_Name.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbl_File_Path
            // 
            this.lbl_File_Path.AutoSize = true;
            this.lbl_File_Path.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lbl_File_Path.Location = new System.Drawing.Point(11, 100);
            this.lbl_File_Path.Name = "lbl_File_Path";
            this.lbl_File_Path.Size = new System.Drawing.Size(51, 13);
            this.lbl_File_Path.TabIndex = 2;
            this.lbl_File_Path.Text = "File Path:";
            this.lbl_File_Path.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbl_Script_Name
            // 
            this.lbl_Script_Name.AutoSize = true;
            this.lbl_Script_Name.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lbl_Script_Name.Location = new System.Drawing.Point(11, 156);
            this.lbl_Script_Name.Name = "lbl_Script_Name";
            this.lbl_Script_Name.Size = new System.Drawing.Size(68, 13);
            this.lbl_Script_Name.TabIndex = 3;
            this.lbl_Script_Name.Text = "Script Name:";
            this.lbl_Script_Name.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // lbl_Script
            // 
            this.lbl_Script.AutoSize = true;
            this.lbl_Script.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.lbl_Script.Location = new System.Drawing.Point(11, 208);
            this.lbl_Script.Name = "lbl_Script";
            this.lbl_Script.Size = new System.Drawing.Size(37, 13);
            this.lbl_Script.TabIndex = 4;
            this.lbl_Script.Text = "Script:";
            this.lbl_Script.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // comboBox1
            // 
            this.comboBox1.BackColor = System.Drawing.SystemColors.InfoText;
            this.comboBox1.ForeColor = System.Drawing.Color.LimeGreen;
            this.comboBox1.FormattingEnabled = true;
            this.comboBox1.Location = new System.Drawing.Point(225, 12);
            this.comboBox1.Name = "comboBox1";
            this.comboBox1.Size = new System.Drawing.Size(301, 21);
            this.comboBox1.TabIndex = 5;
            this.comboBox1.DropDownClosed += new System.EventHandler(this.comboBox1_DropDownClosed);
            // 
            // txt_FileName
            // 
            this.txt_FileName.BackColor = System.Drawing.SystemColors.InfoText;
            this.txt_FileName.ForeColor = System.Drawing.Color.LimeGreen;
            this.txt_FileName.Location = new System.Drawing.Point(82, 39);
            this.txt_FileName.Multiline = true;
            this.txt_FileName.Name = "txt_FileName";
            this.txt_FileName.Size = new System.Drawing.Size(653, 49);
            this.txt_FileName.TabIndex = 6;
            // 
            // txt_FilePath
            // 
            this.txt_FilePath.BackColor = System.Drawing.SystemColors.InfoText;
            this.txt_FilePath.Enabled = false;
            this.txt_FilePath.ForeColor = System.Drawing.Color.LimeGreen;
            this.txt_FilePath.Location = new System.Drawing.Point(82, 97);
            this.txt_FilePath.Multiline = true;
            this.txt_FilePath.Name = "txt_FilePath";
            this.txt_FilePath.Size = new System.Drawing.Size(653, 48);
            this.txt_FilePath.TabIndex = 7;
            // 
            // txt_ScriptName
            // 
            this.txt_ScriptName.BackColor = System.Drawing.SystemColors.InfoText;
            this.txt_ScriptName.Enabled = false;
            this.txt_ScriptName.ForeColor = System.Drawing.Color.LimeGreen;
            this.txt_ScriptName.Location = new System.Drawing.Point(82, 153);
            this.txt_ScriptName.Multiline = true;
            this.txt_ScriptName.Name = "txt_ScriptName";
            this.txt_ScriptName.Size = new System.Drawing.Size(653, 44);
            this.txt_ScriptName.TabIndex = 8;
            // 
            // txt_Script
            // 
            this.txt_Script.BackColor = System.Drawing.SystemColors.InfoText;
            this.txt_Script.ForeColor = System.Drawing.Color.LimeGreen;
            this.txt_Script.Location = new System.Drawing.Point(82, 205);
            this.txt_Script.Multiline = true;
            this.txt_Script.Name = "txt_Script";
            this.txt_Script.Size = new System.Drawing.Size(653, 51);
            this.txt_Script.TabIndex = 9;
            // 
            // ChangeScript
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(747, 292);
            this.Controls.Add(this.txt_Script);
            this.Controls.Add(this.txt_ScriptName);
            this.Controls.Add(this.txt_FilePath);
            this.Controls.Add(this.txt_FileName);
            this.Controls.Add(this.comboBox1);
            this.Controls.Add(this.lbl_Script);
            this.Controls.Add(this.lbl_Script_Name);
            this.Controls.Add(this.lbl_File_Path);
            this.Controls.Add(this.lbl_File_Name);
            this.Controls.Add(this.Ok);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Name = "ChangeScript";
            this.Text = "ChangeScript";
            this.Load += new System.EventHandler(this.ChangeScript_Load_1);
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        private void ChangeScript_Load_1(object sender, EventArgs e)
        {
            String[] split = new String[1];
            split[0] = "|||";
            // Entries are split on "|||" and empty ones are dropped, so "A||x|||B||y" gives "A||x"
            // and "B||y".
            String[] scripts_arry = Properties.Settings.Default.Scripts.Split(split, StringSplitOptions.RemoveEmptyEntries);
            int index = 0;
            Script s;
            foreach (String str in scripts_arry)
            {
                s = new Script();
                // The same one-element array is reused, now holding the name/code separator.
                split[0] = "||";
                // Empty parts are kept, so an empty name or code stays in its place; an entry
                // without "||" has no code part and gets empty code.
                String[] parts = str.Split(split, StringSplitOptions.None);
                s.Name = parts[0];
                s.Script_code = parts.Length > 1 ? parts[1] : "";
                this.comboBox1.Items.Add(s.Name);
                index++;
            }
            // Only when at least one entry was parsed is the combo box text set to the name
            // already in txt_ScriptName, which must have been filled in before loading.
            if (index > 0) { this.comboBox1.Text = this.txt_ScriptName.Text; }
        }
        private void comboBox1_DropDownClosed(object sender, EventArgs e)
        {
            // The name box is set from the combo's highlighted text first, so it changes even when
            // no item is selected and the method returns early.
            this.txt_ScriptName.Text = this.comboBox1.SelectedText;
            if (this.comboBox1.SelectedItem == null) { return; }
            // Matches against the owner's scripts_arr, not the list parsed at load. With duplicate
            // names, the last match wins.
            foreach (Script s in ((Mencoder_Script_Runner)this.Owner).scripts_arr)
            {
                if (s.Name.Equals(this.comboBox1.SelectedItem.ToString()))
                {
                    this.txt_Script.Text = s.Script_code;
                    this.txt_ScriptName.Text = s.Name;
                }
            }
        }
    }
}
