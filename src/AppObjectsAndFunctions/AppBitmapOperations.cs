namespace AppObjectsAndFunctions
{
    using System;
    using System.Drawing;
    using System.Drawing.Imaging;
    using System.IO;
    using System.Windows;
    using System.Windows.Media;
    using System.Windows.Media.Imaging;

    /// <summary>
    /// The rulers along the window's edges, and conversions between bitmaps. Its fields hold no
    /// WPF type, so the tests can build the rulers under Mono.
    /// </summary>
    public class AppBitmapOperations
    {
        //--------------------------------
        /// <summary>
        /// The ruler along the top: a short tick every 10 board units and a long one every 100,
        /// with its number. The offset is the board unit at the ruler's left end, so the scale
        /// follows the scrolled view.
        /// </summary>
        public Bitmap BuildMeasurementBitmapForX(int width, int height, int offset)
        {
            return this.BuildMeasurementBitmap(width, height, offset, true);
        }

        //--------------------------------
        /// <summary>
        /// The ruler down the left side, made like BuildMeasurementBitmapForX.
        /// </summary>
        public Bitmap BuildMeasurementBitmapForY(int width, int height, int offset)
        {
            return this.BuildMeasurementBitmap(width, height, offset, false);
        }

        //--------------------------------
        private Bitmap BuildMeasurementBitmap(int width, int height, int offset, bool alongX)
        {
            var bitmap = new Bitmap(width, height);
            int length = alongX ? width : height;
            int thickness = alongX ? height : width;
            using (Graphics graphics = Graphics.FromImage(bitmap))
            using (var font = new Font(System.Drawing.FontFamily.GenericSansSerif, 6))
            {
                graphics.Clear(System.Drawing.Color.WhiteSmoke);
                for (int place = 0; place < length; place++)
                {
                    // A long tick crosses the whole strip and has its number; a short one crosses
                    // the last quarter.
                    int boardUnit = place + offset;
                    int tickStart;
                    if (boardUnit % 100 == 0)
                    {
                        tickStart = 0;
                        graphics.DrawString(boardUnit.ToString(), font, System.Drawing.Brushes.Black, alongX ? place + 1 : 0, alongX ? 0 : place + 1);
                    }
                    else if (boardUnit % 10 == 0)
                    {
                        tickStart = thickness * 3 / 4;
                    }
                    else
                    {
                        continue;
                    }

                    if (alongX)
                    {
                        graphics.DrawLine(Pens.Black, place, tickStart, place, thickness - 1);
                    }
                    else
                    {
                        graphics.DrawLine(Pens.Black, tickStart, place, thickness - 1, place);
                    }
                }
            }

            return bitmap;
        }

        //--------------------------------
        public BitmapImage GetBitmapImageFromBitmap(Bitmap bitmap)
        {
            using (var memoryStream = new MemoryStream())
            {
                bitmap.Save(memoryStream, ImageFormat.Png);
                return this.GetBitmapImageFromStream(memoryStream);
            }
        }

        //--------------------------------
        public BitmapImage GetBitmapImageFromBitmapSource(BitmapSource bitmapSource)
        {
            var pngBitmapEncoder = new PngBitmapEncoder();
            pngBitmapEncoder.Frames.Add(BitmapFrame.Create(bitmapSource));
            using (var memoryStream = new MemoryStream())
            {
                pngBitmapEncoder.Save(memoryStream);
                return this.GetBitmapImageFromStream(memoryStream);
            }
        }

        //--------------------------------
        /// <summary>
        /// Loads the whole stream at once, so the image no longer needs it.
        /// </summary>
        private BitmapImage GetBitmapImageFromStream(Stream stream)
        {
            stream.Position = 0;
            var bitmapImage = new BitmapImage();
            bitmapImage.BeginInit();
            bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
            bitmapImage.StreamSource = stream;
            bitmapImage.EndInit();
            return bitmapImage;
        }

        //--------------------------------
        /// <summary>
        /// The size in pixels of the picture's image.
        /// </summary>
        public System.Windows.Size GetSizeOfBitmapInsideUcDraggable(ucDraggableForApps ucDraggable)
        {
            var bitmapSource = (BitmapSource)ucDraggable.Image1.Source;
            return new System.Windows.Size(bitmapSource.PixelWidth, bitmapSource.PixelHeight);
        }

        //--------------------------------
        /// <summary>
        /// The visual rendered at its own size; null when it has no size.
        /// </summary>
        public BitmapSource GetBitmapSourceBitmapFromVisual(UIElement visual)
        {
            System.Windows.Size size = visual.RenderSize;
            if ((int)size.Width < 1 || (int)size.Height < 1)
            {
                return null;
            }

            // Drawn through a brush fixed to the visual's own rectangle, so its place inside its
            // parent does not shift the picture.
            var drawingVisual = new DrawingVisual();
            using (DrawingContext drawingContext = drawingVisual.RenderOpen())
            {
                var visualBrush = new VisualBrush(visual);
                visualBrush.ViewboxUnits = BrushMappingMode.Absolute;
                visualBrush.Viewbox = new Rect(size);
                drawingContext.DrawRectangle(visualBrush, null, new Rect(size));
            }

            var renderTargetBitmap = new RenderTargetBitmap((int)size.Width, (int)size.Height, 96, 96, PixelFormats.Pbgra32);
            renderTargetBitmap.Render(drawingVisual);
            return renderTargetBitmap;
        }

        //--------------------------------
        public void DisposeBitmapImage(BitmapImage bitmapImage)
        {
            if (bitmapImage.StreamSource != null)
            {
                bitmapImage.StreamSource.Close();
            }
        }
    }
}
