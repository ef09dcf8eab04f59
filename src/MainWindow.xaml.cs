/*
 * Runs the main window of a WPF app where images sit as draggable controls on a large scrolling
 * canvas and can carry a water effect. The constructor reads water-effect settings from a
 * key/value file, adapts title and labels to the edition and license state, and places four
 * startup images; Window_Closing copies the settings back out through AppLocalCurrentContext.
 * Every control made by AddNewPointWithThisSpecification reports moves, clicks, duplication and
 * deletion to handlers here, and lastUcClicked holds the control that keyboard shortcuts,
 * clipboard copy and hover sounds act on. The window's settings reach a control only through
 * PutAllCustomValuesForWaterEffectFromThisFormIntoThisUcDraggableForApps, which runs on Ctrl+W,
 * after the settings dialog and on reset to defaults. Mouse moves near the window edges scroll the
 * view, and each scroll repositions the indicators, rulers and canvas2.
 */
namespace RelaxWithCoolEffects {
    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Runtime.InteropServices;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;
    using System.Windows.Navigation;
    using AppObjectsAndFunctions;
    using WPFAnimatedWaterEffectResources;

    /// <summary>
    /// Interaction logic for MainWindow.xaml
    /// </summary>
    public partial class MainWindow : Window, InterfaceMainWindow //AppObjectsAndFunctions.InterfaceMainWindow
    {
        //--------------------------------
        private AppBitmapOperations bitmapOps;
        /// <summary>
        /// Used here to play the water sounds, pace the fading action label through DoEvents, and
        /// load dropped files as BitmapImage.
        /// </summary>
        private AppTools tools;

        //----------------------------------------------------------------------------
        private double canvasWidth;
        /// <summary>
        /// These cache the fixed canvasTop size set in the constructor; UpdateTopAndLeftIndicators
        /// subtracts the viewer size from them to get the scrollable range.
        /// </summary>
        private double canvasHeight;
        /// <summary>
        /// Holds the most recent GUID generated for a new image; paste and file drop store it as
        /// the new control's third value, which OnControlDeleted uses to decide which controls are
        /// removed together.
        /// </summary>
        private string guid;
        //------------------------------------------

        private AppError error;
        /// <summary>
        /// Target of keyboard shortcuts, clipboard copy and the water sound. It is set when a
        /// control is clicked, duplicated or hovered, or through the interface member or the
        /// property, and cleared when that control is deleted.
        /// </summary>
        private AppObjectsAndFunctions.ucDraggableForApps lastUcClicked;
        /// <summary>
        /// Running count of controls created by AddNewPointWithThisSpecification, stored in each
        /// new control's first value; clearEverything_Click resets it to 0.
        /// </summary>
        private int orderOfPoint;
        /// <summary>
        /// Starts at 1; ShowActionLabel uses it so that only one fading label runs at a time.
        /// </summary>
        private int enterShowActionLabel = 1;

        //-------------------------------------
        private bool showTextsAtTheTop;
        /// <summary>
        /// Both flags default to true, can be overridden by the settings file and are saved on
        /// closing; the constructor uses them to decide whether the header labels and the four
        /// startup images appear.
        /// </summary>
        private bool showInitialImagesAtTheTop;

        //-------------------
        private short waterDeep;
        /// <summary>
        /// Water-effect settings held by the window. Defaults are depth 250, delay 15, clear water
        /// 254, sound WATER SOUND 1, drop radius 20, bouncy waves 4 and additional effect 0; the
        /// same numbers serve as parse fallbacks and as the values restored by
        /// defaultWaterEffectSettings_Click.
        /// </summary>
        private int customDelay;
        private byte clearWater;
        /// <summary>
        /// Compared upper-cased in MouseMovedInPictureBox, so any casing of the five known names
        /// selects a sound and any other name selects none.
        /// </summary>
        private string waterSound;
        private int dropRadius;
        private byte bouncyWaves;
        /// <summary>
        /// Filled with byte.Parse from the settings file, so a stored value above 255 falls back to
        /// 0 even though the field is an int.
        /// </summary>
        private int additionalWaterEffect;

 
        //-------------------------------------

