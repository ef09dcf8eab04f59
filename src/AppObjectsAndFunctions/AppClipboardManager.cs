namespace AppObjectsAndFunctions
{
    using System.Windows;
    using System.Windows.Media.Imaging;

    /// <summary>
    /// Reads images from the Clipboard.
    /// </summary>
    public class AppClipboardManager
    {
        //--------------------------------
        /// <summary>
        /// The Clipboard's image as a BitmapImage that no longer needs the Clipboard.
        /// </summary>
        public BitmapImage GetImageFromClipboard()
        {
            return new AppBitmapOperations().GetBitmapImageFromBitmapSource(Clipboard.GetImage());
        }
    }
}
