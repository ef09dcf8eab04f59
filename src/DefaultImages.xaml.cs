/*
 * Lets the user pick one of a fixed set of bundled images from a list, previews it in a draggable
 * control on a local canvas, and adds the chosen image to the main window's canvas. The
 * constructor fills listBox1 with file names, builds the preview control, sizes it by registration
 * state and application name, and selects an initial entry. Each selection change points the
 * preview at "images/" plus the selected name. Adding an image goes through
 * MainWindow.AddNewPointWithThisSpecification under a ten-control limit for some cases, then sizes
 * the new control and centres it in the visible part of the main canvas.
 */
using AppObjectsAndFunctions;
using Microsoft.Win32;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace RelaxWithCoolEffects
{
    /// <summary>
    /// Interaction logic for DefaultImages.xaml
    /// </summary>
    public partial class DefaultImages : Window
    {
        #region Data members
        /// <summary>
        /// Preview control on canvas2 that shows the selected list entry; it is created once in the
        /// constructor and reused for every selection.
        /// </summary>
        private AppObjectsAndFunctions.ucDraggableForApps imagePreview;
        private MainWindow parentWindow;
        /// <summary>
        /// Holds the last warning raised when the ten-control limit refuses an add; it is replaced
        /// on each refusal.
        /// </summary>
        private AppError error;
        #endregion

        public DefaultImages(MainWindow parentWindowParam)
        {
            this.InitializeComponent();

            // Insert code required on object creation below this point.
            this.Icon = AppPrimaryDefs.ICON;
            this.parentWindow = parentWindowParam;
            // Each entry is a bare file name; "images/" is prefixed when it is loaded, so every
            // name must match an image under that folder.
            this.listBox1.Items.Add("rose-1642970_640.jpg");
            this.listBox1.Items.Add("rose-165819_640.jpg");
            this.listBox1.Items.Add("tulip-634023_640.jpg");
            this.listBox1.Items.Add("water-lily-3504363_640.jpg");
            this.listBox1.Items.Add("rose-729509_960_720.jpg");
            this.listBox1.Items.Add("blue-flower-2197679_960_720.jpg");
            this.listBox1.Items.Add("rose-petals-3194062_960_720.jpg");
            this.listBox1.Items.Add("alberta-g2301a9098_640.jpg");
            this.listBox1.Items.Add("beach-1852945_960_720.jpg");
            this.listBox1.Items.Add("bird-1867066_960_720.jpg");
            this.listBox1.Items.Add("bird-5981360_960_720.jpg");
            this.listBox1.Items.Add("bird-bath-5290285_960_720.jpg");
            this.listBox1.Items.Add("bird-g82b6cabe7_640.jpg");
            this.listBox1.Items.Add("bird-gb94983b2f_640.jpg");
            this.listBox1.Items.Add("desert-2042738_960_720.jpg");
            this.listBox1.Items.Add("feather-2978976_960_720.jpg");
            this.listBox1.Items.Add("forest-1869713_960_720.jpg");
            this.listBox1.Items.Add("gull-g23cb66d15_640.jpg");
            this.listBox1.Items.Add("gulls-370012_960_720.jpg");
            this.listBox1.Items.Add("kingfisher-g258c2b1f4_640.jpg");
            this.listBox1.Items.Add("lake-g4b702f046_640.jpg");
            this.listBox1.Items.Add("lake-g74c2293b6_640.jpg");
            this.listBox1.Items.Add("lake-g41222c668_640.jpg");
            this.listBox1.Items.Add("mountains-g8e3a304ac_640.jpg");
            this.listBox1.Items.Add("ostrich-feather-1457994_960_720.jpg");
            this.listBox1.Items.Add("scheepmakers-crowned-pigeon-3373811_960_720.jpg");
            this.listBox1.Items.Add("sunset-3816247_960_720.jpg");
            this.listBox1.Items.Add("sunset-g4eccde6f7_640.jpg");
            this.listBox1.Items.Add("swan-g8d37d4c75_640.jpg");
            this.listBox1.Items.Add("victoria-crowned-pigeon-gcbbe8fbcd_1280.jpg");
            this.listBox1.Items.Add("water-3710420_960_720.jpg");
            this.listBox1.Items.Add("waters-g20f9f0a39_640.jpg");
            this.listBox1.Items.Add("white-tailed-eagle-ga2af200f7_640.jpg");
            this.listBox1.Items.Add("island-gc01afb8d9_640.png");

            // The preview is given canvas2 as its host canvas and is placed at that canvas's
            // top-left corner.
            this.imagePreview = new ucDraggableForApps(canvas2);
            // This preview image cannot be duplicated if duplicated it will not only be duplicated onto the main canvas 
            // but in this control itself!
            this.imagePreview.CanBeDuplicatedWhenDoubleClicked = false;
            this.canvas2.Children.Add(this.imagePreview);
            Canvas.SetLeft(this.imagePreview, 0);
            Canvas.SetTop(this.imagePreview, 0);

            // Registration counts as missing when either PrimaryA or ActiveLicenseKey is empty. In
            // that case the application named exactly "Relax With These Cool Effects" gets a fixed
            // 200 by 153 preview, while any other name fills canvas2, as does every registered
            // copy.
            if (AppPrimaryCurrentContext.GetInstance().PrimaryA.Equals(string.Empty) || AppCurrentContext.GetInstance().ActiveLicenseKey.Equals(string.Empty))
            {
                if (AppPrimaryDefs.APPLICATION_NAME.Equals("Relax With These Cool Effects"))
                {
                    this.imagePreview.Width = 200;
                    this.imagePreview.Height = 153;
                }
                else
                {
                    this.imagePreview.Width = this.canvas2.Width;
                    this.imagePreview.Height = this.canvas2.Height;
                }
            }
            else
            {   // registered
                this.imagePreview.Width = this.canvas2.Width;
                this.imagePreview.Height = this.canvas2.Height;
            }
            
            // These setup calls run once, before the first image path is assigned through the
            // selection below.
            this.imagePreview.DisableContextMenu();
            this.imagePreview.CreateCopyControlAfterLoadingProject();
            this.imagePreview.UpdateImageRotationBasedOnAngle();
            this.imagePreview.ImageTooltipText = "When you press the Accept Image button, this image will be added to the canvas!";

            // Index 8 is the ninth entry, "beach-1852945_960_720.jpg"; the preview receives its
            // image from the selection-change handler, so this initial selection is what fills it.
            this.listBox1.SelectedIndex = 8;
        }

        private void listBox1_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A null SelectedItem, for example after the selection is cleared, leaves the previous
            // preview image in place.
            if (this.listBox1.SelectedItem != null)
            {
                this.imagePreview.ImagePathResources = "images/" + this.listBox1.SelectedItem.ToString();                 
            }
        }

        /// <summary>
        /// Exposes the owning main window; replacing it changes where btnAddImage_Click adds images
        /// and which canvas its limit checks count.
        /// </summary>
        public MainWindow ParentWindow
        {
            get { return this.parentWindow; }
            set { this.parentWindow = value; }
        }

        /// <summary>
        /// Adds the selected image to the main canvas and does nothing when no item is selected. An
        /// add is refused with a warning once the main canvas already holds ten or more draggable
        /// controls. This applies to the application named "Relax With These Cool Effects Free"
        /// whatever its registration state, and to the unregistered application named "Relax With
        /// These Cool Effects". Other names face no limit here.
        /// </summary>
        private void btnAddImage_Click(object sender, RoutedEventArgs e)
        {
            if (this.listBox1.SelectedItem != null )
            {
                if (AppPrimaryDefs.APPLICATION_NAME.Equals("Relax With These Cool Effects Free") && this.parentWindow.GetDraggableControlsOnMainCanvas() >= 10)
                {
                    this.error = new AppError(AppDefs.ERROR_GUI_TRIAL_MODE_CANNOT_ADD_MORE_THAN_10_IMAGES_TO_THE_CANVAS, AppPrimaryDefs.ERROR_TYPE_WARNING,
                      AppDefs.ERROR_GUI_TRIAL_MODE_CANNOT_ADD_MORE_THAN_10_IMAGES_TO_THE_CANVAS_DETAILS, AppDefs.ERROR_GUI_TRIAL_MODE_CANNOT_ADD_MORE_THAN_10_IMAGES_TO_THE_CANVAS_DETAILS,
                      AppDefs.ERROR_GUI_TRIAL_MODE_CANNOT_ADD_MORE_THAN_10_IMAGES_TO_THE_CANVAS_TEXT);
                    // Returning before AddNewPointWithThisSpecification means no control is
                    // created; with 10 controls already present, an 11th is refused.
                    this.error.HandleError(true, false);
                    return;
                }
                if (AppPrimaryCurrentContext.GetInstance().PrimaryA.Equals(string.Empty) || AppCurrentContext.GetInstance().ActiveLicenseKey.Equals(string.Empty))
                {   // un-registered version!
                    if (AppPrimaryDefs.APPLICATION_NAME.Equals("Relax With These Cool Effects") && this.parentWindow.GetDraggableControlsOnMainCanvas() >= 10)
                    {
                        this.error = new AppError(AppDefs.ERROR_GUI_TRIAL_MODE_CANNOT_ADD_MORE_THAN_10_IMAGES_TO_THE_CANVAS, AppPrimaryDefs.ERROR_TYPE_WARNING,
                          AppDefs.ERROR_GUI_TRIAL_MODE_CANNOT_ADD_MORE_THAN_10_IMAGES_TO_THE_CANVAS_DETAILS, AppDefs.ERROR_GUI_TRIAL_MODE_CANNOT_ADD_MORE_THAN_10_IMAGES_TO_THE_CANVAS_DETAILS,
                          AppDefs.ERROR_GUI_TRIAL_MODE_CANNOT_ADD_MORE_THAN_10_IMAGES_TO_THE_CANVAS_TEXT);
                        this.error.HandleError(true, false);
                        return;
                    }
                }
                // The main window creates the new draggable control and returns it; only the image
                // path is filled in, with empty strings and nulls for the other arguments.
                ucDraggableForApps ucDraggableForAppsParam = this.parentWindow.AddNewPointWithThisSpecification(string.Empty, string.Empty, null, null, "images/" + this.listBox1.SelectedItem.ToString());
                AppCanvasOperations appCanvasOperations = new AppCanvasOperations();
                // Same sizing rule as the preview: the unregistered "Relax With These Cool
                // Effects" application fixes 200 by 153, while all other cases size the control to
                // its image through SetUcDraggableToImageWidthAndHeight.
                if (AppPrimaryCurrentContext.GetInstance().PrimaryA.Equals(string.Empty) || AppCurrentContext.GetInstance().ActiveLicenseKey.Equals(string.Empty))
                {   // un-registered version!
                    if (AppPrimaryDefs.APPLICATION_NAME.Equals("Relax With These Cool Effects"))
                    {
                        ucDraggableForAppsParam.Width = 200;
                        ucDraggableForAppsParam.Height = 153;
                    }
                    else
                    {
                        appCanvasOperations.SetUcDraggableToImageWidthAndHeight(ucDraggableForAppsParam);
                    }
                }
                else
                {   // registered
                    appCanvasOperations.SetUcDraggableToImageWidthAndHeight(ucDraggableForAppsParam);
                }
                // Centres the control in the visible area by adding the scroll offsets. For
                // example, with ActualWidth 1000, a width of 200 and HorizontalOffset 50, the left
                // edge is 1000/2 - 200/2 + 50 = 450. The size must be set before this step, or the
                // centring uses the old width and height.
                Canvas.SetLeft(ucDraggableForAppsParam, this.parentWindow.ActualWidth / 2 - ucDraggableForAppsParam.Width / 2 + this.parentWindow.scrollViewer1.HorizontalOffset);
                Canvas.SetTop(ucDraggableForAppsParam, this.parentWindow.ActualHeight / 2 - ucDraggableForAppsParam.Height / 2 + this.parentWindow.scrollViewer1.VerticalOffset);
                // The copy control is moved to the same position so it stays aligned with the
                // control it belongs to.
                Canvas.SetLeft(ucDraggableForAppsParam.CopyControl, Canvas.GetLeft(ucDraggableForAppsParam));
                Canvas.SetTop(ucDraggableForAppsParam.CopyControl, Canvas.GetTop(ucDraggableForAppsParam));
            }
        }

        /// <summary>
        /// Escape closes this window; images already added remain on the main window's canvas.
        /// </summary>
        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                this.Close();
            }
        }

        /// <summary>
        /// Double-clicking a list entry runs the same add path as the button; btnAddImage_Click
        /// never reads the null sender and arguments.
        /// </summary>
        private void listBox1_MouseDoubleClick(object sender, MouseButtonEventArgs e)
        {
            this.btnAddImage_Click(null, null);
        }

        private void btnClose_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