        /// <summary>
        /// The main constructor for our form initializes all the items
        /// </summary>
        public MainWindow()
        {
            // InitializeComponent has to run first, because every named element used below, such
            // as canvasTop, label1 and btnRegister, is created by it.
            this.InitializeComponent();

            //-------------------------------
            this.tools = new AppTools();
            this.bitmapOps = new AppBitmapOperations();


            //-------------------------------
            this.WindowState = System.Windows.WindowState.Normal;

            //----------- PERFORM THIS FIRST -----------------------------------
            this.Top = 0;
            // The window is pinned to the top-left corner while still Normal; it is maximized only
            // later, after the canvas has been sized.
            this.Left = 0;

            //-------------------
            var tmpTop = 0;
            // tmpTop shifts the startup images vertically, which are placed at Y = 220 - tmpTop
            // and 620 - tmpTop. It is 45 for the free edition (175 and 575) and -15 for the full
            // edition (235 and 635); when the header texts are hidden it becomes 170 (50 and 450),
            // overriding either edition value.
            try
            {

                //--------- added this code for easy free handling -------------
                if (AppPrimaryDefs.APPLICATION_NAME.Equals("Relax With These Cool Effects Free"))
                {
                    // Free edition: label1 and the register button are hidden and lblVisitUs moves
                    // 115 units to the right.
                    this.Title = "Water Effect Free Version"; 
                    Canvas.SetLeft(this.lblVisitUs, Canvas.GetLeft(this.lblVisitUs) + 115);
                    this.label1.Visibility = Visibility.Hidden;
                    this.btnRegister.Visibility = Visibility.Hidden;
                    tmpTop = 45;
                }
                else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Relax With These Cool Effects"))
                {
                    // Full edition: the title shows caption and version, then a suffix asking for
                    // a license when either PrimaryA or ActiveLicenseKey is empty, or naming the
                    // license type when both are set. The same either-empty test recurs below and
                    // in the drop and paste handlers as the unlicensed check.
                    this.Title = AppPrimaryDefs.APPLICATION_CAPTION_TITLE_TEXT + " " + AppPrimaryDefs.APPLICATION_VERSION;
                    if ((AppPrimaryCurrentContext.GetInstance().PrimaryA.Equals(String.Empty)) || (AppCurrentContext.GetInstance().ActiveLicenseKey.Equals(String.Empty)))
                    {
                        this.Title = this.Title + " - Please provide a valid license key to use all the features of the application!";
                    }
                    else if ((!AppPrimaryCurrentContext.GetInstance().PrimaryA.Equals(String.Empty)) && (!AppCurrentContext.GetInstance().ActiveLicenseKey.Equals(String.Empty)))
                    {
                        this.Title = this.Title + " - " + AppPrimaryCurrentContext.GetInstance().PrimaryBType + " License";
                    }

                    tmpTop = -15;
                }

                //----------------- load the ico image file ------------
                AppPrimaryDefs.ICON = BitmapFrame.Create(System.Windows.Application.GetResourceStream(new Uri("WaterDrop.ico", UriKind.RelativeOrAbsolute)).Stream);
                this.Icon = AppPrimaryDefs.ICON;
                //------------------------------------------------------



                var workingFolder = AppPrimaryCurrentContext.GetInstance().WorkingFolder;


                //-----------------------------------------
                this.showTextsAtTheTop = true;
                // Defaults are set before the file is read, so any key that is missing from the
                // file keeps its default.
                this.showInitialImagesAtTheTop = true;
                this.waterDeep = 250;
                this.customDelay = 15;
                this.clearWater = 254;
                this.waterSound = "WATER SOUND 1";
                this.dropRadius = 20;
                this.bouncyWaves = 4;
                this.additionalWaterEffect = 0;

                //-------------- opens the settings file --------------------------
                String strFileSettings = AppDefs.FILES_APPLICATION_SETTINGS_FILE;
                // The settings file is looked up in the working folder taken from
                // AppPrimaryCurrentContext; when it is absent, or the parser returns null, every
                // default stands.
                string filePathSettings = System.IO.Path.Combine(workingFolder, strFileSettings);
                if (File.Exists(filePathSettings))
                {
                    var stringOperations = new AppStringOperations();
                    // Each key is read inside its own try block, so one unreadable value falls
                    // back on its own without affecting the others.
                    var readSettingsHashTable = stringOperations.ReadPropertiesFromFileInHashTable(filePathSettings, AppDefs.FILES_APPLICATION_SETTINGS_FILE_SEPARATOR);
                    if (readSettingsHashTable != null)
                    {
                        //-----------------------------------------
                        if (readSettingsHashTable.Contains(AppLocalDefs.APPLICATION_SETTINGS_SHOW_TEXTS_AT_THE_TOP))
                        {
                            try
                            {
                                var tmpSetting = readSettingsHashTable[AppLocalDefs.APPLICATION_SETTINGS_SHOW_TEXTS_AT_THE_TOP];
                                // Boolean keys accept TRUE in any casing and treat any other text
                                // as false. A failure while reading also gives false, unlike the
                                // true default that applies when the key is absent.
                                if (tmpSetting.ToString().ToUpper().Equals("TRUE"))
                                {
                                    this.showTextsAtTheTop = true;
                                }
                                else
                                {
                                    this.showTextsAtTheTop = false;
                                }
                            }
                            catch
                            {
                                this.showTextsAtTheTop = false;
                            }
                        }

                        //-----------------------------------------
                        if (readSettingsHashTable.Contains(AppLocalDefs.APPLICATION_SETTINGS_SHOW_IMAGES_AT_THE_TOP))
                        {
                            try
                            {
                                var tmpSetting = readSettingsHashTable[AppLocalDefs.APPLICATION_SETTINGS_SHOW_IMAGES_AT_THE_TOP];
                                if (tmpSetting.ToString().ToUpper().Equals("TRUE"))
                                {
                                    this.showInitialImagesAtTheTop = true;
                                }
                                else
                                {
                                    this.showInitialImagesAtTheTop = false;
                                }
                            }
                            catch
                            {
                                this.showInitialImagesAtTheTop = false;
                            }
                        }

                        //---------------//
                        if (readSettingsHashTable.Contains(AppLocalDefs.APPLICATION_SETTINGS_WATER_DEEP))
                        {
                            try
                            {
                                var tmpSetting = readSettingsHashTable[AppLocalDefs.APPLICATION_SETTINGS_WATER_DEEP];
                                // Parsed as Int16, so a value such as 40000 throws and falls back
                                // to 250.
                                this.waterDeep = Int16.Parse(tmpSetting.ToString());
                            }
                            catch
                            {
                                this.waterDeep = 250;
                            }
                        }

                        //---------------//
                        if (readSettingsHashTable.Contains(AppLocalDefs.APPLICATION_SETTINGS_CUSTOM_DELAY))
                        {
                            try
                            {
                                var tmpSetting = readSettingsHashTable[AppLocalDefs.APPLICATION_SETTINGS_CUSTOM_DELAY];
                                // Also parsed as Int16 even though the field is an int, so any
                                // value above 32767 falls back to 15.
                                this.customDelay = Int16.Parse(tmpSetting.ToString());
                            }
                            catch
                            {
                                this.customDelay = 15;
                            }
                        }

                        //---------------//
                        if (readSettingsHashTable.Contains(AppLocalDefs.APPLICATION_SETTINGS_CLEAR_WATER))
                        {
                            try
                            {
                                var tmpSetting = readSettingsHashTable[AppLocalDefs.APPLICATION_SETTINGS_CLEAR_WATER];
                                // Only 0 to 255 parse as a byte; a stored 300 falls back to 254.
                                this.clearWater = byte.Parse(tmpSetting.ToString());
                            }
                            catch
                            {
                                this.clearWater = 254;
                            }
                        }

                        //---------------//
                        if (readSettingsHashTable.Contains(AppLocalDefs.APPLICATION_SETTINGS_WATER_SOUND))
                        {
                            try
                            {
                                var tmpSetting = readSettingsHashTable[AppLocalDefs.APPLICATION_SETTINGS_WATER_SOUND];
                                // Stored upper-cased; a null entry throws on ToString and falls
                                // back to WATER SOUND 1.
                                this.waterSound = tmpSetting.ToString().ToUpper();
                            }
                            catch
                            {
                                this.waterSound = "WATER SOUND 1";
                            }
                        }

                        //---------------//
                        if (readSettingsHashTable.Contains(AppLocalDefs.APPLICATION_SETTINGS_SOUNDS_ACTIVATED))
                        {
                            try
                            {
                                var tmpSetting = readSettingsHashTable[AppLocalDefs.APPLICATION_SETTINGS_SOUNDS_ACTIVATED];
                                if (tmpSetting.ToString().ToUpper().Equals("TRUE"))
                                {
                                    // This flag is kept in AppCurrentContext rather than in a
                                    // field: MouseMovedInPictureBox reads the shared value and
                                    // defaultWaterEffectSettings_Click turns it off.
                                    AppCurrentContext.GetInstance().SoundActivated = true;
                                }
                                else
                                {
                                    AppCurrentContext.GetInstance().SoundActivated = false;
                                }
                            }
                            catch
                            {
                                AppCurrentContext.GetInstance().SoundActivated = false;
                            }
                        }

                        //---------------//
                        if (readSettingsHashTable.Contains(AppLocalDefs.APPLICATION_SETTINGS_DROP_RADIUS))
                        {
                            try
                            {
                                var tmpSetting = readSettingsHashTable[AppLocalDefs.APPLICATION_SETTINGS_DROP_RADIUS];
                                this.dropRadius = Int32.Parse(tmpSetting.ToString());
                            }
                            catch
                            {
                                this.dropRadius = 20;
                            }
                        }

                        //---------------//
                        if (readSettingsHashTable.Contains(AppLocalDefs.APPLICATION_SETTINGS_BOUNCY_WAVES))
                        {
                            try
                            {
                                var tmpSetting = readSettingsHashTable[AppLocalDefs.APPLICATION_SETTINGS_BOUNCY_WAVES];
                                this.bouncyWaves = byte.Parse(tmpSetting.ToString());
                            }
                            catch
                            {
                                this.bouncyWaves = 4;
                            }
                        }

                        //---------------//
                        if (readSettingsHashTable.Contains(AppLocalDefs.APPLICATION_SETTINGS_ADDITIONAL_WATER_EFFECT))
                        {
                            try
                            {
                                var tmpSetting = readSettingsHashTable[AppLocalDefs.APPLICATION_SETTINGS_ADDITIONAL_WATER_EFFECT];
                                this.additionalWaterEffect = byte.Parse(tmpSetting.ToString());
                            }
                            catch
                            {
                                this.additionalWaterEffect = 0;
                            }
                        }
 
                    }
                }

                //---------------//
                this.canvasTop.Width = 4050;
                // canvasTop gets a fixed 4050 by 4070 size, and these cached copies are the values
                // UpdateTopAndLeftIndicators divides by.
                this.canvasTop.Height = 4070;
                this.canvasWidth = this.canvasTop.Width;
                this.canvasHeight = this.canvasTop.Height;

                //----------------------------------
                this.WindowState = System.Windows.WindowState.Maximized;

                //--------- just to load the dll ------------
                Class1 tmpClass = new Class1();
                


                //----------------
                if (this.showTextsAtTheTop == false)
                {
                    // Hiding the header labels moves the startup images up by setting tmpTop to
                    // 170, whatever the edition branch set before.
                    tmpTop = 170;
                    this.label1.Visibility = Visibility.Hidden;
                    this.label2.Visibility = Visibility.Hidden;
                    this.label3.Visibility = Visibility.Hidden;
                }

                 

                if (this.showInitialImagesAtTheTop == true)
                {
                    // Each startup image is a control with an empty segment type and an empty GUID
                    // at a fixed spot. When either license value is empty it is shrunk to 200 wide
                    // (the first one to 200 by 133); otherwise it is shown larger (the first one
                    // at 600 by 398).
                    var ucTMP = AddNewPointWithThisSpecification(String.Empty, String.Empty, 10, 220 - tmpTop, "images/rose-165819_640.jpg");
                    if ((AppPrimaryCurrentContext.GetInstance().PrimaryA.Equals(String.Empty)) || (AppCurrentContext.GetInstance().ActiveLicenseKey.Equals(String.Empty)))
                    {
                        ucTMP.Width = 200;
                        ucTMP.Height = 133;
                    }
                    else
                    {
                        ucTMP.Width = 600;
                        ucTMP.Height = 398;
                    }

                    //--------------------
                    ucTMP = AddNewPointWithThisSpecification(String.Empty, String.Empty, 620, 220 - tmpTop, "images/rose-1642970_640.jpg");
                    if ((AppPrimaryCurrentContext.GetInstance().PrimaryA.Equals(String.Empty)) || (AppCurrentContext.GetInstance().ActiveLicenseKey.Equals(String.Empty)))
                    {
                        ucTMP.Width = 200;
                        ucTMP.Height = 125;
                    }
                    else
                    {
                        ucTMP.Width = 640;
                        ucTMP.Height = 398;
                    }

                    //-----------------
                    ucTMP = AddNewPointWithThisSpecification(String.Empty, String.Empty, 10, 620 - tmpTop, "images/water-lily-3504363_640.jpg");
                    if ((AppPrimaryCurrentContext.GetInstance().PrimaryA.Equals(String.Empty)) || (AppCurrentContext.GetInstance().ActiveLicenseKey.Equals(String.Empty)))
                    {
                        ucTMP.Width = 200;
                        ucTMP.Height = 125;
                    }
                    else
                    {
                        ucTMP.Width = 600;
                        ucTMP.Height = 360;
                    }

                    //--------------------
                    ucTMP = AddNewPointWithThisSpecification(String.Empty, String.Empty, 620, 620 - tmpTop, "images/tulip-634023_640.jpg");
                    if ((AppPrimaryCurrentContext.GetInstance().PrimaryA.Equals(String.Empty)) || (AppCurrentContext.GetInstance().ActiveLicenseKey.Equals(String.Empty)))
                    {
                        ucTMP.Width = 200;
                        ucTMP.Height = 112;
                    }
                    else
                    {
                        ucTMP.Width = 640;
                        ucTMP.Height = 360;
                    }

                }

            }
            catch (Exception eee)
            {
                // Any failure during setup is reported through AppError and the remaining steps
                // are skipped, so later settings, the canvas size or the startup images may be
                // left unset.
                error = new AppError(AppDefs.ERROR_GUI_INITIALIZATION_ERROR, AppDefs.ERROR_GUI_INITIALIZATION_ERROR_DETAILS, eee.Message + AppDefs.NEWLINE + eee.StackTrace, AppDefs.ERROR_GUI_INITIALIZATION_ERROR_TEXT);
                error.HandleError(true, false);
            }

        }

        //-------------------------------
        private void btnDraw_Click(object sender, RoutedEventArgs e)
        {
            // Opens the DefaultImages window without blocking, owned by this window and given a
            // reference to it.
            var imagesSelector = new DefaultImages(this);
            imagesSelector.Owner = this;
            imagesSelector.Show();
        }

        //-------------------------------
        private void btnRegister_Click(object sender, RoutedEventArgs e)
        {
            // Only the full edition opens the license dialog; it is modal and receives this window
            // both as constructor argument and as ParentWindow.
            if (AppPrimaryDefs.APPLICATION_NAME.Equals("Relax With These Cool Effects"))
            {
                EnterLicense enterLicenseWindow = new EnterLicense(this);
                enterLicenseWindow.ParentWindow = this;
                enterLicenseWindow.Owner = this;
                enterLicenseWindow.ShowDialog();
            }
        }

        //-------------------------------
        private void btnSettings_Click(object sender, RoutedEventArgs e)
        {
            // The free edition gets ChangeFree and the full edition gets Change. Both are modal,
            // so the code after ShowDialog sees the values as the dialog left them.
            if (AppPrimaryDefs.APPLICATION_NAME.Equals("Relax With These Cool Effects Free"))
            {
                ChangeFree changeSettingsWindowFree = new ChangeFree(this);
                changeSettingsWindowFree.ShowDialog();
            }
            else if (AppPrimaryDefs.APPLICATION_NAME.Equals("Relax With These Cool Effects"))
            {
                Change changeSettingsWindow = new Change(this);
                changeSettingsWindow.ShowDialog();

                //---------------
                if (this.lastUcClicked != null)
                {
                    List<ucDraggableForApps> ucToPreserveList = this.GetListOfUcDraggablesInThisCanvas(this.canvasTop);
                    foreach (var UCx in ucToPreserveList)
                    {
                        PutAllCustomValuesForWaterEffectFromThisFormIntoThisUcDraggableForApps(UCx);
                    }
                }
            }

        }

