// Stand-in for the Ixrinex.TiledMaps tile-map renderer, which can't be had. It holds only the
// members that GeoScout calls: standard Web-Mercator tile arithmetic (256-pixel tiles, a grid of
// 2^zoom by 2^zoom cells at each zoom), zoom and pan, and drawing of the tiles that are already in
// MapFolder\<session type>\<key>.<ext>. It fetches nothing: a tile that is not on disk is left in
// BackColor, and the completion callback (which the real library calls when a download arrives)
// is never called.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Threading;

namespace Ixrinex.TiledMaps
{
	/// <summary>
	/// A point on the earth, with the altitude and time of a recorded track point.
	/// </summary>
	public class Geocode
	{
		public double Latitude;
		public double Longitude;
		public double Altitude;
		public DateTime Time;

		public Geocode()
		{
		}

		public Geocode(double latitude, double longitude)
		{
			Latitude = latitude;
			Longitude = longitude;
		}
	}

	/// <summary>
	/// Something that can be drawn on the map, centred on a pixel.
	/// </summary>
	public interface IMapDrawable
	{
		int Width { get; }
		int Height { get; }
		void Draw(Graphics graphics, int centerX, int centerY);
	}

	/// <summary>
	/// A bitmap loaded through GraphicsRenderer.LoadBitmap.
	/// </summary>
	internal class BitmapMapDrawable : IMapDrawable
	{
		private Bitmap _bitmap;

		public BitmapMapDrawable(Bitmap bitmap)
		{
			_bitmap = bitmap;
		}

		public int Width { get { return _bitmap.Width; } }
		public int Height { get { return _bitmap.Height; } }

		public void Draw(Graphics graphics, int centerX, int centerY)
		{
			graphics.DrawImage(_bitmap, centerX - _bitmap.Width / 2, centerY - _bitmap.Height / 2);
		}
	}

	/// <summary>
	/// A text label on a filled background.
	/// </summary>
	public class TextMapDrawable : IMapDrawable
	{
		public Color Color = Color.Black;
		public Color BackColor = Color.White;
		public Font Font;
		public string Text = string.Empty;

		private Size Measure()
		{
			if (Font == null || string.IsNullOrEmpty(Text))
				return Size.Empty;
			using (Bitmap bitmap = new Bitmap(1, 1))
			using (Graphics graphics = Graphics.FromImage(bitmap))
				return Size.Ceiling(graphics.MeasureString(Text, Font));
		}

		public int Width { get { return Measure().Width; } }
		public int Height { get { return Measure().Height; } }

		public void Draw(Graphics graphics, int centerX, int centerY)
		{
			Size size = Measure();
			if (size.IsEmpty)
				return;
			Rectangle rectangle = new Rectangle(centerX - size.Width / 2, centerY - size.Height / 2, size.Width, size.Height);
			using (Brush back = new SolidBrush(BackColor))
				graphics.FillRectangle(back, rectangle);
			using (Brush fore = new SolidBrush(Color))
				graphics.DrawString(Text, Font, fore, rectangle.X, rectangle.Y);
		}
	}

	/// <summary>
	/// A drawable placed at a geocode, moved by an offset in pixels.
	/// </summary>
	public class MapOverlay
	{
		public IMapDrawable Drawable;
		public Geocode Geocode;
		public Point Offset;

		public MapOverlay(IMapDrawable drawable, Geocode geocode, Point offset)
		{
			Drawable = drawable;
			Geocode = geocode;
			Offset = offset;
		}
	}

	/// <summary>
	/// A line through geocodes, drawn over the tiles.
	/// </summary>
	public class Route
	{
		public Color Color = Color.Blue;
		public int LineWidth = 1;
		public Geocode[] PolyLine = new Geocode[0];
	}

	/// <summary>
	/// Draws onto the Graphics it is given and loads bitmaps for overlays.
	/// </summary>
	public class GraphicsRenderer : IDisposable
	{
		public Graphics Graphics;

