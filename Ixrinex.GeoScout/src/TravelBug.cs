using System;
using System.Data.Common;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using System.Xml.Serialization;
using System.Runtime.CompilerServices;

using Ixrinex.Gps;
using Brarira.Framework;
using ProgressEventHandler = Brarira.Framework.ProgressEventHandler;
using ProgressEventArgs = Brarira.Framework.ProgressEventArgs;

namespace Ixrinex.GeoScout
{
  public class TravelBug
  {

    #region Fields

    private int intId;
    private int intGroundspeakId;
    private string strGuid;
    private string strCode;
    private string strTrackerId;
    private string strName;
    private string strOwner;
    private DateTime datReleasedDate;
    private string strRetrievedCacheCode;
    private DateTime datRetrievedDate;
    private string strPlacedCacheCode;
    private DateTime datPlacedDate;
    private int intCacheId;
    private string strCacheCode;
    private string strGoal;

    private Cache objCache;

    #endregion Fields

    #region Init

    public TravelBug()
    {
      Initialise();
    }

    /// <summary>
    /// Intialise a travel bug for associating cache logs with.
    /// </summary>
    public TravelBug(int id)
    {
      Initialise();

      if (id == -1)
        return;

      Data da = Program.GetProgramData();

      using (DbCommand sp = da.SQLCommand("TravelBug_Get"))
      {
        da.AddParameter(sp, "TravelBugId", id);
        da.AddParameter(sp, "TravelBugCode", DBNull.Value);
        da.AddParameter(sp, "TravelBugTrackerId", DBNull.Value);
        da.AddParameter(sp, "TravelBugGuid", DBNull.Value);

        DbDataReader reader = da.ExecuteSPReader(sp);

        if (!reader.Read())
        {
          reader.Close();
          reader.Dispose();
          throw new DataNotFoundException(Resources.Get("TravelBugMsgNotFound"));
        }

        PopulateFromDataReader(reader);

        reader.Close();
        reader.Dispose();
      }
    }

    public TravelBug(string code, string trackerId)
      : this(code, trackerId, string.Empty)
    {
    }

    internal TravelBug(string code, string trackerId, string guid)
    {
      Initialise();

      Data da = Program.GetProgramData();

      using (DbCommand sp = da.SQLCommand("TravelBug_Get"))
      {
        da.AddParameter(sp, "TravelBugId", DBNull.Value);
        if (code == string.Empty)
          da.AddParameter(sp, "TravelBugCode", DBNull.Value);
        else
          da.AddParameter(sp, "TravelBugCode", code);

        if (trackerId == string.Empty)
          da.AddParameter(sp, "TravelBugTrackerId", DBNull.Value);
        else
          da.AddParameter(sp, "TravelBugTrackerId", trackerId);

        if (guid == string.Empty)
          da.AddParameter(sp, "TravelBugGuid", DBNull.Value);
        else
          da.AddParameter(sp, "TravelBugGuid", guid);

        DbDataReader reader = da.ExecuteSPReader(sp);

        if (!reader.Read())
        {
          reader.Close();
          reader.Dispose();
          throw new DataNotFoundException(Resources.Get("TravelBugMsgNotFound"));
        }

        PopulateFromDataReader(reader);

        reader.Close();
        reader.Dispose();
      }
    }

    internal TravelBug(DbDataReader reader)
    {
      Initialise();

      PopulateFromDataReader(reader);
    }

    #endregion Init

    #region Event Handling

    public event ProgressEventHandler Progress;

    #endregion Event Handling

    #region Public Methods

    public void Initialise(string code, string trackerId)
    {
      Initialise(code, trackerId, string.Empty);
    }