        //--------------------------------
        private void canvasTop_ContextMenuOpening(object sender, ContextMenuEventArgs e)
        {

        }

        private void Hyperlink_RequestNavigate(object sender, RequestNavigateEventArgs e)
        {
            try
            {
                // Opens the link's absolute URI through Process.Start; e.Handled is set only when
                // that succeeds, and a failure shows an AppError instead.
                Process.Start(new ProcessStartInfo(e.Uri.AbsoluteUri));
                e.Handled = true;
            }
            catch
            {
                error = new AppError(AppDefs.ERROR_GUI_COULD_NOT_OPEN_WEB_LOCATION, AppDefs.ERROR_GUI_COULD_NOT_OPEN_WEB_LOCATION_DETAILS, AppDefs.ERROR_GUI_COULD_NOT_OPEN_WEB_LOCATION_DETAILS, AppDefs.ERROR_GUI_COULD_NOT_OPEN_WEB_LOCATION_TEXT);
                error.HandleError(true, false);
            }
        }

        private void scrollViewer1_Drop(object sender, DragEventArgs e)
        {

        }

        private void scrollViewer1_ScrollChanged(object sender, ScrollChangedEventArgs e)
        {
            // Every scroll first updates the position indicators and the rulers, then keeps
            // canvas2 in view. Its left edge is the horizontal offset plus canvas1's width minus
            // canvas2's width minus 50, and its top follows the vertical offset; with offset 300,
            // canvas1 1280 wide and canvas2 200 wide, it lands at 1330.
            UpdateTopAndLeftIndicators();
            UpdateMeasurementImageIndicators();
            Canvas.SetLeft(this.canvas2, this.scrollViewer1.HorizontalOffset + this.canvas1.ActualWidth - this.canvas2.ActualWidth - 50);
            Canvas.SetTop(this.canvas2, this.scrollViewer1.VerticalOffset); 

        }

        //-----------------------------------
        public void UpdateMeasurementImageIndicators()
        {
            // Both rulers are rebuilt on every call: an X strip canvas1.ActualWidth by 20 and a Y
            // strip 20 by canvas1.ActualHeight, each starting at the current scroll offset
            // truncated to int. Each System.Drawing bitmap is disposed right after it is converted
            // to an image source.
            var tmpBitmap = this.bitmapOps.BuildMeasurementBitmapForX((int)this.canvas1.ActualWidth, 20, (int)this.scrollViewer1.HorizontalOffset);
            this.imgMeasurementIndicatorX.Width = this.canvas1.ActualWidth;
            this.imgMeasurementIndicatorX.Source = bitmapOps.GetBitmapImageFromBitmap(tmpBitmap);
            tmpBitmap.Dispose();

            //----------------------------
            var tmpBitmapY = this.bitmapOps.BuildMeasurementBitmapForY(20, (int)this.canvas1.ActualHeight, (int)this.scrollViewer1.VerticalOffset);
            this.imgMeasurementIndicatorY.Height = this.canvas1.ActualHeight;
            this.imgMeasurementIndicatorY.Source = bitmapOps.GetBitmapImageFromBitmap(tmpBitmapY);
            tmpBitmapY.Dispose();
        }

        /// <summary>
        /// Maps each scroll offset to a percentage of the scrollable range (canvas size minus
        /// viewer size) and places the indicator that far along its track. With canvasWidth 4050, a
        /// viewer 1245 wide and an offset of 1402.5, the result is 50%; with ActualWidth 1280 the
        /// track is 1203, so imgIndicatorX sits at 601.5 + 17 = 618.5. Vertically the track is
        /// ActualHeight - 95 and starts at 18.
        /// </summary>
        public void UpdateTopAndLeftIndicators()
        {
            //--------------- For X, horizontal way of scrolling ---------------
            double dHorzSelectedValue = this.scrollViewer1.HorizontalOffset;
            double dSelectedValueCalcHorz = dHorzSelectedValue * 100 / (canvasWidth - this.scrollViewer1.Width);
            double dSpaceToWorkWithHorz = dSelectedValueCalcHorz * (this.ActualWidth - 77);
            Canvas.SetLeft(this.imgIndicatorX, dSpaceToWorkWithHorz / 100 + 17);

            //--------------- For Y, vertical method of scrolling ---------------
            double dVertSelectedValue = this.scrollViewer1.VerticalOffset;
            double dSelectedValueCalcVert = dVertSelectedValue * 100 / (canvasHeight - this.scrollViewer1.Height);
            double dSpaceToWorkWithVert = dSelectedValueCalcVert * (this.ActualHeight - 55 - 22 - 18);
            Canvas.SetTop(this.imgIndicatorY, dSpaceToWorkWithVert / 100 + 18);
        }

        //--------------------------------------
        private void Window_SizeChanged(object sender, SizeChangedEventArgs e)
        {
            //----------------------------------------
            try
            {
                // ActualWidth and ActualHeight are 0 before the first layout, so the declared
                // Width and Height are used then; the 1000 and 750 starting values are always
                // replaced by one of the two branches.
                var tmpWidth = 1000.0;
                if (this.ActualWidth != 0)
                {
                    tmpWidth = this.ActualWidth;
                }
                else
                {
                    tmpWidth = this.Width;
                }

                //---------------------
                var tmpHeight = 750.0;
                if (this.ActualHeight != 0)
                {
                    tmpHeight = this.ActualHeight;
                }
                else
                {
                    tmpHeight = this.Height;
                }

                //---------------------
                this.scrollViewer1.Width = tmpWidth - 35;
                this.scrollViewer1.Height = tmpHeight - 55;
                Canvas.SetTop(this.canvasTop, 0);
                Canvas.SetLeft(this.canvas2, this.canvas1.ActualWidth - this.canvas2.ActualWidth - 35);
                Canvas.SetTop(this.canvas2, this.scrollViewer1.VerticalOffset);

                //-------------------------
                this.canvas1.Width = tmpWidth;
                this.canvas1.Height = tmpHeight;

            }
            catch
            {
                // do nothing
            }
        }

        /// <summary>
        /// While the pointer is near an edge, each mouse move event scrolls by one unit. Within 55
        /// of the bottom (and left of the right edge) it scrolls down, within 15 of the top up,
        /// within 15 of the left edge left, and within 28 of the right edge right. With
        /// ActualHeight 800, a pointer at Y 760 is past 745 and scrolls down one unit per move.
        /// </summary>
        private void Window_MouseMove(object sender, System.Windows.Input.MouseEventArgs e)
        {
            //-------------------------------------------------------------
            if (e.GetPosition(this).Y > this.ActualHeight - 55)
            {
                if (e.GetPosition(this).X < this.ActualWidth)
                {
                    this.scrollViewer1.ScrollToVerticalOffset(this.scrollViewer1.VerticalOffset + 1);
                }
            }
            else
            {
                if (e.GetPosition(this).Y < 15)
                {
                    this.scrollViewer1.ScrollToVerticalOffset(this.scrollViewer1.VerticalOffset - 1);
                }
            }

            //-------------------------------------------------------------
            if (e.GetPosition(this).X < 15)
            {
                this.scrollViewer1.ScrollToHorizontalOffset(this.scrollViewer1.HorizontalOffset - 1);
            }
            else if (e.GetPosition(this).X > (this.ActualWidth - 28))
            {
                this.scrollViewer1.ScrollToHorizontalOffset(this.scrollViewer1.HorizontalOffset + 1);
            }
        }

        /// <summary>
        /// Counts the non-copy draggable controls directly on canvasTop, using the same filter as
        /// GetListOfUcDraggablesInThisCanvas but without building a list;
        /// getImageFromClipboard_Click compares the count with the limit of 10.
        /// </summary>
        public int GetDraggableControlsOnMainCanvas()
        {
            int nrOfUCDraggable = 0;
            foreach (var uiElement1 in canvasTop.Children)
            {
                if (uiElement1 is ucDraggableForApps)
                {
                    if (!((ucDraggableForApps)uiElement1).IsCopyControl)
                    {
                        nrOfUCDraggable = nrOfUCDraggable + 1;
                    }
                }
            }

            return nrOfUCDraggable;
        }