		public IMapDrawable LoadBitmap(Stream stream)
		{
			return new BitmapMapDrawable(new Bitmap(stream));
		}

		public void Dispose()
		{
			if (Graphics != null)
				Graphics.Dispose();
			Graphics = null;
		}
	}

	/// <summary>
	/// A map made of 256-pixel square tiles in the Web-Mercator projection, viewed around a centre
	/// at one zoom.
	/// </summary>
	public abstract class TiledMapSession : IDisposable
	{
		public const int TileSize = 256;
		private const double MaxLatitude = 85.0511287798;

		/// <summary>
		/// One tile: its column and row in the 2^zoom grid. ToString is the tile's file name.
		/// </summary>
		public class Key
		{
			public readonly int X;
			public readonly int Y;
			public readonly int Zoom;

			public Key(int x, int y, int zoom)
			{
				X = x;
				Y = y;
				Zoom = zoom;
			}

			public override string ToString()
			{
				return Zoom + "_" + X + "_" + Y;
			}
		}

		private class CachedTile
		{
			public Bitmap Bitmap;
			public DateTime LastUsed;
		}

		private Dictionary<string, CachedTile> _tiles = new Dictionary<string, CachedTile>();
		// centre in pixels at the current zoom
		private double _centerX;
		private double _centerY;
		private int _zoom;

		public int MinZoom = 1;
		public int MaxZoom = 19;
		public int DefaultZoom = 15;
		public string MapFolder = string.Empty;
		public bool AttemptNetworkConnection;
		public Color BackColor = Color.White;
		public List<MapOverlay> Overlays = new List<MapOverlay>();
		public List<Route> Routes = new List<Route>();

		protected TiledMapSession()
		{
			_zoom = DefaultZoom;
			_centerX = _centerY = (double)(TileSize << _zoom) / 2;
		}

		/// <summary>
		/// The column of the cell that holds the longitude in the 2^zoom grid.
		/// </summary>
		public static int LongitudeToXAtZoom(double longitude, int zoom)
		{
			return (int)Math.Floor(LongitudeToX(longitude, 1L << zoom));
		}

		/// <summary>
		/// The row of the cell that holds the latitude in the 2^zoom grid (row 0 is the north).
		/// </summary>
		public static int LatitudeToYAtZoom(double latitude, int zoom)
		{
			return (int)Math.Floor(LatitudeToY(latitude, 1L << zoom));
		}

		private static double LongitudeToX(double longitude, double worldSize)
		{
			return (longitude + 180.0) / 360.0 * worldSize;
		}

		private static double LatitudeToY(double latitude, double worldSize)
		{
			double sin = Math.Sin(Math.Max(-MaxLatitude, Math.Min(MaxLatitude, latitude)) * Math.PI / 180.0);
			return (0.5 - Math.Log((1 + sin) / (1 - sin)) / (4 * Math.PI)) * worldSize;
		}

		private static Geocode PixelToGeocode(double x, double y, double worldSize)
		{
			double n = Math.PI - 2.0 * Math.PI * y / worldSize;
			return new Geocode(180.0 / Math.PI * Math.Atan(Math.Sinh(n)), x / worldSize * 360.0 - 180.0);
		}

		private double WorldSize
		{
			get { return (double)TileSize * (1L << _zoom); }
		}

		public int Zoom
		{
			get { return _zoom; }
			private set
			{
				int zoom = Math.Max(MinZoom, Math.Min(MaxZoom, value));
				double scale = Math.Pow(2, zoom - _zoom);
				_centerX *= scale;
				_centerY *= scale;
				_zoom = zoom;
			}
		}

		public bool CanZoomIn
		{
			get { return _zoom < MaxZoom; }
		}

		public bool CanZoomOut
		{
			get { return _zoom > MinZoom; }
		}

		public void ZoomIn()
		{
			Zoom = _zoom + 1;
		}