    internal void Initialise(string code, string trackerId, string guid)
    {
      Initialise();

      if (code == string.Empty && trackerId == string.Empty)
        return;

      Data da = Program.GetProgramData();

      using (DbCommand sp = da.SQLCommand("TravelBug_Get"))
      {
        da.AddParameter(sp, "TravelBugId", DBNull.Value);
        if (code == string.Empty)
          da.AddParameter(sp, "TravelBugCode", DBNull.Value);
        else
        {
          strCode = code;
          da.AddParameter(sp, "TravelBugCode", code);
        }

        if (trackerId == string.Empty)
          da.AddParameter(sp, "TravelBugTrackerId", DBNull.Value);
        else
        {
          strTrackerId = trackerId;
          da.AddParameter(sp, "TravelBugTrackerId", trackerId);
        }

        if (guid == string.Empty)
          da.AddParameter(sp, "TravelBugGuid", DBNull.Value);
        else
        {
          strTrackerId = trackerId;
          da.AddParameter(sp, "TravelBugGuid", guid);
        }

        DbDataReader reader = da.ExecuteSPReader(sp);

        if (!reader.Read())
        {
          reader.Close();
          reader.Dispose();
          throw new DataNotFoundException(Resources.Get("TravelBugMsgNotFound"));
        }

        PopulateFromDataReader(reader);

        reader.Close();
        reader.Dispose();
      }
    }

    #endregion Public Methods

    #region Private Methods

    private void Initialise()
    {
      intId = -1;
      intGroundspeakId = -1;
      strGuid = string.Empty;
      strCode = string.Empty;
      strTrackerId = string.Empty;
      intCacheId = -1;
      strCacheCode = string.Empty;
      strName = string.Empty;
      strOwner = string.Empty;
      datReleasedDate = DateTime.MinValue;
      datRetrievedDate = DateTime.MinValue;
      strRetrievedCacheCode = string.Empty;
      datPlacedDate = DateTime.MinValue;
      strPlacedCacheCode = string.Empty;
      strGoal = string.Empty;
    }

    private void PopulateFromDataReader(DbDataReader reader)
    {
      intId = Data.DBIdentity(reader["TravelBugId"]);
      intGroundspeakId = Data.DBIdentity(reader["TravelBugGroundspeakId"]);
      strGuid = Data.DBString(reader["TravelBugGuid"]);
      strCode = Data.DBString(reader["TravelBugCode"]);
      strTrackerId = Data.DBString(reader["TravelBugTrackerId"]);
      intCacheId = Data.DBIdentity(reader["TravelBugCacheId"]);
      strCacheCode = Data.DBString(reader["TravelBugCacheCode"]);
      strName = Data.DBString(reader["TravelBugName"]);
      strOwner = Data.DBString(reader["TravelBugOwner"]);
      datReleasedDate = Data.DBDate(reader["TravelBugReleasedDate"]);
      strRetrievedCacheCode = Data.DBString(reader["TravelBugRetrievedCacheCode"]);
      datRetrievedDate = Data.DBDate(reader["TravelBugRetrievedDate"]);
      strPlacedCacheCode = Data.DBString(reader["TravelBugPlacedCacheCode"]);
      datPlacedDate = Data.DBDate(reader["TravelBugPlacedDate"]);
      strGoal = Data.DBString(reader["TravelBugGoal"]);
    }

    #endregion Private Methods

    #region Properties

    public int Id { get { return intId; } }

    public int GroundspeakId { get { return intGroundspeakId; } set { intGroundspeakId = value; } }
    public string Guid { get { return strGuid; } set { strGuid = value; } }
    public string Code { get { return strCode; } set { strCode = value; } }
    public string TrackerId { get { return strTrackerId; } set { strTrackerId = value; } }
    public int CacheId { get { return intCacheId; } set { intCacheId = value; } }
    public string CacheCode { get { return strCacheCode; } set { strCacheCode = value; } }
    public string Name { get { return strName; } set { strName = value; } }
    public string Owner { get { return strOwner; } set { strOwner = value; } }
    public DateTime ReleasedDate { get { return datReleasedDate; } set { datReleasedDate = value; } }
    public string RetrievedCacheCode { get { return strRetrievedCacheCode; } set { strRetrievedCacheCode = value; } }
    public DateTime RetrievedDate { get { return datRetrievedDate; } set { datRetrievedDate = value; } }
    public string PlacedCacheCode { get { return strPlacedCacheCode; } set { strPlacedCacheCode = value; } }
    public DateTime PlacedDate { get { return datPlacedDate; } set { datPlacedDate = value; } }
    public string Goal { get { return strGoal; } set { strGoal = value; } }

