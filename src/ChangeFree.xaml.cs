/*
 * Lets the user toggle two display flags of the MainWindow that opened it. The constructor copies
 * ShowTextsAtTheTop and ShowInitialImagesAtTheTop into two checkboxes, the OK button writes the
 * checkbox states back, and Escape closes the dialog without writing anything.
 */
using AppObjectsAndFunctions;
using Microsoft.Win32;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace RelaxWithCoolEffects
{
	/// <summary>
	/// Interaction logic for ChangeFree.xaml
	/// </summary>
	public partial class ChangeFree : Window
	{
        public ChangeFree(MainWindow parentFormParam)
		{
            this.InitializeComponent();
            // Insert code required on object creation below this point.

            this.Icon = AppPrimaryDefs.ICON;
            this.parentForm = parentFormParam;
            // Only true values are copied here; a false flag leaves the checkbox in whatever state
            // the XAML gives it.
            if (this.parentForm.ShowTextsAtTheTop)
            {
                this.chkShowLabelsAtTheTop.IsChecked = true;
            }
            if (this.parentForm.ShowInitialImagesAtTheTop)
            {
                this.chkShowInitialImages.IsChecked = true;
            }
        }

        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            // IsChecked is a nullable bool, so an indeterminate (null) checkbox counts as
            // unchecked and sets the flag to false.
            if (this.chkShowLabelsAtTheTop.IsChecked != null && this.chkShowLabelsAtTheTop.IsChecked.Value)
            {
                this.parentForm.ShowTextsAtTheTop = true;
            }
            else
            {
                this.parentForm.ShowTextsAtTheTop = false;
            }
            if (this.chkShowInitialImages.IsChecked != null && this.chkShowInitialImages.IsChecked.Value)
            {
                this.parentForm.ShowInitialImagesAtTheTop = true;
            }
            else
            {
                this.parentForm.ShowInitialImagesAtTheTop = false;
            }
            this.Close();
        }        

        /// <summary>
        /// Escape closes without applying changes, because only btnOk_Click writes to the parent
        /// window.
        /// </summary>
        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                this.Close();
            }
        }
        #region Data members
        /// <summary>
        /// The window whose flags are read when the dialog opens and written on OK; it is set once
        /// in the constructor.
        /// </summary>
        private MainWindow parentForm;
        #endregion
    }
}