		public void ZoomOut()
		{
			Zoom = _zoom - 1;
		}

		/// <summary>
		/// Moves the map content by a distance in pixels (a drag to the right shows more of the
		/// west). Throws when the centre would leave the world.
		/// </summary>
		public void Pan(int dx, int dy)
		{
			double x = _centerX - dx;
			double y = _centerY - dy;
			if (y < 0 || y >= WorldSize)
				throw new ArgumentOutOfRangeException("dy", "The map cannot be panned beyond the edge of the world.");
			_centerX = (x % WorldSize + WorldSize) % WorldSize;
			_centerY = y;
		}

		/// <summary>
		/// Centres the map on the points and picks the highest zoom, up to maxZoom, at which they
		/// all fit in width by height pixels.
		/// </summary>
		public void FitPOIToDimensions(int width, int height, int maxZoom, Geocode[] pois)
		{
			if (pois == null || pois.Length == 0)
				return;
			double north = double.MinValue, south = double.MaxValue, east = double.MinValue, west = double.MaxValue;
			foreach (Geocode poi in pois)
			{
				north = Math.Max(north, poi.Latitude);
				south = Math.Min(south, poi.Latitude);
				east = Math.Max(east, poi.Longitude);
				west = Math.Min(west, poi.Longitude);
			}
			int zoom = Math.Max(MinZoom, Math.Min(MaxZoom, maxZoom));
			while (zoom > MinZoom)
			{
				double size = (double)TileSize * (1L << zoom);
				if (LongitudeToX(east, size) - LongitudeToX(west, size) <= width
					&& LatitudeToY(south, size) - LatitudeToY(north, size) <= height)
					break;
				zoom--;
			}
			_zoom = zoom;
			_centerX = (LongitudeToX(east, WorldSize) + LongitudeToX(west, WorldSize)) / 2;
			_centerY = (LatitudeToY(south, WorldSize) + LatitudeToY(north, WorldSize)) / 2;
		}

		public Geocode CenterRelativePointToGeocode(Point point)
		{
			return PixelToGeocode(_centerX + point.X, _centerY + point.Y, WorldSize);
		}

		public Point GeocodeToCenterRelativePoint(Geocode geocode)
		{
			return new Point((int)Math.Round(LongitudeToX(geocode.Longitude, WorldSize) - _centerX),
				(int)Math.Round(LatitudeToY(geocode.Latitude, WorldSize) - _centerY));
		}

		/// <summary>
		/// The folder that holds this session's tiles.
		/// </summary>
		protected string TileFolder
		{
			get { return Path.Combine(MapFolder ?? string.Empty, GetType().Name); }
		}

		/// <summary>
		/// The tile from the map folder, or null when it is not there; nothing is downloaded.
		/// </summary>
		public Bitmap GetTile(Key key)
		{
			string name = key.ToString();
			CachedTile tile;
			if (!_tiles.TryGetValue(name, out tile))
			{
				tile = new CachedTile();
				if (Directory.Exists(TileFolder))
				{
					foreach (string file in Directory.GetFiles(TileFolder, name + ".*"))
					{
						try
						{
							using (Bitmap bitmap = new Bitmap(file))
								tile.Bitmap = new Bitmap(bitmap);
							break;
						}
						catch (ArgumentException)
						{
							// not an image
						}
					}
				}
				_tiles[name] = tile;
			}
			tile.LastUsed = DateTime.Now;
			return tile.Bitmap;
		}

