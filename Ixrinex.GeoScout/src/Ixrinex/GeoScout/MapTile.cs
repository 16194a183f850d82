/*
 * Represents a 1 km square map tile on either the OSGB or the UTM grid, and manages its image on
 * disk. Each constructor snaps the given coordinate down to the tile's south-west corner and
 * derives a short tile name. That name, inside a per-grid subfolder of Settings.MapFolder, locates
 * the image, which may be a .jpg, .gif or .bmp file. The static GetMapTilesFromWeb downloads
 * missing tiles around a position. When the position has an OSGB form, it scrapes a 5×5 grid of
 * tile images from a web page; otherwise it requests one rendered map from the MapPoint service
 * and cuts it into 200-pixel tiles. Each new tile is saved as a BMP and then converted to JPEG
 * through BmpToJpg.
 */
using System;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Drawing;
using System.Windows.Forms;
using Ixrinex.Gps;
using Brarira.Framework.CE;
using Ixrinex.GeoScout.MapPoint;

namespace Ixrinex.GeoScout
{
    public class MapTile
    {
        #region Fields
        /// <summary>
        /// Only one of _osgb and _utm is set, depending on which constructor ran. Type decides
        /// which grid applies by testing _osgb for null.
        /// </summary>
        private OSGB _osgb;
        private UTM _utm;
        private string _tileName;
        /// <summary>
        /// Loaded on the first read of Bitmap and kept for the tile's lifetime.
        /// </summary>
        private Bitmap _bitmap;
        #endregion

        #region Constructors
        public MapTile(OSGB osgb)
        {
            // Rounds down to the 1 km grid line, so every coordinate inside a square yields the
            // same tile. Example: easting 431789 becomes 431000.
            double eingLeft = Math.Floor(((CoordinateSystem)osgb).Easting / 1000) * 1000;
            double northingBottom = Math.Floor(((CoordinateSystem)osgb).Northing / 1000) * 1000;

            _osgb = new OSGB((int)eingLeft, (int)northingBottom);
            string content = _osgb.ToString();
            // The name is the first four characters of the snapped OSGB string plus the two
            // characters starting at index 7. It therefore depends on the fixed layout of
            // OSGB.ToString.
            _tileName = content.Substring(0, 4) + content.Substring(7, 2);
        }

        public MapTile(UTM utm)
        {
            double eingLeft = Math.Floor(((CoordinateSystem)utm).Easting / 1000) * 1000;
            double northingBottom = Math.Floor(((CoordinateSystem)utm).Northing / 1000) * 1000;

            _utm = new UTM(utm.Zone, eingLeft, northingBottom);
            // The name joins the zone, the first three digits of the easting and the first four
            // digits of the northing. For a six-digit easting and a seven-digit northing these are
            // the kilometre values: 431000 gives "431" and 5412000 gives "5412".
            _tileName = _utm.Zone + ((CoordinateSystem)_utm).Easting.ToString().Substring(0, 3) + ((CoordinateSystem)_utm).Northing.ToString().Substring(0, 4);
        }
        #endregion

        #region Methods
        public override string ToString()
        {
            return _tileName;
        }

        /// <summary>
        /// Builds the path for this tile with the given extension, whether or not the file exists.
        /// The download code uses it to place the temporary BMP.
        /// </summary>
        public string GetFileName(string fileExtension)
        {
            return Path.Combine(this.MapFolder, _tileName + fileExtension);
        }
        #endregion

        #region Properties
        /// <summary>
        /// Looks for an existing image in the order .jpg, .gif, .bmp and returns the first one
        /// found, or an empty string when none exists. A .bmp left behind by a failed JPEG
        /// conversion is therefore still found.
        /// </summary>
        public string FileName
        {
            get
            {
                string result = Path.Combine(this.MapFolder, _tileName + ".jpg");
                if (File.Exists(result)) return result;

                result = Path.Combine(this.MapFolder, _tileName + ".gif");
                if (File.Exists(result)) return result;

                result = Path.Combine(this.MapFolder, _tileName + ".bmp");
                if (File.Exists(result)) return result;

                return string.Empty;
            }
        }

