/*
 * A single shared object, reached through GetInstance, holds the sound switch, the active licence
 * key, whether the action label shows, and two lists. Pictures add themselves to NormalImageQueue
 * when their water starts and remove themselves when it stops. Each water frame checks that its
 * picture is still listed, so taking a picture out of that list ends its water at the next tick.
 */
namespace AppObjectsAndFunctions
{
    using System;
    using System.Collections;

    /// <summary>
    /// Holds the state shared by the windows and the pictures while the program runs.
    /// </summary>
    public class AppCurrentContext
    {
        private bool soundActivated;
        private string activeLicenseKey;
        private bool showActionLabel;
        private ArrayList backgroundQueue;
        private ArrayList normalImageQueue;
        private static AppCurrentContext _appInstance;

        //--------------------------------
        public static AppCurrentContext GetInstance()
        {
            // The first call makes the instance; every later call returns that same one.
            if (_appInstance == null)
                _appInstance = new AppCurrentContext();
            return _appInstance;
        }

        //--------------------------------
        public AppCurrentContext()
        {
            this.soundActivated = false;
            // Empty until a key is set; in the paid edition ucDraggableForApps treats an empty key
            // as unregistered.
            this.activeLicenseKey = String.Empty;
            this.showActionLabel = true;
            this.backgroundQueue = new ArrayList();
            // The pictures whose water is moving.
            this.normalImageQueue = new ArrayList();
        }

        //--------------------------------
        public bool SoundActivated
        {
            get { return this.soundActivated; }
            set { this.soundActivated = value; }
        }

        public string ActiveLicenseKey
        {
            get { return this.activeLicenseKey; }
            set { this.activeLicenseKey = value; }
        }

        public bool ShowActionLabel
        {
            get { return this.showActionLabel; }
            set { this.showActionLabel = value; }
        }

        public ArrayList BackgroundQueue
        {
            get { return this.backgroundQueue; }
        }

        public ArrayList NormalImageQueue
        {
            get { return this.normalImageQueue; }
        }
    }
}
