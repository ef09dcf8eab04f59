/*
 * Carries one message for the user and shows it on demand. The four-argument constructor forwards
 * to the five-argument one with an empty type. HandleError picks the message box icon from that
 * type, shows the text under the application's caption, and can then shut the program down.
 */
namespace AppObjectsAndFunctions
{
    using System;
    using System.Windows;

    /// <summary>
    /// An error, a warning or a notice for the user: HandleError shows its text and can end
    /// the program.
    /// </summary>
    public class AppError
    {
        private string errorCode;
        private string errorType;
        private string errorDetails;
        private string errorTechnicalDetails;
        private string errorText;

        //--------------------------------
        public AppError(string errorCodeParam, string errorDetailsParam, string errorTechnicalDetailsParam, string errorTextParam)
            : this(errorCodeParam, String.Empty, errorDetailsParam, errorTechnicalDetailsParam, errorTextParam)
        {
        }

        //--------------------------------
        public AppError(string errorCodeParam, string errorTypeParam, string errorDetailsParam, string errorTechnicalDetailsParam, string errorTextParam)
        {
            this.errorCode = errorCodeParam;
            // The type must not be null when a message is shown, since HandleError calls Equals on
            // it; an empty type matches neither INFO nor WARNING and shows as an error.
            this.errorType = errorTypeParam;
            this.errorDetails = errorDetailsParam;
            this.errorTechnicalDetails = errorTechnicalDetailsParam;
            this.errorText = errorTextParam;
        }

        //--------------------------------
        public void HandleError(bool showMessage, bool closeApplication)
        {
            if (showMessage)
            {
                // Without a type of its own the message is an error.
                MessageBoxImage messageBoxImage = MessageBoxImage.Error;
                if (this.errorType.Equals(AppPrimaryDefs.ERROR_TYPE_INFO))
                {
                    messageBoxImage = MessageBoxImage.Information;
                }
                else if (this.errorType.Equals(AppPrimaryDefs.ERROR_TYPE_WARNING))
                {
                    messageBoxImage = MessageBoxImage.Warning;
                }

                // MessageBox.Show blocks until the user presses OK, so a shutdown asked for in the
                // same call only starts after the message is dismissed.
                MessageBox.Show(this.errorText, AppPrimaryDefs.APPLICATION_CAPTION_TITLE_TEXT, MessageBoxButton.OK, messageBoxImage);
            }

            //--------------------------------
            if (closeApplication)
            {
                // Shutdown asks the application to end and then returns, so code after HandleError
                // still runs.
                Application.Current.Shutdown();
            }
        }
    }
}