        /// <summary>
        /// KeyUp fires on release, so modifiers are read with Keyboard.IsKeyDown at that moment and
        /// must still be held. Branches are tested in order and only the first match runs:
        /// Ctrl+Shift+B is tested before Ctrl+B, and the plain W, A, S, D branch requires LeftCtrl
        /// up, so Ctrl+W and Ctrl+A reach their own branches. Only LeftCtrl counts as Ctrl here,
        /// except for Ctrl+Enter, which also accepts RightCtrl.
        /// </summary>
        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            try
            {
                if ((Keyboard.IsKeyDown(Key.LeftCtrl)) && (e.Key == Key.W))
                {
                    //------------------------------------------------------
                    if (this.lastUcClicked != null)
                    {
                        // The window's current settings are copied into the control before
                        // toggling, so an effect that starts uses them.
                        this.PutAllCustomValuesForWaterEffectFromThisFormIntoThisUcDraggableForApps(this.lastUcClicked);
                        //--------------- toggle the water effect -----------
                         this.lastUcClicked.EnableWaterEffect = ! this.lastUcClicked.EnableWaterEffect;
                        if (this.lastUcClicked.EnableWaterEffect == true)
                        {
                            this.ShowActionLabel(this.lastUcClicked, "Water Effect Started On The Selected Image!", 30, 30);
                        }
                        else
                        {
                            this.ShowActionLabel(this.lastUcClicked, "Water Effect Stopped On The Selected Image!", 30, 30);
                        }
                    }
                }
                else if ((e.Key.Equals(Key.B)) && (Keyboard.IsKeyDown(Key.LeftCtrl)) && (Keyboard.IsKeyDown(Key.LeftShift)))
                {
                    //------------------------ B + Left Shift + Left Ctrl means turn on/off for all border/no border for images -------------------------
                    try
                    {
                        // Each non-copy control flips its own border state, so controls whose
                        // borders differ stay different instead of all being set the same way.
                        // Errors here are ignored.
                        List<ucDraggableForApps> ucToPreserveList = this.GetListOfUcDraggablesInThisCanvas(this.canvasTop);
                        foreach (var UCx in ucToPreserveList)
                        {
                            UCx.ShowHideBorderForImage(!UCx.IsImageBorderVisible);
                        }
                     }
                    catch
                    {
                    }
                 }
                else if ((e.Key.Equals(Key.B)) && (Keyboard.IsKeyDown(Key.LeftCtrl)))
                {
                    //------------------------ B + Ctrl means turn on/off the border for the selected image -------------------------
                    try
                    {
                        if (this.lastUcClicked != null)
                        {
                            this.lastUcClicked.ShowHideBorderForImage(!this.lastUcClicked.IsImageBorderVisible);
                         }
                    }
                    catch
                    {
                    }
                }
                else if (((Keyboard.IsKeyDown(Key.LeftCtrl)) || (Keyboard.IsKeyDown(Key.RightCtrl))) && (e.Key == Key.Return))
                {
                    //----------------------- user press Ctrl + Enter -------------------
                    AppCanvasOperations tmpCanvasOps = new AppCanvasOperations();
                    tmpCanvasOps.SetUcDraggableToImageWidthAndHeight(this.lastUcClicked);
                }
                else if (e.Key == Key.Delete)
                {
                    //-------------------
                    if (this.lastUcClicked == null)
                    {
                        // Delete needs a selection whose CanBeDeletedFromKey is true, and the
                        // early returns skip the focus step at the end of this handler.
                        // CallCommand then removes the control along with its copy and coordinates
                        // image, and the reference is cleared so later keys do not act on a
                        // removed control.
                        return;
                    }

                    //----------------------
                    if (!this.lastUcClicked.CanBeDeletedFromKey)
                    {
                        return;
                    }

                    //------------------------------------
                    string segmentToDelete = String.Empty;
                    if (this.lastUcClicked.ObjectToStoreSecondValue != null)
                    {
                        segmentToDelete = this.lastUcClicked.ObjectToStoreThirdValue.ToString();
                    }

                    //-----------------
                    this.CallCommand("DELETE", this.lastUcClicked);
                    //---------- and then the ucDraggable clicked already ------
                    this.lastUcClicked = null;
                }
                else if ((e.Key.Equals(Key.Q)) && (Keyboard.IsKeyDown(Key.LeftCtrl)))
                {
                    //---------------- Q + Ctrl = increase opacity -------------------
                    if (this.lastUcClicked != null)
                    {
                        // Opacity is kept as a 0 to 100 number in SavedOpacity and applied divided
                        // by 100. It rises by 5 only while below 100, so 95 goes to 100 and then
                        // stays there; the label reports the new number.
                        if (this.lastUcClicked.SavedOpacity < 100)
                        {
                            this.lastUcClicked.SavedOpacity = this.lastUcClicked.SavedOpacity + 5;
                        }

                        this.lastUcClicked.Opacity = this.lastUcClicked.SavedOpacity / 100.0;
                        this.ShowActionLabel(this.lastUcClicked, "OPACITY INCREASED TO " + this.lastUcClicked.SavedOpacity.ToString(), 5, 10);
                    }
                }
                else if ((e.Key.Equals(Key.A)) && (Keyboard.IsKeyDown(Key.LeftCtrl)))
                {
                    //---------------- A + Ctrl = decrease opacity -------------------
                    if (this.lastUcClicked != null)
                    {
                        // It falls by 5 only while above 5, so starting from a multiple of 5 it
                        // bottoms out at 5 (Opacity 0.05) and the image never becomes fully
                        // transparent.
                        if (this.lastUcClicked.SavedOpacity > 5)
                        {
                            this.lastUcClicked.SavedOpacity = this.lastUcClicked.SavedOpacity - 5;
                        }

                        this.lastUcClicked.Opacity = this.lastUcClicked.SavedOpacity / 100.0;
                        this.ShowActionLabel(this.lastUcClicked, "OPACITY DECREASED TO " + this.lastUcClicked.SavedOpacity.ToString(), 5, 10);
                    }
                }
                else if ((!Keyboard.IsKeyDown(Key.LeftCtrl)) && ((e.Key == Key.W) || (e.Key == Key.S) || (e.Key == Key.A) || (e.Key == Key.D)))
                {
                    //------------------- Use w, a, s, d to move images --------------------
                    if (this.lastUcClicked != null)
                    {
                        //----------------------------
                        if (e.Key == Key.W)
                        {
                            // Each key release nudges the selection by one unit in canvas
                            // coordinates; Call_OnControlMoved is then called with it.
                            Canvas.SetTop(this.lastUcClicked, Canvas.GetTop(this.lastUcClicked) - 1);
                        }
                        else if (e.Key == Key.S)
                        {
                            Canvas.SetTop(this.lastUcClicked, Canvas.GetTop(this.lastUcClicked) + 1);
                        }
                        else if (e.Key == Key.A)
                        {
                            Canvas.SetLeft(this.lastUcClicked, Canvas.GetLeft(this.lastUcClicked) - 1);
                        }
                        else if (e.Key == Key.D)
                        {
                            Canvas.SetLeft(this.lastUcClicked, Canvas.GetLeft(this.lastUcClicked) + 1);
                        }

                        //-------------
                        this.Call_OnControlMoved(this.lastUcClicked, new EventArgs());
                    }
                }
                else if ((e.Key.Equals(Key.V)) && (Keyboard.IsKeyDown(Key.LeftCtrl)))
                {
                    //------------------- Ctrl + v means paste the image from clipboard - - - -
                    Call_getImageFromClipboard_Click();
                }
                else if ((e.Key.Equals(Key.C)) && (Keyboard.IsKeyDown(Key.LeftCtrl)))
                {
                    //------------------- Ctrl + c means put the image into clipboard - - - -
                    Call_putImageInClipboard();
                }
                else if (e.Key.Equals(Key.F1))
                {
                    //---------------- pressing F1 shows the help or the known issues ---------------
                    Help frmHelp = new Help();
                    // F1 opens Help modally, the same dialog helpMenu_Click shows.
                    frmHelp.ShowDialog();
                }
                else if ((e.Key.Equals(Key.T)) && (this.lastUcClicked != null))
                {
                    // T needs no modifier and sets the selection's water effect height to
                    // Int16.MaxValue (32767); a later Ctrl+W puts back the window's waterDeep.
                    this.lastUcClicked.SetCustomHeightForWaterEffect(Int16.MaxValue);
                }

                // Except after Up and Down, the window takes keyboard focus again if it lacks it.
                if ((e.Key != Key.Up) && (e.Key != Key.Down) && (this.IsFocused == false))
                {
                    this.Focus();
                }

            }
            catch (System.Exception ef)
            {
                // Any exception thrown by a shortcut is reported as a key-handling error,
                // including its message and stack trace.
                error = new AppError(AppDefs.ERROR_GUI_THERE_WAS_AN_ISSUE_TRYING_TO_HANDLE_THE_PRESSED_KEYS, AppDefs.ERROR_GUI_THERE_WAS_AN_ISSUE_TRYING_TO_HANDLE_THE_PRESSED_KEYS_DETAILS, AppDefs.ERROR_GUI_THERE_WAS_AN_ISSUE_TRYING_TO_HANDLE_THE_PRESSED_KEYS_DETAILS + ef.Message + AppDefs.NEWLINE + ef.StackTrace, AppDefs.ERROR_GUI_THERE_WAS_AN_ISSUE_TRYING_TO_HANDLE_THE_PRESSED_KEYS_TEXT);
                error.HandleError(true, false);
            }
        }



        /// <summary>
        /// Copies six of the window's water settings into one control: depth through
        /// SetCustomHeightForWaterEffect, then delay, clear water, drop radius, bouncy waves and
        /// additional effect. waterSound is not copied, because the window plays the sounds itself
        /// in MouseMovedInPictureBox.
        /// </summary>
        public void PutAllCustomValuesForWaterEffectFromThisFormIntoThisUcDraggableForApps(ucDraggableForApps inThisUcDraggable)
        {
            inThisUcDraggable.SetCustomHeightForWaterEffect(this.waterDeep);
            inThisUcDraggable.CustomDelayForWaterEffect = this.customDelay;
            inThisUcDraggable.CustomClearWaterForWaterEffect = this.clearWater;
            inThisUcDraggable.CustomDropRadiusForWaterEffect = this.dropRadius;
            inThisUcDraggable.CustomBouncyWavesForWatterEffect = this.bouncyWaves;
            inThisUcDraggable.CustomAdditionalEffectForWatterEffect = this.additionalWaterEffect;
        }

        //-----------------------------------------------
        public void Call_getImageFromClipboard_Click()
        {
            // Lets other code trigger a paste; the handler ignores both of its null arguments.
            getImageFromClipboard_Click(null, null);
        }