    [XmlIgnore]
    public string Url
    {
      get
      {
        if (strCode != string.Empty)
          return Settings.TravelBugUrl + "?tracker=" + strCode;
        else if (strTrackerId != string.Empty)
          return Settings.TravelBugUrl + "?tracker=" + strTrackerId;
        else if (strGuid != string.Empty)
          return Settings.TravelBugUrl + "?guid=" + strGuid;
        else
          throw new System.InvalidOperationException(Resources.Get("TravelBugMsgCodeRequired"));
      }
    }

    [XmlIgnore]
    public string MapUrl
    {
      get
      {
        return Settings.TravelBugMapUrl +
          "?Id=" + intGroundspeakId.ToString();
      }
    }

    public Cache Cache
    {
      get
      {
        if (objCache == null)
          objCache = new Cache(CacheId);
        return objCache;
      }
    }

    public List<TravelBugLog> Logs
    {
      get
      {
        return TravelBugLog.GetTravelBugLogs(Id, false);
      }
    }

    #endregion Properties

    #region Real Methods

    public override string ToString()
    {
      if (Code != string.Empty)
        return Code;
      else if (TrackerId != string.Empty)
        return TrackerId;
      else
        return Resources.Get("TravelBugStrNotSaved");
    }

    public void Save()
    {
      if (Code == string.Empty && TrackerId == string.Empty)
        throw new WarningException(Resources.Get("TravelBugMsgCodeRequired"));

      Data da = Program.GetProgramData();

      DbCommand sp = null;
      DbDataReader reader = null;

      if (Code != string.Empty)
      {
        sp = da.SQLCommand("TravelBug_Get");
        da.AddParameter(sp, "TravelBugId", DBNull.Value);
        da.AddParameter(sp, "TravelBugCode", Code);
        da.AddParameter(sp, "TravelBugTrackerId", DBNull.Value);
        da.AddParameter(sp, "TravelBugGuid", DBNull.Value);

        reader = da.ExecuteSPReader(sp);

        if (reader.Read() && Data.DBInt32(reader["TravelBugId"]) != intId)
        {
          reader.Close();
          reader.Dispose();
          throw new WarningException(Resources.Get("TravelBugMsgExistByCode"));
        }
        reader.Close();
        reader.Dispose();
      }

      if (TrackerId != string.Empty)
      {
        sp = da.SQLCommand("TravelBug_Get");
        da.AddParameter(sp, "TravelBugId", DBNull.Value);
        da.AddParameter(sp, "TravelBugCode", DBNull.Value);
        da.AddParameter(sp, "TravelBugTrackerId", TrackerId);
        da.AddParameter(sp, "TravelBugGuid", DBNull.Value);

        reader = da.ExecuteSPReader(sp);

        if (reader.Read() && Data.DBInt32(reader["TravelBugId"]) != intId)
        {
          reader.Close();
          reader.Dispose();
          throw new WarningException(Resources.Get("TravelBugMsgExistByTracker"));
        }
        reader.Close();
        reader.Dispose();
      }

      if (Guid != string.Empty)
      {
        sp = da.SQLCommand("TravelBug_Get");
        da.AddParameter(sp, "TravelBugId", DBNull.Value);
        da.AddParameter(sp, "TravelBugCode", DBNull.Value);
        da.AddParameter(sp, "TravelBugTrackerId", DBNull.Value);
        da.AddParameter(sp, "TravelBugGuid", Guid);

        reader = da.ExecuteSPReader(sp);

        if (reader.Read() && Data.DBInt32(reader["TravelBugId"]) != intId)
        {
          reader.Close();
          reader.Dispose();
          throw new WarningException(Resources.Get("TravelBugMsgExistByGuid"));
        }
        reader.Close();
        reader.Dispose();
      }

      sp = da.SQLCommand(intId == -1 ? "TravelBug_Create" : "TravelBug_Edit");

      if (intId != -1)
        da.AddParameter(sp, "TravelBugId", intId);

      if (intGroundspeakId == -1)
        da.AddParameter(sp, "TravelBugGroundspeakId", DBNull.Value);
      else
        da.AddParameter(sp, "TravelBugGroundspeakId", intGroundspeakId);
      if (strGuid == string.Empty)
        da.AddParameter(sp, "TravelBugGuid", DBNull.Value);
      else
        da.AddParameter(sp, "TravelBugGuid", strGuid);
      if (strCode == string.Empty)
        da.AddParameter(sp, "TravelBugCode", DBNull.Value);
      else
        da.AddParameter(sp, "TravelBugCode", strCode);
      if (strTrackerId == string.Empty)
        da.AddParameter(sp, "TravelBugTrackerId", DBNull.Value);
      else
        da.AddParameter(sp, "TravelBugTrackerId", strTrackerId);
      if (intCacheId == -1)
        da.AddParameter(sp, "TravelBugCacheId", DBNull.Value);
      else
        da.AddParameter(sp, "TravelBugCacheId", intCacheId);
      if (strName == string.Empty)
        da.AddParameter(sp, "TravelBugName", DBNull.Value);
      else
        da.AddParameter(sp, "TravelBugName", strName);
      if (strOwner == string.Empty)
        da.AddParameter(sp, "TravelBugOwner", DBNull.Value);
      else
        da.AddParameter(sp, "TravelBugOwner", strOwner);
      if (datReleasedDate == DateTime.MinValue)
        da.AddParameter(sp, "TravelBugReleasedDate", DBNull.Value);
      else
        da.AddParameter(sp, "TravelBugReleasedDate", datReleasedDate);
      if (strRetrievedCacheCode == string.Empty)
        da.AddParameter(sp, "TravelBugRetrievedCacheCode", DBNull.Value);
      else
        da.AddParameter(sp, "TravelBugRetrievedCacheCode", strRetrievedCacheCode);
      if (datRetrievedDate == DateTime.MinValue)
        da.AddParameter(sp, "TravelBugRetrievedDate", DBNull.Value);
      else
        da.AddParameter(sp, "TravelBugRetrievedDate", datRetrievedDate);
      if (strPlacedCacheCode == string.Empty)
        da.AddParameter(sp, "TravelBugPlacedCacheCode", DBNull.Value);
      else
        da.AddParameter(sp, "TravelBugPlacedCacheCode", strPlacedCacheCode);
      if (datPlacedDate == DateTime.MinValue)
        da.AddParameter(sp, "TravelBugPlacedDate", DBNull.Value);
      else
        da.AddParameter(sp, "TravelBugPlacedDate", datPlacedDate);
      if (strGoal == string.Empty)
        da.AddParameter(sp, "TravelBugGoal", DBNull.Value);
      else if (strGoal.Length > 4000)
        sp.CommandText = sp.CommandText.Replace("TravelBugGoal", "'" + strGoal.Replace("'", "''") + "'");
      else
        da.AddParameter(sp, "TravelBugGoal", strGoal);

      try
      {
        da.ExecuteSPNonQuery(sp);
        if (intId == -1)
          intId = da.NewId();
      }
      catch (DataWarningException ex)
      {
        throw new WarningException(ex.Message);
      }
    }

