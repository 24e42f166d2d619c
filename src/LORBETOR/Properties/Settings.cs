using System.Configuration;

namespace LORBETOR._4.Properties
{
    /// <summary>
    /// The user settings of the program (the saved skin and palette), kept by .NET's settings
    /// provider in the user's own settings file.
    /// </summary>
    internal sealed partial class Settings : ApplicationSettingsBase
    {
        private static readonly Settings defaultInstance = (Settings)Synchronized(new Settings());

        public static Settings Default => defaultInstance;

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string ThemeName
        {
            get => (string)this[nameof(ThemeName)];
            set => this[nameof(ThemeName)] = value;
        }

        [UserScopedSetting]
        [DefaultSettingValue("")]
        public string ThemePalette
        {
            get => (string)this[nameof(ThemePalette)];
            set => this[nameof(ThemePalette)] = value;
        }
    }
}