        //-----------------------------------------------
        private void Grid_Drop(object sender, DragEventArgs e)
        {
            try
            {
                // A drop is refused with an info message in the full edition while either license
                // value is empty, and in the free edition whenever it carries files. Drops that
                // carry no files are ignored.
                if (AppPrimaryDefs.APPLICATION_NAME.Equals("Relax With These Cool Effects"))
                {
                    if ((AppPrimaryCurrentContext.GetInstance().PrimaryA.Equals(String.Empty)) || (AppCurrentContext.GetInstance().ActiveLicenseKey.Equals(String.Empty)))
                    {
                        error = new AppError(AppDefs.ERROR_GUI_PLEASE_CONSIDER_PURCHASING_THE_PRO_VERSION_TO_WORK_WITH_ANY_IMAGE_FILE, AppPrimaryDefs.ERROR_TYPE_INFO, AppDefs.ERROR_GUI_PLEASE_CONSIDER_PURCHASING_THE_PRO_VERSION_TO_WORK_WITH_ANY_IMAGE_FILE_DETAILS, AppDefs.ERROR_GUI_PLEASE_CONSIDER_PURCHASING_THE_PRO_VERSION_TO_WORK_WITH_ANY_IMAGE_FILE_DETAILS, AppDefs.ERROR_GUI_PLEASE_CONSIDER_PURCHASING_THE_PRO_VERSION_TO_WORK_WITH_ANY_IMAGE_FILE_TEXT);
                        error.HandleError(true, false);
                        return;
                    }
                }

                //-------------
                if (e.Data.GetDataPresent(DataFormats.FileDrop))
                {
                    if (AppPrimaryDefs.APPLICATION_NAME.Equals("Relax With These Cool Effects Free"))
                    {
                        error = new AppError(AppDefs.ERROR_GUI_PLEASE_CONSIDER_PURCHASING_THE_PRO_VERSION_TO_WORK_WITH_ANY_IMAGE_FILE, AppPrimaryDefs.ERROR_TYPE_INFO, AppDefs.ERROR_GUI_PLEASE_CONSIDER_PURCHASING_THE_PRO_VERSION_TO_WORK_WITH_ANY_IMAGE_FILE_DETAILS, AppDefs.ERROR_GUI_PLEASE_CONSIDER_PURCHASING_THE_PRO_VERSION_TO_WORK_WITH_ANY_IMAGE_FILE_DETAILS, AppDefs.ERROR_GUI_PLEASE_CONSIDER_PURCHASING_THE_PRO_VERSION_TO_WORK_WITH_ANY_IMAGE_FILE_TEXT);
                        error.HandleError(true, false);
                        return;
                    }
                    else
                    {
                        // Each dropped path becomes its own control at the window centre with a
                        // fresh GUID as third value, so each one can be deleted on its own. The
                        // control is sized to the image as bitmapOps measures it, but never below
                        // 30 by 30; a 12 by 200 result becomes 30 by 200. A failure on one file
                        // stops the loop, the controls already added stay, and the error is
                        // reported.
                        string[] arrayOfFiles = (string[])e.Data.GetData(DataFormats.FileDrop);
                        if (arrayOfFiles.Length > 0)
                        {
                            foreach (var tmp in arrayOfFiles)
                            {
                                //-----------
                                this.guid = System.Guid.NewGuid().ToString();

                                //-----------
                                BitmapImage bitmapImage = this.tools.GetBitmapImageFromDiskUsingFileStream(tmp, 400, true);
                                ucDraggableForApps tmpUC = AddNewPointWithThisSpecification(String.Empty, this.guid, null, null, string.Empty);
                                tmpUC.Image1.Source = bitmapImage;
                                var tmpImageDim = this.bitmapOps.GetSizeOfBitmapInsideUcDraggable(tmpUC);
                                if (tmpImageDim.Width < 30)
                                {
                                    tmpImageDim.Width = 30;
                                }
                                if (tmpImageDim.Height < 30)
                                {
                                    tmpImageDim.Height = 30;
                                }

                                tmpUC.Width = tmpImageDim.Width;
                                tmpUC.Height = tmpImageDim.Height;
                                //-----------------------
                            }
                        }
                    }
                }
            }
            catch (System.Exception ed)
            {
                error = new AppError(AppDefs.ERROR_GUI_COULD_NOT_CREATE_NEW_UC_DRAGGABLE_IMAGE_FROM_LOCAL_FILE, AppDefs.ERROR_GUI_COULD_NOT_CREATE_NEW_UC_DRAGGABLE_IMAGE_FROM_LOCAL_FILE_DETAILS, ed.Message + AppDefs.NEWLINE + ed.StackTrace, AppDefs.ERROR_GUI_COULD_NOT_CREATE_NEW_UC_DRAGGABLE_IMAGE_FROM_LOCAL_FILE_TEXT);
                error.HandleError(true, false);
            }
        }


        //---------------------------------------------------------------------------
        public ucDraggableForApps AddNewPointWithThisSpecification(string segmentType, string pointGUID, int? positionX, int? positionY, string pathToImage)
        {
            // The control is created on canvasTop and returned even if a later step throws; the
            // catch only reports the error, so a caller may receive a partly set up control.
            var tmpNewUCDraggableForWater = new ucDraggableForApps(this.canvasTop);
            try
            { 
                // The window subscribes to the four control events here. DeleteTheseUCDraggables
                // and CallCommand unsubscribe the same four, and
                // AskMainWindowToRegisterToTheEventsOfThisUcDraggableForApps repeats this for
                // controls made elsewhere.
                tmpNewUCDraggableForWater.ControlMovedEvent += new EventHandler<EventArgs>(this.OnControlMoved);
                tmpNewUCDraggableForWater.ControlDeletedEvent += new EventHandler<EventArgs>(this.OnControlDeleted);
                tmpNewUCDraggableForWater.ControlWasClickedEvent += new EventHandler<EventArgs>(this.OnControlWasClicked);
                tmpNewUCDraggableForWater.ControlWasDuplicatedEvent += new EventHandler<EventArgs>(this.OnControlWasDuplicatedEvent);
                //-----------------
                this.orderOfPoint = this.orderOfPoint + 1;
                tmpNewUCDraggableForWater.ObjectToStoreValue = this.orderOfPoint;
                tmpNewUCDraggableForWater.ObjectToStoreSecondValue = segmentType;
                tmpNewUCDraggableForWater.ObjectToStoreThirdValue = pointGUID;
                //-------------------
                this.canvasTop.Children.Add(tmpNewUCDraggableForWater);
                tmpNewUCDraggableForWater.ReferenceToMainWindow = this;
                //--------------
                if (positionX == null)
                {
                    // A null position puts the control's top-left corner at the centre of the
                    // window's actual size, ignoring the scroll offset; a 1280 by 800 window gives
                    // (640, 400).
                    Canvas.SetLeft(tmpNewUCDraggableForWater, this.ActualWidth / 2);
                }
                else
                {
                    Canvas.SetLeft(tmpNewUCDraggableForWater, positionX.Value);
                }

                //--------------
                if (positionY == null)
                {
                    Canvas.SetTop(tmpNewUCDraggableForWater, this.ActualHeight / 2);
                }
                else
                {
                    Canvas.SetTop(tmpNewUCDraggableForWater, positionY.Value);
                }

                // Every new control starts at 100 by 100, and callers resize it after setting its
                // image.
                tmpNewUCDraggableForWater.Width = 100;
                tmpNewUCDraggableForWater.Height = 100;
                // A non-empty segment type turns off duplication on double click. segmentType must
                // not be null, because Equals on null would throw into the catch.
                if (!segmentType.Equals(string.Empty))
                {
                    tmpNewUCDraggableForWater.CanBeDuplicatedWhenDoubleClicked = false;
                }

                //-------------------------------
                if ((pathToImage != null) && (!pathToImage.Equals(string.Empty)))
                {
                    tmpNewUCDraggableForWater.ImagePathResources = pathToImage;
                    //----------
                }

                // The copy control and the image rotation are set up last, after the position and
                // any image path are in place.
                tmpNewUCDraggableForWater.CreateCopyControlAfterLoadingProject();
                tmpNewUCDraggableForWater.UpdateImageRotationBasedOnAngle();

            }
            catch (System.Exception ee)
            {
                error = new AppError(AppDefs.ERROR_GUI_COULD_NOT_NEW_POINT, AppDefs.ERROR_GUI_COULD_NOT_NEW_POINT_DETAILS, AppDefs.ERROR_GUI_COULD_NOT_NEW_POINT_DETAILS + ee.Message + AppDefs.NEWLINE + ee.StackTrace, AppDefs.ERROR_GUI_COULD_NOT_NEW_POINT_TEXT);
                error.HandleError(true, false);
            }

            //----------
            return tmpNewUCDraggableForWater;
        }

        //----------------------------
        public void Call_OnControlMoved(object source, EventArgs args)
        {
        }

        //----------------------------
        private void OnControlMoved(object source, EventArgs args)
        { 

        }

        //----------------------------
        private void OnControlDeleted(object source, EventArgs args)
        {
            // Deletion spreads to every non-copy control whose third value equals the source's, so
            // controls sharing a GUID go together, and controls created with an empty one, such as
            // the four startup images, all match each other. Matches are gathered into a separate
            // list before anything is removed.
            ucDraggableForApps tmpUC = (ucDraggableForApps)source;
            List<ucDraggableForApps> ucToDelete = new List<ucDraggableForApps>();
            List<ucDraggableForApps> ucToPreserveList = this.GetListOfUcDraggablesInThisCanvas(this.canvasTop);
            string valueToCompare = tmpUC.ObjectToStoreThirdValue.ToString();
            foreach (var UCx in ucToPreserveList)
            {
                if (UCx.ObjectToStoreThirdValue.Equals(valueToCompare))
                {
                    ucToDelete.Add(UCx);
                }
            }

            //------------------------------
            this.DeleteTheseUCDraggables(ucToDelete);
        }

        //--------------------------------------------------------
        public void DeleteTheseUCDraggables(List<ucDraggableForApps> listToDelete)
        {
            // Unsubscribing with new delegate instances works because delegates over the same
            // method and target compare equal. Controls are only removed from canvasTop here:
            // unlike CallCommand, this does not touch CopyControl, CoordinatesImageControl, the
            // queues or the bitmaps. The selection is cleared if it was among the removed
            // controls.
            foreach (ucDraggableForApps tmpUC in listToDelete)
            {
                tmpUC.ControlMovedEvent -= new EventHandler<EventArgs>(this.OnControlMoved); ;
                tmpUC.ControlDeletedEvent -= new EventHandler<EventArgs>(this.OnControlDeleted);
                tmpUC.ControlWasClickedEvent -= new EventHandler<EventArgs>(this.OnControlWasClicked);
                tmpUC.ControlWasDuplicatedEvent -= new EventHandler<EventArgs>(this.OnControlWasDuplicatedEvent);
                this.canvasTop.Children.Remove(tmpUC);
                if (tmpUC.Equals(this.lastUcClicked))
                {
                    this.lastUcClicked = null;
                }
            }
        }

        //----------------------------
        private void OnControlWasClicked(object source, EventArgs args)
        {
            // The window takes focus on a click so that its KeyUp shortcuts apply to the newly
            // selected control.
            if (this.IsFocused == false)
            {
                this.Focus();
            }

            //---------------------
            this.lastUcClicked = (ucDraggableForApps)source;
        }

        //----------------------------
        private void OnControlWasDuplicatedEvent(object source, EventArgs args)
        {
            // The source becomes the selection and gets Clicked and Duplicated handlers; Moved and
            // Deleted handlers are not added here.
            this.lastUcClicked = (ucDraggableForApps)source;
            this.lastUcClicked.ControlWasClickedEvent += new EventHandler<EventArgs>(this.OnControlWasClicked);
            this.lastUcClicked.ControlWasDuplicatedEvent += new EventHandler<EventArgs>(this.OnControlWasDuplicatedEvent);
        }

