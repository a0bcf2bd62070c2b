/*
 * Holds one preset: a display name and its mencoder argument text.
 */
using System;

namespace MencoderCyrorioShell
{
    public class Script
    {
        public String Name;
        public String Script_code;
    }
}
