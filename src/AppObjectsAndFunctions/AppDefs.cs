/*
 * Static strings shared across the application: the platform newline, the settings file's name
 * with the separator between its keys and values, and the texts for each error. Each error has
 * three strings, its code, a short details text and the text shown to the user, passed to the
 * AppError constructor in that order with the technical details between details and text. They are
 * static fields rather than constants, so any code may reassign them while the program runs.
 */
namespace AppObjectsAndFunctions
{
    using System;

    /// <summary>
    /// Names, separators and error texts shared by the application. It holds no WPF type, so
    /// the tests can read it under Mono.
    /// </summary>
    public class AppDefs
    {
        //--------------------------------
        public static string NEWLINE = Environment.NewLine;

        //--------------------------------
        // The settings file lives in AppPrimaryCurrentContext.WorkingFolder; each line is a key,
        // the separator and a value.
        public static string FILES_APPLICATION_SETTINGS_FILE = "ApplicationSettings.txt";
        /// <summary>
        /// ReadPropertiesFromFileInHashTable splits each line at its first separator, so a value
        /// may hold '=' itself: the line a=b=c gives key a and value b=c, and a line with no '=' is
        /// skipped.
        /// </summary>
        public static string FILES_APPLICATION_SETTINGS_FILE_SEPARATOR = "=";

        //--------------------------------
        public static string ERROR_GUI_INITIALIZATION_ERROR = "ERROR_GUI_INITIALIZATION_ERROR";
        /// <summary>
        /// In each group the bare name is the code, the _DETAILS string describes what went wrong,
        /// and the _TEXT string is the sentence AppError.HandleError shows in the message box.
        /// </summary>
        public static string ERROR_GUI_INITIALIZATION_ERROR_DETAILS = "The window could not be set up completely.";
        public static string ERROR_GUI_INITIALIZATION_ERROR_TEXT = "The window could not be set up completely. Some of its parts may be missing.";

        public static string ERROR_GUI_COULD_NOT_OPEN_WEB_LOCATION = "ERROR_GUI_COULD_NOT_OPEN_WEB_LOCATION";
        public static string ERROR_GUI_COULD_NOT_OPEN_WEB_LOCATION_DETAILS = "The web address could not be opened in the default browser.";
        public static string ERROR_GUI_COULD_NOT_OPEN_WEB_LOCATION_TEXT = "The web page could not be opened. Please check that a web browser is installed.";

        public static string ERROR_GUI_THERE_WAS_AN_ISSUE_TRYING_TO_HANDLE_THE_PRESSED_KEYS = "ERROR_GUI_THERE_WAS_AN_ISSUE_TRYING_TO_HANDLE_THE_PRESSED_KEYS";
        public static string ERROR_GUI_THERE_WAS_AN_ISSUE_TRYING_TO_HANDLE_THE_PRESSED_KEYS_DETAILS = "The action for the pressed keys failed. ";
        public static string ERROR_GUI_THERE_WAS_AN_ISSUE_TRYING_TO_HANDLE_THE_PRESSED_KEYS_TEXT = "There was an issue trying to handle the pressed keys.";

        /// <summary>
        /// The texts of this code name both image files and the Clipboard, so one error serves both
        /// ways an outside image can arrive.
        /// </summary>
        public static string ERROR_GUI_PLEASE_CONSIDER_PURCHASING_THE_PRO_VERSION_TO_WORK_WITH_ANY_IMAGE_FILE = "ERROR_GUI_PLEASE_CONSIDER_PURCHASING_THE_PRO_VERSION_TO_WORK_WITH_ANY_IMAGE_FILE";
        public static string ERROR_GUI_PLEASE_CONSIDER_PURCHASING_THE_PRO_VERSION_TO_WORK_WITH_ANY_IMAGE_FILE_DETAILS = "External images need the registered paid version.";
        public static string ERROR_GUI_PLEASE_CONSIDER_PURCHASING_THE_PRO_VERSION_TO_WORK_WITH_ANY_IMAGE_FILE_TEXT = "Please consider purchasing and registering the paid version to work with any image file or with images from the Clipboard.";

        public static string ERROR_GUI_COULD_NOT_CREATE_NEW_UC_DRAGGABLE_IMAGE_FROM_LOCAL_FILE = "ERROR_GUI_COULD_NOT_CREATE_NEW_UC_DRAGGABLE_IMAGE_FROM_LOCAL_FILE";
        public static string ERROR_GUI_COULD_NOT_CREATE_NEW_UC_DRAGGABLE_IMAGE_FROM_LOCAL_FILE_DETAILS = "The dropped file could not be read as an image.";
        public static string ERROR_GUI_COULD_NOT_CREATE_NEW_UC_DRAGGABLE_IMAGE_FROM_LOCAL_FILE_TEXT = "The dropped file could not be added as an image. Please check that it is an image file.";

