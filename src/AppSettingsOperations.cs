/*
 * Turns the current application settings into a plain text file of KEY=value lines and writes it
 * into the working folder. SaveApplicationSettings reads most values from the
 * AppLocalCurrentContext singleton and the sound switch from AppCurrentContext. It pairs each
 * value with a key string from AppLocalDefs and hands the finished text to
 * AppFileOperations.CreateTextFile. The object holds no state, so each call rebuilds the whole
 * text from whatever the contexts hold at that moment.
 */
using AppObjectsAndFunctions;
using System.Windows.Controls;

namespace RelaxWithCoolEffects
{
    /// <summary>
    /// This class is used to save the settings for this application. Most applications have a user settings file.
    /// So, when the application starts or the next time the application starts the user settings are reloaded!
    /// </summary>
    public class AppSettingsOperations
    {
        /// <summary>
        /// Holds no state; all the work happens in SaveApplicationSettings, which can be called on
        /// any instance.
        /// </summary>
        public AppSettingsOperations()
        { 
        }

        /// <summary>
        /// This function saves the application settings, as they are currently with the application.
        /// </summary>
        public void SaveApplicationSettings()
        {            
            string appSettingsString = string.Empty;       
            // Each entry is the key, "=", the value's string form and AppDefs.NEWLINE, giving one
            // setting per line in this fixed order. For example, a ClearWater value of 5 would
            // produce the line CLEAR_WATER=5. This first line assigns rather than appends, so the
            // text always starts fresh.
            appSettingsString = AppLocalDefs.APPLICATION_SETTINGS_SHOW_TEXTS_AT_THE_TOP + "=" + AppLocalCurrentContext.GetInstance().ShowTextsAtTheTop + AppDefs.NEWLINE;
            appSettingsString = appSettingsString + AppLocalDefs.APPLICATION_SETTINGS_SHOW_IMAGES_AT_THE_TOP + "=" + AppLocalCurrentContext.GetInstance().ShowInitialImagesAtTheTop + AppDefs.NEWLINE;
            appSettingsString = appSettingsString + AppLocalDefs.APPLICATION_SETTINGS_WATER_DEEP + "=" + AppLocalCurrentContext.GetInstance().WaterDeep + AppDefs.NEWLINE;
            appSettingsString = appSettingsString + AppLocalDefs.APPLICATION_SETTINGS_CUSTOM_DELAY + "=" + AppLocalCurrentContext.GetInstance().CustomDelay + AppDefs.NEWLINE;
            appSettingsString = appSettingsString + AppLocalDefs.APPLICATION_SETTINGS_CLEAR_WATER + "=" + AppLocalCurrentContext.GetInstance().ClearWater + AppDefs.NEWLINE;
            appSettingsString = appSettingsString + AppLocalDefs.APPLICATION_SETTINGS_WATER_SOUND + "=" + AppLocalCurrentContext.GetInstance().WaterSound + AppDefs.NEWLINE;
            // Unlike the other entries, the sound switch is read from AppCurrentContext rather
            // than AppLocalCurrentContext, so both singletons must be available when saving.
            appSettingsString = appSettingsString + AppLocalDefs.APPLICATION_SETTINGS_SOUNDS_ACTIVATED + "=" + AppCurrentContext.GetInstance().SoundActivated + AppDefs.NEWLINE;
            appSettingsString = appSettingsString + AppLocalDefs.APPLICATION_SETTINGS_DROP_RADIUS + "=" + AppLocalCurrentContext.GetInstance().DropRadius + AppDefs.NEWLINE;
            appSettingsString = appSettingsString + AppLocalDefs.APPLICATION_SETTINGS_BOUNCY_WAVES + "=" + AppLocalCurrentContext.GetInstance().BouncyWaves + AppDefs.NEWLINE;
            appSettingsString = appSettingsString + AppLocalDefs.APPLICATION_SETTINGS_ADDITIONAL_WATER_EFFECT + "=" + AppLocalCurrentContext.GetInstance().AdditionalWaterEffect + AppDefs.NEWLINE;
            string workingFolder = AppPrimaryCurrentContext.GetInstance().WorkingFolder;
            string applicationSettingsFile = AppDefs.FILES_APPLICATION_SETTINGS_FILE;
            // Path.Combine joins the working folder and the settings file name, inserting a
            // directory separator only when the folder does not already end with one.
            string applicationSettingsFilePath = System.IO.Path.Combine(workingFolder, applicationSettingsFile);            
            AppFileOperations appFileOperations = new AppFileOperations();
            // The settings text is handed to AppFileOperations in a single call, only after every
            // line has been assembled.
            bool success = appFileOperations.CreateTextFile(applicationSettingsFilePath, appSettingsString);
        }
    }
}