        //----------------------------
        void InterfaceMainWindow.SetLastUcClickedFromUcDraggableForApps(object ucToSetAsLastUcClicked)
        {
            // The argument is cast, so a non-null object of another type throws
            // InvalidCastException, while null clears the selection.
            this.lastUcClicked = (ucDraggableForApps)ucToSetAsLastUcClicked;
        }

        //----------------------------
        public List<ucDraggableForApps> GetListOfUcDraggablesInThisCanvas(Canvas canvasToLookInto)
        {
            // Builds a new list of the non-copy draggable controls directly in the given canvas,
            // in child order; because it is a separate list, callers can remove controls from the
            // canvas while looping over it.
            var tmpList = new List<ucDraggableForApps>();

            foreach (UIElement uiElement1 in canvasToLookInto.Children)
            {
                if (uiElement1 is ucDraggableForApps)
                {
                    if (!((ucDraggableForApps)uiElement1).IsCopyControl)
                    {
                        tmpList.Add((ucDraggableForApps)uiElement1);
                    }
                }
            }

            return tmpList;
        }

        //-----------------------------------------------
        public void MouseMovedInPictureBox(object mouseMovedInThisUcDraggableForApps)
        {
            //--------------------------------
            try
            {
                // Hovering over a control makes it the selection, so keyboard shortcuts then act
                // on whatever the mouse last moved over. A sound plays only in the full edition
                // with sound on: WATER SOUND 1 to 5 select sounds/water1.wav to water5.wav, and
                // any other name plays nothing. Exceptions, including a failed cast, are swallowed
                // and leave the selection as it was.
                this.lastUcClicked = (ucDraggableForApps)mouseMovedInThisUcDraggableForApps;
                if ((AppPrimaryDefs.APPLICATION_NAME.Equals("Relax With These Cool Effects")) && (AppCurrentContext.GetInstance().SoundActivated == true) && (this.lastUcClicked != null))
                {
                    if (this.waterSound.ToUpper().Equals("WATER SOUND 1"))
                    {
                        this.tools.PlaySound("sounds/water1.wav");
                    }
                    else if (this.waterSound.ToUpper().Equals("WATER SOUND 2"))
                    {
                        this.tools.PlaySound("sounds/water2.wav");
                    }
                    else if (this.waterSound.ToUpper().Equals("WATER SOUND 3"))
                    {
                        this.tools.PlaySound("sounds/water3.wav");
                    }
                    else if (this.waterSound.ToUpper().Equals("WATER SOUND 4"))
                    {
                        this.tools.PlaySound("sounds/water4.wav");
                    }
                    else if (this.waterSound.ToUpper().Equals("WATER SOUND 5"))
                    {
                        this.tools.PlaySound("sounds/water5.wav");
                    }

                }
            }
            catch
            {

            }
        }

        //---------------
        public void ShowActionLabel(AppObjectsAndFunctions.ucDraggableForApps uc, string message, int moveTop, int waitPeriod)
        {
            // enterShowActionLabel stays 0 while a label is fading. A call arriving during that
            // time skips the label entirely. Only the call that set it to 0 puts it back to 1.
            bool thisCallShowsTheLabel = false;
            try
            {
                //------------ showActionLabel = 1 means only one
                if (this.enterShowActionLabel == 1)
                {
                    this.enterShowActionLabel = 0;
                    thisCallShowsTheLabel = true;

                    // With ShowActionLabel off in AppCurrentContext nothing is drawn, but the flag
                    // is still taken and released.
                    if (AppCurrentContext.GetInstance().ShowActionLabel == true)
                    {
                        var lastActionLabel = new Label();
                        lastActionLabel.FontWeight = FontWeights.Bold;
                        lastActionLabel.FontFamily = new System.Windows.Media.FontFamily("Verdana");
                        lastActionLabel.FontSize = 18;
                        // The label sits moveTop units above the control's top, left-aligned with
                        // it, one above the highest z-index so it draws over every draggable and
                        // shape.
                        this.canvasTop.Children.Add(lastActionLabel);

                        //-----------------
                        Canvas.SetTop(lastActionLabel, Canvas.GetTop(uc) - moveTop);         // move the label above that uc
                        Canvas.SetLeft(lastActionLabel, Canvas.GetLeft(uc));

                        //-------------------
                        lastActionLabel.Content = message;
                        //-----------------
                        Panel.SetZIndex(lastActionLabel, this.GetHighestZIndex(this.canvasTop) + 1);
                        // Ten tools.DoEvents(waitPeriod) calls pace the fade: opacity steps down
                        // by 0.05 from 0.9 to 0.45, and then the label is removed, so it vanishes
                        // without ever reaching 0. The method returns only after the whole fade.
                        tools.DoEvents(waitPeriod);

                        lastActionLabel.Opacity = 0.9;
                        tools.DoEvents(waitPeriod);
                        lastActionLabel.Opacity = 0.85;
                        tools.DoEvents(waitPeriod);
                        lastActionLabel.Opacity = 0.8;
                        tools.DoEvents(waitPeriod);
                        lastActionLabel.Opacity = 0.75;
                        tools.DoEvents(waitPeriod);
                        lastActionLabel.Opacity = 0.7;
                        tools.DoEvents(waitPeriod);
                        lastActionLabel.Opacity = 0.65;
                        tools.DoEvents(waitPeriod);
                        lastActionLabel.Opacity = 0.6;
                        tools.DoEvents(waitPeriod);
                        lastActionLabel.Opacity = 0.55;
                        tools.DoEvents(waitPeriod);
                        lastActionLabel.Opacity = 0.5;
                        tools.DoEvents(waitPeriod);
                        lastActionLabel.Opacity = 0.45;

                        this.canvasTop.Children.Remove(lastActionLabel);
                    }

                    this.enterShowActionLabel = 1;
                }
            }
            catch
            {
                this.enterShowActionLabel = 1;
            }
            finally
            {
                // Only the call that took the flag releases it here, and it does so even when it
                // leaves through an exception.
                if (thisCallShowsTheLabel)
                {
                    this.enterShowActionLabel = 1;
                }
            }
        }

        //--------------------
        public int GetHighestZIndex(Canvas parentCanvas)
        {
            // Starts from Int32.MinValue and keeps the largest z-index among draggable controls
            // and shapes only, ignoring labels and other elements. When none is found, or the
            // canvas is null, it returns -100000, so ShowActionLabel would then use -99999.
            int valueToReturn = Int32.MinValue;
            int tmpAux = Int32.MinValue;
            if (parentCanvas != null)
            {
                foreach (UIElement x in parentCanvas.Children)
                {
                    if ((x is ucDraggableForApps) || (x is System.Windows.Shapes.Shape))
                    {
                        tmpAux = Canvas.GetZIndex(x);
                        if (valueToReturn < tmpAux)
                        {
                            valueToReturn = tmpAux;
                        }
                    }
                }
            }

            //-------------------
            if (valueToReturn == Int32.MinValue)
            {
                valueToReturn = -100000;
            }

            return valueToReturn;
        } //public int GetHighestZIndex()

        //--------------------------------------------------
        public void CallCommand(string command, object obj)
        {
            try
            {
                // Only DELETE is handled, in any casing and only for a draggable control; other
                // commands do nothing. Handlers are removed even from a control marked
                // IsPartOfMenu, which otherwise stays on the canvas.
                if ((command.ToUpper().Equals("DELETE")) && (obj is ucDraggableForApps))
                {
                    ucDraggableForApps tmpFigure = (ucDraggableForApps)obj;
                    tmpFigure.ControlMovedEvent -= new EventHandler<EventArgs>(this.OnControlMoved); ;
                    tmpFigure.ControlDeletedEvent -= new EventHandler<EventArgs>(this.OnControlDeleted);
                    tmpFigure.ControlWasClickedEvent -= new EventHandler<EventArgs>(this.OnControlWasClicked);
                    tmpFigure.ControlWasDuplicatedEvent -= new EventHandler<EventArgs>(this.OnControlWasDuplicatedEvent);
                    if (!tmpFigure.IsPartOfMenu)
                    {
                        // Removal runs in this order: coordinates image and copy control first,
                        // then the control itself, then its entries in the shared BackgroundQueue
                        // and NormalImageQueue.
                        if (tmpFigure.CoordinatesImageControl != null)
                        {
                            this.canvasTop.Children.Remove(tmpFigure.CoordinatesImageControl);
                        }

                        if (tmpFigure.CopyControl != null)
                        {
                            this.canvasTop.Children.Remove(tmpFigure.CopyControl);
                        }

                        this.canvasTop.Children.Remove(tmpFigure);
                        if (AppCurrentContext.GetInstance().BackgroundQueue.Contains(tmpFigure))
                        {
                            AppCurrentContext.GetInstance().BackgroundQueue.Remove(tmpFigure);
                        }

                        if (AppCurrentContext.GetInstance().NormalImageQueue.Contains(tmpFigure))
                        {
                            AppCurrentContext.GetInstance().NormalImageQueue.Remove(tmpFigure);
                        }

                        //---------------------
                        if ((tmpFigure.Image1.Source != null) && (tmpFigure.Image1.Source is BitmapImage))
                        {
                            BitmapImage tmpBimap1 = (BitmapImage)tmpFigure.Image1.Source;
                            this.bitmapOps.DisposeBitmapImage(tmpBimap1);
                        }

                        // CopyOfImageSource
                        if ((tmpFigure.CopyOfImageSource != null) && (tmpFigure.CopyOfImageSource is BitmapImage))
                        {
                            BitmapImage tmpBimap2 = (BitmapImage)tmpFigure.CopyOfImageSource;
                            this.bitmapOps.DisposeBitmapImage(tmpBimap2);
                        }
                    }
                }
            }
            catch (System.Exception)
            {
                // This error carries only fixed texts, not the exception message.
                error = new AppError(AppDefs.ERROR_GUI_COULD_NOT_COMPLETE_SELECTED_FUNCTIONALITY, AppDefs.ERROR_GUI_COULD_NOT_COMPLETE_SELECTED_FUNCTIONALITY_DETAILS, AppDefs.ERROR_GUI_COULD_NOT_COMPLETE_SELECTED_FUNCTIONALITY_DETAILS, AppDefs.ERROR_GUI_COULD_NOT_COMPLETE_SELECTED_FUNCTIONALITY_TEXT);
                error.HandleError(true, false);
            }
        }