    public void Delete()
    {
      DeleteLogs(false);

      Data da = Program.GetProgramData();

      using (DbCommand sp = da.SQLCommand("TravelBug_Delete"))
      {
        da.AddParameter(sp, "TravelBugId", Id);

        try
        {
          da.ExecuteSPNonQuery(sp);
        }
        catch (DataWarningException ex)
        {
          throw new WarningException(ex.Message);
        }
      }
    }

    public void DeleteLogs(bool keepUnsent)
    {
      Data da = Program.GetProgramData();

      using (DbCommand sp = da.SQLCommand("TravelBugLog_Delete"))
      {
        da.AddParameter(sp, "TravelBugId", DBNull.Value);
        da.AddParameter(sp, "TravelBug", this.Id);
        da.AddParameter(sp, "KeepUnsent", keepUnsent);

        try
        {
          da.ExecuteSPNonQuery(sp);
        }
        catch (DataWarningException ex)
        {
          throw new WarningException(ex.Message);
        }
      }
    }

    public int RemoveOrphans()
    {
      int cnt = 0;

      ProgressEventArgs prog = new ProgressEventArgs(Resources.Get("TravelBugStrRemoving"), 30, true, ProgressBar.Primary);
      OnProgress(prog);

      List<TravelBug> all = GetTravelBugs(-1, false);
      prog = new ProgressEventArgs(Resources.Get("TravelBugStrRemoving"), all.Count, true, ProgressBar.Primary);
      OnProgress(prog);

      foreach (TravelBug tb in all)
      {
        try
        {
          // Check for cases that indicate the tb is an orphan
          if (tb.CacheId == -1
            && String.IsNullOrEmpty(tb.TrackerId)
            && String.IsNullOrEmpty(tb.PlacedCacheCode)
            && String.IsNullOrEmpty(tb.RetrievedCacheCode)
            && tb.Owner.ToLower() != Settings.Username.ToLower())
          {
            prog.StatusMessage = Resources.Get("TravelBugStatRemoving") + tb.ToString();
            tb.Delete();
            cnt++;
          }
          else
            prog.StatusMessage = Resources.Get("TravelBugStatChecked") + tb.ToString();

          OnProgress(prog);
        }
        catch (ActionCancelledException ex)
        {
          throw ex;
        }
        catch (Exception ex)
        {
          Brarira.Framework.Program.WriteLog(Resources.Get("TravelBugMsgDeleteFail") + ex.Message);
        }
      }

      return cnt;
    }

