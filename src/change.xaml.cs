/*
 * A WPF settings dialog loads the water-effect settings from the owning MainWindow into combo
 * boxes, check boxes and sliders when it is built. While it is open, each slider's value is
 * mirrored into a label. The settings are written back to the MainWindow only when OK (or button1)
 * is clicked. The sound on/off flag is read from and written to the AppCurrentContext singleton
 * instead of the MainWindow. Escape and the defaults button only touch the dialog's controls and
 * write nothing. AppLocalCurrentContext is a lazily created singleton that holds a matching set of
 * values as plain properties.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using WPFAnimatedWaterEffectResources;
using AppObjectsAndFunctions;
using System.Windows.Media.Effects;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace RelaxWithCoolEffects
{
    public partial class Change : Window
    {
        /// <summary>
        /// The MainWindow whose properties are both the source of the values shown here and the
        /// destination when btnOk_Click saves them.
        /// </summary>
        private MainWindow parentForm;
        /// <summary>
        /// Only assigned when loading the settings in the constructor throws.
        /// </summary>
        private AppError error;

        public Change(MainWindow parentFormParam)
        {
            //Initialize form components
            InitializeComponent();
            // Must be set before the try block, since every read below goes through it; a null
            // argument would throw inside the try and be reported through AppError.
            parentForm = parentFormParam;
            this.Icon = AppPrimaryDefs.ICON;
            try
            {
                //Water sounds
                cmbSelectSounds.Items.Add("WATER SOUND 1");
                // Item order matters: index i stands for the name "WATER SOUND i+1", both when
                // selecting the stored sound below and when rebuilding the name in btnOk_Click.
                cmbSelectSounds.Items.Add("WATER SOUND 2");
                cmbSelectSounds.Items.Add("WATER SOUND 3");
                cmbSelectSounds.Items.Add("WATER SOUND 4");
                cmbSelectSounds.Items.Add("WATER SOUND 5");
                //Additional effects
                cmbAdditionalWaterEffect.Items.Add("NORMAL");
                // Only stored values 0 and 1 select an item; any other value leaves nothing
                // selected, which btnOk_Click then saves as 0.
                cmbAdditionalWaterEffect.Items.Add("DISPLACE MORE WATER");
                // The stored sound name below is compared after ToUpper, so "water sound 2"
                // selects index 1; an unmatched name leaves nothing selected and is saved as WATER
                // SOUND 1, while a null name throws and lands in the catch.
                if (parentForm.AdditionalWaterEffect == 0)
                { cmbAdditionalWaterEffect.SelectedIndex = 0; }
                else if (parentForm.AdditionalWaterEffect == 1)
                { cmbAdditionalWaterEffect.SelectedIndex = 1; }
                //Set selected sound in the combo box
                if (parentForm.WaterSound.ToUpper().Equals("WATER SOUND 1"))
                { cmbSelectSounds.SelectedIndex = 0; }
                else if (parentForm.WaterSound.ToUpper().Equals("WATER SOUND 2"))
                { cmbSelectSounds.SelectedIndex = 1; }
                else if (parentForm.WaterSound.ToUpper().Equals("WATER SOUND 3"))
                { cmbSelectSounds.SelectedIndex = 2; }
                else if (parentForm.WaterSound.ToUpper().Equals("WATER SOUND 4"))
                { cmbSelectSounds.SelectedIndex = 3; }
                else if (parentForm.WaterSound.ToUpper().Equals("WATER SOUND 5"))
                { cmbSelectSounds.SelectedIndex = 4; }

                //Check boxes for displaying texts at the top
                if (parentForm.ShowTextsAtTheTop)
                { this.chkShowLabelsAtTheTop.IsChecked = true; }
                // These flags only ever check the boxes; a false value leaves each box in whatever
                // state it already had.
                if (parentForm.ShowInitialImagesAtTheTop)
                { this.chkShowInitialImages.IsChecked = true; }
                // WPF sliders coerce Value into their Minimum..Maximum range, so an out-of-range
                // stored setting shows, and is later saved, as the nearest bound.
                this.slider1.Value = parentForm.WaterDeep;
                this.slider2HowFastIsTheWater.Value = parentForm.CustomDelay;
                this.slider3HowClearIsTheWater.Value = parentForm.ClearWater;
                this.sliderRadiusOfInitialDropValue.Value = parentForm.DropRadius;
                this.sliderBouncyWaves.Value = parentForm.BouncyWaves;
                if (AppCurrentContext.GetInstance().SoundActivated)
                { this.chkEnableSounds.IsChecked = true; }
                else
                { this.chkEnableSounds.IsChecked = false; }

                // The labels are filled explicitly because ValueChanged only fires when a value
                // actually changes, so a stored value equal to the slider's starting value would
                // leave its label unset.
                if (lblHowDeelIsTheWaterValue != null)
                { this.lblHowDeelIsTheWaterValue.Content = this.slider1.Value; }
                if (lblRadiusOfInitialDropValue != null)
                { this.lblRadiusOfInitialDropValue.Content = this.sliderRadiusOfInitialDropValue.Value; }
                if (lblHowClearIsTheWaterValue != null)
                { this.lblHowClearIsTheWaterValue.Content = this.slider3HowClearIsTheWater.Value; }
                if (lblHowFastIsTheWaterValue != null)
                { this.lblHowFastIsTheWaterValue.Content = this.slider2HowFastIsTheWater.Value; }
                if (lblBouncyWavesValue != null)
                { this.lblBouncyWavesValue.Content = this.sliderBouncyWaves.Value; }
            }
            catch (Exception exc)
            {
                // Any failure while loading is wrapped with its message and stack trace; the
                // dialog still opens, with only the controls that were filled before the
                // exception.
                error = new AppError(AppDefs.ERROR_GUI_INITIALIZATION_ERROR,
                                      AppDefs.ERROR_GUI_INITIALIZATION_ERROR_DETAILS,
                                      exc.Message + AppDefs.NEWLINE + exc.StackTrace,
                                      AppDefs.ERROR_GUI_INITIALIZATION_ERROR_TEXT);
                error.HandleError(true, false);
            }
        }

        /// <summary>
        /// Copies every control back to the MainWindow and the shared sound flag, then closes; this
        /// is the only path that saves anything.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            //Show text at the top
            if (chkShowLabelsAtTheTop.IsChecked == true)
            { parentForm.ShowTextsAtTheTop = true; }
            else
            { parentForm.ShowTextsAtTheTop = false; }
            if (chkShowInitialImages.IsChecked == true)
            { parentForm.ShowInitialImagesAtTheTop = true; }
            else
            { parentForm.ShowInitialImagesAtTheTop = false; }
            // The casts truncate toward zero, e.g. a speed slider at 14.9 stores CustomDelay 14.
            parentForm.WaterDeep = (short)this.slider1.Value;
            parentForm.CustomDelay = (int)this.slider2HowFastIsTheWater.Value;
            parentForm.ClearWater = (byte)this.slider3HowClearIsTheWater.Value;
            parentForm.BouncyWaves = (byte)this.sliderBouncyWaves.Value;
            // The name is rebuilt from the position, e.g. index 2 gives "WATER SOUND 3"; with no
            // selection it falls back to "WATER SOUND 1".
            if (cmbSelectSounds.SelectedValue != null)
            { parentForm.WaterSound = "WATER SOUND " + (cmbSelectSounds.SelectedIndex+1); }
            else
            { parentForm.WaterSound = "WATER SOUND 1"; }
            // Reset first so that an empty selection saves as 0 (NORMAL).
            parentForm.AdditionalWaterEffect = 0;
            if(cmbAdditionalWaterEffect.SelectedValue != null)
            {
                parentForm.AdditionalWaterEffect = cmbAdditionalWaterEffect.SelectedIndex;
            }
            parentForm.DropRadius = (int)this.sliderRadiusOfInitialDropValue.Value;
            // This flag lives in the AppCurrentContext singleton, so the change is visible to
            // every reader of that instance and not only to parentForm.
            if (chkEnableSounds.IsChecked == true)
            { AppCurrentContext.GetInstance().SoundActivated = true; }
            else
            { AppCurrentContext.GetInstance().SoundActivated = false; }
            this.Close();
        }

        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            // Escape closes without saving; edits are discarded because nothing is written before
            // btnOk_Click.
            if (e.Key == Key.Escape)
            {
                this.Close();
            }
        }

        private void slider1_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            // The null check covers the handler running while InitializeComponent sets slider
            // values, before the label field has been connected.
            if (lblHowDeelIsTheWaterValue != null)
            { this.lblHowDeelIsTheWaterValue.Content = this.slider1.Value; }
        }

        private void slider2HowFastIsTheWater_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (lblHowFastIsTheWaterValue != null)
            { this.lblHowFastIsTheWaterValue.Content = this.slider2HowFastIsTheWater.Value; }
        }

        private void slider3HowClearIsTheWater_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (lblHowClearIsTheWaterValue != null)
            { this.lblHowClearIsTheWaterValue.Content = this.slider3HowClearIsTheWater.Value; }
        }

        private void sliderRadiusOfInitialDropValue_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (lblRadiusOfInitialDropValue != null)
            { this.lblRadiusOfInitialDropValue.Content = this.sliderRadiusOfInitialDropValue.Value; }
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            // Shares the OK path, so this button also saves and closes.
            btnOk_Click(sender,e);
        }

        private void sliderBouncyWaves_ValueChanged(object sender, RoutedPropertyChangedEventArgs<double> e)
        {
            if (lblBouncyWavesValue != null)
            { this.lblBouncyWavesValue.Content = this.sliderBouncyWaves.Value; }
        }

        /// <summary>
        /// Only resets the controls; the defaults reach the MainWindow only if OK is clicked
        /// afterwards. Each slider change raises ValueChanged, which refreshes its label.
        /// </summary>
        private void btnDefaultValues_Click(object sender, RoutedEventArgs e)
        {
            chkEnableSounds.IsChecked = false;
            cmbSelectSounds.SelectedIndex = 0;
            cmbAdditionalWaterEffect.SelectedIndex = 0;
            sliderRadiusOfInitialDropValue.Value = 20;
            sliderBouncyWaves.Value = 4;
            slider1.Value = 250;
            slider2HowFastIsTheWater.Value = 15;
            slider3HowClearIsTheWater.Value = 254;
        }
    }

    /// <summary>
    /// Holds the same set of settings as the dialog edits, as plain fields reached through a shared
    /// instance; the constructor is public, so separate instances can also be created.
    /// </summary>
    public class AppLocalCurrentContext
    {
        //Private properties
	    private bool showTextsAtTheTop;
        private bool showInitialImagesAtTheTop;
        private short waterDeep;
        private int customDelay;
        private int clearWater;
        private String waterSound;
        private int dropRadius;
        private byte bouncyWaves;
        private int additionalWaterEffect;
        /// <summary>
        /// Created on the first GetInstance call and returned by every call after that.
        /// </summary>
        private static AppLocalCurrentContext _appLocalInstance;

        // Singleton Instance
        public static AppLocalCurrentContext GetInstance()
        {
            // Lazy creation: the first call builds the instance, and later calls reuse it.
            if (_appLocalInstance == null)
                _appLocalInstance = new AppLocalCurrentContext();
            return _appLocalInstance;
        }

        // Constructor
        public AppLocalCurrentContext()
        {
            // Only these two flags start as true; the numeric fields start at 0 and waterSound
            // starts as null.
            this.showTextsAtTheTop = true;
            this.showInitialImagesAtTheTop = true;
        }

        //Properties
        public bool ShowTextsAtTheTop{
	        get {
                    return showTextsAtTheTop;
                }
            set {
                    showTextsAtTheTop = value;
                }
        }

        public bool ShowInitialImagesAtTheTop
        {
            get
            {
                return showInitialImagesAtTheTop;
            }
            set
            {
                showInitialImagesAtTheTop = value;
            }
        }

        /// <summary>
        /// Like every property here, it stores the given value as is, with no range check.
        /// </summary>
        public short WaterDeep
        {
            get
            {
                return waterDeep;
            }
            set
            {
                waterDeep = value;
            }
        }

        public int CustomDelay
        {
            get
            {
                return customDelay;
            }
            set
            {
                customDelay = value;
            }
        }

        public int ClearWater
        {
            get
            {
                return clearWater;
            }
            set
            {
                clearWater = value;
            }
        }

        public string WaterSound
        {
            get
            {
                return waterSound;
            }
            set
            {
                waterSound = value;
            }
        }

        public int DropRadius
        {
            get
            {
                return dropRadius;
            }
            set
            {
                dropRadius = value;
            }
        }

        public byte BouncyWaves
        {
            get
            {
                return bouncyWaves;
            }
            set
            {
                bouncyWaves = value;
            }
        }

        public int AdditionalWaterEffect
        {
            get
            {
                return additionalWaterEffect;
            }
            set
            {
                additionalWaterEffect = value;
            }
        }
    }
}
