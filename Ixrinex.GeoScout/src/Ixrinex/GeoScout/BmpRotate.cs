/*
 * Rotates a bitmap about its centre by a whole number of degrees and returns a new image of the
 * same size. Both bitmaps are locked as 24-bit pixel buffers. Each destination pixel is mapped
 * backwards, through a precomputed sine/cosine table, to the source pixel it should show.
 * Positions that fall outside the source are filled with 255 in every channel. Because the output
 * keeps the source dimensions, the corners of the rotated picture are cut off at angles other than
 * 0.
 */
using System;
using System.Drawing;
using System.Drawing.Imaging;

namespace Ixrinex.GeoScout
{
    public class BmpRotate
    {
        #region Methods
        public static unsafe Image Rotate(Bitmap srcBitmap, int angle)
        {
            #region Locals
            PixelFormat pixelFormat = PixelFormat.Format24bppRgb;
            Rectangle rect = new Rectangle(0, 0, srcBitmap.Width, srcBitmap.Height);
            BitmapData data = srcBitmap.LockBits(rect, ImageLockMode.ReadWrite, pixelFormat);
            IntPtr srcPtr = data.Scan0;
            Bitmap dstImage = new Bitmap(srcBitmap.Width, srcBitmap.Height);
            BitmapData dstData = dstImage.LockBits(rect, ImageLockMode.ReadWrite, pixelFormat);
            IntPtr dstPtr = dstData.Scan0;

            // The tables hold the cosine and sine of minus i degrees for i from 0 to 359. The
            // angle must therefore lie in that range, or the lookups below throw
            // IndexOutOfRangeException.
            double[] cos = new double[360];
            double[] sin = new double[360];

            int i;
            double theta;
            for (i = 0; i < 360; i++)
            {
                theta = -i * Math.PI / 180;
                cos[i] = Math.Cos(theta);
                sin[i] = Math.Sin(theta);
            }

            byte outsiderModeRed = 255;
            byte outsiderModeGreen = 255;
            byte outsiderModeBlue = 255;

            int width = srcBitmap.Width;
            int height = srcBitmap.Height;
            int halfWidth = width >> 1;
            int halfHeight = height >> 1;

            int pixelFormatSize = 24;
            // Row stride in bytes, rounded up to a multiple of four. Example: width 10 gives 240
            // bits, and (240+31)&~31 = 256 bits, which is 32 bytes after >>3. Padding is then 32 -
            // 30 = 2 bytes per row.
            int offset = ((srcBitmap.Width * pixelFormatSize + 31) & ~31) >> 3;
            byte padding = (byte)(offset - srcBitmap.Width * 3);

            int xx, yy, tx;
            // tx and ty are the current pixel's offsets from the centre. For width 5, halfWidth is
            // 2 and tx runs from -2 to 2.
            int ty = -halfHeight;
            byte* draw = (byte*)dstPtr.ToPointer();
            byte* src = (byte*)srcPtr.ToPointer();
            #endregion

            for (int y = 0; y < height; y++)
            {
                tx = -halfWidth;
                for (int x = 0; x < width; x++)
                {
                    // Inverse mapping: because the table stores the negative angle, these lines
                    // expand to xx = cos a·tx - sin a·ty + halfWidth and yy = sin a·tx + cos a·ty
                    // + halfHeight. At angle 0 they reduce to xx = x and yy = y, which is a plain
                    // copy.
                    xx = (int)(cos[angle] * tx + sin[angle] * ty + halfWidth);
                    yy = (int)(-sin[angle] * tx + cos[angle] * ty + halfHeight);
                    if (xx < 0 || xx >= width || yy < 0 || yy >= height)
                    {
                        *draw++ = outsiderModeRed;
                        *draw++ = outsiderModeGreen;
                        *draw++ = outsiderModeBlue;
                        tx++;
                    }
                    else
                    {
                        // The source address uses the same stride as the destination, since both
                        // images share width and pixel format. The three bytes are copied in
                        // buffer order.
                        byte* pixelTemp = src + (xx * 3 + yy * offset);
                        *draw++ = *pixelTemp;
                        *draw++ = *(pixelTemp + 1);
                        *draw++ = *(pixelTemp + 2);
                        tx++;
                    }
                }
                // Skips the destination row's padding bytes so the next row starts on a stride
                // boundary.
                draw += padding;
                ty++;
            }

            // Unlocking commits the bytes written through draw into dstImage.
            srcBitmap.UnlockBits(data);
            dstImage.UnlockBits(dstData);

            return dstImage;
        }
        #endregion
    }
}
