/*
 * Converts images to JPEG files through native calls, using Settings.JpgQuality as the quality.
 * ConvertFile loads an image file into a native bitmap handle and writes it beside the original
 * with a .jpg extension. It deletes the original only when that write succeeds. ConvertBytes
 * encodes a raw pixel buffer directly into a named JPEG file.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;

namespace Ixrinex.GeoScout
{
    public class BmpToJpg
    {
        #region Pinvokes
        [DllImport("aygshell.dll", EntryPoint = "#75", SetLastError = true)]
        private extern static IntPtr SHLoadImageFile(String szFileName);

        [DllImport("coredll", EntryPoint = "DeleteObject", SetLastError = true)]
        private extern static IntPtr DeleteObject(IntPtr hObject);

        [DllImport("JpegLibThunk.dll", EntryPoint = "WriteRGBBytesIntoJpegFile")]
        private extern static bool WriteRGBBytesIntoJpegFile(string outFile, int width, int height, int quality, byte[] array);

        [DllImport("JpegLibThunk.dll", EntryPoint = "WriteBitmapIntoJpegFile")]
        private extern static bool WriteBitmapIntoJpegFile(string outFile, int quality, IntPtr bitmap);
        #endregion

        #region Methods
        public static void ConvertFile(string bmpFileName)
        {
            //get the bitmap handle by loading the image in the file          
            IntPtr bitmap = SHLoadImageFile(bmpFileName);
            // A zero handle means the file could not be loaded. The method then returns without
            // creating a JPEG or deleting anything.
            if (bitmap == IntPtr.Zero)
                return;

            //replace the extension with .jpg
            string jpgFileName = Path.Combine(Path.GetDirectoryName(bmpFileName),Path.GetFileNameWithoutExtension(bmpFileName) + ".jpg");

            //write it into jpeg file
            bool written = WriteBitmapIntoJpegFile(jpgFileName, Settings.JpgQuality, bitmap);

            //release resources         
            DeleteObject(bitmap);
            // The handle is released before the outcome is checked. On a failed write the source
            // file stays in place.
            if (written)
                File.Delete(bmpFileName);
        }

        public static void ConvertBytes(byte[] buffer, string jpgFileName, int width, int height)
        {
            // Unlike ConvertFile, a failed write here is reported by throwing IOException instead
            // of being ignored.
            if (!WriteRGBBytesIntoJpegFile(jpgFileName, width, height, Settings.JpgQuality, buffer))
                throw new IOException("Could not write JPEG file " + jpgFileName);
        }
        #endregion
    }
}
