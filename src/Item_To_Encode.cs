/*
 * Holds one encoding job: a file path, its file name without extension, a script name and the
 * script code, each behind a getter/setter pair. setFilePathAndFileName_MissingExtension sets the
 * path and derives the bare file name from it. The lowercase toString returns that bare name.
 */
using System;

namespace MencoderCyrorioShell
{
    public class Item_To_Encode
    {
        String str_filepath = "";
        String str_script = "";
        String str_scriptName = "";
        String str_fileName_MissingExtension = "";
        public Item_To_Encode() { }
        public Item_To_Encode(String fileName_NoExtension,String scriptName, String script, String filePath)
        {
            this.str_filepath = filePath;
            this.str_fileName_MissingExtension = fileName_NoExtension;
            this.str_script = script;
            this.str_scriptName = scriptName;
        }
        public void setFilePath(String input) { this.str_filepath = input; }
        public String getFilePath() { return this.str_filepath; }

        /// <summary>
        /// Takes the text after the last backslash and before the last dot. For "C:\v\clip.avi": x
        /// = 5, y = 9 - 5 = 4, giving "clip". If the last dot lies before the file name, as in
        /// "C:\a.b\clip", y is negative and the rest of the string, "clip", is used. With no
        /// backslash, x is 0.
        /// </summary>
        public void setFilePathAndFileName_MissingExtension(String input)
        {
            this.str_filepath = input;
            int x = this.str_filepath.LastIndexOf("\\")+1;
            int y = this.str_filepath.LastIndexOf(".") - x;
            if (y < 0) { y = this.str_filepath.Length - x; }
            this.str_fileName_MissingExtension = this.str_filepath.Substring(x, y);
        }

        public void setScript(String input) { this.str_script = input; }
        public String getScript() { return this.str_script; }

        public void setfileName_MissingExtension(String input) { this.str_fileName_MissingExtension = input; }
        public String getfileName_MissingExtension() { return this.str_fileName_MissingExtension; }

        public void setScriptName(String input) { this.str_scriptName = input; }
        public String getScriptName() { return this.str_scriptName; }

        public String toString() { return this.str_fileName_MissingExtension; }

    }
}
