namespace AppObjectsAndFunctions
{
    /// <summary>
    /// Operations on the pictures of a canvas.
    /// </summary>
    public class AppCanvasOperations
    {
        //--------------------------------
        /// <summary>
        /// Gives the picture, and its copy control, its image's width and height in pixels.
        /// Nothing happens without a picture.
        /// </summary>
        public void SetUcDraggableToImageWidthAndHeight(ucDraggableForApps ucDraggable)
        {
            if (ucDraggable == null)
            {
                return;
            }

            System.Windows.Size imageSize = new AppBitmapOperations().GetSizeOfBitmapInsideUcDraggable(ucDraggable);
            ucDraggable.Width = imageSize.Width;
            ucDraggable.Height = imageSize.Height;
            if (ucDraggable.CopyControl != null)
            {
                ucDraggable.CopyControl.Width = imageSize.Width;
                ucDraggable.CopyControl.Height = imageSize.Height;
            }
        }
    }
}