        //-----------------------------------------------
        private void getImageFromClipboard_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                // A paste is refused with an info message in the full edition while either license
                // value is empty, and always in the free edition.
                if (AppPrimaryDefs.APPLICATION_NAME.Equals("Relax With These Cool Effects"))
                {
                    if ((AppPrimaryCurrentContext.GetInstance().PrimaryA.Equals(String.Empty)) || (AppCurrentContext.GetInstance().ActiveLicenseKey.Equals(String.Empty)))
                    {
                        error = new AppError(AppDefs.ERROR_GUI_PLEASE_CONSIDER_PURCHASING_THE_PRO_VERSION_TO_WORK_WITH_ANY_IMAGE_FILE, AppPrimaryDefs.ERROR_TYPE_INFO, AppDefs.ERROR_GUI_PLEASE_CONSIDER_PURCHASING_THE_PRO_VERSION_TO_WORK_WITH_ANY_IMAGE_FILE_DETAILS, AppDefs.ERROR_GUI_PLEASE_CONSIDER_PURCHASING_THE_PRO_VERSION_TO_WORK_WITH_ANY_IMAGE_FILE_DETAILS, AppDefs.ERROR_GUI_PLEASE_CONSIDER_PURCHASING_THE_PRO_VERSION_TO_WORK_WITH_ANY_IMAGE_FILE_TEXT);
                        error.HandleError(true, false);
                        return;
                    }
                }

                if (AppPrimaryDefs.APPLICATION_NAME.Equals("Relax With These Cool Effects Free"))
                {
                    error = new AppError(AppDefs.ERROR_GUI_PLEASE_CONSIDER_PURCHASING_THE_PRO_VERSION_TO_WORK_WITH_ANY_IMAGE_FILE, AppPrimaryDefs.ERROR_TYPE_INFO, AppDefs.ERROR_GUI_PLEASE_CONSIDER_PURCHASING_THE_PRO_VERSION_TO_WORK_WITH_ANY_IMAGE_FILE_DETAILS, AppDefs.ERROR_GUI_PLEASE_CONSIDER_PURCHASING_THE_PRO_VERSION_TO_WORK_WITH_ANY_IMAGE_FILE_DETAILS, AppDefs.ERROR_GUI_PLEASE_CONSIDER_PURCHASING_THE_PRO_VERSION_TO_WORK_WITH_ANY_IMAGE_FILE_TEXT);
                    error.HandleError(true, false);
                    return;
                }


 

                //------------
                if ((AppPrimaryCurrentContext.GetInstance().PrimaryA.Equals(String.Empty)) || (AppCurrentContext.GetInstance().ActiveLicenseKey.Equals(String.Empty)))
                {
                    // With either license value empty, a canvas that already holds 10 or more
                    // non-copy controls refuses the paste with a warning.
                    if (this.GetDraggableControlsOnMainCanvas() >= 10)
                    {
                        error = new AppError(AppDefs.ERROR_GUI_TRIAL_MODE_CANNOT_ADD_MORE_THAN_10_IMAGES_TO_THE_CANVAS, AppPrimaryDefs.ERROR_TYPE_WARNING, AppDefs.ERROR_GUI_TRIAL_MODE_CANNOT_ADD_MORE_THAN_10_IMAGES_TO_THE_CANVAS_DETAILS, AppDefs.ERROR_GUI_TRIAL_MODE_CANNOT_ADD_MORE_THAN_10_IMAGES_TO_THE_CANVAS_DETAILS, AppDefs.ERROR_GUI_TRIAL_MODE_CANNOT_ADD_MORE_THAN_10_IMAGES_TO_THE_CANVAS_TEXT);
                        error.HandleError(true, false);
                        return;
                    }
                }

