/*
 * Samples single pixels of the top and left ruler bitmaps that AppBitmapOperations builds,
 * treating a dark red channel as a drawn tick. A pixel at position p shows board unit p plus the
 * scroll offset.
 */
using System.Drawing;
using AppObjectsAndFunctions;
using Xunit;

namespace RelaxWithCoolEffects.Tests
{
    public class RulerTests
    {
        private static bool IsTick(Color pixel)
        {
            // Only the red channel is tested: below 128 is a tick, 128 and above is background.
            return pixel.R < 128;
        }

        [Fact]
        public void TopRulerTicksFollowTheScrollOffset()
        {
            var bitmapOps = new AppBitmapOperations();
            using (Bitmap atStart = bitmapOps.BuildMeasurementBitmapForX(300, 20, 0))
            using (Bitmap scrolled = bitmapOps.BuildMeasurementBitmapForX(300, 20, 1234))
            {
                // Board units 10 and 100 at the start; 1240 and 1300 once scrolled to 1234.
                Assert.True(IsTick(atStart.GetPixel(10, 19)));
                // Row 5 is near the top edge: the tick for unit 10 does not reach it, while the
                // one for unit 100 does.
                Assert.False(IsTick(atStart.GetPixel(10, 5)));
                Assert.True(IsTick(atStart.GetPixel(100, 5)));
                Assert.False(IsTick(atStart.GetPixel(15, 19)));
                Assert.True(IsTick(scrolled.GetPixel(6, 19)));
                // With the offset at 1234, pixel 10 shows unit 1244, which is not a multiple of
                // 10, so the tick seen there at offset 0 must be gone.
                Assert.False(IsTick(scrolled.GetPixel(10, 19)));
                Assert.True(IsTick(scrolled.GetPixel(66, 5)));
            }
        }

        [Fact]
        public void LeftRulerTicksFollowTheScrollOffset()
        {
            var bitmapOps = new AppBitmapOperations();
            using (Bitmap scrolled = bitmapOps.BuildMeasurementBitmapForY(20, 300, 95))
            {
                // Board units 100, 110 and 200 lie at 5, 15 and 105.
                Assert.True(IsTick(scrolled.GetPixel(19, 15)));
                Assert.False(IsTick(scrolled.GetPixel(5, 15)));
                Assert.True(IsTick(scrolled.GetPixel(19, 5)));
                Assert.True(IsTick(scrolled.GetPixel(12, 105)));
                // Row 10 shows unit 105, which is not a multiple of 10, so it has no tick.
                Assert.False(IsTick(scrolled.GetPixel(19, 10)));
            }
        }
    }
}
