namespace MencoderCyrorioShell.Properties
{
    internal sealed partial class Settings : global::System.Configuration.ApplicationSettingsBase
    {
        private static Settings defaultInstance = ((Settings)(global::System.Configuration.ApplicationSettingsBase.Synchronized(new Settings())));

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [global::System.Configuration.UserScopedSettingAttribute()]
        [global::System.Configuration.DefaultSettingValueAttribute("MPEG-4||-ovc lavc -lavcopts vcodec=mpeg4 -oac mp3lame|||Copy||-ovc copy -oac copy")]
        public string Scripts
        {
            get { return ((string)(this["Scripts"])); }
            set { this["Scripts"] = value; }
        }
    }
}
