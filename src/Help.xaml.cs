/*
 * Shows a fixed, multi-line help text in a text box and closes on the OK button or the Escape key.
 * The constructor sets the window icon and fills textBox1 once, and nothing in this class changes
 * that content afterwards.
 */
using AppObjectsAndFunctions;
using Microsoft.Win32;
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media.Animation;

namespace RelaxWithCoolEffects
{
	/// <summary>
	/// Interaction logic for Help.xaml
	/// </summary>
	public partial class Help : Window
	{
		/// <summary>
		/// Takes no parameters; the caller only has to create and show the window.
		/// </summary>
		public Help()
		{
			this.InitializeComponent();		

            // Insert code required on object creation below this point.
            this.Icon = AppPrimaryDefs.ICON;
            // The text is a verbatim string, so its line breaks and blank lines appear in the text
            // box exactly as laid out here, and any double quote inside it would have to be
            // written twice. It describes the free and paid editions, per-image mouse and keyboard
            // actions, the canvas context menu, the filter preview window and the limits of the
            // unregistered edition. The text is not generated from the code that implements those
            // behaviours, so any change to shortcuts, limits or menu options elsewhere has to be
            // mirrored here by hand.
            this.textBox1.Text = 
@"Water Effect - Help System

The Water Effect application allows generating beautiful water effects as you drag your mouse over any image!

There are two versions of the application:
1. The free version which allows using the basic water effect on a predefined set of 35 public domain images (taken from Pixabay).
2. The paid version which allows working with external images you can drag and drop on the canvas. This version allows modifying the water effect settings to get even cooler water effects.

The 35 public domain images are available in both the free version and the paid version, notice the Select Image button at the top right.

Using the application you can do the following:
- generate beautiful water effects on your images (the free version allows working with 35 predefined images).
- drag and drop external images to apply the water effect on them (paid version only).
- paste external images from Clipboard (paid version only).
- rotate, resize, duplicate, delete images from the canvas/working area. You can work with any number of images on the canvas by resizing, rotating, duplicating, deleting and changing the opacity of those images. This way you could create a final image from multiple individual images.

For each image you can:
- duplicate that image just by double clicking it.
- resizing that image by pressing one of the CTRL keys and then grabbing the image with the mouse and dragging the mouse, as you drag the mouse, the size of the image will be updated based on the direction of where the mouse is moving.
- rotating that image by pressing one of the SHIFT keys and then clicking the image. If you press the LEFT SHIFT key and click the image, the image will rotate to the left. Similarly, if you press the RIGHT SHIFT key and click the image, the image will rotate to the right.
- filtering the image using several image filters. Notice the Quick Filters and Image Filters With Preview menu options when you right click the image.
- change the opacity of the image by pressing LEFT CTRL key + A (lowers opacity of the selected image) or LEFT CTRL key + Q (increases opacity of the selected image)
- moving the image using the: W, A, S, D key (before moving the image using these keys, you have to click on the image first, to select it)
- deleting the image just by pressing the DEL button on your keyboard

The Settings section (notice the top Settings button), allows changing values which affect how the water effect is rendered (paid version only).

The following settings (from the Settings section) are only available in the paid version of the application:
- enable/disable the sounds of water
- select the sound of water to be played when dragging the mouse over the image
- select an additional water effect. Current available effects are: NORMAL and DISPLACE MORE WATER.
- set the radius of the initial drop
- set the length of time it takes the water to settle
- set how deep the water is
- set how fast the water moves
- set how clear the water is

Right Clicking On The Main Canvas

This provides a context menu with the following options:
1. New Image From Clipboard
This creates a new movable image on the main canvas based on the image from the Clipboard.

2. Create Image From Entire Canvas
This creates a movable image from all images on the canvas.

3. Help
Shows this help window!

4. Delete All
Deletes all images on the canvas.

Image Filters With Preview Window
You can right click any image and select the 'Image Filters With Preview' option to filter the selected image using 94 filter variations. You can then click on any of those filtered images (filter variations) and the filtered image will be transferred to the initial image, the one on the canvas on which you right clicked initially.

Each filter in the Image Filters With Preview window has a description attached to it, so that you know how that image was filtered. The filter description appears as you hover over the filtered image.

Shortcuts:
- Double clicking the image will duplicate it. T
- LEFT CTRL + Grab image and drag it. This will resize the image in the direction of where the mouse is moving.
- RIGHT CTRL + Grab image and drag it. This will resize the image in the direction of where the mouse is moving.
- LEFT SHIFT + Click the image. This will rotate the image to the left.
- RIGHT SHIFT + Click the image. This will rotate the image to the right.
- DEL key. This will delete the last selected image.
- LEFT CTRL key + A (lowers opacity of the selected image).
- LEFT CTRL key + Q (increases opacity of the selected image).
- LEFT CTRL key + B key. This switches the visibility (shows or hides) the border of the selected image. If the image has its border shown and this key combination is called then the border will be hidden, similarly if the border is hidden and this key combination is called, then the border will be made visible.
- LEFT CTRL key + LEFT SHIFT KEY + B key. This shows or hides the border of all image on the canvas depending on the current visibility of the border of each image.
- LEFT CTRL key + ENTER key. This restores the initial/original width and height of the selected image. It is possible the selected image was resized and now you may want to see it at its original size.
- RIGHT CTRL key + ENTER key. Restores the initial/original width and height of the selected image.
- LEFT CTRL + V key. This pastes the image from the Clipboard into the canvas/working area by creating a new movable image based on the Clipboard image.
- LEFT CTRL + C key. This copies the image from the selected movable image control into the Clipboard. You could then paste this into another tab to build up on that image.
- LEFT CTRL key + W key. After clicking an image, this shortcut will allow you to generate the water effect on the image simply by clicking and dragging the mouse over that image.

Registered versus un-Registered (for the paid version)

In the registered version of the application you can do the following:
- the movable images can have any width and height you want.
- you can rotate the images the full 360 degrees.
- you can add any number of images to the canvas.
- you can drop external images on the canvas
- you can create images from the Clipboard

In the un-registered version of the application:
- an image can have a width of up to 200 pixels
- an image can have a height of up to 200 pixels
- an image cannot be rotated over a certain level
- you can add up to 10 final images on the canvas/working area
- no external images can be dropped on the canvas
- no image can be created from the Clipboard

The product website is here:
https://www.eldevik.com/products_watereffect.php
";            

        }

        /// <summary>
        /// Closing is the only action; the help window returns no result to its caller.
        /// </summary>
        private void btnOk_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

        /// <summary>
        /// Escape has the same effect as the OK button, closing the window and nothing more.
        /// </summary>
        private void Window_KeyUp(object sender, KeyEventArgs e)
        {
            if (e.Key == Key.Escape)
            {
                this.Close();
            }
        }        
	}
}
