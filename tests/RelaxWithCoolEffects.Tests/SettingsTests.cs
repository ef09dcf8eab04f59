/*
 * Saves settings held on the context singletons through AppSettingsOperations, then reads the file
 * back with AppStringOperations. Further tests pin down how that reader splits lines, treats empty
 * values and missing files, and that CreateTextFile reports a write failure as false.
 */
using System;
using System.IO;
using AppObjectsAndFunctions;
using RelaxWithCoolEffects;
using Xunit;

namespace RelaxWithCoolEffects.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void SavedSettingsAreReadBackAsMainWindowParsesThem()
        {
            // A new GUID folder keeps this run away from any real settings file, and WorkingFolder
            // must point to it before saving because the file is written there.
            string workingFolder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
            Directory.CreateDirectory(workingFolder);
            AppPrimaryCurrentContext.GetInstance().WorkingFolder = workingFolder;
            AppLocalCurrentContext settings = AppLocalCurrentContext.GetInstance();
            settings.ShowTextsAtTheTop = false;
            settings.ShowInitialImagesAtTheTop = true;
            settings.WaterDeep = 180;
            settings.CustomDelay = 90;
            settings.ClearWater = 241;
            settings.WaterSound = "WATER SOUND 3";
            settings.DropRadius = 7;
            settings.BouncyWaves = 12;
            settings.AdditionalWaterEffect = 1;
            // SoundActivated is held on AppCurrentContext, yet it is saved into the same file.
            AppCurrentContext.GetInstance().SoundActivated = true;

            new AppSettingsOperations().SaveApplicationSettings();

            var read = new AppStringOperations().ReadPropertiesFromFileInHashTable(
                Path.Combine(workingFolder, AppDefs.FILES_APPLICATION_SETTINGS_FILE), AppDefs.FILES_APPLICATION_SETTINGS_FILE_SEPARATOR);
            // Ten keys means the nine local settings plus the sound flag, so any key missing or
            // added fails here.
            Assert.Equal(10, read.Count);
            // Booleans and text are compared upper-cased, so their case in the file does not
            // matter.
            Assert.Equal("FALSE", read[AppLocalDefs.APPLICATION_SETTINGS_SHOW_TEXTS_AT_THE_TOP].ToString().ToUpper());
            Assert.Equal("TRUE", read[AppLocalDefs.APPLICATION_SETTINGS_SHOW_IMAGES_AT_THE_TOP].ToString().ToUpper());
            Assert.Equal(180, Int16.Parse(read[AppLocalDefs.APPLICATION_SETTINGS_WATER_DEEP].ToString()));
            Assert.Equal(90, Int16.Parse(read[AppLocalDefs.APPLICATION_SETTINGS_CUSTOM_DELAY].ToString()));
            Assert.Equal(241, byte.Parse(read[AppLocalDefs.APPLICATION_SETTINGS_CLEAR_WATER].ToString()));
            Assert.Equal("WATER SOUND 3", read[AppLocalDefs.APPLICATION_SETTINGS_WATER_SOUND].ToString().ToUpper());
            Assert.Equal("TRUE", read[AppLocalDefs.APPLICATION_SETTINGS_SOUNDS_ACTIVATED].ToString().ToUpper());
            Assert.Equal(7, Int32.Parse(read[AppLocalDefs.APPLICATION_SETTINGS_DROP_RADIUS].ToString()));
            Assert.Equal(12, byte.Parse(read[AppLocalDefs.APPLICATION_SETTINGS_BOUNCY_WAVES].ToString()));
            Assert.Equal(1, byte.Parse(read[AppLocalDefs.APPLICATION_SETTINGS_ADDITIONAL_WATER_EFFECT].ToString()));
            // The folder is removed only if every assertion above passes.
            Directory.Delete(workingFolder, true);
        }

        [Fact]
        public void ReaderSplitsAtTheFirstSeparatorSkipsLinesWithoutOneAndGivesNullForAMissingFile()
        {
            string filePath = Path.GetTempFileName();
            File.WriteAllText(filePath, "WATER_SOUND=a=b" + Environment.NewLine + "no separator here" + Environment.NewLine + "EMPTY=");
            var read = new AppStringOperations().ReadPropertiesFromFileInHashTable(filePath, "=");
            File.Delete(filePath);

            // The line with no separator is dropped; "WATER_SOUND=a=b" splits at its first "=",
            // giving the value "a=b".
            Assert.Equal(2, read.Count);
            Assert.Equal("a=b", read["WATER_SOUND"]);
            Assert.Equal(string.Empty, read["EMPTY"]);
            // The file was deleted above, so reading the same path now returns null rather than an
            // empty table.
            Assert.Null(new AppStringOperations().ReadPropertiesFromFileInHashTable(filePath, "="));
        }

        [Fact]
        public void CreateTextFileGivesFalseWhenTheFileCannotBeWritten()
        {
            // The GUID subfolder is never created, so the write has nowhere to go.
            string filePath = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString(), "settings.txt");
            Assert.False(new AppFileOperations().CreateTextFile(filePath, "KEY=VALUE"));
        }
    }
}
