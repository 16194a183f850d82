/*
 * Holds one waypoint's cache code, position and description, and fills them from a GPX waypoint
 * element. Initialise gives every field a non-null value in both constructors, so the properties
 * return empty strings and a default Position until they are set or loaded.
 */
using System.Xml;
using Brarira.Framework.CE;
using Ixrinex.Gps;

namespace Ixrinex.GeoScout
{
  /****************************************************************************
  * Class: Waypoint
  ****************************************************************************/
  public class Waypoint
  {
    #region Constructors
    
    public Waypoint()
    {
      Initialise();
    }
    
    public Waypoint(string cacheCode)
    {
      Initialise();
      _cacheCode = cacheCode;
    }
    
    #endregion

    #region Private member variables

    private string _cacheCode;
    private Position _position;
    private string _description;
    
    #endregion
    
    #region Properties

    public string CacheCode
    {
      get { return _cacheCode; }
      set { _cacheCode = value; }
    }

    public Position Position
    {
      get { return _position; }
      set { _position = value; }
    }
    
    public string Description
    {
      get { return _description; }
      set { _description = value; }
    }

    #endregion
    
    #region Support methods

    private void Initialise()
    {
      _cacheCode = string.Empty;
      _position = new Position();
      _description = string.Empty;
    }

    /// <summary>
    /// Reads the lat and lon attributes using Program.CultureInfo's number format and builds a
    /// Position in the configured Settings.PositionFormat. From the child nodes it keeps only a
    /// "desc" element as Description. Other elements are ignored, and the cache code is left as it
    /// was.
    /// </summary>
    internal void LoadGpxWaypoint(XmlNode waypoint)
    {
      // Location
      double latitude = double.Parse(waypoint.Attributes["lat"].InnerText, Program.CultureInfo.NumberFormat);
      double longitude = double.Parse(waypoint.Attributes["lon"].InnerText, Program.CultureInfo.NumberFormat);
      Position = new Position(Settings.PositionFormat, latitude, longitude);

      foreach (XmlNode node in waypoint.ChildNodes)
      {
        // Skips text, whitespace and comment nodes, so only element names are matched.
        if (node.NodeType == XmlNodeType.Element)
        {
          switch (node.Name)
          {
            // Description - needed for queries
            case "desc":
              Description = node.InnerText;
              break;
          }
        }
      }
    }

    #endregion
  }
}
