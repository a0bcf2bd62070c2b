/*
 * Sets visual styles and text rendering before any window exists, then runs the batch window as
 * the main form.
 */
using System;
using System.Windows.Forms;

namespace MencoderCyrorioShell
{
    static class Program
    {
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new Mencoder_Script_Runner());
        }
    }
}