        public static string ERROR_GUI_COULD_NOT_NEW_POINT = "ERROR_GUI_COULD_NOT_NEW_POINT";
        public static string ERROR_GUI_COULD_NOT_NEW_POINT_DETAILS = "The new image could not be set up on the canvas. ";
        public static string ERROR_GUI_COULD_NOT_NEW_POINT_TEXT = "The new image could not be added to the canvas.";

        public static string ERROR_GUI_COULD_NOT_COMPLETE_SELECTED_FUNCTIONALITY = "ERROR_GUI_COULD_NOT_COMPLETE_SELECTED_FUNCTIONALITY";
        public static string ERROR_GUI_COULD_NOT_COMPLETE_SELECTED_FUNCTIONALITY_DETAILS = "The selected action failed. ";
        public static string ERROR_GUI_COULD_NOT_COMPLETE_SELECTED_FUNCTIONALITY_TEXT = "The selected action could not be completed.";

        /// <summary>
        /// DuplicateThisControl raises this with ERROR_TYPE_WARNING when a canvas already holds 10
        /// pictures, and passes the _DETAILS string as both details and technical details. The
        /// number 10 appears in the name, in both texts and as a literal in that method, so they
        /// must change together.
        /// </summary>
        public static string ERROR_GUI_TRIAL_MODE_CANNOT_ADD_MORE_THAN_10_IMAGES_TO_THE_CANVAS = "ERROR_GUI_TRIAL_MODE_CANNOT_ADD_MORE_THAN_10_IMAGES_TO_THE_CANVAS";
        public static string ERROR_GUI_TRIAL_MODE_CANNOT_ADD_MORE_THAN_10_IMAGES_TO_THE_CANVAS_DETAILS = "The canvas already holds 10 images.";
        public static string ERROR_GUI_TRIAL_MODE_CANNOT_ADD_MORE_THAN_10_IMAGES_TO_THE_CANVAS_TEXT = "This version cannot add more than 10 images to the canvas. Please register the paid version to add any number of images.";

        /// <summary>
        /// Clipboard.GetImage returns null when the Clipboard holds no image, which is the case
        /// these texts describe.
        /// </summary>
        public static string ERROR_GUI_THERE_IS_NO_IMAGE_IN_THE_CLIPBOARD = "ERROR_GUI_THERE_IS_NO_IMAGE_IN_THE_CLIPBOARD";
        public static string ERROR_GUI_THERE_IS_NO_IMAGE_IN_THE_CLIPBOARD_DETAILS = "The Clipboard holds no image.";
        public static string ERROR_GUI_THERE_IS_NO_IMAGE_IN_THE_CLIPBOARD_TEXT = "There is no image in the Clipboard. Copy an image first, then paste it.";

        public static string ERROR_GUI_COULD_NOT_CREATE_NEW_UC_DRAGGABLE_IMAGE_FROM_CLIPBOARD_IMAGE = "ERROR_GUI_COULD_NOT_CREATE_NEW_UC_DRAGGABLE_IMAGE_FROM_CLIPBOARD_IMAGE";
        public static string ERROR_GUI_COULD_NOT_CREATE_NEW_UC_DRAGGABLE_IMAGE_FROM_CLIPBOARD_IMAGE_DETAILS = "The Clipboard image could not be read.";
        public static string ERROR_GUI_COULD_NOT_CREATE_NEW_UC_DRAGGABLE_IMAGE_FROM_CLIPBOARD_IMAGE_TEXT = "The image from the Clipboard could not be added to the canvas.";

        public static string ERROR_GUI_COULD_NOT_DELETE_POINTS = "ERROR_GUI_COULD_NOT_DELETE_POINTS";
        public static string ERROR_GUI_COULD_NOT_DELETE_POINTS_DETAILS = "The images could not be removed from the canvas. ";
        public static string ERROR_GUI_COULD_NOT_DELETE_POINTS_TEXT = "The images could not be deleted.";

        /// <summary>
        /// The licence texts split two cases, an empty key and a refused key. In the paid edition
        /// ucDraggableForApps treats an empty AppCurrentContext.ActiveLicenseKey as unregistered,
        /// which limits turning, resizing and duplicating.
        /// </summary>
        public static string ERROR_GUI_PLEASE_ENTER_A_LICENSE_KEY = "ERROR_GUI_PLEASE_ENTER_A_LICENSE_KEY";
        public static string ERROR_GUI_PLEASE_ENTER_A_LICENSE_KEY_DETAILS = "The license key was empty.";
        public static string ERROR_GUI_PLEASE_ENTER_A_LICENSE_KEY_TEXT = "Please enter a license key.";

        public static string ERROR_GUI_THE_LICENSE_KEY_WAS_NOT_ACCEPTED = "ERROR_GUI_THE_LICENSE_KEY_WAS_NOT_ACCEPTED";
        public static string ERROR_GUI_THE_LICENSE_KEY_WAS_NOT_ACCEPTED_DETAILS = "The license server refused the key.";
        public static string ERROR_GUI_THE_LICENSE_KEY_WAS_NOT_ACCEPTED_TEXT = "The license key was not accepted. Please check the key and try again.";
    }
}
