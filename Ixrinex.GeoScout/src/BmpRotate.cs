/*
 * Rotates a bitmap about its centre by a whole number of degrees into a new bitmap of the same
 * size, copying 24-bit pixels through raw pointers. For each destination pixel it maps back into
 * the source; it copies the source pixel when that point lands inside and writes white otherwise.
 * As a result, areas outside the rotated picture come out white and parts of the source are
 * cropped. If an exception occurs, both locks are released and the new bitmap is disposed before
 * rethrowing.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace Ixrinex.GeoScout
{
    public class BmpRotate
    {
        public BmpRotate()
        {
        }

        /// <summary>
        /// angle is used as an index into the 360-entry tables, so only 0 to 359 works. Any other
        /// value throws inside the try and is rethrown after cleanup. The caller owns the returned
        /// bitmap.
        /// </summary>
        public static unsafe Image Rotate(Bitmap srcBitmap, int angle)
        {
            Bitmap bitmap = null;
            BitmapData sourceData = null;
            BitmapData destinationData = null;
            try
            {
                PixelFormat pixelFormat = PixelFormat.Format24bppRgb;
                Rectangle rect = new Rectangle(0, 0, srcBitmap.Width, srcBitmap.Height);
                // Both bitmaps are locked as 24bpp, so every pixel is addressed as three bytes
                // whatever format the bitmaps are stored in.
                sourceData = srcBitmap.LockBits(rect, ImageLockMode.ReadWrite, pixelFormat);
                IntPtr sourceScan0 = sourceData.Scan0;
                bitmap = new Bitmap(srcBitmap.Width, srcBitmap.Height);
                destinationData = bitmap.LockBits(rect, ImageLockMode.ReadWrite, pixelFormat);
                IntPtr destinationScan0 = destinationData.Scan0;
                // Holds the cosine and sine of minus i degrees for each whole degree; only the
                // entry at angle is read.
                double[] cosTable = new double[360];
                double[] sinTable = new double[360];
                for (int i = 0; i < 360; i++)
                {
                    double radians = -i * Math.PI / 180.0;
                    cosTable[i] = Math.Cos(radians);
                    sinTable[i] = Math.Sin(radians);
                }
                byte blue = byte.MaxValue;
                byte green = byte.MaxValue;
                byte red = byte.MaxValue;
                int width = srcBitmap.Width;
                int height = srcBitmap.Height;
                // Integer halving sets the centre, so a width of 101 gives 50.
                int halfWidth = width >> 1;
                int halfHeight = height >> 1;
                int bitsPerPixel = 24;
                // Rounds each row up to a multiple of 4 bytes. For width 10: 240 bits plus 31 is
                // 271, masked to 256, giving 32 bytes, so padding is 32 - 30 = 2.
                int stride = (srcBitmap.Width * bitsPerPixel + 31 & -32) / 8;
                byte padding = (byte)(stride - srcBitmap.Width * 3);
                int srcX;
                int srcY;
                int relativeY = -halfHeight;
                byte* destination = (byte*)destinationScan0.ToPointer();
                byte* source = (byte*)sourceScan0.ToPointer();
                for (int row = 0; row < height; row++)
                {
                    int relativeX = -halfWidth;
                    for (int column = 0; column < width; column++)
                    {
                        // Rotates the destination offset from the centre back into source space;
                        // the int cast truncates toward zero. At angle 0, cos is 1 and sin is 0,
                        // so srcX equals column and the image is copied unchanged.
                        srcX = (int)(cosTable[angle] * relativeX + sinTable[angle] * relativeY + halfWidth);
                        srcY = (int)(-sinTable[angle] * relativeX + cosTable[angle] * relativeY + halfHeight);
                        if (srcX >= 0 && srcX < width && srcY >= 0 && srcY < height)
                        {
                            // The three bytes are copied in stored order, so the channel order is
                            // kept.
                            byte* pixel = source + (srcX * 3 + srcY * stride);
                            *destination = *pixel;
                            destination++;
                            *destination = pixel[1];
                            destination++;
                            *destination = pixel[2];
                            destination++;
                            relativeX++;
                            continue;
                        }
                        *destination = blue;
                        destination++;
                        *destination = green;
                        destination++;
                        *destination = red;
                        destination++;
                        relativeX++;
                    }
                    // Skips the row padding so the destination pointer starts the next row; the
                    // source is addressed by stride directly.
                    destination += padding;
                    relativeY++;
                }
                srcBitmap.UnlockBits(sourceData);
                // Nulled so that, if the following UnlockBits throws, the catch block does not
                // unlock the source a second time.
                sourceData = null;
                bitmap.UnlockBits(destinationData);
                destinationData = null;
            }
            catch
            {
                if (sourceData != null)
                {
                    srcBitmap.UnlockBits(sourceData);
                }
                if (destinationData != null)
                {
                    bitmap.UnlockBits(destinationData);
                }
                if (bitmap != null)
                {
                    bitmap.Dispose();
                }
                throw;
            }
            return bitmap;
        }
    }
}