		/// <summary>
		/// Draws the tiles, routes and overlays of the view around the centre into the rectangle.
		/// The callback is for tiles that arrive later; as nothing is fetched, it is not called.
		/// </summary>
		public void DrawMap(GraphicsRenderer renderer, int x, int y, int width, int height, WaitCallback callback, object state)
		{
			Graphics graphics = renderer.Graphics;
			using (Brush back = new SolidBrush(BackColor))
				graphics.FillRectangle(back, x, y, width, height);
			double left = _centerX - width / 2.0;
			double top = _centerY - height / 2.0;
			int count = 1 << _zoom;
			for (int row = (int)Math.Floor(top / TileSize); row * TileSize < top + height; row++)
			{
				if (row < 0 || row >= count)
					continue;
				for (int column = (int)Math.Floor(left / TileSize); column * TileSize < left + width; column++)
				{
					Bitmap tile = GetTile(new Key((column % count + count) % count, row, _zoom));
					if (tile != null)
						graphics.DrawImage(tile, x + (int)Math.Round(column * TileSize - left), y + (int)Math.Round(row * TileSize - top), TileSize, TileSize);
				}
			}
			int middleX = x + width / 2;
			int middleY = y + height / 2;
			foreach (Route route in Routes)
			{
				if (route.PolyLine == null || route.PolyLine.Length < 2)
					continue;
				Point[] points = new Point[route.PolyLine.Length];
				for (int i = 0; i < points.Length; i++)
				{
					Point point = GeocodeToCenterRelativePoint(route.PolyLine[i]);
					points[i] = new Point(point.X + middleX, point.Y + middleY);
				}
				using (Pen pen = new Pen(route.Color, route.LineWidth))
					graphics.DrawLines(pen, points);
			}
			foreach (MapOverlay overlay in Overlays)
			{
				Point point = GeocodeToCenterRelativePoint(overlay.Geocode);
				overlay.Drawable.Draw(graphics, point.X + middleX + overlay.Offset.X, point.Y + middleY + overlay.Offset.Y);
			}
		}

		/// <summary>
		/// Releases the tiles held in memory that have not been used for the given milliseconds.
		/// </summary>
		public void ClearAgedTiles(int milliseconds)
		{
			ReleaseTiles(DateTime.Now.AddMilliseconds(-milliseconds));
		}

		private void ReleaseTiles(DateTime limit)
		{
			foreach (string name in new List<string>(_tiles.Keys))
			{
				if (_tiles[name].LastUsed < limit)
				{
					if (_tiles[name].Bitmap != null)
						_tiles[name].Bitmap.Dispose();
					_tiles.Remove(name);
				}
			}
		}

		/// <summary>
		/// Releases the tiles held in memory. The stand-in writes no tile files, so whatever
		/// keepTiles says, no file is deleted.
		/// </summary>
		public void Dispose(bool keepTiles)
		{
			ReleaseTiles(DateTime.MaxValue);
		}

		public void Dispose()
		{
			Dispose(true);
		}
	}

	/// <summary>
	/// A tiled map whose tiles come from a web server; the URL template is kept, nothing is fetched.
	/// </summary>
	public abstract class HttpMapSession : TiledMapSession
	{
		public readonly string UrlFormat;

		protected HttpMapSession(string urlFormat)
		{
			UrlFormat = urlFormat;
		}
	}

	public class VirtualEarthMapSession : HttpMapSession { public VirtualEarthMapSession(string url) : base(url) { } }
	public class VirtualEarthSatelliteSession : HttpMapSession { public VirtualEarthSatelliteSession(string url) : base(url) { } }
	public class VirtualEarthHybridSession : HttpMapSession { public VirtualEarthHybridSession(string url) : base(url) { } }
	public class GoogleMapSession : HttpMapSession { public GoogleMapSession(string url) : base(url) { } }
	public class GoogleSatelliteSession : HttpMapSession { public GoogleSatelliteSession(string url) : base(url) { } }
	public class GoogleTerrainSession : HttpMapSession { public GoogleTerrainSession(string url) : base(url) { } }
	public class OpenStreetMapSession : HttpMapSession { public OpenStreetMapSession(string url) : base(url) { } }
	public class OSMapSession : HttpMapSession { public OSMapSession(string url) : base(url) { } }
	public class CustomMapSession : HttpMapSession { public CustomMapSession(string url) : base(url) { } }
}
