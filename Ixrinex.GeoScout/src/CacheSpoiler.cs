/*
 * Wraps a spoiler image's file name and derives a display name from it.
 */
using System;
using System.IO;

namespace Ixrinex.GeoScout
{
    public class CacheSpoiler
    {
        public CacheSpoiler(string fileName)
        {
            _fileName = fileName;
        }

        private string _fileName;

        public string FileName
        {
            get { return _fileName; }
        }

        public string Name
        {
            get
            {
                string retVal = Path.GetFileNameWithoutExtension(FileName);
                // Drops the folder and extension, then everything up to and including the first
                // separator. With no separator, the whole base name is returned.
                if (retVal.Contains(Resources.CWSpoilerSeparator))
                    retVal = retVal.Substring(retVal.IndexOf(Resources.CWSpoilerSeparator) + Resources.CWSpoilerSeparator.Length);

                return retVal;
            }
        }

    }
}