    public void OnProgress(ProgressEventArgs e)
    {
      if (Progress != null)
        Progress(this, e);
    }

    public bool GetLogsFromWeb()
    {
      bool found = false;
      string page = string.Empty;
      ProgressEventArgs prog = new ProgressEventArgs(string.Empty, 20, true);

      if (intGroundspeakId <= 0)
      {
        prog.StatusMessage = Resources.Get("TravelBugMsgNoGSId");
        OnProgress(prog);

        LoadFromWeb();
      }

      prog.StatusMessage = Resources.Get("TravelBugStrConnect");
      OnProgress(prog);

      if (intGroundspeakId > 0)
      {
        page = Program.GetWebPage(MapUrl, true);
        page = Program.GetContent(page, "<br />\r\nTBTAB_LOG_BEGIN", string.Empty);
      }
      else
        throw new ApplicationException(Resources.Get("TravelBugMsgNoGSId"));

      prog.StatusMessage = Resources.Get("TravelBugMsgClearLogs");
      OnProgress(prog);
      DeleteLogs(true);

      prog.StatusMessage = Resources.Get("TravelBugMsgCounting");
      OnProgress(prog);

      int logCount = Regex.Matches(page, "<br />\r\n").Count;
      if (Settings.MaxTBLogCount > 0 && logCount > Settings.MaxTBLogCount)
        logCount = Settings.MaxTBLogCount;

      prog.Maximum = logCount + 4;
      int w = 0;
      string code = nextLogContent(ref page);

      while (code != string.Empty && w < logCount)
      {
        w++;
        prog.StatusMessage = Resources.Get("TravelBugStatGettingLog") + w.ToString();
        OnProgress(prog);

        TravelBugLog tbl = new TravelBugLog();
        tbl.TravelBugId = Id;
        tbl.Guid = Program.GetContent(code, "<borderLogNum_", "\"");
        tbl.By = Program.GetContent(Program.GetContent(
          code, " <b>by</b>", "<br"), ">", string.Empty);

        string cleanDate = Program.GetContent(code, "<borderDate", "</td>");
        cleanDate = Program.GetContent(cleanDate, ">", string.Empty);
        string[] dateParts = cleanDate.Trim().Split('/');
        try
        {
          // Log entries showed as US format ONLY (mm/dd/yy)
          tbl.Date = new DateTime(
            int.Parse(dateParts[2]),
            int.Parse(dateParts[0]),
            int.Parse(dateParts[1]));
        }
        catch
        {
        }

        string type = Program.GetContent(code, "<borderType", "\"");
        switch (type.ToLower())
        {
          case "retrieved it from a cache.":
            tbl.Type = LogType.Retrieved;
            break;

          case "dropped off / placed in a cache.":
            tbl.Type = LogType.Placed;
            break;

          case "discovered it.":
          case "discovered it":
            tbl.Type = LogType.Discovered;
            break;

          case "note":
          case "write note":
            tbl.Type = LogType.Note;
            break;

          case "grabbed it from":
            tbl.Type = LogType.Grabbed;
            break;

          case "visited":
          case "visited again":
            tbl.Type = LogType.Visited;
            break;

          default:
            tbl.Type = LogType.Note;
            break;
        }

        tbl.CacheGuid = Program.GetContent(code, "http://coord.info/", "'");
        tbl.CacheName = Program.GetContent(Program.GetContent(
          code, "name='i3' >", "<br"), ">", string.Empty);

        try
        {
          double lat = double.Parse(
            Program.GetContent(code, "lat=", "&"),
            Program.CultureInfo.NumberFormat);

          double lon = double.Parse(
            Program.GetContent(code, "lon=", "\""),
            Program.CultureInfo.NumberFormat);

          tbl.CachePosition = new Position(lat, lon);
        }
        catch
        { }

        tbl.Notes = Program.GetContent(code, "<borderLogInfo", "<br />\r\n");
        tbl.Notes = Program.GetContent(tbl.Notes, string.Empty, "<br />");
        if (tbl.Notes.StartsWith("\">"))
          tbl.Notes = tbl.Notes.Substring(2).Trim();
        if (tbl.Notes.StartsWith("<br />"))
          tbl.Notes = tbl.Notes.Substring(4).Trim();

        if (tbl.Guid != string.Empty)
        {
          try
          {
            tbl.Save();
            found = true;
          }
          catch (Exception ex)
          {
            Brarira.Framework.Program.WriteLog(Resources.Get("TravelBugMsgSaveFail") + ex.Message);
          }
        }
        else
          break;

        code = nextLogContent(ref page);
      }

      return found;
    }

