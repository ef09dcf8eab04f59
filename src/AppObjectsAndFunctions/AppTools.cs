namespace AppObjectsAndFunctions
{
    using System;
    using System.IO;
    using System.Media;
    using System.Threading;
    using System.Windows;
    using System.Windows.Media.Imaging;
    using System.Windows.Threading;

    /// <summary>
    /// Image loading, sounds and a pause that keeps the window responsive.
    /// </summary>
    public class AppTools
    {
        private volatile bool isSoundPlaying;

        //--------------------------------
        /// <summary>
        /// Reads the image through a FileStream that is closed before returning, so the file is
        /// not left locked. With decodeToWidth the image is decoded to that pixel width.
        /// </summary>
        public BitmapImage GetBitmapImageFromDiskUsingFileStream(string filePath, int width, bool decodeToWidth)
        {
            var bitmapImage = new BitmapImage();
            using (var fileStream = new FileStream(filePath, FileMode.Open, FileAccess.Read))
            {
                bitmapImage.BeginInit();
                bitmapImage.CacheOption = BitmapCacheOption.OnLoad;
                if (decodeToWidth)
                {
                    bitmapImage.DecodePixelWidth = width;
                }

                bitmapImage.StreamSource = fileStream;
                bitmapImage.EndInit();
            }

            return bitmapImage;
        }

        //--------------------------------
        /// <summary>
        /// Plays a WAV file of the resource library, such as "sounds/water1.wav". A sound that is
        /// still playing is not cut off: calls made meanwhile play nothing.
        /// </summary>
        public void PlaySound(string resourcePath)
        {
            if (this.isSoundPlaying)
            {
                return;
            }

            var resourceUri = new Uri("pack://application:,,,/WPFAnimatedWaterEffectResources;component/" + resourcePath);
            Stream soundStream = Application.GetResourceStream(resourceUri).Stream;
            this.isSoundPlaying = true;
            ThreadPool.QueueUserWorkItem(delegate
            {
                try
                {
                    using (var soundPlayer = new SoundPlayer(soundStream))
                    {
                        soundPlayer.PlaySync();
                    }
                }
                catch
                {
                    // A sound that can't be played is left out.
                }
                finally
                {
                    soundStream.Dispose();
                    this.isSoundPlaying = false;
                }
            });
        }

        //--------------------------------
        /// <summary>
        /// Lets the window redraw and take input for the given number of milliseconds.
        /// </summary>
        public void DoEvents(int milliseconds)
        {
            DateTime endTime = DateTime.Now.AddMilliseconds(milliseconds);
            do
            {
                var frame = new DispatcherFrame();
                Dispatcher.CurrentDispatcher.BeginInvoke(DispatcherPriority.Background, new DispatcherOperationCallback(this.ExitFrame), frame);
                Dispatcher.PushFrame(frame);
                Thread.Sleep(1);
            }
            while (DateTime.Now < endTime);
        }

        //--------------------------------
        private object ExitFrame(object frame)
        {
            ((DispatcherFrame)frame).Continue = false;
            return null;
        }
    }
}
