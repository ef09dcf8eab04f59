namespace AppObjectsAndFunctions
{
    using System;
    using System.IO;

    /// <summary>
    /// Holds the working folder and the licence values. PrimaryA and PrimaryBType stay empty
    /// until a licence is accepted; only the licence dialog sets them.
    /// </summary>
    public class AppPrimaryCurrentContext
    {
        private string workingFolder;
        private string primaryA;
        private string primaryBType;
        private static AppPrimaryCurrentContext _appPrimaryInstance;

        //--------------------------------
        public static AppPrimaryCurrentContext GetInstance()
        {
            if (_appPrimaryInstance == null)
                _appPrimaryInstance = new AppPrimaryCurrentContext();
            return _appPrimaryInstance;
        }

        //--------------------------------
        public AppPrimaryCurrentContext()
        {
            // The program's own folder under the user's application data, where the settings
            // file lives.
            this.workingFolder = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), AppPrimaryDefs.APPLICATION_NAME);
            Directory.CreateDirectory(this.workingFolder);
            this.primaryA = String.Empty;
            this.primaryBType = String.Empty;
        }

        //--------------------------------
        public string WorkingFolder
        {
            get { return this.workingFolder; }
            set { this.workingFolder = value; }
        }

        public string PrimaryA
        {
            get { return this.primaryA; }
            set { this.primaryA = value; }
        }

        public string PrimaryBType
        {
            get { return this.primaryBType; }
            set { this.primaryBType = value; }
        }
    }
}
