/*
 * Declares the calls a host window offers to objects that hold it: setting the last clicked
 * control, reacting to mouse movement over one, and activating.
 */
namespace AppObjectsAndFunctions {
    using System.Windows.Controls;

    public interface InterfaceMainWindow {
        //--------------------------------
        void SetLastUcClickedFromUcDraggableForApps(object ucDraggableForAppsClicked);

        //--------------------------------
        bool Activate();
        //--------------------------------
        void MouseMovedInPictureBox(object mouseMovedInThisUcDraggableForApps);
        //--------------------------------
    }
}
