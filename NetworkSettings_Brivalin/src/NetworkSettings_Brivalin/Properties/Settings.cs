// Properties.Settings: the user settings Form1 and Translator read (last port and baud, language), kept between runs.
using System.Configuration;

namespace NetworkSettings_Brivalin.Properties
{
    internal sealed class Settings : ApplicationSettingsBase
    {
        private static Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default
        {
            get { return defaultInstance; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string Port
        {
            get { return (string)this["Port"]; }
            set { this["Port"] = value; }
        }

        [UserScopedSetting]
        [DefaultSettingValue("115200")]
        public int Baud
        {
            get { return (int)this["Baud"]; }
            set { this["Baud"] = value; }
        }

        /// <summary>True shows the texts in Greek (rbLangGR), false in English.</summary>
        [UserScopedSetting]
        [DefaultSettingValue("False")]
        public bool langEN
        {
            get { return (bool)this["langEN"]; }
            set { this["langEN"] = value; }
        }
    }
}
