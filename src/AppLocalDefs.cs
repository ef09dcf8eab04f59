using AppObjectsAndFunctions;
using System.Windows;
using System.Windows.Controls;

namespace RelaxWithCoolEffects
{
    /// <summary>
    /// This is where you add additional settings for the Settings section.
    /// Add additional settings here and modify them and save them properly using them as keys into the dictionary AppSettings.
    /// </summary>
    public class AppLocalDefs
    {        
        /// <summary>
        /// Each value is saved as one key before '=' in the settings file, so renaming a key
        /// changes the file's format. New settings need a key here and a matching line in
        /// AppSettingsOperations.SaveApplicationSettings.
        /// </summary>
        public static string APPLICATION_SETTINGS_SHOW_TEXTS_AT_THE_TOP = "SHOW_TEXTS_AT_THE_TOP";
        public static string APPLICATION_SETTINGS_SHOW_IMAGES_AT_THE_TOP = "SHOW_IMAGES_AT_THE_TOP";
        public static string APPLICATION_SETTINGS_WATER_DEEP = "WATER_DEEP";
        public static string APPLICATION_SETTINGS_CUSTOM_DELAY = "CUSTOM_DELAY";
        public static string APPLICATION_SETTINGS_CLEAR_WATER = "CLEAR_WATER";
        public static string APPLICATION_SETTINGS_WATER_SOUND= "WATER_SOUND";
        public static string APPLICATION_SETTINGS_SOUNDS_ACTIVATED = "SOUNDS_ACTIVATED";
        public static string APPLICATION_SETTINGS_DROP_RADIUS = "DROP_RADIUS";
        public static string APPLICATION_SETTINGS_BOUNCY_WAVES = "BOUNCY_WAVES";
        public static string APPLICATION_SETTINGS_ADDITIONAL_WATER_EFFECT = "ADDITIONAL_WATER_EFFECT";
    }    
}
