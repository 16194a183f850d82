using System;
using System.Linq;

namespace Ixrinex.GeoScout
{
    /// <summary>
    /// Defines a Puzzle object.
    /// </summary>
    public class Puzzle
    {
        /// <summary>
        /// Constructor.
        /// </summary>
        public Puzzle()
        {
            InitMetadata();
        }

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="encoded">The encoded string represents puzzle properties.</param>
        public Puzzle(string encoded)
        {
            InitMetadata();
            // Any parse failure is swallowed and leaves whatever was assigned so far, so Numbers
            // may be filled while Latitude, Longitude and Offset keep their empty or zero
            // defaults.
            try
            {
                var split = encoded.Split('|');

                // Commas become separators only when no semicolon is present, so a semicolon list
                // with commas inside values is left as is.
                if (split[0].Contains(',') && !split[0].Contains(';'))
                    split[0] = split[0].Replace(',', ';');   // fixes issue caused by GPSDrive positions with commas as separator instead of semicolon

                // Replaces the 26 empty slots, so the length follows the input rather than staying
                // 26.
                Numbers = split[0].Split(';');

                // check if the letter solution cell present, if not, maybe it is the old format version?
                if (split.Length > 4)
                {
                    // set the individual lat/lon elements
                    Latitude = split[1] + "°" + split[2] + split[3];
                    // The longer layout keeps each coordinate in three fields, joined with a
                    // degree sign after the first, e.g. "N", "50", " 12.345" gives "N°50 12.345".
                    Longitude = split[4] + "°" + split[5] + split[6];
                    Offset = int.Parse(split[7]);
                }
                else
                {
                    // The shorter layout holds each coordinate whole, which is the same layout
                    // ToString writes.
                    Latitude = split[1];
                    Longitude = split[2];
                    Offset = int.Parse(split[3]);
                }
            }
            catch { }
        }

        /// <summary>
        /// Initializes an meta data information. After this call properties in this class has empty values or zero values.
        /// </summary>
        private void InitMetadata()
        {
            Numbers = new string[26];
            for (int i = 0; i < Numbers.Length; i++)
                Numbers[i] = string.Empty;
            Latitude = string.Empty;
            Longitude = string.Empty;
            Offset = 0;
        }

        /// <summary>
        /// Defines difference numbers which forms for substitution cipher. [0] index is for first letter of cipher.
        /// </summary>
        public string[] Numbers { get; set; }

        /// <summary>
        /// The latitude of puzzle.
        /// </summary>
        public string Latitude { get; set; }

        /// <summary>
        /// The longitude of puzzle.
        /// </summary>
        public string Longitude { get; set; }

        /// <summary>
        /// The earth model's offset.
        /// </summary>
        public int Offset { get; set; }

        /// <summary>
        /// Returns an encoded puzzle string.
        /// </summary>
        /// <returns>The encoded string.</returns>
        public override string ToString()
        {
            // Always writes four fields, so a parsed longer layout is saved back in the shorter
            // one.
            return string.Join(";", Numbers) + "|" + Latitude + "|" + Longitude + "|" + Offset;
        }
    }
}