    private string nextLogContent(ref string page)
    {
      if (page == string.Empty)
        return string.Empty;

      page = Program.GetContent(page, "<br /> __________________________ <br />", string.Empty);

      int logend = page.IndexOf("TBTAB_LOG_END");
      if (logend == -1)
        return string.Empty;

      string code = page.Substring(0, logend);

      int endIndex = code.Length + "TBTAB_LOG_END".Length;
      if (endIndex < page.Length)
        page = page.Substring(endIndex);
      else
        page = string.Empty;

      return code;
    }

    public void LoadFromWeb()
    {
      string code = Program.GetWebPage(this.Url, true);

      //Check if the bug is visible
      string err = Program.GetContentFromSpan(code, "<span id=\"ctl00_ContentBody_ErrorText\" class=\"OldWarning\">", true);
      if (err != string.Empty)
      {
        while (err.StartsWith("<br />"))
          err = err.Substring(2);
        while (err.EndsWith("<br />"))
          err = err.Substring(0, err.Length - 2);
        throw new ApplicationException(err);
      }

      try
      {
        bool newBug = (this.Id == -1 || (String.IsNullOrEmpty(Code) && !String.IsNullOrEmpty(TrackerId)));
        strCode = Program.GetContent(code, "/travelbugs/TB", "</h2>");
        strCode = Program.GetContent(strCode, "<h2>", "\"");

        if (newBug)
        {
          try
          {
            TravelBug tb = new TravelBug(Code, string.Empty, string.Empty);

            if (tb.Id != this.Id)
            {
              string t = strTrackerId;
              this.Delete();
              this.Initialise(Code, string.Empty);
              TrackerId = t;
            }
          }
          catch (DataNotFoundException)
          {
          }
        }
        strGuid = Program.GetContent(code, "guid=", "\"");

        if (code.Contains("?d=dark&id="))
          intGroundspeakId = int.Parse(Program.GetContent(code, "?d=dark&id=", "\""));
        else if (code.Contains("?id="))
          intGroundspeakId = int.Parse(Program.GetContent(code, "?id=", "\""));

        strName = Program.GetContentFromSpan(
          code, "<span id=\"ctl00_ContentBody_lbHeading\">", true);

        strOwner = Program.GetContent(Program.GetContent(code,
          "<span id=\"ctl00_ContentBody_Label10\">", "</span>"), ">", string.Empty);

        string cleanDate = Program.GetContentFromSpan(
          code, "<span id=\"ctl00_ContentBody_Label11\">", true);
        if (cleanDate == string.Empty)
          datReleasedDate = DateTime.MinValue;
        else
        {
          cleanDate = Program.GetContent(cleanDate, "Released:", string.Empty);
          string[] dateParts = cleanDate.Trim().Replace("Released:", string.Empty).Split(' ');
          try
          {
            datReleasedDate = new DateTime(
              (dateParts.Length == 3 ? int.Parse(dateParts[2]) : DateTime.Today.Year),
              Program.GetMonthFromString(dateParts[1]),
              int.Parse(dateParts[0]));
          }
          catch (FormatException)
          {
            try
            {
              datReleasedDate = new DateTime(
                (dateParts.Length == 3 ? int.Parse(dateParts[2]) : DateTime.Today.Year),
                Program.GetMonthFromString(dateParts[0]),
                int.Parse(dateParts[1]));
            }
            catch (FormatException)
            { }
          }
        }

        strGoal = Program.GetContent(code, "<!-- Goal -->", "</span>");
        strGoal = Program.GetContent(strGoal, ">", string.Empty);

        strGoal = "<html>" +
        "<body bgcolor=\"#" + strGoal + "\">" +
        "<div align=\"right\">" +
        "<font size=\"-1\" face=\"Verdana\" color=\"#" + DateTime.Today.ToShortDateString() + "\">" +
        "<span dir=\"ltr\" style=\'color: #" + Program.GetContentFromSpan(code, strGoal, true) + ";\'>" +
        Program.GetContentFromSpan(code, strGoal, true);

        Save();
      }
      catch (Exception ex)
      {
        throw new ApplicationException(Resources.Get("TravelBugMsgFetchFail") + ex.Message, ex);
      }
      return;
    }

    #endregion

    #region Data Access

    public static List<TravelBug> GetTravelBugs(int cacheId, bool forPlacement)
    {
      List<TravelBug> ret = new List<TravelBug>();

      Data da = Program.GetProgramData();

      using (DbCommand sp = da.SQLCommand("TravelBug_Find"))
      {
        if (cacheId == -1)
          da.AddParameter(sp, "TravelBugCacheId", DBNull.Value);
        else
          da.AddParameter(sp, "TravelBugCacheId", cacheId);
        da.AddParameter(sp, "TravelBugForPlacement", forPlacement);

        DbDataReader reader = da.ExecuteSPReader(sp);

        while (reader.Read())
          ret.Add(new TravelBug(reader));

        reader.Close();
        reader.Dispose();
      }

      return ret;
    }

    #endregion
  }

  public class TravelBugEventArgs
  {
    private TravelBug objTravelBug;
    public TravelBugEventArgs(TravelBug travelBug)
    {
      objTravelBug = travelBug;
    }

    public TravelBug TravelBug
    {
      get { return objTravelBug; }
    }
  }
}
