/*
 * Manages 1 km square map tiles on a British national grid (OSGB) or a UTM grid, stored as image
 * files under the configured map folder. A tile is built from any coordinate, rounded down to its
 * south-west kilometre corner, and that corner gives both its name and its sub-folder. The same
 * naming is used to find files, to download missing tiles from the web around a position, to
 * delete tiles not near any cache, and to move old flat-layout files into the current folder
 * layout. Long operations report through the Progress event and wrap web and file errors in
 * ApplicationException.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Net;
using System.Text.RegularExpressions;
using System.Web.Services.Protocols;
using System.Windows.Forms;
using Ixrinex.Gps;
using Ixrinex.GeoScout.MapPoint;
using Ixrinex.GeoScout.VEImagery;
using Ixrinex.GeoScout.VECommon;
using Brarira.Framework;
using Brarira.Framework.CE;

namespace Ixrinex.GeoScout
{
  /// <summary>
  /// Grids of tiles are walked in row-major order from the north-west corner: index % columns steps
  /// east 1 km and index / columns steps south 1 km. Several methods rely on this shared order.
  /// </summary>
  public class MapTile
  {
    /// <summary>
    /// Set only by the OSGB constructor. Whether it is null decides Type, so a tile is OSGB exactly
    /// when this is set.
    /// </summary>
    private OSGB _osgb;
    /// <summary>
    /// Set only by the UTM constructor. The parameterless constructor leaves both grids null, so
    /// Type reports UTM with no coordinate.
    /// </summary>
    private UTM _utm;
    /// <summary>
    /// Used as the file name without extension and as the dictionary key in RemoveUnused, so two
    /// tiles with equal names share one file.
    /// </summary>
    private string _tileName;
    /// <summary>
    /// Loaded on first access to Bitmap and kept for the life of the object, even if the file
    /// changes later.
    /// </summary>
    private Bitmap _bitmap;

    /// <summary>
    /// Raised synchronously by OnProgress with this tile as sender.
    /// </summary>
    public event ProgressEventHandler Progress;

    public MapTile()
    {
    }

    public MapTile(OSGB osgb)
    {
      // Rounds down to the kilometre, for example an easting of 523456 becomes 523000, so every
      // point in the same square gives the same tile.
      double lowerEasting = Math.Floor(osgb.Easting / 1000) * 1000;
      double lowerNorthing = Math.Floor(osgb.Northing / 1000) * 1000;
      _osgb = new OSGB((int)lowerEasting, (int)lowerNorthing);
      string osgbCode = _osgb.ToString();
      // The name is characters 0-3 and 7-8 of the rounded corner's code string. The first two
      // characters also name the OSGB sub-folder.
      _tileName = osgbCode.Substring(0, 4) + osgbCode.Substring(7, 2);
    }

    public MapTile(UTM utm)
    {
      // Same kilometre rounding as the OSGB constructor, kept in the tile's original zone.
      double lowerEasting = Math.Floor(utm.Easting / 1000) * 1000;
      double lowerNorthing = Math.Floor(utm.Northing / 1000) * 1000;
      _utm = new UTM(utm.Zone, lowerEasting, lowerNorthing);
      // Zone text, then the first three digits of the easting and the first four of the northing.
      // For example 456000 and 5432000 give "456" and "5432".
      _tileName = _utm.Zone + _utm.Easting.ToString().Substring(0, 3) + _utm.Northing.ToString().Substring(0, 4);
    }

    public override string ToString()
    {
      return _tileName;
    }

    /// <summary>
    /// Returns the first existing file in the order .jpg, .gif, .bmp, or an empty string if none
    /// exists. Because MapFolder creates folders, reading this can create directories.
    /// </summary>
    public string FileName
    {
      get
      {
        string fileName;

        fileName = Path.Combine(MapFolder, _tileName + ".jpg");
        if (File.Exists(fileName))
          return fileName;

        fileName = Path.Combine(MapFolder, _tileName + ".gif");
        if (File.Exists(fileName))
          return fileName;

        fileName = Path.Combine(MapFolder, _tileName + ".bmp");
        if (File.Exists(fileName))
          return fileName;

        return string.Empty;
      }
    }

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
    /// The path is the map folder, then "UTM" plus the first six name characters, or "OSGB" plus
    /// the first two. RelocateFiles builds the same layout. The folder is created when missing, so
    /// callers can write into it directly.
    /// </summary>
    private string MapFolder
    {
      get
      {
        string mapFolder = Settings.MapFolder;

        switch (Type)
        {
          case CoordinateType.UTM:
            mapFolder = Path.Combine(mapFolder, "UTM");
            mapFolder = Path.Combine(mapFolder, _tileName.Substring(0, 6));
            break;

          case CoordinateType.OSGB:
            mapFolder = Path.Combine(mapFolder, "OSGB");
            mapFolder = Path.Combine(mapFolder, _tileName.Substring(0, 2));
            break;
        }

        if (!Directory.Exists(mapFolder))
          Directory.CreateDirectory(mapFolder);

        return mapFolder;
      }
    }

    /// <summary>
    /// The south-west corner of the tile. It is null only if Type matches neither case.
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
        }

        return null;
      }
    }

    /// <summary>
    /// The north-east corner, 1000 m east and 1000 m north of the minimum corner in the tile's own
    /// grid.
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
        }

        return null;
      }
    }

    /// <summary>
    /// Throws from the Bitmap constructor when no file exists, because FileName is then empty, so
    /// check Exists first.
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

    public bool Exists
    {
      get
      {
        return FileName != string.Empty;
      }
    }

    /// <summary>
    /// Unlike FileName, this does not check for an existing file. It builds the path for a new file
    /// with the given extension, which must include its dot.
    /// </summary>
    public string GetFileName(string fileExtension)
    {
      return Path.Combine(MapFolder, _tileName + fileExtension);
    }

    /// <summary>
    /// True only when the whole tile, both corners, lies inside the given box. A tile that overlaps
    /// the edge gives false.
    /// </summary>
    public bool IsContainedWithin(Position minimumPosition, Position maximumPosition)
    {
      if (MinimumPosition.Latitude >= minimumPosition.Latitude && MinimumPosition.Longitude >= minimumPosition.Longitude && MaximumPosition.Latitude <= maximumPosition.Latitude && MaximumPosition.Longitude <= maximumPosition.Longitude)
        return true;

      return false;
    }

    /// <summary>
    /// A non-empty OSGB code is taken to mean the position lies on the OSGB grid. Otherwise the UTM
    /// download is used.
    /// </summary>
    public bool GetMapTilesFromWeb(Position position)
    {
      OSGB osgb = position.OSGB;
      if (osgb.ToString() != string.Empty)
        return GetOsgbMapTilesFromWeb(osgb);
      return GetUtmMapTilesFromWeb(position);
    }

    public void OnProgress(ProgressEventArgs e)
    {
      if (Progress != null)
        Progress(this, e);
    }

    /// <summary>
    /// Lists every file under the map folder by name without extension, strikes out the names of
    /// tiles around each cache, and deletes whatever is left. Returns the number of files deleted.
    /// Files whose names are not tile names are deleted too, since no cache removes them.
    /// </summary>
    public int RemoveUnused()
    {
      int tilesDeleted = 0;

      Dictionary<string, string> mapTiles = new Dictionary<string, string>();
      // Sized as one step per folder, reported in InspectFolder, plus the three status updates
      // below: loading caches, inspecting caches and deleting.
      ProgressEventArgs foldersProgressEventArgs = new ProgressEventArgs("Inspecting tiles", FolderCount(Settings.MapFolder) + 3, true, ProgressBar.Lowest);
      InspectFolder(Settings.MapFolder, mapTiles, foldersProgressEventArgs);

      foldersProgressEventArgs.StatusMessage = "Loading caches";
      OnProgress(foldersProgressEventArgs);

      List<Cache> caches = Cache.GetCaches(null, 0, -1, -1, 5, 5, string.Empty, true, true);
      ProgressEventArgs cachesProgressEventArgs = new ProgressEventArgs("Inspecting caches", caches.Count, true, ProgressBar.Low);
      int tileCount = Settings.MapTileCount;
      int columns = (int)Math.Sqrt(tileCount);
      // For 9 tiles, columns is 3 and high is 1, so the grid spans -1 to +1 km around the cache.
      // For 25 tiles, it is 5 columns and ±2 km.
      int high = tileCount == 9 ? 1 : 2;

      foldersProgressEventArgs.StatusMessage = "Inspecting caches";
      OnProgress(foldersProgressEventArgs);

      foreach (Cache cache in caches)
      {
        cachesProgressEventArgs.StatusMessage = "Inspecting cache " + cache.Code;
        OnProgress(cachesProgressEventArgs);
        OSGB osgb = cache.Position.OSGB;
        if (osgb.ToString() != string.Empty)
        {
          // The OSGB grid always spans 5×5 from the north-west corner at (-2 km, +2 km). With 9
          // tiles, only the centre 3×3 is kept.
          OSGB startOsgb = osgb.Add(-2000, 2000);
          for (int tile = 0; tile < 25; tile++)
          {
            osgb = startOsgb.Add((tile % 5) * 1000, -1 * (tile / 5) * 1000);
            MapTile mapTile = new MapTile(osgb);
            // Indices 6-8, 11-13 and 16-18 are the centre 3×3 of the 5×5 grid. For example, tile
            // 12 is column 2, row 2, offset (0,0), which is the cache's own tile. The same test
            // chooses which tiles GetOsgbMapTilesFromWeb downloads.
            if (   (Settings.MapTileCount == 9 && ((tile >= 6 && tile <= 8)
                 || (tile >= 11 && tile <= 13) || (tile >= 16 && tile <= 18)))
                 || Settings.MapTileCount == 25)
            {
              if (mapTiles.ContainsKey(mapTile.ToString()))
                mapTiles.Remove(mapTile.ToString());
            }
          }
        }
        else
        {
          // Same north-west start and row-major walk as GetUtmMapTilesFromWeb, so kept tiles match
          // downloaded ones.
          UTM startUtm = cache.Position.UTM.Add(-1000 * high, 1000 * high);
          for (int tile = 0; tile < tileCount; tile++)
          {
            UTM utm = startUtm.Add((tile % columns) * 1000, -1 * (tile / columns) * 1000);
            MapTile mapTile = new MapTile(utm);
            if (mapTiles.ContainsKey(mapTile.ToString()))
              mapTiles.Remove(mapTile.ToString());
          }
        }
      }

      foldersProgressEventArgs.StatusMessage = "Deleting unused tiles";
      OnProgress(foldersProgressEventArgs);

      foreach (string fileName in mapTiles.Values)
      {
        try
        {
          File.Delete(fileName);
          tilesDeleted++;
        }
        catch (ActionCancelledException ex)
        {
          throw ex;
        }
        catch (Exception ex)
        {
          Brarira.Framework.Program.WriteLog("MapTile.RemoveUnused: " + ex.Message);
        }
      }

      return tilesDeleted;
    }

    /// <summary>
    /// Counts the folder itself plus all its descendants recursively, for example a root with two
    /// sub-folders gives 3.
    /// </summary>
    private int FolderCount(string folder)
    {
      int folders = 1;
      foreach (string subfolders in Directory.GetDirectories(folder))
      {
        folders += FolderCount(subfolders);
      }
      return folders;
    }

    /// <summary>
    /// Fills tiles with file name without extension → full path for this folder and all
    /// sub-folders. Adding an existing key throws, and the catch logs it, so for duplicate names,
    /// such as .jpg and .bmp of one tile, only the first path found is kept and deleted.
    /// </summary>
    private void InspectFolder(string folder, Dictionary<string, string> tiles, ProgressEventArgs folderProgressEventArgs)
    {
      // Text after the last backslash, used only in progress messages.
      string folderName = folder.Substring(folder.LastIndexOf('\\') + 1);
      folderProgressEventArgs.StatusMessage = "Inspecting folder " + folderName;
      OnProgress(folderProgressEventArgs);
      ProgressEventArgs progressEventArgs = new ProgressEventArgs("Inspecting " + folderName, Directory.GetFiles(folder).Length + 1, true, ProgressBar.Low);
      OnProgress(progressEventArgs);

      foreach (string file in Directory.GetFiles(folder))
      {
        try
        {
          string fileName = Path.GetFileNameWithoutExtension(file);
          progressEventArgs.StatusMessage = "Inspecting tile " + fileName;
          OnProgress(progressEventArgs);
          tiles.Add(fileName, file);
        }
        catch (ActionCancelledException ex)
        {
          throw ex;
        }
        catch (Exception ex)
        {
          Brarira.Framework.Program.WriteLog("MapTile.InspectFolder: " + ex.Message);
        }
      }

      foreach (string subfolder in Directory.GetDirectories(folder))
      {
        InspectFolder(subfolder, tiles, folderProgressEventArgs);
      }
    }

    /// <summary>
    /// Moves files from older layouts into the sub-folders MapFolder expects. If the target file
    /// already exists, the old copy is deleted instead of moved. Missing UTM or OSGB roots are
    /// skipped.
    /// </summary>
    public void RelocateFiles()
    {
      string mapPath = Settings.MapFolder;

      mapPath = Path.Combine(mapPath, "UTM");
      if (Directory.Exists(mapPath))
      {
        ProgressEventArgs progressEventArgs = new ProgressEventArgs("Moving map tiles", Directory.GetDirectories(mapPath).Length + 1, true);
        OnProgress(progressEventArgs);

        // The directory list is read before any new folders are created, and only three-character
        // folder names are emptied. The six-character folders created here are not processed
        // again.
        foreach (string fileNameOld in Directory.GetDirectories(mapPath))
        {
          string folderNameOld = fileNameOld.Substring(mapPath.Length);
          if (folderNameOld.StartsWith("\\"))
            folderNameOld = folderNameOld.Substring(1);

          progressEventArgs.StatusMessage = "Processing folder " + folderNameOld;
          OnProgress(progressEventArgs);

          if (folderNameOld.Length == 3)
          {
            ProgressEventArgs progressEventArgsTemp = new ProgressEventArgs("Moving map tiles", Directory.GetDirectories(mapPath).Length + 1, true, ProgressBar.Low);
            foreach (string fileNameOldTemp in Directory.GetFiles(fileNameOld))
            {
              progressEventArgsTemp.StatusMessage = "Moving UTM tile " + Path.GetFileName(fileNameOldTemp);
              OnProgress(progressEventArgsTemp);

              string folderNameNew = Path.Combine(mapPath, Path.GetFileName(fileNameOldTemp).Substring(0, 6));
              if (!Directory.Exists(folderNameNew))
                Directory.CreateDirectory(folderNameNew);

              string fileNameNew = Path.Combine(folderNameNew, Path.GetFileName(fileNameOldTemp));

              if (File.Exists(fileNameNew))
                File.Delete(fileNameOldTemp);
              else
                File.Move(fileNameOldTemp, fileNameNew);
            }
            // Removes the old three-character folder once its files have been moved out.
            Directory.Delete(fileNameOld);
          }
        }

        progressEventArgs = new ProgressEventArgs("Moving map tiles", Directory.GetFiles(mapPath).Length + 1, true);
        OnProgress(progressEventArgs);

        // UTM files lying directly in the UTM root are moved the same way, into a folder named by
        // their first six characters.
        foreach (string fileNameOld in Directory.GetFiles(mapPath))
        {
          progressEventArgs.StatusMessage = "Moving UTM tile " + Path.GetFileName(fileNameOld);
          OnProgress(progressEventArgs);

          string folderNameNew = Path.Combine(mapPath, Path.GetFileName(fileNameOld).Substring(0, 6));
          if (!Directory.Exists(folderNameNew))
            Directory.CreateDirectory(folderNameNew);

          string fileNameNew = Path.Combine(folderNameNew, Path.GetFileName(fileNameOld));

          if (File.Exists(fileNameNew))
            File.Delete(fileNameOld);
          else
            File.Move(fileNameOld, fileNameNew);
        }
      }

      mapPath = Settings.MapFolder;

      mapPath = Path.Combine(mapPath, "OSGB");
      if (Directory.Exists(mapPath))
      {
        ProgressEventArgs progressEventArgs = new ProgressEventArgs("Moving map tiles", Directory.GetFiles(mapPath).Length + 1, true);
        OnProgress(progressEventArgs);

        // OSGB files directly in the OSGB root go into a folder named by their first two
        // characters.
        foreach (string fileNameOld in Directory.GetFiles(mapPath))
        {
          progressEventArgs.StatusMessage = "Moving OSGB tile " + Path.GetFileName(fileNameOld);
          OnProgress(progressEventArgs);

          string folderNameNew = Path.Combine(mapPath, Path.GetFileName(fileNameOld).Substring(0, 2));
          if (!Directory.Exists(folderNameNew))
            Directory.CreateDirectory(folderNameNew);

          string fileNameNew = Path.Combine(folderNameNew, Path.GetFileName(fileNameOld));

          if (File.Exists(fileNameNew))
            File.Delete(fileNameOld);
          else
            File.Move(fileNameOld, fileNameNew);
        }
      }
    }

    /// <summary>
    /// Downloads missing tiles in a 5×5 grid centred on the given coordinate, or its centre 3×3
    /// when the tile count is 9. Returns true only if at least one image was fetched.
    /// </summary>
    private bool GetOsgbMapTilesFromWeb(OSGB osgb)
    {
      bool tilesAdded = false;

      // Consent is asked once and saved. Cancelling throws ActionCancelledException before any web
      // access.
      if (!Settings.AllowAccessToOsgbMapWeb)
      {
        if (MessageBox.Show("This will access images from www.streetmap.co.uk which will be stored on your device.\nPlease confirm that you accept full responsibility for this action.", Brarira.Framework.CE.Program.Title, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Cancel)
          throw new ActionCancelledException();

        Settings.AllowAccessToOsgbMapWeb = true;
      }

      try
      {
        // 26 steps: 25 tile updates plus the initial one.
        ProgressEventArgs progressEventArgs = new ProgressEventArgs("Calculating tiles required", 26, true);
        OnProgress(progressEventArgs);

        String url = Settings.OsgbMapUrl + "?x=" + osgb.Easting.ToString() + "&y=" + osgb.Northing.ToString() +"&z=4";
        string htmlDoc = Program.GetWebPage(url, false);
        // The page must list exactly 25 tile images. Their order is taken to follow the same
        // row-major north-west grid as the tile loop below.
        MatchCollection matches = Regex.Matches(htmlDoc, "image.dll\\?ShowImage&image=\\S{5,99}&type=O");
        if (matches.Count != 25)
          throw new ApplicationException("Incorrect number of tiles matched.\nUnable to complete process.");

        OSGB startOsgb = osgb.Add(-2000, 2000);

        for (int tile = 0; tile < matches.Count; tile++)
        {
          osgb = startOsgb.Add((tile % 5) * 1000, -1 * (tile / 5) * 1000);
          MapTile mapTile = new MapTile(osgb);

          progressEventArgs.StatusMessage = "Creating tile " + mapTile.ToString();
          OnProgress(progressEventArgs);

          if (!mapTile.Exists)
          {
            if (   (Settings.MapTileCount == 9 && ((tile >= 6 && tile <= 8)
                 || (tile >= 11 && tile <= 13) || (tile >= 16 && tile <= 18)))
                 || Settings.MapTileCount == 25)
            {
              // Each matched relative image path is prefixed with the site root, and two query
              // parameters are rewritten before download.
              url = "http://www.streetmap.co.uk/" + matches[tile].ToString();
              url = url.Replace("&arrow=y", "&arrow=n");
              url = url.Replace("&logo=", "&logox=");
              // Saved as .bmp, which FileName finds last, after .jpg and .gif.
              string fileName = mapTile.GetFileName(".bmp");
              Program.GetWebImage(url, fileName);
              tilesAdded = true;
            }
          }
        }
      }
      catch (WebException ex)
      {
        throw new ApplicationException("An error occurred accessing the web:\n" + ex.Message);
      }
      catch (IOException ex)
      {
        throw new ApplicationException("An error occurred saving the image:\n" + ex.Message);
      }

      return tilesAdded;
    }

    /// <summary>
    /// Requests a single rendered map covering the whole tile grid around the position, then cuts
    /// it into 200×200-pixel tiles, one per square kilometre. Nothing is requested when every tile
    /// already exists.
    /// </summary>
    private bool GetUtmMapTilesFromWeb(Position position)
    {
      bool tilesAdded = false;

      try
      {
        ProgressEventArgs progressEventArgs;

        int tileCount = Settings.MapTileCount;
        int columns = (int)Math.Sqrt(tileCount);
        int high = tileCount == 9 ? 1 : 2;

        progressEventArgs = new ProgressEventArgs("Calculating tiles required", tileCount + 1, true);
        OnProgress(progressEventArgs);

        string dataSourceName = string.Empty;
        // Boxes are tested in order, so the first match wins. For example, lat 51, lon -1 fails
        // the first box (lon is not below -40) and matches the second.
        if (position.Latitude > 15 && position.Latitude < 75 && position.Longitude > -170 && position.Longitude < -40)
          dataSourceName = "MapPoint.NA";
        else if (position.Latitude > 35 && position.Latitude < 75 && position.Longitude > -15 && position.Longitude < 30)
          dataSourceName = "MapPoint.EU";
        else if (position.Latitude > -50 && position.Latitude < -10 && position.Longitude > 110 && position.Longitude < 180)
          dataSourceName = "MapPoint.AP";
        else
          dataSourceName = "MapPoint.World";

        MapTile mapTile = new MapTile(position.UTM);
        // The box extends from the containing tile by high km on every side, giving a columns ×
        // columns km square aligned to the kilometre grid.
        Position minPosition = mapTile.MinimumPosition.UTM.Add(-1000 * high, -1000 * high).Position;
        Position maxPosition = mapTile.MaximumPosition.UTM.Add(1000 * high, 1000 * high).Position;

        bool downloadImage = false;
        // Starts from the unrounded position, but the MapTile constructor rounds each step down,
        // so the same tiles as the bounding box are produced.
        UTM startUtm = position.UTM.Add(-1000 * high, 1000 * high);
        for (int tile = 0; tile < tileCount; tile++)
        {
          UTM utm = startUtm.Add((tile % columns) * 1000, -1 * (tile / columns) * 1000);
          mapTile = new MapTile(utm);

          if (!mapTile.Exists)
          {
            downloadImage = true;
            break;
          }
        }

        // Returns false without any web call when all tiles are already on disk.
        if (!downloadImage)
          return tilesAdded;

        progressEventArgs.StatusMessage = "Downloading image file";
        OnProgress(progressEventArgs);

        string userName = "YOUR_MAPPOINT_USER";
        string password = "YOUR_MAPPOINT_PASSWORD";

        RenderServiceSoap mapPointService = new RenderServiceSoap();
        mapPointService.Credentials = new NetworkCredential(userName, password);

        ViewByBoundingRectangle[] views = new ViewByBoundingRectangle[1];
        views[0] = new ViewByBoundingRectangle();

        // set the boundaries of the area covered by the tiles
        views[0].BoundingRectangle = new LatLongRectangle();
        views[0].BoundingRectangle.Southwest = new LatLong();
        views[0].BoundingRectangle.Southwest.Latitude = minPosition.Latitude;
        views[0].BoundingRectangle.Southwest.Longitude = minPosition.Longitude;
        views[0].BoundingRectangle.Northeast = new LatLong();
        views[0].BoundingRectangle.Northeast.Latitude = maxPosition.Latitude;
        views[0].BoundingRectangle.Northeast.Longitude = maxPosition.Longitude;

        // set other options
        MapOptions options = new MapOptions();
        options.Format = new ImageFormat();
        // A square image of columns × 200 pixels makes each 1 km tile exactly 200 pixels.
        options.Format.Height = columns * 200;
        options.Format.Width = columns * 200;
        // Terrain style is requested for every data source except the world one.
        if (dataSourceName != "MapPoint.World")
          options.Style = MapPoint.MapStyle.Terrain;

        // instantiate and set the specification for the map to be generated
        MapSpecification mapSpec = new MapSpecification();
        mapSpec.DataSourceName = dataSourceName;
        mapSpec.Options = options;
        mapSpec.Views = views;

        // invoke the web service...
        MapImage[] mapImage;
        mapImage = mapPointService.GetMap(mapSpec);

        // convert to a bitmap
        Bitmap bitmap = new Bitmap(new MemoryStream(mapImage[0].MimeData.Bits));

        // create the tiles
        for (int tile = 0; tile < tileCount; tile++)
        {
          UTM utm = startUtm.Add((tile % columns) * 1000, -1 * (tile / columns) * 1000);
          mapTile = new MapTile(utm);

          progressEventArgs.StatusMessage = "Creating tile " + mapTile.ToString();
          OnProgress(progressEventArgs);

          if (!mapTile.Exists)
          {
            string fileName = mapTile.GetFileName(".bmp");

            // copy the portion of the map we need from the image
            Image image = new Bitmap(200, 200);
            Graphics graphics = Graphics.FromImage(image);
            // Row 0 is the top of the image, matching the north-west start. For example, with 9
            // tiles, tile 5 is column 2, row 1, so the crop starts at left 400, top 200.
            int left = (tile % columns) * 200;
            int top = (tile / columns) * 200;
            graphics.DrawImage(bitmap, 0, 0, new Rectangle(left, top, 200, 200), GraphicsUnit.Pixel);
            graphics.Dispose();

            // save the image to disk
            image.Save(fileName, System.Drawing.Imaging.ImageFormat.Bmp);
            image.Dispose();

            try
            {
              // Any exception from conversion is swallowed, and the tile still counts as added.
              BmpToJpg.ConvertFile(fileName);
            }
            catch
            {
            }

            tilesAdded = true;
          }
        }

        bitmap.Dispose();
      }
      catch (WebException ex)
      {
        throw new ApplicationException("An error occurred accessing the web:\n" + ex.Message);
      }
      catch (IOException ex)
      {
        throw new ApplicationException("An error occurred saving the image:\n" + ex.Message);
      }

      return tilesAdded;
    }

    /// <summary>
    /// Asks the imagery service for a 200×200 aerial-with-labels GIF at zoom 10, centred on the
    /// midpoint of the two corners. It only logs the returned URI, and any failure is logged rather
    /// than thrown.
    /// </summary>
    private void GetVEImage(Position minPosition, Position maxPosition)
    {
      try
      {
        string token = GetToken();

        // call the MapUri method to get the information for the requested map
        MapUriRequest request = new MapUriRequest();
        request.Credentials = new Credentials();
        request.Credentials.Token = token;

        VEImagery.Location center = new VEImagery.Location();
        // A simple average of the corners, which is fine for small boxes that do not cross the
        // ±180° meridian.
        center.Latitude = (minPosition.Latitude + maxPosition.Latitude) / 2;
        center.Longitude = (minPosition.Longitude + maxPosition.Longitude) / 2;
        request.Center = center;

        MapUriOptions options = new MapUriOptions();
        options.Style = VEImagery.MapStyle.AerialWithLabels;
        options.StyleSpecified = true;
        options.ImageType = ImageType.Gif;
        options.ImageTypeSpecified = true;
        options.ZoomLevel = new int?(10);
        options.ZoomLevelSpecified = true;
        options.ImageSize = new SizeOfint();
        options.ImageSize.Height = 200;
        options.ImageSize.HeightSpecified = true;
        options.ImageSize.Width = 200;
        options.ImageSize.WidthSpecified = true;
        request.Options = options;

        ImageryService imgService = new ImageryService();
        MapUriResponse response = imgService.GetMapUri(request);
        
        string uri = response.Uri;

        Brarira.Framework.Program.WriteLog("GetVEImage url: " + uri.ToString());
      }
      catch (Exception ex)
      {
        Brarira.Framework.Program.WriteLog("GetVEImage error: " + ex.Message);
      }
    }

    /// <summary>
    /// Requests a client token valid for 60 minutes for the loopback client address. Failures
    /// propagate to the caller.
    /// </summary>
    private string GetToken()
    {
      CommonService service = new CommonService();
      service.Credentials = new NetworkCredential("YOUR_MAPPOINT_USER", "YOUR_MAPPOINT_PASSWORD");

      TokenSpecification request = new TokenSpecification();
      request.ClientIPAddress = "127.0.0.1";
      request.TokenValidityDurationMinutes = 60;

      string token = "";
      try
      {
        token = service.GetClientToken(request);
      }
      catch (Exception ex)
      {
        throw ex;
      }

      return token;
    }
  }
}
