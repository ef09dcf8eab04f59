namespace AppObjectsAndFunctions
{
    using System.Windows.Media;

    /// <summary>
    /// The application's name, title and version, and the error types. The edition is chosen
    /// at build time: the FREE_EDITION constant (dotnet build -p:Edition=Free) gives the free name.
    /// </summary>
    public class AppPrimaryDefs
    {
        //--------------------------------
        // A constant, so the callers that only compare the name never load this class.
#if FREE_EDITION
        public const string APPLICATION_NAME = "Relax With These Cool Effects Free";
#else
        public const string APPLICATION_NAME = "Relax With These Cool Effects";
#endif
        public static string APPLICATION_CAPTION_TITLE_TEXT = "Water Effect";
        public static string APPLICATION_VERSION = "1.0";

        //--------------------------------
        // Set by MainWindow when it starts; every dialog reuses it.
        public static ImageSource ICON;

        //--------------------------------
        public static string ERROR_TYPE_INFO = "INFO";
        public static string ERROR_TYPE_WARNING = "WARNING";
    }
}