                //----------------
                if (Clipboard.ContainsImage())
                {
                    // Clipboard.GetImage only confirms that an image is there; the image actually
                    // used comes from AppClipboardManager.GetImageFromClipboard.
                    System.Windows.Media.Imaging.BitmapSource bitmapSource = Clipboard.GetImage();
                    if (bitmapSource != null)
                    {
                        var clipboardManager = new AppClipboardManager();
                        BitmapImage bitmapImage1 = clipboardManager.GetImageFromClipboard();

                        //-----------
                        this.guid = System.Guid.NewGuid().ToString();

                        // The control is first placed at the centre of the visible area (scroll
                        // offset plus half the window), resized to its image, then shifted by half
                        // its own size so its centre lands there. With offset 300, ActualWidth
                        // 1280 and width 400, left is 300 + 640 - 200 = 740. Its copy control is
                        // then moved to the same spot.
                        var tmpUC = AddNewPointWithThisSpecification(String.Empty, this.guid, (int)(this.scrollViewer1.HorizontalOffset + (this.ActualWidth / 2)), (int)(this.scrollViewer1.VerticalOffset + (this.ActualHeight / 2)), string.Empty);
                        // The border is flipped from whatever state the new control starts with.
                        tmpUC.ShowHideBorderForImage(!tmpUC.IsImageBorderVisible);
                        tmpUC.Image1.Source = bitmapImage1;
                        AppCanvasOperations tmpCanvasOps = new AppCanvasOperations();
                        tmpCanvasOps.SetUcDraggableToImageWidthAndHeight(tmpUC);
                        Canvas.SetLeft(tmpUC, (int)(this.scrollViewer1.HorizontalOffset + (this.ActualWidth / 2) - tmpUC.Width / 2));
                        Canvas.SetTop(tmpUC, (int)(this.scrollViewer1.VerticalOffset + (this.ActualHeight / 2) - tmpUC.Height / 2));
                        Canvas.SetLeft(tmpUC.CopyControl, Canvas.GetLeft(tmpUC));
                        Canvas.SetTop(tmpUC.CopyControl, Canvas.GetTop(tmpUC));
                        this.ShowActionLabel(tmpUC, "Pasted From Clipboard!", 30, 50);
                    }
                    else
                    {
                        error = new AppError(AppDefs.ERROR_GUI_THERE_IS_NO_IMAGE_IN_THE_CLIPBOARD, AppPrimaryDefs.ERROR_TYPE_WARNING, AppDefs.ERROR_GUI_THERE_IS_NO_IMAGE_IN_THE_CLIPBOARD_DETAILS, AppDefs.ERROR_GUI_THERE_IS_NO_IMAGE_IN_THE_CLIPBOARD_DETAILS, AppDefs.ERROR_GUI_THERE_IS_NO_IMAGE_IN_THE_CLIPBOARD_TEXT);
                        error.HandleError(true, false);
                    }
                }
                else
                {
                    error = new AppError(AppDefs.ERROR_GUI_THERE_IS_NO_IMAGE_IN_THE_CLIPBOARD, AppPrimaryDefs.ERROR_TYPE_WARNING, AppDefs.ERROR_GUI_THERE_IS_NO_IMAGE_IN_THE_CLIPBOARD_DETAILS, AppDefs.ERROR_GUI_THERE_IS_NO_IMAGE_IN_THE_CLIPBOARD_DETAILS, AppDefs.ERROR_GUI_THERE_IS_NO_IMAGE_IN_THE_CLIPBOARD_TEXT);
                    error.HandleError(true, false);
                }

            }
            catch (System.Exception ed)
            {
                error = new AppError(AppDefs.ERROR_GUI_COULD_NOT_CREATE_NEW_UC_DRAGGABLE_IMAGE_FROM_CLIPBOARD_IMAGE, AppDefs.ERROR_GUI_COULD_NOT_CREATE_NEW_UC_DRAGGABLE_IMAGE_FROM_CLIPBOARD_IMAGE_DETAILS, ed.Message + AppDefs.NEWLINE + ed.StackTrace, AppDefs.ERROR_GUI_COULD_NOT_CREATE_NEW_UC_DRAGGABLE_IMAGE_FROM_CLIPBOARD_IMAGE_TEXT);
                error.HandleError(true, false);
            }
        }

        //--------------------------------------------------
        public void Call_putImageInClipboard()
        {
            // Copy asks the selected control itself to save its image to the clipboard; with no
            // selection nothing happens.
            if (this.lastUcClicked != null)
            {
                this.lastUcClicked.CallCommand("SAVE_IMAGE_TO_CLIPBOARD", this.lastUcClicked);
                this.ShowActionLabel(this.lastUcClicked, "Copied To Clipboard!", 30, 50);
            }
        }

        /// <summary>
        /// Plain access to the selection; setting it neither focuses the window nor subscribes to
        /// the control.
        /// </summary>
        public AppObjectsAndFunctions.ucDraggableForApps LastUcClicked
        {
            get
            {
                return this.lastUcClicked;
            }

            set
            {
                this.lastUcClicked = value;
            }
        }

        //----------------------
        public void AskMainWindowToRegisterToTheEventsOfThisUcDraggableForApps(AppObjectsAndFunctions.ucDraggableForApps registerToEventsOfThisUC)
        {
            // Adds the same four handlers that AddNewPointWithThisSpecification adds; calling this
            // for a control that is already subscribed adds them again, so each event would then
            // be handled twice.
            registerToEventsOfThisUC.ControlMovedEvent += new EventHandler<EventArgs>(this.OnControlMoved); ;
            registerToEventsOfThisUC.ControlDeletedEvent += new EventHandler<EventArgs>(this.OnControlDeleted);
            registerToEventsOfThisUC.ControlWasClickedEvent += new EventHandler<EventArgs>(this.OnControlWasClicked);
            registerToEventsOfThisUC.ControlWasDuplicatedEvent += new EventHandler<EventArgs>(this.OnControlWasDuplicatedEvent);
        }



        /// <summary>
        /// Changing these flags affects only what Window_Closing saves, because the constructor has
        /// already laid out the labels and startup images.
        /// </summary>
        public bool ShowTextsAtTheTop
        {
            get
            {
                return this.showTextsAtTheTop;
            }
            set
            {
                this.showTextsAtTheTop = value;
            }
        }

        public bool ShowInitialImagesAtTheTop
        {
            get
            {
                return this.showInitialImagesAtTheTop;
            }
            set
            {
                this.showInitialImagesAtTheTop = value;
            }
        }

        //------------------------------------------
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            //--------------
            try
            {
                // Settings are copied into AppLocalCurrentContext before
                // AppSettingsOperations.SaveApplicationSettings is called; any failure is ignored
                // and closing goes on, since e.Cancel is never set.
                AppLocalCurrentContext.GetInstance().ShowTextsAtTheTop = this.showTextsAtTheTop;
                AppLocalCurrentContext.GetInstance().ShowInitialImagesAtTheTop = this.showInitialImagesAtTheTop;
                AppLocalCurrentContext.GetInstance().WaterDeep = this.waterDeep;
                AppLocalCurrentContext.GetInstance().CustomDelay = this.customDelay;
                AppLocalCurrentContext.GetInstance().ClearWater = this.clearWater;
                AppLocalCurrentContext.GetInstance().WaterSound = this.waterSound;
                AppLocalCurrentContext.GetInstance().DropRadius = this.dropRadius;
                AppLocalCurrentContext.GetInstance().BouncyWaves = this.bouncyWaves;
                AppLocalCurrentContext.GetInstance().AdditionalWaterEffect = this.additionalWaterEffect;

                //--------------- save the settings ---------------------
                var tmpSettings = new AppSettingsOperations();
                tmpSettings.SaveApplicationSettings();
            }
            catch
            {
            }
        }

        //----------------------------------------------
        public System.Collections.ArrayList RemoveControlsFromCanvasBeforeSaving()
        {
            // canvas2 and the three header labels are taken off canvasTop, and
            // AddControlsFromCanvasAfterSaving adds them back. Every other element that is neither
            // a draggable nor a shape is recorded together with its current visibility, which is
            // read before hiding so the restore gets the original value.
            this.canvasTop.Children.Remove(this.canvas2);
            this.canvasTop.Children.Remove(this.label1);
            this.canvasTop.Children.Remove(this.label2);
            this.canvasTop.Children.Remove(this.label3);
            var recoverList = new ArrayList();
            AppGenericObject tmpGen;
            foreach (var item in this.canvasTop.Children)
            {
                if ((item is UIElement) && (!(item is ucDraggableForApps)) && (!(item is System.Windows.Shapes.Shape)))
                {
                    tmpGen = new AppGenericObject();
                    tmpGen.GenericObject1 = item;
                    tmpGen.GenericObject2 = ((UIElement)item).Visibility;
                    recoverList.Add(tmpGen);
                }
            }

            // Hiding happens in a second loop over the recorded list, not over Children, so the
            // collection is not changed while it is being enumerated.
            foreach (AppGenericObject recoveredItem in recoverList)
            {
                if (recoveredItem.GenericObject1 is UIElement)
                {
                    ((UIElement)recoveredItem.GenericObject1).Visibility = Visibility.Hidden;
                }

                this.canvas1.Children.Remove((UIElement)recoveredItem.GenericObject1);
            }

            return recoverList;
        }

        //----------------------------------------------
        public void AddControlsFromCanvasAfterSaving(System.Collections.ArrayList savedList)
        {
            // The labels and canvas2 are added at the end of Children. Recorded items are re-added
            // only if absent, because adding an element that is already a child would throw, and
            // each one gets back the visibility saved for it.
            this.canvasTop.Children.Add(this.label1);
            this.canvasTop.Children.Add(this.label2);
            this.canvasTop.Children.Add(this.label3);
            this.canvasTop.Children.Add(this.canvas2);
            foreach (AppGenericObject item in savedList)
            {
                if (!this.canvasTop.Children.Contains((UIElement)item.GenericObject1))
                {
                    this.canvasTop.Children.Add((UIElement)item.GenericObject1);
                }

                if ((item.GenericObject1 is UIElement) && (item.GenericObject2 is Visibility))
                {
                    ((UIElement)item.GenericObject1).Visibility = (Visibility)item.GenericObject2;
                }
            }
        }

        /// <summary>
        /// Takes a snapshot of canvasTop with the overlays removed and both backgrounds cleared,
        /// restores the overlays, and puts the snapshot into a new control at the window centre,
        /// sized to the image. The backgrounds of canvas1 and canvasTop stay null afterwards, and
        /// the snapshot control has an empty third value.
        /// </summary>
        public void GetImageOfCanvasOnlyFinalImagesIntoUC()
        {
            try
            {
                var savedStateOfTheCanvas = this.RemoveControlsFromCanvasBeforeSaving();
                this.canvas1.Background = null;
                this.canvasTop.Background = null;
                var takenBitmap = this.bitmapOps.GetBitmapSourceBitmapFromVisual(this.canvasTop);
                this.AddControlsFromCanvasAfterSaving(savedStateOfTheCanvas);
                if (takenBitmap != null)
                {
                    //------------
                    this.guid = System.Guid.NewGuid().ToString();

                    ucDraggableForApps tmpUC = AddNewPointWithThisSpecification(String.Empty, String.Empty, null, null, string.Empty);
                    tmpUC.ShowHideBorderForImage(!tmpUC.IsImageBorderVisible);
                    tmpUC.ControlWasClickedEvent += new EventHandler<EventArgs>(OnControlWasClicked);
                    BitmapImage resultOfTakenBitmap = this.bitmapOps.GetBitmapImageFromBitmapSource(takenBitmap);
                    tmpUC.Image1.Source = resultOfTakenBitmap;
                    tmpUC.Width = resultOfTakenBitmap.Width;
                    tmpUC.Height = resultOfTakenBitmap.Height;
                    this.tools.DoEvents(5);
                }
            }
            catch (Exception ee)
            {
                error = new AppError(AppDefs.ERROR_GUI_COULD_NOT_COMPLETE_SELECTED_FUNCTIONALITY, AppDefs.ERROR_GUI_COULD_NOT_COMPLETE_SELECTED_FUNCTIONALITY_DETAILS, AppDefs.ERROR_GUI_COULD_NOT_COMPLETE_SELECTED_FUNCTIONALITY_DETAILS + ee.Message + AppDefs.NEWLINE + ee.StackTrace, AppDefs.ERROR_GUI_COULD_NOT_COMPLETE_SELECTED_FUNCTIONALITY_TEXT);
                error.HandleError(true, false);
            }
        }

        //-----------------------------------------------
        private void clearEverything_Click(object sender, RoutedEventArgs e)
        {
            //---------- clear the entire figure -------------
            try
            {
                // orderOfPoint restarts at 0, so the next control is numbered 1. Every draggable,
                // copy controls included, is gathered into a separate list before
                // DeleteTheseUCDraggables removes them, because canvasTop.Children cannot change
                // during its own enumeration; a full garbage collection follows.
                this.orderOfPoint = 0;
                List<ucDraggableForApps> ucToDelete = new List<ucDraggableForApps>();
                foreach (var item in this.canvasTop.Children)
                {
                    if (item is ucDraggableForApps)
                    {
                        AppObjectsAndFunctions.ucDraggableForApps tmpUC = (AppObjectsAndFunctions.ucDraggableForApps)item;
                        ucToDelete.Add(tmpUC);
                    }
                }

                this.DeleteTheseUCDraggables(ucToDelete);
                try
                {
                    GC.Collect();
                }
                catch
                {
                }

            }
            catch (System.Exception ae)
            {
                error = new AppError(AppDefs.ERROR_GUI_COULD_NOT_DELETE_POINTS, AppDefs.ERROR_GUI_COULD_NOT_DELETE_POINTS_DETAILS, AppDefs.ERROR_GUI_COULD_NOT_DELETE_POINTS_DETAILS + ae.Message + AppDefs.NEWLINE + ae.StackTrace, AppDefs.ERROR_GUI_COULD_NOT_DELETE_POINTS_TEXT);
                error.HandleError(true, false);
            }
        }

        /// <summary>
        /// Menu entry that takes the canvas snapshot into a new control.
        /// </summary>
        private void createImageFromCanvasFinalImages_Click(object sender, RoutedEventArgs e)
        {
            this.GetImageOfCanvasOnlyFinalImagesIntoUC();
        }

        /// <summary>
        /// Shows the same Help dialog as F1, modally.
        /// </summary>
        private void helpMenu_Click(object sender, RoutedEventArgs e)
        {
            Help frmHelp = new Help();
            frmHelp.ShowDialog();
        }

        /// <summary>
        /// Setting any water property changes only the window's field; controls pick up the value
        /// at the next PutAllCustomValuesForWaterEffectFromThisFormIntoThisUcDraggableForApps call,
        /// and Window_Closing saves it.
        /// </summary>
        public short WaterDeep
        {
            get
            {
                return waterDeep;
            }
            set
            {
                this.waterDeep = value;
            }
        }

        public int CustomDelay
        {
            get
            {
                return customDelay;
            }
            set
            {
                this.customDelay = value;
            }
        }

        public byte ClearWater
        {
            get
            {
                return clearWater;
            }
            set
            {
                this.clearWater = value;
            }
        }

        public string WaterSound
        {
            get
            {
                return waterSound;
            }
            set
            {
                this.waterSound = value;
            }
        }

        public int DropRadius
        {
            get
            {
                return dropRadius;
            }
            set
            {
                this.dropRadius = value;
            }
        }

        public byte BouncyWaves
        {
            get
            {
                return bouncyWaves;
            }
            set
            {
                this.bouncyWaves = value;
            }
        }


        public int AdditionalWaterEffect
        {
            get
            {
                return this.additionalWaterEffect;
            }
            set
            {
                this.additionalWaterEffect = value;
            }
        }

        /// <summary>
        /// Restores the constructor defaults for the seven water settings, turns sound off in
        /// AppCurrentContext and pushes the values to every non-copy control at once; the two show
        /// flags are left untouched.
        /// </summary>
        private void defaultWaterEffectSettings_Click(object sender, RoutedEventArgs e)
        {
            //-------------------------
            AppCurrentContext.GetInstance().SoundActivated = false;
            this.waterDeep = 250;
            this.customDelay = 15;
            this.clearWater = 254;
            this.waterSound = "WATER SOUND 1";
            this.dropRadius = 20;
            this.bouncyWaves = 4;
            this.additionalWaterEffect = 0;

            //------------------------
            List<ucDraggableForApps> ucToPreserveList = this.GetListOfUcDraggablesInThisCanvas(this.canvasTop);
            foreach (var UCx in ucToPreserveList)
            {
                PutAllCustomValuesForWaterEffectFromThisFormIntoThisUcDraggableForApps(UCx);
            }
        }
    }
}
