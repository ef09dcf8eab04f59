/*
 * Dialog that takes a licence key typed by the user and checks it through AppLicenseServer. When
 * the key is accepted, it stores the key in AppCurrentContext and the two returned values in
 * AppPrimaryCurrentContext, then closes. Refusals are shown as AppError warnings and leave the
 * window open. The close button and the Escape key shut it without touching any state.
 */
using AppObjectsAndFunctions;
using System;
using System.Windows;
using System.Windows.Input;

namespace RelaxWithCoolEffects
{
    /// <summary>
    /// Interaction logic for EnterLicense.xaml
    /// </summary>
    public partial class EnterLicense : Window
    {
        #region Data members
        private MainWindow parentWindow;
        /// <summary>
        /// Holds the warning built for the latest failed attempt; each failure replaces it.
        /// </summary>
        private AppError error;
        #endregion

        public EnterLicense(MainWindow parentWindowParam)
        {
            this.InitializeComponent();

            // Insert code required on object creation below this point.
            this.Icon = AppPrimaryDefs.ICON;
            this.parentWindow = parentWindowParam;
        }

        public MainWindow ParentWindow
        {
            get { return this.parentWindow; }
            set { this.parentWindow = value; }
        }

        /// <summary>
        /// An empty key is refused here; any other goes to the licence server. Only an accepted
        /// key sets the licence values; a refused one changes nothing.
        /// </summary>
        private void btnRegister_Click(object sender, RoutedEventArgs e)
        {
            // Trim makes a key of only spaces count as empty, and the trimmed text is what gets
            // checked and stored.
            string licenseKey = this.txtLicenseKey.Text.Trim();
            if (licenseKey.Equals(String.Empty))
            {
                this.error = new AppError(AppDefs.ERROR_GUI_PLEASE_ENTER_A_LICENSE_KEY, AppPrimaryDefs.ERROR_TYPE_WARNING,
                  AppDefs.ERROR_GUI_PLEASE_ENTER_A_LICENSE_KEY_DETAILS, AppDefs.ERROR_GUI_PLEASE_ENTER_A_LICENSE_KEY_DETAILS,
                  AppDefs.ERROR_GUI_PLEASE_ENTER_A_LICENSE_KEY_TEXT);
                this.error.HandleError(true, false);
                return;
            }

            //--------------------------------
            string primaryA;
            string licenseType;
            var licenseServer = new AppLicenseServer();
            // primaryA and licenseType are read only after the check returns true.
            if (!licenseServer.CheckLicenseKey(licenseKey, out primaryA, out licenseType))
            {
                this.error = new AppError(AppDefs.ERROR_GUI_THE_LICENSE_KEY_WAS_NOT_ACCEPTED, AppPrimaryDefs.ERROR_TYPE_WARNING,
                  AppDefs.ERROR_GUI_THE_LICENSE_KEY_WAS_NOT_ACCEPTED_DETAILS, AppDefs.ERROR_GUI_THE_LICENSE_KEY_WAS_NOT_ACCEPTED_DETAILS,
                  AppDefs.ERROR_GUI_THE_LICENSE_KEY_WAS_NOT_ACCEPTED_TEXT);
                this.error.HandleError(true, false);
                return;
            }

            // All three context values are set before Close, so the rest of the program sees them
            // once the dialog is gone.
            AppCurrentContext.GetInstance().ActiveLicenseKey = licenseKey;
            AppPrimaryCurrentContext.GetInstance().PrimaryA = primaryA;
            AppPrimaryCurrentContext.GetInstance().PrimaryBType = licenseType;
            this.Close();
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            // Only Escape closes the dialog; every other key is ignored, and the close happens on
            // release.
            if (e.Key == Key.Escape)
            {
                this.Close();
            }
        }
    }
}