        /// <summary>
        /// True when both the tile's south-west and north-east corners lie within the given box,
        /// with the bounds included. A tile that straddles an edge is not contained.
        /// </summary>
        public bool IsContainedWithin(Position minimumPosition, Position maximumPosition)
        {
            if (this.MinimumPosition.Latitude >= minimumPosition.Latitude &&
                this.MinimumPosition.Longitude >= minimumPosition.Longitude &&
                this.MaximumPosition.Latitude <= maximumPosition.Latitude &&
                this.MaximumPosition.Longitude <= maximumPosition.Longitude)
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// South-west corner of the tile: the snapped coordinate converted to latitude and
        /// longitude.
        /// </summary>
        public Position MinimumPosition
        {
            get
            {
                switch (Type)
                {
                    case CoordinateType.UTM:
                        return _utm.Position;
                    case CoordinateType.OSGB:
                        return _osgb.Position;
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// North-east corner, 1000 m east and 1000 m north of the snapped corner.
        /// </summary>
        public Position MaximumPosition
        {
            get
            {
                switch (Type)
                {
                    case CoordinateType.UTM:
                        return _utm.Add(1000, 1000).Position;
                    case CoordinateType.OSGB:
                        return _osgb.Add(1000, 1000).Position;
                    default:
                        return null;
                }
            }
        }

        /// <summary>
        /// Exists must be true before this is read. With no file, FileName is an empty string and
        /// the Bitmap constructor cannot load it.
        /// </summary>
        public Bitmap Bitmap
        {
            get
            {
                if (_bitmap == null)
                    _bitmap = new Bitmap(FileName);

                return _bitmap;
            }
        }

        /// <summary>
        /// Reflects the disk at the moment of the call, because FileName re-checks the files on
        /// every access.
        /// </summary>
        public bool Exists
        {
            get { return FileName != string.Empty; }
        }
        #endregion

        #region Static Methods
        /// <summary>
        /// Uses the OSGB source when the position's OSGB form gives a non-empty string, and the UTM
        /// source otherwise. Returns true when at least one new tile file was written.
        /// </summary>
        public static bool GetMapTilesFromWeb(Position position)
        {
            OSGB osgbCentre = position.OSGB;
            if (osgbCentre.ToString() != string.Empty)
            {
                return GetOsgbMapTilesFromWeb(osgbCentre);
            }
            else
            {
                return GetUtmMapTilesFromWeb(position);
            }
        }

        private static bool GetOsgbMapTilesFromWeb(OSGB osgb)
        {
            #region Constants
            const int zoomLevel = 4; //Larger Scale

            const string urlStart = @"http://www.streetmap.co.uk/";
            #endregion

            #region Locals
            bool result = false;
            #endregion

            // The consent prompt appears only until it has been accepted once, and the acceptance
            // is stored in Settings. Choosing Cancel throws ActionCancelledException before
            // anything is downloaded.
            if (!Settings.AllowAccessToOsgbMapWeb)
            {
                if (MessageBox.Show("This will access images from www.streetmap.co.uk which will be stored on your device.\nPlease confirm that you accept full responsibility for this action.",
                                    Brarira.Framework.CE.Program.Title,
                                    MessageBoxButtons.OKCancel,
                                    MessageBoxIcon.Question,
                                    MessageBoxDefaultButton.Button1) == DialogResult.Cancel)
                {
                    throw new Brarira.Framework.ActionCancelledException();
                }
                Settings.AllowAccessToOsgbMapWeb = true;
            }

            Brarira.Framework.Forms.Progress progress = new Brarira.Framework.Forms.Progress();
            // 27 steps in total: one for calculating, one for each of the 25 tiles, and one for
            // finishing.
            progress.Maximum = 27;
            progress.Show("Map tile download progress");
            try
            {
                progress.Increment("Calculating tiles required");

                #region Download URLs to tile information
                //Get web page with all image URLs
                string url = Settings.OsgbMapUrl + "?x=" + osgb.Easting.ToString() + "&y=" + osgb.Northing.ToString() + "&z=" + zoomLevel.ToString();
                string content = Program.GetWebPage(url, false);

                //Register structure of downloaded tiles
                MatchCollection matches = Regex.Matches(content, @"image.dll\?ShowImage&image=\S{5,99}&type=O");
                // The page must list exactly 25 tile images, matching the 5×5 grid the loop below
                // assumes. Any other count aborts the download.
                if (matches.Count != 25)
                {
                    throw new ApplicationException("Incorrect number of tiles matched.\nUnable to complete process.");
                }

                //Retrieve image one box above and one box to left of where image should be
                OSGB osgbTopLeft = osgb.Add(-2000, 2000);
                #endregion

                #region Cycle through collection of tiles to create
                //Process each tile in turn, downloading and saving as necessary
                for (int i = 0; i < matches.Count; i++)
                {
                    // The index runs row by row, west to east and then southward: column i % 5,
                    // row i / 5. Example: i = 7 gives Add(2000, -1000) from the top-left point,
                    // which is the centre column one row north of the centre. The MapTile
                    // constructor then snaps this point to its tile corner.
                    osgb = osgbTopLeft.Add((i % 5) * 1000, -1 * (i / 5) * 1000);
                    MapTile tile = new MapTile(osgb);
                    progress.Increment("Creating tile " + tile.ToString());
                    // Tiles already on disk are skipped, so a rerun only fetches the missing ones.
                    if (!tile.Exists)
                    {
                        // With MapTileCount 9, only indices 6–8, 11–13 and 16–18 are fetched;
                        // these form the middle 3×3 block of the 5×5 grid. With 25, every tile is
                        // fetched, and any other count fetches none.
                        if ((Settings.MapTileCount == 9 &&
                            ((i >= 6 && i <= 8) || (i >= 11 && i <= 13) || (i >= 16 && i <= 18))) ||
                            (Settings.MapTileCount == 25))
                        {
                            #region Capture and save image
                            //Get the file from the web page
                            url = urlStart + matches[i].ToString();
                            // The matched link is made absolute, and two of its query parameters
                            // are rewritten before the request is sent.
                            url = url.Replace("&arrow=y", "&arrow=n");
                            url = url.Replace("&logo=", "&logox=");
                            HttpWebRequest request = WebRequest.Create(url) as HttpWebRequest;
                            request.UserAgent = "Mozilla";
                            request.Method = "GET";
                            request.ContentType = "image/gif";
                            request.KeepAlive = false;
                            // Settings.WebTimeout is in seconds, while HttpWebRequest.Timeout
                            // takes milliseconds.
                            request.Timeout = Settings.WebTimeout * 1000;
                            HttpWebResponse response = request.GetResponse() as HttpWebResponse;
                            Image image = new Bitmap(response.GetResponseStream());
                            response.Close();

                            //Save as file - temporarily make BMP (JPG not available from CF via standard technology)
                            string localFileName = tile.GetFileName(".bmp");
                            image.Save(localFileName, System.Drawing.Imaging.ImageFormat.Bmp);

                            //Convert file to compact JPG format, then delete BMP
                            try
                            {
                                // Conversion failures are swallowed so one bad tile does not stop
                                // the rest. The BMP then remains, and FileName still finds it.
                                BmpToJpg.ConvertFile(localFileName);
                            }
                            catch { }

                            // Set as soon as any tile file has been written, even if its JPEG
                            // conversion failed.
                            result = true;
                            #endregion
                        }
                    }
                }
                progress.Increment("Finished creating tiles");
                #endregion
            }
            catch (WebException web)
            {
                // Web and file errors are rewrapped as ApplicationException with a readable
                // message. Other exception types pass through unchanged.
                throw new ApplicationException("An error occurred accessing the web:\n" + web.Message);
            }
            catch (IOException io)
            {
                throw new ApplicationException("An error occurred saving the image:\n" + io.Message);
            }
            finally
            {
                // Closes and disposes the progress window on success and on failure alike.
                progress.Stop();
                progress.Dispose();
            }

            return result;
        }

        private static bool GetUtmMapTilesFromWeb(Position position)
        {
            bool result = false;

            Brarira.Framework.Forms.Progress progress = new Brarira.Framework.Forms.Progress();
            progress.Show("Map tile download progress");
            try
            {
                // For 9 tiles the grid is 3×3 with scale 1. Any other count uses scale 2, which
                // fits 25 tiles in a 5×5 grid. The scale is how many tiles extend on each side of
                // the centre tile.
                int tileCount = Settings.MapTileCount;
                int dimension = (int)Math.Sqrt(tileCount);
                int scale = (tileCount == 9 ? 1 : 2); //how many tiles to grab from one local tile (i.e. single tile or quad tile)
                // Steps: calculating, downloading the image, one per tile, and finishing, hence
                // tileCount + 3.
                progress.Maximum = tileCount + 3;
                progress.Increment("Calculating tiles required");

                string mapDataSourceName = string.Empty;
                // Picks the data source from coarse latitude/longitude boxes, tested in order. A
                // position in none of them throws InvalidRegionException, which the handlers below
                // do not catch, so it reaches the caller directly.
                if (position.Latitude > 25 && position.Latitude < 75 && position.Longitude > -170 && position.Longitude < -40)
                    mapDataSourceName = "MapPoint.NA";
                else if (position.Latitude > 35 && position.Latitude < 75 && position.Longitude > -15 && position.Longitude < 30)
                    mapDataSourceName = "MapPoint.EU";
                else if (position.Latitude > -50 && position.Latitude < -10 && position.Longitude > 110 && position.Longitude < 180)
                    mapDataSourceName = "MapPoint.AP";
                else
                    throw new InvalidRegionException("Maps are not currently available for this region.");

                MapTile localTile;
                localTile = new MapTile(position.UTM);
                // The request box runs from scale km south-west of the centre tile's south-west
                // corner to scale km north-east of its north-east corner. With scale 1 this is a 3
                // km square covering exactly the 3×3 tiles; with scale 2 it is a 5 km square.
                Position minimum = localTile.MinimumPosition.UTM.Add(-1000 * scale, -1000 * scale).Position;
                Position maximum = localTile.MaximumPosition.UTM.Add(1000 * scale, 1000 * scale).Position;

                bool tilesMissing = false;
                // The top-left sample point lies scale km west and scale km north of the position
                // itself. Each point derived from it is snapped by the MapTile constructor, so the
                // grid matches the tiles covered by the box above. Example: easting 431500,
                // northing 5412500 and scale 1 give 430500, 5413500, which snaps to the tile
                // 430000, 5413000, the box's north-west tile.
                UTM utmTopLeft = position.UTM.Add(-1000 * scale, 1000 * scale);
                // This first pass only checks for existence. Finding one missing tile is enough to
                // justify the single download.
                for (int i = 0; i < tileCount; i++)
                {
                    UTM utm = utmTopLeft.Add((i % dimension) * 1000, -1 * (i / dimension) * 1000);
                    localTile = new MapTile(utm);
                    if (!localTile.Exists)
                    {
                        tilesMissing = true;
                        break;
                    }
                }
                // When every tile is already present, the method returns false without contacting
                // the service. The finally block still closes the progress window.
                if (!tilesMissing) return result; //don't make the local tiles if they already exist!

                #region Windows Live Local service
                progress.Increment("Downloading image file");

                String webUserName = "YOUR_MAPPOINT_USER_ID";
                String webPassword = @"YOUR_MAPPOINT_PASSWORD";

                // capicorn is the SOAP client for the render service. It is asked for one map
                // covering the whole box.
                Ixrinex.GeoScout.MapPoint.RenderServiceSoap capicorn = new Ixrinex.GeoScout.MapPoint.RenderServiceSoap();
                capicorn.Credentials = new NetworkCredential(webUserName, webPassword); //access is restricted

                // A single view, bounded by the latitude/longitude box computed above.
                ViewByBoundingRectangle[] pushTheBoat = new ViewByBoundingRectangle[1];
                pushTheBoat[0] = new ViewByBoundingRectangle();
                pushTheBoat[0].BoundingRectangle = new LatLongRectangle();
                pushTheBoat[0].BoundingRectangle.Southwest = new LatLong();
                pushTheBoat[0].BoundingRectangle.Southwest.Latitude = minimum.Latitude;
                pushTheBoat[0].BoundingRectangle.Southwest.Longitude = minimum.Longitude;
                pushTheBoat[0].BoundingRectangle.Northeast = new LatLong();
                pushTheBoat[0].BoundingRectangle.Northeast.Latitude = maximum.Latitude;
                pushTheBoat[0].BoundingRectangle.Northeast.Longitude = maximum.Longitude;

                MapOptions options = new MapOptions();
                options.Format = new ImageFormat();
                // Requests 200 pixels per tile on each side, for example 600×600 for a 3×3 grid.
                // Each 1 km tile therefore corresponds to a 200×200 block of the returned image.
                options.Format.Height = dimension * 200;
                options.Format.Width = dimension * 200;
                options.Style = MapStyle.Terrain;

                MapSpecification specify = new MapSpecification();
                specify.DataSourceName = mapDataSourceName;
                specify.Options = options;
                specify.Views = pushTheBoat;

                MapImage[] waterline = null;
                waterline = capicorn.GetMap(specify);

                // Only the first returned image is used. Its raw bytes are decoded into the bitmap
                // that every tile is cut from.
                MemoryStream jetty = new MemoryStream(waterline[0].MimeData.Bits);
                Bitmap ahoy = new Bitmap(jetty);
                #endregion

                #region Cycle through collection of tiles to create
                //Process each tile in turn, downloading and saving as necessary
                for (int i = 0; i < tileCount; i++)
                {
                    // Uses the same index-to-position mapping as the existence check, so tile i
                    // here is the tile tested there.
                    UTM utm = utmTopLeft.Add((i % dimension) * 1000, -1 * (i / dimension) * 1000);
                    localTile = new MapTile(utm);
                    progress.Increment("Creating tile " + localTile.ToString());
                    if (!localTile.Exists)
                    {
                        string localFileName = localTile.GetFileName(".bmp");

                        Image rectangle = new Bitmap(200, 200);
                        Graphics g = Graphics.FromImage(rectangle);
                        // Example: in a 3×3 grid, i = 5 is column 2, row 1, so the copied block
                        // starts at pixel (400, 200) of the downloaded map.
                        int x = (i % dimension) * 200;
                        int y = (i / dimension) * 200;
                        g.DrawImage(ahoy,
                            0, //destination x (for a rectangle)
                            0, //destination y (for a rectangle)
                            new Rectangle(x, //source x (offset into the larger source image)
                                y, //source y (offset into the larger source image)
                                200, //source width (specify cut)
                                200), //source height (specify cut)
                            GraphicsUnit.Pixel); //measure in actual pixels
                        g.Dispose();

                        //Save as file - temporarily make BMP (JPG not available from CF via standard technology)
                        rectangle.Save(localFileName, System.Drawing.Imaging.ImageFormat.Bmp);
                        rectangle.Dispose();

                        //Convert file to compact JPG format, then delete BMP
                        try
                        {
                            // As in the OSGB path, a failed conversion leaves the BMP in place,
                            // where FileName still finds it.
                            BmpToJpg.ConvertFile(localFileName);
                        }
                        catch { }

                        result = true;
                    }
                }
                ahoy.Dispose();
                progress.Increment("Finished creating tiles");
                #endregion
            }
            catch (WebException web)
            {
                throw new ApplicationException("An error occurred accessing the web:\n" + web.Message);
            }
            catch (IOException io)
            {
                throw new ApplicationException("An error occurred saving the image:\n" + io.Message);
            }
            finally
            {
                progress.Stop();
                progress.Dispose();
            }

            return result;
        }
        #endregion

        #region Private Properties
        /// <summary>
        /// A tile built from OSGB has _osgb set. Every other tile is treated as UTM.
        /// </summary>
        private CoordinateType Type
        {
            get
            {
                if (_osgb == null)
                    return CoordinateType.UTM;

                return CoordinateType.OSGB;
            }
        }

        /// <summary>
        /// Reading this property creates the per-grid subfolder if it is absent, so even FileName
        /// and Exists can create a directory on disk.
        /// </summary>
        private string MapFolder
        {
            get
            {
                string result = Settings.MapFolder;

                switch (Type)
                {
                    case CoordinateType.UTM:
                        result = Path.Combine(result, "UTM");
                        break;
                    case CoordinateType.OSGB:
                        result = Path.Combine(result, "OSGB");
                        break;
                }

                if (!Directory.Exists(result))
                {
                    Directory.CreateDirectory(result);
                }

                return result;
            }
        }
        #endregion
    }
}
