/*
 * A picture control on a WPF canvas: a double click duplicates it, Shift+click turns it, and a
 * drag moves it, or resizes it with Ctrl, while a hidden copy control shows faintly where the drag
 * began. With water on, each mouse move drops water; the first drop copies the image's pixels,
 * swaps in a WriteableBitmap and starts a DispatcherTimer that steps a two-buffer wave and redraws
 * the picture bent by its slopes. While its water moves the picture stays listed in
 * AppCurrentContext.NormalImageQueue; the water stops when the waves settle, the effect is turned
 * off, a new image is set or the listing is removed.
 */
namespace AppObjectsAndFunctions
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using System.Windows.Threading;

    /// <summary>
    /// A picture on a canvas: it can be selected, moved, resized, turned, duplicated and
    /// deleted, and it shows the water effect under the mouse. Its copy control, a hidden second
    /// picture on the same canvas, shows faintly where a drag began.
    /// </summary>
    public class ucDraggableForApps : UserControl
    {
        //--------------------------------
        private Canvas parentCanvas;
        private Border imageBorder;
        private Image image1;
        private ImageSource copyOfImageSource;
        private string imagePathResources;
        private bool isImageBorderVisible;
        /// <summary>
        /// A percentage that starts at 100, kept apart from WPF's Opacity of 0 to 1; duplicates
        /// copy both.
        /// </summary>
        private int savedOpacity;
        /// <summary>
        /// Degrees, kept strictly between -360 and 360 by the % 360 in TurnByThisAngle; negative
        /// turns stay negative, so turning -15 twice gives -30 rather than 330.
        /// </summary>
        private double angle;

        //--------------------------------
        private object objectToStoreValue;
        private object objectToStoreSecondValue;
        private object objectToStoreThirdValue;
        private InterfaceMainWindow referenceToMainWindow;
        private bool canBeDuplicatedWhenDoubleClicked;
        private bool canBeDeletedFromKey;
        private bool isPartOfMenu;
        /// <summary>
        /// True only on a control made by CreateCopyControlAfterLoadingProject, which returns early
        /// for such a control, so a copy control never gets a copy control of its own.
        /// </summary>
        private bool isCopyControl;
        /// <summary>
        /// Null until CreateCopyControlAfterLoadingProject runs; each use in the mouse handlers
        /// checks for null, so a picture without one still drags and resizes.
        /// </summary>
        private ucDraggableForApps copyControl;
        private UIElement coordinatesImageControl;
        private AppError error;

        //--------------------------------
        private bool isDragging;
        private bool isResizing;
        /// <summary>
        /// Taken at mouse down. Each move is measured from the drag's start rather than from the
        /// last move, so the picture keeps the same offset from the mouse for the whole drag.
        /// </summary>
        private Point dragStartMousePosition;
        private double dragStartLeft;
        private double dragStartTop;
        private double dragStartWidth;
        private double dragStartHeight;

        //-------------- water effect ------------------
        private bool enableWaterEffect;
        /// <summary>
        /// A drop sets water cells to this height, 250 by default; MoveTheWaterOneFrame spreads and
        /// damps it from there.
        /// </summary>
        private short customHeightForWaterEffect;
        private int customDelayForWaterEffect;
        private byte customClearWaterForWaterEffect;
        private int customDropRadiusForWaterEffect;
        private byte customBouncyWavesForWatterEffect;
        private int customAdditionalEffectForWatterEffect;
        private DispatcherTimer waterTimer;
        private WriteableBitmap waterBitmap;
        private int waterWidth;
        private int waterHeight;
        /// <summary>
        /// Four arrays of waterWidth*waterHeight cells, row by row: untouchedPixels holds the
        /// original BGRA pixels, drawnPixels the frame being written, currentWater and
        /// previousWater the wave heights now and one step earlier. MoveTheWaterOneFrame writes new
        /// heights into previousWater and then swaps the two.
        /// </summary>
        private int[] untouchedPixels;
        private int[] drawnPixels;
        private int[] currentWater;
        private int[] previousWater;

        // The light colour that foggy water turns a picture towards.
        private const int WATER_FOG_COLOUR = 235;

        //--------------------------------
        public event EventHandler<EventArgs> ControlWasClickedEvent;
        public event EventHandler<EventArgs> ControlMovedEvent;
        public event EventHandler<EventArgs> ControlDeletedEvent;
        public event EventHandler<EventArgs> ControlWasDuplicatedEvent;

        //--------------------------------
        /// <summary>
        /// The picture is placed on parentCanvasParam by its caller; its copy control and its
        /// duplicates go on the same canvas.
        /// </summary>
        public ucDraggableForApps(Canvas parentCanvasParam)
        {
            this.parentCanvas = parentCanvasParam;
            this.image1 = new Image();
            // Fill makes the image take the control's Width and Height, so resizing the control
            // scales the picture, and DropWaterAtThisPoint must map mouse points from control
            // units to image pixels.
            this.image1.Stretch = Stretch.Fill;
            this.imageBorder = new Border();
            this.imageBorder.BorderBrush = Brushes.DimGray;
            this.imageBorder.Child = this.image1;
            this.Content = this.imageBorder;

            this.savedOpacity = 100;
            this.angle = 0;
            this.canBeDuplicatedWhenDoubleClicked = true;
            this.canBeDeletedFromKey = true;
            this.isPartOfMenu = false;
            this.isCopyControl = false;
            // Sets the one-pixel DimGray border and isImageBorderVisible together.
            this.ShowHideBorderForImage(true);

            // These are MainWindow's default water values.
            this.enableWaterEffect = true;
            this.customHeightForWaterEffect = 250;
            this.customDelayForWaterEffect = 15;
            // 254 of 255 keeps nearly all the colour: DrawTheWaterFrame's fog term is then 235, so
            // a channel of 255 becomes (255*254 + 235) / 255 = 254.
            this.customClearWaterForWaterEffect = 254;
            this.customDropRadiusForWaterEffect = 20;
            // With 4, each frame a wave loses its height shifted right by 4, about a sixteenth.
            this.customBouncyWavesForWatterEffect = 4;
            this.customAdditionalEffectForWatterEffect = 0;

            //--------------------------------
            var deleteMenuItem = new MenuItem();
            deleteMenuItem.Header = "Delete";
            // The menu only raises ControlDeletedEvent; the picture does not remove itself from
            // the canvas.
            deleteMenuItem.Click += this.DeleteMenuItem_Click;
            this.ContextMenu = new ContextMenu();
            this.ContextMenu.Items.Add(deleteMenuItem);

            // Down starts a drag and captures the mouse, move follows it and drops water, up ends
            // the drag.
            this.MouseLeftButtonDown += this.UcDraggableForApps_MouseLeftButtonDown;
            this.MouseMove += this.UcDraggableForApps_MouseMove;
            this.MouseLeftButtonUp += this.UcDraggableForApps_MouseLeftButtonUp;
        }

        //--------------------------------
        public Image Image1
        {
            get { return this.image1; }
        }

        /// <summary>
        /// A path inside the resource library, such as "images/rose-165819_640.jpg".
        /// </summary>
        public string ImagePathResources
        {
            get { return this.imagePathResources; }
            set
            {
                // Stopping the water first puts the old image back now, so a later stop cannot
                // replace the new source set below with the old one.
                this.StopWaterEffect();
                this.imagePathResources = value;
                // The pack URI loads the path from the WPFAnimatedWaterEffectResources library.
                this.image1.Source = new BitmapImage(new Uri("pack://application:,,,/WPFAnimatedWaterEffectResources;component/" + value));
            }
        }

        /// <summary>
        /// The untouched picture while the water is drawn over Image1.
        /// </summary>
        public ImageSource CopyOfImageSource
        {
            get { return this.copyOfImageSource; }
            // Setting it while the water moves changes what StopWaterEffect restores and what
            // duplicates and the copy control receive.
            set { this.copyOfImageSource = value; }
        }

        public string ImageTooltipText
        {
            // Reads back null when the ToolTip holds anything but a string.
            get { return this.ToolTip as string; }
            set { this.ToolTip = value; }
        }

        public bool IsImageBorderVisible
        {
            get { return this.isImageBorderVisible; }
        }

        /// <summary>
        /// Opacity as a percentage; MainWindow applies it.
        /// </summary>
        public int SavedOpacity
        {
            get { return this.savedOpacity; }
            set { this.savedOpacity = value; }
        }

        public object ObjectToStoreValue
        {
            get { return this.objectToStoreValue; }
            set { this.objectToStoreValue = value; }
        }

        public object ObjectToStoreSecondValue
        {
            get { return this.objectToStoreSecondValue; }
            set { this.objectToStoreSecondValue = value; }
        }

        public object ObjectToStoreThirdValue
        {
            get { return this.objectToStoreThirdValue; }
            set { this.objectToStoreThirdValue = value; }
        }

        /// <summary>
        /// The window the picture reports to; null for a picture outside the main window.
        /// </summary>
        public InterfaceMainWindow ReferenceToMainWindow
        {
            get { return this.referenceToMainWindow; }
            set { this.referenceToMainWindow = value; }
        }

        public bool CanBeDuplicatedWhenDoubleClicked
        {
            get { return this.canBeDuplicatedWhenDoubleClicked; }
            set { this.canBeDuplicatedWhenDoubleClicked = value; }
        }

        public bool CanBeDeletedFromKey
        {
            get { return this.canBeDeletedFromKey; }
            set { this.canBeDeletedFromKey = value; }
        }

        public bool IsPartOfMenu
        {
            get { return this.isPartOfMenu; }
            set { this.isPartOfMenu = value; }
        }

        public bool IsCopyControl
        {
            // Only CreateCopyControlAfterLoadingProject sets it, on the control it makes.
            get { return this.isCopyControl; }
        }

        public ucDraggableForApps CopyControl
        {
            get { return this.copyControl; }
        }

        public UIElement CoordinatesImageControl
        {
            get { return this.coordinatesImageControl; }
            set { this.coordinatesImageControl = value; }
        }

        //--------------------------------
        public void ShowHideBorderForImage(bool showBorder)
        {
            this.isImageBorderVisible = showBorder;
            // The border sits inside the control's fixed size, so showing it takes a pixel off
            // each side of the image.
            this.imageBorder.BorderThickness = new Thickness(showBorder ? 1 : 0);
        }

        //--------------------------------
        public void DisableContextMenu()
        {
            // With no ContextMenu a right click shows nothing, so the Delete item and its
            // ControlDeletedEvent can no longer be reached from the menu.
            this.ContextMenu = null;
        }

        //--------------------------------
        /// <summary>
        /// Turns the picture about its centre by its angle.
        /// </summary>
        public void UpdateImageRotationBasedOnAngle()
        {
            // Origin 0.5,0.5 turns about the centre; a RenderTransform changes only the drawing,
            // not Canvas.Left and Top or the size used for layout.
            this.RenderTransformOrigin = new Point(0.5, 0.5);
            this.RenderTransform = new RotateTransform(this.angle);
        }

        //--------------------------------
        /// <summary>
        /// Makes the picture's copy control: the same image and size, on the same canvas at the
        /// picture's place, hidden and taking no input.
        /// </summary>
        public void CreateCopyControlAfterLoadingProject()
        {
            // Stops a copy control from getting its own copy, and a picture from getting a second
            // copy control.
            if (this.isCopyControl || this.copyControl != null)
            {
                return;
            }

            this.copyControl = new ucDraggableForApps(this.parentCanvas);
            this.copyControl.isCopyControl = true;
            this.copyControl.IsHitTestVisible = false;
            // Hidden keeps it on the canvas and laid out, so a drag only has to make it Visible.
            this.copyControl.Visibility = Visibility.Hidden;
            this.copyControl.ContextMenu = null;
            // Added after the picture, so at equal ZIndex it would be drawn above it; a drag sets
            // its ZIndex one lower before it is shown.
            this.parentCanvas.Children.Add(this.copyControl);
            this.JoinCopyControlToThePicture();
        }

        //--------------------------------
        /// <summary>
        /// Puts the copy control back on the picture, with its image, size and angle.
        /// </summary>
        private void JoinCopyControlToThePicture()
        {
            // While the water moves this is the saved image, so the copy shows the picture without
            // ripples.
            this.copyControl.image1.Source = this.GetUntouchedImageSource();
            this.copyControl.Width = this.Width;
            this.copyControl.Height = this.Height;
            this.copyControl.angle = this.angle;
            this.copyControl.UpdateImageRotationBasedOnAngle();
            Canvas.SetLeft(this.copyControl, Canvas.GetLeft(this));
            Canvas.SetTop(this.copyControl, Canvas.GetTop(this));
        }

        //--------------------------------
        public void CallCommand(string command, object obj)
        {
            // Only SAVE_IMAGE_TO_CLIPBOARD does anything and obj is not read. While the water
            // moves, image1.Source is the WriteableBitmap, so the Clipboard gets the rippled frame
            // as last drawn.
            if (command.Equals("SAVE_IMAGE_TO_CLIPBOARD") && (this.image1.Source is BitmapSource))
            {
                Clipboard.SetImage((BitmapSource)this.image1.Source);
            }
        }

        //--------------------------------
        /// <summary>
        /// True in the paid edition while no licence is active, as MainWindow tests it.
        /// </summary>
        private bool IsUnregisteredPaidEdition()
        {
            // Compares the compile-time name with the paid edition's name, so the free build
            // always gets false here; in the paid build an empty PrimaryA or an empty
            // ActiveLicenseKey counts as unregistered.
            return AppPrimaryDefs.APPLICATION_NAME.Equals("Relax With These Cool Effects") &&
                ((AppPrimaryCurrentContext.GetInstance().PrimaryA.Equals(String.Empty)) || (AppCurrentContext.GetInstance().ActiveLicenseKey.Equals(String.Empty)));
        }

        //--------------------------------
        private void UcDraggableForApps_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The second press of a double click only duplicates: it returns before the click
            // events, the turn and the drag below, so no drag starts with it.
            if (e.ClickCount == 2)
            {
                if (this.canBeDuplicatedWhenDoubleClicked)
                {
                    this.DuplicateThisControl();
                }

                return;
            }

            //--------------------------------
            if (this.referenceToMainWindow != null)
            {
                this.referenceToMainWindow.Activate();
                this.referenceToMainWindow.SetLastUcClickedFromUcDraggableForApps(this);
            }

            if (this.ControlWasClickedEvent != null)
            {
                // Raised on each single press, before any turn or drag starts.
                this.ControlWasClickedEvent(this, new EventArgs());
            }

            //------------- Shift + click turns the picture 15 degrees -------------
            if (Keyboard.IsKeyDown(Key.LeftShift))
            {
                // Left Shift turns 15 degrees anticlockwise and Right Shift clockwise, since
                // RotateTransform turns positive angles clockwise; Left Shift wins when both are
                // down.
                this.TurnByThisAngle(-15);
            }
            else if (Keyboard.IsKeyDown(Key.RightShift))
            {
                this.TurnByThisAngle(15);
            }

            //------------- a drag moves the picture; with Ctrl it resizes it -------------
            this.isDragging = true;
            // Ctrl is read once per drag, so pressing or releasing it mid-drag does not switch
            // between moving and resizing.
            this.isResizing = Keyboard.IsKeyDown(Key.LeftCtrl) || Keyboard.IsKeyDown(Key.RightCtrl);
            this.dragStartMousePosition = e.GetPosition(this.parentCanvas);
            this.dragStartLeft = Canvas.GetLeft(this);
            this.dragStartTop = Canvas.GetTop(this);
            // ActualWidth rather than Width, so a picture whose Width was never set still resizes
            // from its laid-out size.
            this.dragStartWidth = this.ActualWidth;
            this.dragStartHeight = this.ActualHeight;
            if (this.copyControl != null)
            {
                this.JoinCopyControlToThePicture();
                // One ZIndex below the picture, so the faint copy is drawn under the moving
                // picture.
                Panel.SetZIndex(this.copyControl, Panel.GetZIndex(this) - 1);
            }

            // Capture keeps the moves and the button-up coming to this control even when a fast
            // drag leaves it.
            this.CaptureMouse();
            // Handled stops the press from bubbling on to the canvas.
            e.Handled = true;
        }

        //--------------------------------
        /// <summary>
        /// Turns the picture; the unregistered paid edition keeps it within 45 degrees either way.
        /// </summary>
        private void TurnByThisAngle(double angleToAdd)
        {
            // C# % keeps the sign: 350 + 15 gives 5, and -350 - 15 gives -5.
            double newAngle = (this.angle + angleToAdd) % 360;
            // A turn past 45 degrees is refused whole, not clipped: from 45, adding 15 gives 60
            // and the angle stays 45.
            if (this.IsUnregisteredPaidEdition() && Math.Abs(newAngle) > 45)
            {
                return;
            }

            this.angle = newAngle;
            this.UpdateImageRotationBasedOnAngle();
        }

        //--------------------------------
        private void UcDraggableForApps_MouseMove(object sender, MouseEventArgs e)
        {
            // The button is checked as well, so moves with the button up change nothing here even
            // while isDragging is still set.
            if (this.isDragging && (e.LeftButton == MouseButtonState.Pressed))
            {
                Vector moved = e.GetPosition(this.parentCanvas) - this.dragStartMousePosition;
                if (this.copyControl != null)
                {
                    // The copy shows at 30% only once the mouse moves, so a plain click does not
                    // flash it.
                    this.copyControl.Opacity = 0.3;
                    this.copyControl.Visibility = Visibility.Visible;
                }

                if (this.isResizing)
                {
                    // Sizes come from the drag's start and never fall below 30: starting at 100 by
                    // 80 and moving by (-90, 40) gives 30 by 120.
                    double newWidth = Math.Max(30, this.dragStartWidth + moved.X);
                    double newHeight = Math.Max(30, this.dragStartHeight + moved.Y);
                    if (this.IsUnregisteredPaidEdition())
                    {
                        // The unregistered paid edition caps both sides at 200, so a larger
                        // picture drops to 200 on its first resize move.
                        newWidth = Math.Min(200, newWidth);
                        newHeight = Math.Min(200, newHeight);
                    }

                    this.Width = newWidth;
                    this.Height = newHeight;
                }
                else
                {
                    Canvas.SetLeft(this, this.dragStartLeft + moved.X);
                    Canvas.SetTop(this, this.dragStartTop + moved.Y);
                    // Raised for moves only, not for resizes.
                    if (this.ControlMovedEvent != null)
                    {
                        this.ControlMovedEvent(this, new EventArgs());
                    }
                }
            }

            //------------- the water follows the mouse -------------
            if (this.referenceToMainWindow != null)
            {
                // Reported on each move over the picture, dragging or not.
                this.referenceToMainWindow.MouseMovedInPictureBox(this);
            }

            if (this.enableWaterEffect)
            {
                // GetPosition(this) is in the control's own unrotated units, which
                // DropWaterAtThisPoint scales to image pixels.
                this.DropWaterAtThisPoint(e.GetPosition(this));
            }
        }

        //--------------------------------
        private void UcDraggableForApps_MouseLeftButtonUp(object sender, MouseButtonEventArgs e)
        {
            if (this.isDragging)
            {
                this.isDragging = false;
                this.ReleaseMouseCapture();
                if (this.copyControl != null)
                {
                    // The copy goes to the picture's new place, size and angle before hiding,
                    // ready for the next drag.
                    this.JoinCopyControlToThePicture();
                    this.copyControl.Visibility = Visibility.Hidden;
                }
            }
        }

        //--------------------------------
        private void DeleteMenuItem_Click(object sender, RoutedEventArgs e)
        {
            if (this.ControlDeletedEvent != null)
            {
                // The picture only reports the request; removing it is left to the event's
                // handlers.
                this.ControlDeletedEvent(this, new EventArgs());
            }
        }

        //--------------------------------
        /// <summary>
        /// Puts a copy of this picture 20 to the right and 20 down on the same canvas. Without a
        /// licence a canvas takes at most 10 pictures, copy controls not counted.
        /// </summary>
        private void DuplicateThisControl()
        {
            // The free build always checks the limit; the paid build checks it only while
            // unregistered.
            if (AppPrimaryDefs.APPLICATION_NAME.Equals("Relax With These Cool Effects Free") || this.IsUnregisteredPaidEdition())
            {
                int picturesOnTheCanvas = 0;
                foreach (UIElement uiElement1 in this.parentCanvas.Children)
                {
                    // Copy controls are ucDraggableForApps too and are skipped: 10 pictures with
                    // their copy controls make 20 children but count 10.
                    if ((uiElement1 is ucDraggableForApps) && !((ucDraggableForApps)uiElement1).IsCopyControl)
                    {
                        picturesOnTheCanvas = picturesOnTheCanvas + 1;
                    }
                }

                // Counted before adding: with 9 pictures a duplicate makes the tenth; with 10 it
                // is refused.
                if (picturesOnTheCanvas >= 10)
                {
                    this.error = new AppError(AppDefs.ERROR_GUI_TRIAL_MODE_CANNOT_ADD_MORE_THAN_10_IMAGES_TO_THE_CANVAS, AppPrimaryDefs.ERROR_TYPE_WARNING,
                      AppDefs.ERROR_GUI_TRIAL_MODE_CANNOT_ADD_MORE_THAN_10_IMAGES_TO_THE_CANVAS_DETAILS, AppDefs.ERROR_GUI_TRIAL_MODE_CANNOT_ADD_MORE_THAN_10_IMAGES_TO_THE_CANVAS_DETAILS,
                      AppDefs.ERROR_GUI_TRIAL_MODE_CANNOT_ADD_MORE_THAN_10_IMAGES_TO_THE_CANVAS_TEXT);
                    // Shown as a warning, without closing the program.
                    this.error.HandleError(true, false);
                    return;
                }
            }

            //--------------------------------
            var duplicate = new ucDraggableForApps(this.parentCanvas);
            // Fields are set directly rather than through ImagePathResources, so nothing is
            // reloaded from the resources and the duplicate gets the untouched picture even while
            // this one's water moves.
            duplicate.image1.Source = this.GetUntouchedImageSource();
            duplicate.imagePathResources = this.imagePathResources;
            // The current laid-out size, so a resized picture is copied at its new size.
            duplicate.Width = this.ActualWidth;
            duplicate.Height = this.ActualHeight;
            duplicate.angle = this.angle;
            duplicate.savedOpacity = this.savedOpacity;
            duplicate.Opacity = this.Opacity;
            duplicate.ShowHideBorderForImage(this.isImageBorderVisible);
            duplicate.ToolTip = this.ToolTip;
            // The duplicate refers to the same stored objects as this picture.
            duplicate.objectToStoreValue = this.objectToStoreValue;
            duplicate.objectToStoreSecondValue = this.objectToStoreSecondValue;
            duplicate.objectToStoreThirdValue = this.objectToStoreThirdValue;
            duplicate.enableWaterEffect = this.enableWaterEffect;
            duplicate.customHeightForWaterEffect = this.customHeightForWaterEffect;
            duplicate.customDelayForWaterEffect = this.customDelayForWaterEffect;
            duplicate.customClearWaterForWaterEffect = this.customClearWaterForWaterEffect;
            duplicate.customDropRadiusForWaterEffect = this.customDropRadiusForWaterEffect;
            duplicate.customBouncyWavesForWatterEffect = this.customBouncyWavesForWatterEffect;
            duplicate.customAdditionalEffectForWatterEffect = this.customAdditionalEffectForWatterEffect;
            // The window reference is copied, but no event handlers,
            // CanBeDuplicatedWhenDoubleClicked, CanBeDeletedFromKey or IsPartOfMenu: the duplicate
            // starts with the constructor's values and its own context menu.
            duplicate.referenceToMainWindow = this.referenceToMainWindow;
            this.parentCanvas.Children.Add(duplicate);
            // 20 units right and 20 down from this picture.
            Canvas.SetLeft(duplicate, Canvas.GetLeft(this) + 20);
            Canvas.SetTop(duplicate, Canvas.GetTop(this) + 20);
            duplicate.UpdateImageRotationBasedOnAngle();
            // Its copy control is added after it, so the canvas gains two children.
            duplicate.CreateCopyControlAfterLoadingProject();

            if (this.ControlWasDuplicatedEvent != null)
            {
                // The sender is the new duplicate, not this picture.
                this.ControlWasDuplicatedEvent(duplicate, new EventArgs());
            }
        }

        //==================================================================
        // The water effect
        //==================================================================

        /// <summary>
        /// While it is on, each mouse move over the picture drops water; turning it off stops the
        /// water and shows the untouched picture.
        /// </summary>
        public bool EnableWaterEffect
        {
            get { return this.enableWaterEffect; }
            set
            {
                this.enableWaterEffect = value;
                if (!value)
                {
                    // Turning it on starts nothing; the next mouse move over the picture starts
                    // the water.
                    this.StopWaterEffect();
                }
            }
        }

        /// <summary>
        /// The height a drop gives the water.
        /// </summary>
        public void SetCustomHeightForWaterEffect(short customHeight)
        {
            this.customHeightForWaterEffect = customHeight;
        }

        /// <summary>
        /// Milliseconds between frames.
        /// </summary>
        public int CustomDelayForWaterEffect
        {
            get { return this.customDelayForWaterEffect; }
            set
            {
                this.customDelayForWaterEffect = value;
                if (this.waterTimer != null)
                {
                    // A timer already made takes the new interval at once; otherwise it is read
                    // when the water next starts.
                    this.waterTimer.Interval = TimeSpan.FromMilliseconds(value);
                }
            }
        }

        /// <summary>
        /// The share of 255 of its colour that a pixel keeps while the water moves.
        /// </summary>
        public byte CustomClearWaterForWaterEffect
        {
            get { return this.customClearWaterForWaterEffect; }
            set { this.customClearWaterForWaterEffect = value; }
        }

        /// <summary>
        /// The drop's radius in pixels.
        /// </summary>
        public int CustomDropRadiusForWaterEffect
        {
            get { return this.customDropRadiusForWaterEffect; }
            set { this.customDropRadiusForWaterEffect = value; }
        }

        /// <summary>
        /// How long the water takes to settle: each frame a wave loses itself shifted right by
        /// this number.
        /// </summary>
        public byte CustomBouncyWavesForWatterEffect
        {
            get { return this.customBouncyWavesForWatterEffect; }
            // 0 makes each wave vanish in one frame, as n - n is 0; larger values let waves ring
            // longer. C# uses only the low 5 bits of a shift count, so 32 acts like 0.
            set { this.customBouncyWavesForWatterEffect = value; }
        }

        /// <summary>
        /// 0 NORMAL; 1 DISPLACE MORE WATER, which doubles how far the water shifts the picture.
        /// </summary>
        public int CustomAdditionalEffectForWatterEffect
        {
            get { return this.customAdditionalEffectForWatterEffect; }
            set { this.customAdditionalEffectForWatterEffect = value; }
        }

        //--------------------------------
        private bool IsWaterMoving()
        {
            // A running timer is what marks the water as moving: the swapped image1.Source and
            // copyOfImageSource hold only while it runs.
            return (this.waterTimer != null) && this.waterTimer.IsEnabled;
        }

        //--------------------------------
        private ImageSource GetUntouchedImageSource()
        {
            return this.IsWaterMoving() ? this.copyOfImageSource : this.image1.Source;
        }

        //--------------------------------
        /// <summary>
        /// Drops water at a point given in the control's own units. On calm water the picture's
        /// current image becomes the untouched one, and the frames start.
        /// </summary>
        private void DropWaterAtThisPoint(Point pointInControl)
        {
            if (!this.IsWaterMoving())
            {
                // Nothing starts on an image that is not a BitmapSource, or on a control not yet
                // laid out, whose zero size the scaling below cannot use.
                if (!(this.image1.Source is BitmapSource) || (this.ActualWidth <= 0) || (this.ActualHeight <= 0))
                {
                    return;
                }

                // The current image becomes the untouched one, so StopWaterEffect later puts
                // exactly this source back.
                this.copyOfImageSource = this.image1.Source;
                // Bgra32 makes each pixel one int, which on a little-endian machine has blue in
                // the low byte and alpha in the high byte, as DrawTheWaterFrame reads it.
                var untouchedBitmap = new FormatConvertedBitmap((BitmapSource)this.copyOfImageSource, PixelFormats.Bgra32, null, 0);
                this.waterWidth = untouchedBitmap.PixelWidth;
                this.waterHeight = untouchedBitmap.PixelHeight;
                this.untouchedPixels = new int[this.waterWidth * this.waterHeight];
                // Stride is width*4 bytes: one int per pixel, no padding.
                untouchedBitmap.CopyPixels(this.untouchedPixels, this.waterWidth * 4, 0);
                this.drawnPixels = new int[this.untouchedPixels.Length];
                this.currentWater = new int[this.untouchedPixels.Length];
                this.previousWater = new int[this.untouchedPixels.Length];
                // Sized in image pixels, not control units; Stretch.Fill scales it onto the
                // control.
                this.waterBitmap = new WriteableBitmap(this.waterWidth, this.waterHeight, 96, 96, PixelFormats.Bgra32, null);
                this.image1.Source = this.waterBitmap;

                // Contains keeps one entry per picture however many times its water starts.
                if (!AppCurrentContext.GetInstance().NormalImageQueue.Contains(this))
                {
                    AppCurrentContext.GetInstance().NormalImageQueue.Add(this);
                }

                // The timer and its Tick handler are made once and reused by later starts.
                if (this.waterTimer == null)
                {
                    this.waterTimer = new DispatcherTimer();
                    this.waterTimer.Tick += this.WaterTimer_Tick;
                }

                this.waterTimer.Interval = TimeSpan.FromMilliseconds(this.customDelayForWaterEffect);
                this.waterTimer.Start();
            }

            //------------- the drop, scaled to the image's pixels -------------
            int dropX = (int)(pointInControl.X * this.waterWidth / this.ActualWidth);
            int dropY = (int)(pointInControl.Y * this.waterHeight / this.ActualHeight);
            int radius = this.customDropRadiusForWaterEffect;
            // Rows and columns stay within 1 to size-2, so a drop partly off the picture is
            // clipped and the border cells, which the wave step never updates, stay 0.
            for (int y = Math.Max(1, dropY - radius); y <= Math.Min(this.waterHeight - 2, dropY + radius); y++)
            {
                for (int x = Math.Max(1, dropX - radius); x <= Math.Min(this.waterWidth - 2, dropX + radius); x++)
                {
                    // Only cells inside the circle are raised, each set to the full height rather
                    // than added to.
                    if ((x - dropX) * (x - dropX) + (y - dropY) * (y - dropY) <= radius * radius)
                    {
                        // Each move drops again while the water runs, so a moving mouse leaves a
                        // trail.
                        this.currentWater[y * this.waterWidth + x] = this.customHeightForWaterEffect;
                    }
                }
            }
        }

        //--------------------------------
        private void WaterTimer_Tick(object sender, EventArgs e)
        {
            // Switching the effect off, or taking the picture out of NormalImageQueue elsewhere,
            // stops the water at the next tick.
            if (!this.enableWaterEffect || !AppCurrentContext.GetInstance().NormalImageQueue.Contains(this))
            {
                this.StopWaterEffect();
                return;
            }

            // Stepping comes before drawing, so once a step comes out all zero nothing more is
            // drawn and StopWaterEffect puts the untouched picture back.
            if (!this.MoveTheWaterOneFrame())
            {
                // The water is calm again.
                this.StopWaterEffect();
                return;
            }

            this.DrawTheWaterFrame();
        }

        //--------------------------------
        /// <summary>
        /// Each cell becomes half the sum of its four neighbours less its own previous height,
        /// then loses that result shifted right by the bouncy waves value. False once every cell
        /// is still.
        /// </summary>
        private bool MoveTheWaterOneFrame()
        {
            int width = this.waterWidth;
            bool isMoving = false;
            for (int y = 1; y < this.waterHeight - 1; y++)
            {
                // i runs over the interior of row y, skipping its first and last columns.
                for (int i = y * width + 1; i < (y + 1) * width - 1; i++)
                {
                    // previousWater[i] still holds the height from two steps back when read:
                    // neighbours 250, 0, 0, 0 with a previous 0 give (250 >> 1) - 0 = 125.
                    int newHeight = ((this.currentWater[i - 1] + this.currentWater[i + 1] + this.currentWater[i - width] + this.currentWater[i + width]) >> 1) - this.previousWater[i];
                    // With the default 4: 125 - (125 >> 4) = 125 - 7 = 118. For negatives >>
                    // rounds down, so -1 - (-1 >> 4) = -1 - (-1) = 0.
                    newHeight = newHeight - (newHeight >> this.customBouncyWavesForWatterEffect);
                    this.previousWater[i] = newHeight;
                    // Any non-zero cell keeps the timer going; the water stops only when a whole
                    // step comes out zero.
                    if (newHeight != 0)
                    {
                        isMoving = true;
                    }
                }
            }

            // After the swap currentWater holds the new heights and previousWater the ones just
            // used, without copying either array.
            int[] swap = this.currentWater;
            this.currentWater = this.previousWater;
            this.previousWater = swap;
            return isMoving;
        }

        //--------------------------------
        /// <summary>
        /// Each pixel is the untouched pixel shifted by the water's slope there, scaled down by 8
        /// so that a drop's rim bends the picture rather than scrambling it, kept inside the
        /// picture, and fogged by how clear the water is.
        /// </summary>
        private void DrawTheWaterFrame()
        {
            int width = this.waterWidth;
            int height = this.waterHeight;
            // DISPLACE MORE WATER doubles each shift.
            int displacement = (this.customAdditionalEffectForWatterEffect == 1) ? 2 : 1;
            int clear = this.customClearWaterForWaterEffect;
            // The fog share rises as the water clears less: with clear 254 it is 235, and with
            // clear 0 every channel becomes 235 * 255 / 255 = 235.
            int fog = WATER_FOG_COLOUR * (255 - clear);
            for (int y = 0; y < height; y++)
            {
                for (int x = 0; x < width; x++)
                {
                    int i = y * width + x;
                    int shiftX = 0;
                    int shiftY = 0;
                    // Border pixels lack a neighbour on one side, so they are copied unshifted.
                    if ((x > 0) && (x < width - 1) && (y > 0) && (y < height - 1))
                    {
                        // The slope between left and right neighbours, divided by 8: 250 against 0
                        // gives 31 pixels, or 62 doubled; 0 against 250 gives -32, as >> rounds
                        // down.
                        shiftX = ((this.currentWater[i - 1] - this.currentWater[i + 1]) >> 3) * displacement;
                        shiftY = ((this.currentWater[i - width] - this.currentWater[i + width]) >> 3) * displacement;
                    }

                    // Clamped to the picture, so steep water near an edge repeats the edge pixel
                    // instead of reading outside the array.
                    int sourceX = Math.Min(width - 1, Math.Max(0, x + shiftX));
                    int sourceY = Math.Min(height - 1, Math.Max(0, y + shiftY));
                    int pixel = this.untouchedPixels[sourceY * width + sourceX];
                    // Each channel is mixed with the fog: clear 200 turns a channel of 100 into
                    // (100 * 200 + 235 * 55) / 255 = 129.
                    int blue = ((pixel & 0xFF) * clear + fog) / 255;
                    int green = (((pixel >> 8) & 0xFF) * clear + fog) / 255;
                    int red = (((pixel >> 16) & 0xFF) * clear + fog) / 255;
                    // The alpha byte is kept from the source pixel; the mask needs unchecked
                    // because 0xFF000000 does not fit in an int.
                    this.drawnPixels[i] = (pixel & unchecked((int)0xFF000000)) | (red << 16) | (green << 8) | blue;
                }
            }

            // The whole frame is written at once, with stride width*4 to match the Bgra32 bitmap.
            this.waterBitmap.WritePixels(new Int32Rect(0, 0, width, height), this.drawnPixels, width * 4, 0);
        }

        //--------------------------------
        /// <summary>
        /// Stops the frames, takes the picture out of the queue and shows the
        /// untouched picture again.
        /// </summary>
        private void StopWaterEffect()
        {
            // Returning when the timer is idle keeps a second call from putting an older
            // copyOfImageSource over a newer image.
            if (!this.IsWaterMoving())
            {
                return;
            }

            this.waterTimer.Stop();
            // Remove does nothing when the picture is not listed.
            AppCurrentContext.GetInstance().NormalImageQueue.Remove(this);
            // The saved source replaces the WriteableBitmap; the arrays stay allocated until the
            // next start replaces them.
            this.image1.Source = this.copyOfImageSource;
        }
    }
}
