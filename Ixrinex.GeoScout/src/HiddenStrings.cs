// Hidden strings. GeoScout moved these texts (messages, captions, SQL, column and parameter names,
// HTML markers) out of the code into resources that this code does not hold, so their values
// are unknown. Each class below holds only the members the code calls. A constant holds its own
// name, and a method returns its own name or the key it is given: that name stands for the hidden
// value and is not it. Nothing here is the real text, and nothing decodes it.
using System;
using System.Data;

// FavouriteLocationDialog imports this namespace for its Resources members, which are held, with
// every other Resources member, in Ixrinex.GeoScout.Resources (the dialog imports that too).
namespace Translations
{
}

/// <summary>
/// Stand-in for the cipher of StringResources' encrypted resource (Resource.ces.cs): it decodes
/// nothing.
/// </summary>
internal static class PayloadCipher
{
	/// <summary>
	/// Neither argument is read. The body is a single throw, so no call ever returns bytes, and
	/// null, empty or any other input ends the same way. Code that calls it must catch
	/// NotSupportedException or let it pass up to its own caller. Nothing is computed before the
	/// throw, so no partial result is left behind.
	/// </summary>
	internal static byte[] Decipher(byte[] iv, byte[] data)
	{
		// The message is the same fixed text on every call and names neither buffer. A handler can
		// tell this failure apart only by the exception type, not by anything about the input it
		// was given.
		throw new NotSupportedException("The string resource cipher is not available.");
	}
}

namespace Ixrinex.GeoScout
{
	/// <summary>
	/// Holds only public const strings: no fields that change, no constructor and no methods.
	/// Nothing has to run before a member is read, and reads from several threads share nothing
	/// mutable. A C# const is copied into each place that uses it when that code is compiled, so a
	/// changed value reaches a caller only after the caller is built again.
	/// </summary>
	internal static class Strings
	{
		/// <summary>
		/// Members are kept in ordinal order, where every upper-case letter sorts before every
		/// lower-case one. That is why DISTANCE_UNITS_FEET comes before DateFormatShortTime, HM
		/// before Hdop, and degrees, ft, kph and the other lower-case names sit at the end. A new
		/// constant placed by the same rule is easy to find and to check for a clash of names.
		/// </summary>
		public const string Add = "Add";
		public const string AddFavoriteLocation = "AddFavoriteLocation";
		public const string AddNewLocationEntry = "AddNewLocationEntry";
		public const string AddNewTravelLogEntry = "AddNewTravelLogEntry";
		public const string AddTravelLogEntry = "AddTravelLogEntry";
		public const string Alt = "Alt";
		public const string Ampersand = "Ampersand";
		public const string ApeCache = "ApeCache";
		public const string CacheCodeExists = "CacheCodeExists";
		public const string CacheNoLongerAvailable = "CacheNoLongerAvailable";
		public const string CacheNotFound = "CacheNotFound";
		public const string CachePositionLatitude = "CachePositionLatitude";
		public const string CachePositionLongitude = "CachePositionLongitude";
		/// <summary>
		/// The eight Cardinal constants end in 0, 45, 90, 135, 180, 225, 270 and 315, each 45
		/// apart. Ordinal order lists them as 0, 135, 180, 225, 270, 315, 45, 90. They are separate
		/// constants, not an array, so code that needs one for a given number must name that member
		/// itself.
		/// </summary>
		public const string Cardinal0 = "Cardinal0";
		public const string Cardinal135 = "Cardinal135";
		public const string Cardinal180 = "Cardinal180";
		public const string Cardinal225 = "Cardinal225";
		public const string Cardinal270 = "Cardinal270";
		public const string Cardinal315 = "Cardinal315";
		public const string Cardinal45 = "Cardinal45";
		public const string Cardinal90 = "Cardinal90";
		public const string Circa = "Circa";
		public const string CloseBracket = "CloseBracket";
		public const string Closed = "Closed";
		public const string Code = "Code";
		public const string CodePrefixGroundspeak = "CodePrefixGroundspeak";
		public const string ConfirmDeleteAllTravelBugs = "ConfirmDeleteAllTravelBugs";
		public const string ConfirmDeleteTravelBugs = "ConfirmDeleteTravelBugs";
		public const string ConvertCoordinates = "ConvertCoordinates";
		public const string CouldNotDeleteTravelBug = "CouldNotDeleteTravelBug";
		/// <summary>
		/// The six DISTANCE_UNITS_ members differ only in their suffix. A comparison such as unit
		/// == Strings.DISTANCE_UNITS_KM is an ordinal test, so it is true only for text with
		/// exactly that case and those underscores. Text that differs from it in case alone
		/// compares unequal.
		/// </summary>
		public const string DISTANCE_UNITS_FEET = "DISTANCE_UNITS_FEET";
		public const string DISTANCE_UNITS_KM = "DISTANCE_UNITS_KM";
		public const string DISTANCE_UNITS_METERS = "DISTANCE_UNITS_METERS";
		public const string DISTANCE_UNITS_NM = "DISTANCE_UNITS_NM";
		public const string DISTANCE_UNITS_SM = "DISTANCE_UNITS_SM";
		public const string DISTANCE_UNITS_YARDS = "DISTANCE_UNITS_YARDS";
		public const string DateFormatShortTime = "DateFormatShortTime";
		public const string DegreeChar = "DegreeChar";
		public const string Delete = "Delete";
		public const string DeleteFromStart = "DeleteFromStart";
		public const string Deleting = "Deleting";
		public const string DoubleQuote = "DoubleQuote";
		public const string EarthCache = "EarthCache";
		public const string EarthCaches = "EarthCaches";
		public const string Edit = "Edit";
		/// <summary>
		/// This const is named Equals, so it hides the static Equals(object, object) that Strings
		/// inherits from object. Strings.Equals now names the string, and a two-argument equality
		/// test written against this class has to call object.Equals or string.Equals instead.
		/// </summary>
		public const string Equals = "Equals";
		public const string ExtensionGpx = "ExtensionGpx";
		public const string ExtensionGroundspeak = "ExtensionGroundspeak";
		public const string ExtensionLoc = "ExtensionLoc";
		public const string FileExtensionSql = "FileExtensionSql";
		public const string FileImportTravelBugXmlSearch = "FileImportTravelBugXmlSearch";
		public const string FileImportXmlSearch = "FileImportXmlSearch";
		public const string FinalGS = "FinalGS";
		public const string GeocachingPrefix = "GeocachingPrefix";
		public const string GoToCache = "GoToCache";
		public const string GpsSimulatorOff = "GpsSimulatorOff";
		public const string GsakPrefix = "GsakPrefix";
		public const string GuidBlank = "GuidBlank";
		public const string HM = "HM";
		public const string Hdop = "Hdop";
		public const string HtmlAnchorEnd = "HtmlAnchorEnd";
		public const string HtmlAttributesSection = "HtmlAttributesSection";
		public const string HtmlCacheArchived = "HtmlCacheArchived";
		public const string HtmlCacheDetailStart = "HtmlCacheDetailStart";
		public const string HtmlCacheGuidStart = "HtmlCacheGuidStart";
		public const string HtmlCacheNotAvailable = "HtmlCacheNotAvailable";
		public const string HtmlCacheNotFound = "HtmlCacheNotFound";
		public const string HtmlClassCacheName = "HtmlClassCacheName";
		public const string HtmlClassCacheOwner = "HtmlClassCacheOwner";
		public const string HtmlClassCoordinates = "HtmlClassCoordinates";
		public const string HtmlClassShortDescription = "HtmlClassShortDescription";
		public const string HtmlClassStatusMsg = "HtmlClassStatusMsg";
		public const string HtmlColonSpace = "HtmlColonSpace";
		public const string HtmlDateHiddenStart = "HtmlDateHiddenStart";
		public const string HtmlDateHiddenValueStart = "HtmlDateHiddenValueStart";
		public const string HtmlDegree = "HtmlDegree";
		public const string HtmlDifficultyStart = "HtmlDifficultyStart";
		public const string HtmlHintsStart = "HtmlHintsStart";
		public const string HtmlIdNext = "HtmlIdNext";
		public const string HtmlImageEnd = "HtmlImageEnd";
		public const string HtmlImageStart = "HtmlImageStart";
		public const string HtmlImageTypeJpeg = "HtmlImageTypeJpeg";
		public const string HtmlImagesRegExp = "HtmlImagesRegExp";
		public const string HtmlLogByEnd = "HtmlLogByEnd";
		public const string HtmlLogByStart = "HtmlLogByStart";
		public const string HtmlLogDateEnd = "HtmlLogDateEnd";
		public const string HtmlLogDateStart = "HtmlLogDateStart";
		public const string HtmlLogIdStart = "HtmlLogIdStart";
		public const string HtmlLogNotesEnd = "HtmlLogNotesEnd";
		public const string HtmlLogNotesStart = "HtmlLogNotesStart";
		public const string HtmlLogTypeStart = "HtmlLogTypeStart";
		public const string HtmlLogsEnd = "HtmlLogsEnd";
		public const string HtmlLogsItemStart = "HtmlLogsItemStart";
		public const string HtmlLogsStart = "HtmlLogsStart";
		public const string HtmlLongDescriptionEnd = "HtmlLongDescriptionEnd";
		public const string HtmlLongDescriptionStart = "HtmlLongDescriptionStart";
		public const string HtmlNbsp = "HtmlNbsp";
		public const string HtmlQuestionImageEnd = "HtmlQuestionImageEnd";
		public const string HtmlRatingEnd = "HtmlRatingEnd";
		public const string HtmlSizeStart = "HtmlSizeStart";
		public const string HtmlSpanStart = "HtmlSpanStart";
		public const string HtmlSpoilerStart = "HtmlSpoilerStart";
		public const string HtmlTableDataCellEnd = "HtmlTableDataCellEnd";
		public const string HtmlTableDataCellStart = "HtmlTableDataCellStart";
		public const string HtmlTableEnd = "HtmlTableEnd";
		public const string HtmlTableRowEnd = "HtmlTableRowEnd";
		public const string HtmlTagEnd = "HtmlTagEnd";
		public const string HtmlTerrainStart = "HtmlTerrainStart";
		public const string HtmlTextEnd = "HtmlTextEnd";
		public const string HtmlTitleTagEnd = "HtmlTitleTagEnd";
		public const string HtmlTitleTagStart = "HtmlTitleTagStart";
		public const string HtmlTravelBugRegExp = "HtmlTravelBugRegExp";
		public const string HtmlTypeStart = "HtmlTypeStart";
		public const string HtmlWaypointTableStart = "HtmlWaypointTableStart";
		public const string HtmlWaypointsSection = "HtmlWaypointsSection";
		public const string Hyphen = "Hyphen";
		public const string HyphenReplacement = "HyphenReplacement";
		public const string ImageFound = "ImageFound";
		public const string ImageMine = "ImageMine";
		public const string ImageMultiWithFinal = "ImageMultiWithFinal";
		public const string ImageMultiWithFinalSmall = "ImageMultiWithFinalSmall";
		public const string ImageMysteryWithFinal = "ImageMysteryWithFinal";
		public const string ImageMysteryWithFinalSmall = "ImageMysteryWithFinalSmall";
		public const string ImagePrefix = "ImagePrefix";
		/// <summary>
		/// ImageSuffix is a prefix of ImageSuffixActive, ImageSuffixInactiveSmall and
		/// ImageSuffixSmall. A StartsWith or IndexOf test with Strings.ImageSuffix is therefore
		/// true for all four values, not just its own. Only an equality test or a check of the
		/// longer members first tells them apart.
		/// </summary>
		public const string ImageSuffix = "ImageSuffix";
		public const string ImageSuffixActive = "ImageSuffixActive";
		public const string ImageSuffixInactiveSmall = "ImageSuffixInactiveSmall";
		public const string ImageSuffixSmall = "ImageSuffixSmall";
		/// <summary>
		/// LineFeed, LocNewline, Newline and NewlineCrLf are four members with four different
		/// values. Newline's text also appears inside LocNewline and NewlineCrLf. So
		/// IndexOf(Strings.Newline) also finds a match in text joined with either of those two,
		/// while a search for LineFeed finds none of them.
		/// </summary>
		public const string LineFeed = "LineFeed";
		public const string LinkEnd = "LinkEnd";
		public const string LocNewline = "LocNewline";
		public const string Locked = "Locked";
		public const string LogTypeArchiveNeeded = "LogTypeArchiveNeeded";
		/// <summary>
		/// LogTypeArchived is a prefix of LogTypeArchived2, so StartsWith(Strings.LogTypeArchived)
		/// is true for both and only equality separates them. LogTypeArchiveNeeded sorts before
		/// both because 'N' comes before 'd' in ordinal order.
		/// </summary>
		public const string LogTypeArchived = "LogTypeArchived";
		public const string LogTypeArchived2 = "LogTypeArchived2";
		public const string LogTypeAttended = "LogTypeAttended";
		public const string LogTypeCoordinatesChecked = "LogTypeCoordinatesChecked";
		public const string LogTypeDisableNotify = "LogTypeDisableNotify";
		public const string LogTypeEnableNotify = "LogTypeEnableNotify";
		public const string LogTypeFound = "LogTypeFound";
		public const string LogTypeMaintenanceCompleted = "LogTypeMaintenanceCompleted";
		public const string LogTypeMaintenanceNeeded = "LogTypeMaintenanceNeeded";
		public const string LogTypeNotFound = "LogTypeNotFound";
		public const string LogTypeNote = "LogTypeNote";
		public const string LogTypePhotoTaken = "LogTypePhotoTaken";
		public const string LogTypePublish = "LogTypePublish";
		public const string LogTypeWillAttend = "LogTypeWillAttend";
		public const string LongDescriptionPostHtml = "LongDescriptionPostHtml";
		public const string LongDescriptionPreHtml = "LongDescriptionPreHtml";
		public const string Lost = "Lost";
		public const string MARK_VIA_BEARING_DISTANCE_BEARING = "MARK_VIA_BEARING_DISTANCE_BEARING";
		public const string MARK_VIA_BEARING_DISTANCE_BEARING_NO = "MARK_VIA_BEARING_DISTANCE_BEARING_NO";
		public const string MARK_VIA_BEARING_DISTANCE_CANCEL = "MARK_VIA_BEARING_DISTANCE_CANCEL";
		public const string MARK_VIA_BEARING_DISTANCE_DISTANCE = "MARK_VIA_BEARING_DISTANCE_DISTANCE";
		public const string MARK_VIA_BEARING_DISTANCE_LAT = "MARK_VIA_BEARING_DISTANCE_LAT";
		public const string MARK_VIA_BEARING_DISTANCE_LONG = "MARK_VIA_BEARING_DISTANCE_LONG";
		public const string MARK_VIA_BEARING_DISTANCE_OK = "MARK_VIA_BEARING_DISTANCE_OK";
		public const string MARK_VIA_BEARING_DISTANCE_POSITION = "MARK_VIA_BEARING_DISTANCE_POSITION";
		public const string MARK_VIA_BEARING_DISTANCE_TITLE = "MARK_VIA_BEARING_DISTANCE_TITLE";
		public const string Mag = "Mag";
		public const string MapDownloadFolder = "MapDownloadFolder";
		public const string MazeCache = "MazeCache";
		public const string MystTypeWording = "MystTypeWording";
		public const string MysteryCache = "MysteryCache";
		/// <summary>
		/// The same text "Name" is also held by SQLVar.Name and SQLVar.Column.Name. String
		/// equality, a switch on strings or a Hashtable key cannot tell these three members apart:
		/// a table keyed on one finds an entry stored under either of the others.
		/// </summary>
		public const string Name = "Name";
		public const string Newline = "Newline";
		public const string NewlineCrLf = "NewlineCrLf";
		public const string OpenBracket = "OpenBracket";
		public const string Owner = "Owner";
		public const string ParkingGS = "ParkingGS";
		public const string PathSeparator = "PathSeparator";
		public const string PercentSign = "PercentSign";
		public const string Placed = "Placed";
		public const string PleaseReportThisError = "PleaseReportThisError";
		public const string Plus = "Plus";
		public const string ProgramCacheListStart = "ProgramCacheListStart";
		public const string ProgramCacheNotAvailableError = "ProgramCacheNotAvailableError";
		public const string ProgramCacheNotFoundError = "ProgramCacheNotFoundError";
		public const string ProgramCacheRowEnd = "ProgramCacheRowEnd";
		public const string ProgramConversionErrorPart1 = "ProgramConversionErrorPart1";
		public const string ProgramDefaultId = "ProgramDefaultId";
		public const string ProgramDeletingAllData = "ProgramDeletingAllData";
		public const string ProgramDeletingCategories = "ProgramDeletingCategories";
		public const string ProgramDeletingSpoilers = "ProgramDeletingSpoilers";
		public const string ProgramDeletingSubdata = "ProgramDeletingSubdata";
		public const string ProgramDeletingTile = "ProgramDeletingTile";
		public const string ProgramDeletingTiles = "ProgramDeletingTiles";
		public const string ProgramDeletingUnusedMapTiles = "ProgramDeletingUnusedMapTiles";
		public const string ProgramEndQuote = "ProgramEndQuote";
		public const string ProgramError = "ProgramError";
		public const string ProgramErrorCacheHintsTruncated = "ProgramErrorCacheHintsTruncated";
		public const string ProgramErrorCacheNameTruncated = "ProgramErrorCacheNameTruncated";
		public const string ProgramErrorCacheShortDescriptionTruncated = "ProgramErrorCacheShortDescriptionTruncated";
		public const string ProgramErrorMessage = "ProgramErrorMessage";
		public const string ProgramErrorParsing = "ProgramErrorParsing";
		public const string ProgramErrorParsingLogs = "ProgramErrorParsingLogs";
		public const string ProgramErrorXml100 = "ProgramErrorXml100";
		public const string ProgramFileNotFound = "ProgramFileNotFound";
		public const string ProgramFooter = "ProgramFooter";
		public const string ProgramGettingCacheFromWeb = "ProgramGettingCacheFromWeb";
		public const string ProgramGettingCachePage = "ProgramGettingCachePage";
		public const string ProgramGettingList = "ProgramGettingList";
		public const string ProgramGettingMapTile = "ProgramGettingMapTile";
		public const string ProgramGettingMapTiles = "ProgramGettingMapTiles";
		public const string ProgramGettingSpoilers = "ProgramGettingSpoilers";
		public const string ProgramGettingSpoilersFromWeb = "ProgramGettingSpoilersFromWeb";
		public const string ProgramGettingTravelbugs = "ProgramGettingTravelbugs";
		public const string ProgramGettingTravelbugsFromWeb = "ProgramGettingTravelbugsFromWeb";
		public const string ProgramIdNextPage = "ProgramIdNextPage";
		public const string ProgramImporting = "ProgramImporting";
		public const string ProgramImportingCache = "ProgramImportingCache";
		public const string ProgramImportingCacheFile = "ProgramImportingCacheFile";
		public const string ProgramImportingCategory = "ProgramImportingCategory";
		public const string ProgramImportingSpoiler = "ProgramImportingSpoiler";
		public const string ProgramImportingTravelBug = "ProgramImportingTravelBug";
		/// <summary>
		/// ProgramImportingTravelBug and ProgramImportingTravelbug differ only in the case of one
		/// letter. Ordinal comparison keeps them apart and ordinal order places the upper-case B
		/// first. A case-insensitive comparison, or a dictionary built with
		/// StringComparer.OrdinalIgnoreCase, treats them as one key.
		/// </summary>
		public const string ProgramImportingTravelbug = "ProgramImportingTravelbug";
		public const string ProgramInvalidFileFormat = "ProgramInvalidFileFormat";
		public const string ProgramInvalidFileFormatPrefix = "ProgramInvalidFileFormatPrefix";
		public const string ProgramLatestLogsStart = "ProgramLatestLogsStart";
		public const string ProgramLocatingLogs = "ProgramLocatingLogs";
		public const string ProgramLogCount = "ProgramLogCount";
		public const string ProgramLookupPart2Start = "ProgramLookupPart2Start";
		public const string ProgramMapTileException = "ProgramMapTileException";
		public const string ProgramMapTileSizeInvalid = "ProgramMapTileSizeInvalid";
		public const string ProgramNameStart = "ProgramNameStart";
		public const string ProgramNoAttributeImage = "ProgramNoAttributeImage";
		public const string ProgramParsingCache = "ProgramParsingCache";
		public const string ProgramParsingWebPage = "ProgramParsingWebPage";
		public const string ProgramParsingXmlImport = "ProgramParsingXmlImport";
		public const string ProgramProblemDeletingTilePart1 = "ProgramProblemDeletingTilePart1";
		public const string ProgramProblemGettingLogsPart1 = "ProgramProblemGettingLogsPart1";
		public const string ProgramProblemGettingSpoilersPart1 = "ProgramProblemGettingSpoilersPart1";
		public const string ProgramProblemGettingTravelbugsPart1 = "ProgramProblemGettingTravelbugsPart1";
		public const string ProgramProblemReadingTilePart1 = "ProgramProblemReadingTilePart1";
		public const string ProgramProcessingCacheFor = "ProgramProcessingCacheFor";
		public const string ProgramProcessingCaches = "ProgramProcessingCaches";
		public const string ProgramReadingAttributes = "ProgramReadingAttributes";
		public const string ProgramReadingCachePage = "ProgramReadingCachePage";
		public const string ProgramReadingTile = "ProgramReadingTile";
		public const string ProgramReadingTileFolder = "ProgramReadingTileFolder";
		public const string ProgramReadingTiles = "ProgramReadingTiles";
		public const string ProgramReadingWaypoints = "ProgramReadingWaypoints";
		public const string ProgramRemovingUnusedMapTiles = "ProgramRemovingUnusedMapTiles";
		public const string ProgramRetrievingLogs = "ProgramRetrievingLogs";
		public const string ProgramRetrievingSpoilers = "ProgramRetrievingSpoilers";
		public const string ProgramRetrievingTravelbugs = "ProgramRetrievingTravelbugs";
		public const string ProgramRetrievingTravelbugsList = "ProgramRetrievingTravelbugsList";
		public const string ProgramSearchingWeb = "ProgramSearchingWeb";
		public const string ProgramSearchingWebForCaches = "ProgramSearchingWebForCaches";
		public const string ProgramSpoilerImageStart = "ProgramSpoilerImageStart";
		public const string ProgramWaypointTypeCompareStart = "ProgramWaypointTypeCompareStart";
		public const string ProgramWithAltTitleStart = "ProgramWithAltTitleStart";
		public const string PuzzleEnd = "PuzzleEnd";
		public const string PuzzleStart = "PuzzleStart";
		public const string QuestionGS = "QuestionGS";
		public const string Refresh = "Refresh";
		public const string RegExpAttributeIcon = "RegExpAttributeIcon";
		public const string RegExpCodeInFile = "RegExpCodeInFile";
		public const string RegExpFileNameClean = "RegExpFileNameClean";
		public const string Retrieved = "Retrieved";
		public const string Searching = "Searching";
		public const string Space = "Space";
		public const string SpanEnd = "SpanEnd";
		/// <summary>
		/// The Sql connective members are joined by plain concatenation and add no spaces of their
		/// own. For example, Strings.SqlWhere + Strings.SqlOpenBracket yields
		/// "SqlWhereSqlOpenBracket". Any spacing between joined pieces has to come from the pieces
		/// themselves.
		/// </summary>
		public const string SqlAnd = "SqlAnd";
		public const string SqlArchivedFalse = "SqlArchivedFalse";
		public const string SqlArchivedTrue = "SqlArchivedTrue";
		public const string SqlAvailableFalse = "SqlAvailableFalse";
		public const string SqlAvailableTrue = "SqlAvailableTrue";
		/// <summary>
		/// The members ending in Format contain no braces. Passed to string.Format, such a text
		/// comes back unchanged, because surplus arguments are ignored:
		/// string.Format(Strings.SqlCacheTypeFormat, 3) returns "SqlCacheTypeFormat" and the 3
		/// never appears.
		/// </summary>
		public const string SqlCacheCategoryFormat = "SqlCacheCategoryFormat";
		public const string SqlCacheDifficultyFormat = "SqlCacheDifficultyFormat";
		public const string SqlCacheLatLongFormat = "SqlCacheLatLongFormat";
		public const string SqlCacheTerrainFormat = "SqlCacheTerrainFormat";
		public const string SqlCacheTypeFormat = "SqlCacheTypeFormat";
		public const string SqlCloseBracket = "SqlCloseBracket";
		public const string SqlDeleteCacheCategories = "SqlDeleteCacheCategories";
		public const string SqlFilename = "SqlFilename";
		public const string SqlFinalLatLongFormat = "SqlFinalLatLongFormat";
		public const string SqlNameFormat = "SqlNameFormat";
		public const string SqlOpenBracket = "SqlOpenBracket";
		public const string SqlOr = "SqlOr";
		public const string SqlSelectCacheCount = "SqlSelectCacheCount";
		public const string SqlSelectCachesForTiles = "SqlSelectCachesForTiles";
		public const string SqlSelectCachesWithFinal = "SqlSelectCachesWithFinal";
		public const string SqlStatusIn = "SqlStatusIn";
		public const string SqlWhere = "SqlWhere";
		public const string StartGps = "StartGps";
		public const string StatusFound = "StatusFound";
		public const string StopGps = "StopGps";
		public const string TableCacheAttributes = "TableCacheAttributes";
		public const string TableCacheLogs = "TableCacheLogs";
		public const string TableCaches = "TableCaches";
		public const string Tracker = "Tracker";
		public const string TrackerCode = "TrackerCode";
		public const string TrailGS = "TrailGS";
		public const string TrashCache = "TrashCache";
		public const string TravelBugs = "TravelBugs";
		public const string TravelBugsInMemory = "TravelBugsInMemory";
		public const string UTC = "UTC";
		public const string UnexpectedError = "UnexpectedError";
		public const string UrlCache = "UrlCache";
		public const string UrlParam1 = "UrlParam1";
		public const string UrlParamLogCount = "UrlParamLogCount";
		public const string UrlSearchArgument = "UrlSearchArgument";
		public const string UrlSearchArgumentWpt = "UrlSearchArgumentWpt";
		public const string UrlSearchFound = "UrlSearchFound";
		public const string UrlSearchParamInherit = "UrlSearchParamInherit";
		public const string UrlSeparator = "UrlSeparator";
		public const string UrlSeparatorLonSearch = "UrlSeparatorLonSearch";
		public const string Waypoints = "Waypoints";
		public const string WherigoCache = "WherigoCache";
		public const string WptFinalType = "WptFinalType";
		public const string WptParkingType = "WptParkingType";
		public const string WptQuestionType = "WptQuestionType";
		public const string WptStageType = "WptStageType";
		public const string WptTrailHeadType = "WptTrailHeadType";
		public const string XmlAttributeArchived = "XmlAttributeArchived";
		public const string XmlAttributeAvailable = "XmlAttributeAvailable";
		public const string XmlAttributeCreator = "XmlAttributeCreator";
		public const string XmlAttributeEncoded = "XmlAttributeEncoded";
		public const string XmlAttributeHtml = "XmlAttributeHtml";
		public const string XmlAttributeId = "XmlAttributeId";
		public const string XmlAttributeLat = "XmlAttributeLat";
		public const string XmlAttributeLon = "XmlAttributeLon";
		public const string XmlAttributeStatus = "XmlAttributeStatus";
		public const string XmlAttributeVersion = "XmlAttributeVersion";
		public const string XmlAttributeXmlNsXsi = "XmlAttributeXmlNsXsi";
		public const string XmlAttributeXmlns = "XmlAttributeXmlns";
		public const string XmlAttributeXmlnsGroundspeak = "XmlAttributeXmlnsGroundspeak";
		public const string XmlAttributeXsiSchemaLocation = "XmlAttributeXsiSchemaLocation";
		public const string XmlAuthorPrefix = "XmlAuthorPrefix";
		public const string XmlAuthorSuffix = "XmlAuthorSuffix";
		public const string XmlBlankWaypointCmt = "XmlBlankWaypointCmt";
		public const string XmlBlankWaypointName = "XmlBlankWaypointName";
		public const string XmlCacheType = "XmlCacheType";
		public const string XmlDateFormat = "XmlDateFormat";
		public const string XmlDateTimeFormat = "XmlDateTimeFormat";
		public const string XmlDohForNextWebPage = "XmlDohForNextWebPage";
		public const string XmlElementAuthor = "XmlElementAuthor";
		public const string XmlElementCache = "XmlElementCache";
		public const string XmlElementCmt = "XmlElementCmt";
		public const string XmlElementComment = "XmlElementComment";
		public const string XmlElementContainer = "XmlElementContainer";
		public const string XmlElementCoordinate = "XmlElementCoordinate";
		public const string XmlElementDescription = "XmlElementDescription";
		public const string XmlElementDifficulty = "XmlElementDifficulty";
		public const string XmlElementEmail = "XmlElementEmail";
		public const string XmlElementEncodedHints = "XmlElementEncodedHints";
		public const string XmlElementExtensionLookup = "XmlElementExtensionLookup";
		public const string XmlElementExtensionPrefix = "XmlElementExtensionPrefix";
		public const string XmlElementExtensionWpt = "XmlElementExtensionWpt";
		public const string XmlElementExtensions = "XmlElementExtensions";
		public const string XmlElementFinder = "XmlElementFinder";
		public const string XmlElementGeocache = "XmlElementGeocache";
		public const string XmlElementGpx = "XmlElementGpx";
		public const string XmlElementGroundspeakCache = "XmlElementGroundspeakCache";
		public const string XmlElementHints = "XmlElementHints";
		public const string XmlElementKeywords = "XmlElementKeywords";
		public const string XmlElementLocation = "XmlElementLocation";
		public const string XmlElementLog = "XmlElementLog";
		public const string XmlElementLogDate = "XmlElementLogDate";
		public const string XmlElementLogs = "XmlElementLogs";
		public const string XmlElementLongDescription = "XmlElementLongDescription";
		public const string XmlElementLongDescriptionAlt = "XmlElementLongDescriptionAlt";
		public const string XmlElementName = "XmlElementName";
		public const string XmlElementOwner = "XmlElementOwner";
		public const string XmlElementPlacedBy = "XmlElementPlacedBy";
		public const string XmlElementShortDescription = "XmlElementShortDescription";
		public const string XmlElementShortDescriptionAlt = "XmlElementShortDescriptionAlt";
		public const string XmlElementSym = "XmlElementSym";
		public const string XmlElementTerrain = "XmlElementTerrain";
		public const string XmlElementText = "XmlElementText";
		public const string XmlElementTime = "XmlElementTime";
		public const string XmlElementTravelBugs = "XmlElementTravelBugs";
		public const string XmlElementType = "XmlElementType";
		public const string XmlElementUrl = "XmlElementUrl";
		public const string XmlElementUrlName = "XmlElementUrlName";
		public const string XmlElementWaypoint = "XmlElementWaypoint";
		public const string XmlExtensionPrefix = "XmlExtensionPrefix";
		public const string XmlFormatBy = "XmlFormatBy";
		public const string XmlFormatError = "XmlFormatError";
		public const string XmlFormatPlacedBy = "XmlFormatPlacedBy";
		public const string XmlGpxTag = "XmlGpxTag";
		public const string XmlKeywords = "XmlKeywords";
		public const string XmlLatLongFormat = "XmlLatLongFormat";
		public const string XmlNamespaceGroundspeak = "XmlNamespaceGroundspeak";
		public const string XmlNamespaceGroundspeakUrl = "XmlNamespaceGroundspeakUrl";
		public const string XmlNamespaceSchemaInstance = "XmlNamespaceSchemaInstance";
		public const string XmlNamespaceTopografix = "XmlNamespaceTopografix";
		public const string XmlNamespaceTopografixUrl = "XmlNamespaceTopografixUrl";
		public const string XmlPrefixGroundspeak = "XmlPrefixGroundspeak";
		public const string XmlProgramEmail = "XmlProgramEmail";
		public const string XmlProgramUrl = "XmlProgramUrl";
		public const string XmlProgramWebsite = "XmlProgramWebsite";
		public const string XmlSchemaLocation = "XmlSchemaLocation";
		public const string XmlTrue = "XmlTrue";
		public const string XmlTrueLowerCase = "XmlTrueLowerCase";
		public const string XmlTypeFound = "XmlTypeFound";
		public const string XmlTypeGeocachePrefix = "XmlTypeGeocachePrefix";
		public const string XmlVersionGpx = "XmlVersionGpx";
		public const string XmlWaypointPrefixFormat = "XmlWaypointPrefixFormat";
		public const string XmlWaypointSymbol = "XmlWaypointSymbol";
		public const string XmlWaypointType = "XmlWaypointType";
		/// <summary>
		/// degrees is a prefix of degrees1, so StartsWith(Strings.degrees) is true for both.
		/// Neither equals DegreeChar or HtmlDegree, which are separate members with their own
		/// values.
		/// </summary>
		public const string degrees = "degrees";
		public const string degrees1 = "degrees1";
		public const string ft = "ft";
		public const string kph = "kph";
		public const string kts = "kts";
		public const string meters = "meters";
		public const string mph = "mph";
	}

	/// <summary>
	/// Mixes const strings with one method, Get. A const is copied into callers at compile time,
	/// while Get runs on each call. Members are in ordinal order, Get included, which is why Get
	/// sits just before the GetString_ members and why the lower-case lLog, lNotFound and m members
	/// come after Unlisted and VTF.
	/// </summary>
	internal static class Resources
	{
		public const string AllValues = "AllValues";
		public const string Button_Blue32 = "Button_Blue32";
		public const string Button_Gray32 = "Button_Gray32";
		public const string CWSpoilerSeparator = "CWSpoilerSeparator";
		public const string Exc_FinalWaypointException = "Exc_FinalWaypointException";
		public const string Frm_Waypoint_CacheCombo = "Frm_Waypoint_CacheCombo";
		public const string Frm_Waypoint_MissingInput = "Frm_Waypoint_MissingInput";
		public const string Frm_Waypoint_Notes_ContextMenu = "Frm_Waypoint_Notes_ContextMenu";
		public const string Frm_Waypoint_Notes_ErrorSetValue = "Frm_Waypoint_Notes_ErrorSetValue";
		public const string Frm_Waypoint_Notes_Menu_SetLatitude = "Frm_Waypoint_Notes_Menu_SetLatitude";
		public const string Frm_Waypoint_Notes_Menu_SetLongitude = "Frm_Waypoint_Notes_Menu_SetLongitude";
		public const string Frm_Waypoint_Notes_Menu_SetVariable = "Frm_Waypoint_Notes_Menu_SetVariable";
		public const string Frm_Waypoint_ParkingCombo = "Frm_Waypoint_ParkingCombo";
		public const string Frm_Waypoint_PuzzleCombo = "Frm_Waypoint_PuzzleCombo";
		public const string Frm_Waypoint_ReferenceCombo = "Frm_Waypoint_ReferenceCombo";
		public const string Frm_Waypoint_ReferenceStageCombo = "Frm_Waypoint_ReferenceStageCombo";
		public const string Frm_Waypoint_UserCombo = "Frm_Waypoint_UserCombo";
		/// <summary>
		/// Get does no lookup and returns the reference it was given. Get(Resources.GetString_OK)
		/// returns "GetString_OK", Get(null) returns null, and an unknown name comes back unchanged
		/// rather than failing. A caller never gets an exception or an empty string from it unless
		/// it passed one in.
		/// </summary>
		public static string Get(string name) { return name; }
		public const string GetString_Active = "GetString_Active";
		public const string GetString_Cancel = "GetString_Cancel";
		public const string GetString_Default = "GetString_Default";
		public const string GetString_EditDestination = "GetString_EditDestination";
		public const string GetString_Favourite = "GetString_Favourite";
		public const string GetString_Name = "GetString_Name";
		public const string GetString_OK = "GetString_OK";
		public const string Unlisted = "Unlisted";
		public const string VTF = "VTF";
		/// <summary>
		/// Members with a trailing digit, such as lLogTypeFind1 and lLogTypeFind2 or
		/// lLogWarning1Cache1 and lLogWarning1Cache2, are separate constants. No array or loop here
		/// indexes them by that digit, so each must be named in full where it is used.
		/// </summary>
		public const string lLogASTR = "lLogASTR";
		public const string lLogBrariraPlug = "lLogBrariraPlug";
		public const string lLogButtonField = "lLogButtonField";
		public const string lLogButtonSave = "lLogButtonSave";
		public const string lLogCodeParam = "lLogCodeParam";
		public const string lLogConfirmButton = "lLogConfirmButton";
		public const string lLogConfirmButtonField = "lLogConfirmButtonField";
		public const string lLogContentType = "lLogContentType";
		public const string lLogDateAttr = "lLogDateAttr";
		public const string lLogDateField = "lLogDateField";
		public const string lLogDateFormat = "lLogDateFormat";
		public const string lLogDayField = "lLogDayField";
		public const string lLogFinderAttr = "lLogFinderAttr";
		public const string lLogFormStop = "lLogFormStop";
		public const string lLogGSpkIdAttr = "lLogGSpkIdAttr";
		public const string lLogGuidParam = "lLogGuidParam";
		public const string lLogHtml = "lLogHtml";
		public const string lLogMonthField = "lLogMonthField";
		public const string lLogNameSpace = "lLogNameSpace";
		public const string lLogPlacedTravelBugsStart = "lLogPlacedTravelBugsStart";
		public const string lLogPlacedTravelBugsStop = "lLogPlacedTravelBugsStop";
		public const string lLogPostMethod = "lLogPostMethod";
		public const string lLogPublish = "lLogPublish";
		public const string lLogRequestHeader = "lLogRequestHeader";
		public const string lLogRowStart = "lLogRowStart";
		public const string lLogSmileyFace = "lLogSmileyFace";
		public const string lLogSpace = "lLogSpace";
		public const string lLogTBCache1 = "lLogTBCache1";
		public const string lLogTBCache2 = "lLogTBCache2";
		public const string lLogTBDiscoveredValue = "lLogTBDiscoveredValue";
		public const string lLogTBPlaceValue = "lLogTBPlaceValue";
		public const string lLogTBsListStart = "lLogTBsListStart";
		public const string lLogTextAttr = "lLogTextAttr";
		public const string lLogTextField = "lLogTextField";
		public const string lLogTrackableActionsField = "lLogTrackableActionsField";
		public const string lLogTrackableActionsStart = "lLogTrackableActionsStart";
		public const string lLogTrackableCodeStart = "lLogTrackableCodeStart";
		public const string lLogTrackableIdStart = "lLogTrackableIdStart";
		public const string lLogTrackableIdStop = "lLogTrackableIdStop";
		public const string lLogTravelBugSep = "lLogTravelBugSep";
		public const string lLogTravelBugsStart = "lLogTravelBugsStart";
		public const string lLogTravelBugsStop = "lLogTravelBugsStop";
		public const string lLogTypeArchive1 = "lLogTypeArchive1";
		public const string lLogTypeAttr = "lLogTypeAttr";
		public const string lLogTypeDNF1 = "lLogTypeDNF1";
		public const string lLogTypeDNF2 = "lLogTypeDNF2";
		public const string lLogTypeDisable = "lLogTypeDisable";
		public const string lLogTypeEnable = "lLogTypeEnable";
		public const string lLogTypeField = "lLogTypeField";
		public const string lLogTypeFind1 = "lLogTypeFind1";
		public const string lLogTypeFind2 = "lLogTypeFind2";
		public const string lLogTypeMaint1 = "lLogTypeMaint1";
		public const string lLogTypeMaint2 = "lLogTypeMaint2";
		public const string lLogTypeNote = "lLogTypeNote";
		public const string lLogTypeUpdate1 = "lLogTypeUpdate1";
		public const string lLogUserLink = "lLogUserLink";
		public const string lLogVisitAttr = "lLogVisitAttr";
		public const string lLogWarning1Cache1 = "lLogWarning1Cache1";
		public const string lLogWarning1Cache2 = "lLogWarning1Cache2";
		public const string lLogWarning2 = "lLogWarning2";
		public const string lLogWarning3 = "lLogWarning3";
		public const string lLogYearField = "lLogYearField";
		public const string lNotFoundSettings = "lNotFoundSettings";
		public const string lNotFoundWithId = "lNotFoundWithId";
		public const string mCWName = "mCWName";
		public const string mCacheLog = "mCacheLog";
		public const string mDiscovered = "mDiscovered";
		public const string mFinder = "mFinder";
		public const string mPlaced = "mPlaced";
	}

	/// <summary>
	/// Mixes parameterless methods with const strings. CachesSelect, CachesInsert and the other
	/// methods run on each call, while the Column and Param constants are copied into callers at
	/// compile time. Members are in ordinal order across both kinds, so a method's place in the
	/// list shows nothing about its kind; the parentheses at each use do.
	/// </summary>
	internal static class Queries
	{
		/// <summary>
		/// Takes no arguments and returns one fixed literal. Every call gives equal text, and
		/// because C# interns string literals it is the same instance each time. Caching the result
		/// or calling again makes no difference.
		/// </summary>
		public static string CacheAttributesDelete() { return "CacheAttributesDelete"; }
		public static string CacheLogsDelete() { return "CacheLogsDelete"; }
		public static string CachesDelete() { return "CachesDelete"; }
		public static string CachesInsert() { return "CachesInsert"; }
		public static string CachesSelect() { return "CachesSelect"; }
		public static string CachesSelectForRead() { return "CachesSelectForRead"; }
		public static string CachesUpdate() { return "CachesUpdate"; }
		/// <summary>
		/// There are 26 Column members and 32 Param members. Only ColumnCacheTypeId lacks a Param
		/// member of the same suffix. Only ParamCacheId, ParamCacheType, ParamKeepUnsent,
		/// ParamMaxLat, ParamMaxLong, ParamMinLat and ParamMinLong lack a Column member of the same
		/// suffix. A pairing by suffix holds only for the remaining 25.
		/// </summary>
		public const string ColumnArchived = "ColumnArchived";
		public const string ColumnAvailable = "ColumnAvailable";
		public const string ColumnCacheCategoryId = "ColumnCacheCategoryId";
		public const string ColumnCacheTypeId = "ColumnCacheTypeId";
		public const string ColumnCode = "ColumnCode";
		public const string ColumnComments = "ColumnComments";
		public const string ColumnDateHidden = "ColumnDateHidden";
		public const string ColumnDateRefreshed = "ColumnDateRefreshed";
		public const string ColumnDateStatusChanged = "ColumnDateStatusChanged";
		public const string ColumnDifficulty = "ColumnDifficulty";
		public const string ColumnFinalLatitude = "ColumnFinalLatitude";
		public const string ColumnFinalLongitude = "ColumnFinalLongitude";
		public const string ColumnGroundspeakId = "ColumnGroundspeakId";
		public const string ColumnGuid = "ColumnGuid";
		public const string ColumnHints = "ColumnHints";
		public const string ColumnId = "ColumnId";
		public const string ColumnIsMine = "ColumnIsMine";
		public const string ColumnLatitude = "ColumnLatitude";
		public const string ColumnLongDescription = "ColumnLongDescription";
		public const string ColumnLongitude = "ColumnLongitude";
		public const string ColumnName = "ColumnName";
		public const string ColumnOwner = "ColumnOwner";
		public const string ColumnShortDescription = "ColumnShortDescription";
		public const string ColumnSizeId = "ColumnSizeId";
		public const string ColumnStatus = "ColumnStatus";
		public const string ColumnTerrain = "ColumnTerrain";
		/// <summary>
		/// If one of these is given to Data.AddParameter as its name, that method sets
		/// ParameterName to it exactly as given, with no prefix added. It also turns a null value
		/// into DBNull.Value, so a parameter never reaches the command holding a null reference.
		/// </summary>
		public const string ParamArchived = "ParamArchived";
		public const string ParamAvailable = "ParamAvailable";
		public const string ParamCacheCategoryId = "ParamCacheCategoryId";
		public const string ParamCacheId = "ParamCacheId";
		public const string ParamCacheType = "ParamCacheType";
		public const string ParamCode = "ParamCode";
		public const string ParamComments = "ParamComments";
		public const string ParamDateHidden = "ParamDateHidden";
		public const string ParamDateRefreshed = "ParamDateRefreshed";
		public const string ParamDateStatusChanged = "ParamDateStatusChanged";
		public const string ParamDifficulty = "ParamDifficulty";
		public const string ParamFinalLatitude = "ParamFinalLatitude";
		public const string ParamFinalLongitude = "ParamFinalLongitude";
		public const string ParamGroundspeakId = "ParamGroundspeakId";
		public const string ParamGuid = "ParamGuid";
		public const string ParamHints = "ParamHints";
		public const string ParamId = "ParamId";
		public const string ParamIsMine = "ParamIsMine";
		public const string ParamKeepUnsent = "ParamKeepUnsent";
		public const string ParamLatitude = "ParamLatitude";
		public const string ParamLongDescription = "ParamLongDescription";
		public const string ParamLongitude = "ParamLongitude";
		public const string ParamMaxLat = "ParamMaxLat";
		public const string ParamMaxLong = "ParamMaxLong";
		public const string ParamMinLat = "ParamMinLat";
		public const string ParamMinLong = "ParamMinLong";
		public const string ParamName = "ParamName";
		public const string ParamOwner = "ParamOwner";
		public const string ParamShortDescription = "ParamShortDescription";
		public const string ParamSizeId = "ParamSizeId";
		public const string ParamStatus = "ParamStatus";
		public const string ParamTerrain = "ParamTerrain";
		/// <summary>
		/// Data.ExecuteSPReader and ExecuteSPNonQuery rethrow SqlCeException as
		/// DataWarningException, keeping the message and the original as the inner exception. A
		/// command whose text comes from one of these methods and fails there reaches its caller as
		/// that type.
		/// </summary>
		public static string WaypointsDelete() { return "WaypointsDelete"; }
	}

	/// <summary>
	/// Entries for waypoints, favourite locations and travel bug logs are methods, while the
	/// CacheLog, Configuration, DatabaseVersion and Param entries are consts. A use therefore needs
	/// parentheses for the first kind and none for the second, as in SQL.AddWaypoint() beside
	/// SQL.CacheLogInsert. Writing one form for the other does not compile, so a mix-up shows at
	/// build time.
	/// </summary>
	internal static class SQL
	{
		public static string AddTravelBugLog() { return "AddTravelBugLog"; }
		public static string AddWaypoint() { return "AddWaypoint"; }
		public const string ByParam = "ByParam";
		public const string CacheIdParam = "CacheIdParam";
		public const string CacheLogCacheLog = "CacheLogCacheLog";
		public const string CacheLogCacheLogs = "CacheLogCacheLogs";
		public const string CacheLogDelete = "CacheLogDelete";
		public const string CacheLogInsert = "CacheLogInsert";
		public const string CacheLogUpdate = "CacheLogUpdate";
		public const string ConfigurationConfigurations = "ConfigurationConfigurations";
		public const string ConfigurationSave = "ConfigurationSave";
		public static string CreateFavouriteLocation() { return "CreateFavouriteLocation"; }
		/// <summary>
		/// The three DatabaseVersion members are listed ordinally as Build, Major, Minor. A version
		/// read through them has to be put together by name, not by their order here, to get the
		/// major, minor, build sequence.
		/// </summary>
		public const string DatabaseVersionBuildField = "DatabaseVersionBuildField";
		public const string DatabaseVersionMajorField = "DatabaseVersionMajorField";
		public const string DatabaseVersionMinorField = "DatabaseVersionMinorField";
		public const string DateParam = "DateParam";
		public static string DeleteFavouriteLocation() { return "DeleteFavouriteLocation"; }
		public static string DeleteTravelBugLog() { return "DeleteTravelBugLog"; }
		public static string DeleteWaypoint() { return "DeleteWaypoint"; }
		/// <summary>
		/// DeviceOwnerNameField with DeviceOwnerNameParam, and VerificationCodeField with
		/// VerificationCodeParam, are the two Field and Param pairs with the same stem. Their
		/// values differ, so one of a pair can't be used where the other is expected without
		/// changing the text that results.
		/// </summary>
		public const string DeviceOwnerNameField = "DeviceOwnerNameField";
		public const string DeviceOwnerNameParam = "DeviceOwnerNameParam";
		public static string GetFavouriteLocation() { return "GetFavouriteLocation"; }
		public static string GetFavouriteLocations() { return "GetFavouriteLocations"; }
		public static string GetTravelBugLogs() { return "GetTravelBugLogs"; }
		public static string GetWaypoints() { return "GetWaypoints"; }
		public const string GroundspeakIdParam = "GroundspeakIdParam";
		public const string GuidParam = "GuidParam";
		public const string IdParam = "IdParam";
		public static string LoadTravelBugLog() { return "LoadTravelBugLog"; }
		public static string LoadWaypoint() { return "LoadWaypoint"; }
		public const string NotesParam = "NotesParam";
		public const string SendRequiredParam = "SendRequiredParam";
		public static string SetDefaultFavouriteLocation() { return "SetDefaultFavouriteLocation"; }
		public const string TypeParam = "TypeParam";
		public static string UpdateFavouriteLocation() { return "UpdateFavouriteLocation"; }
		public static string UpdateTravelBugLog() { return "UpdateTravelBugLog"; }
		public static string UpdateWaypoint() { return "UpdateWaypoint"; }
		public const string VerificationCodeField = "VerificationCodeField";
		public const string VerificationCodeParam = "VerificationCodeParam";
	}

	/// <summary>
	/// The top-level Active, Default, Id and Name hold the same text as the like-named members of
	/// the nested Column class. SQLVar.Active == SQLVar.Column.Active is true, so swapping one for
	/// the other changes nothing at run time. The nested classes give dotted paths such as
	/// SQLVar.Error.Text.RecordNotFound.
	/// </summary>
	internal static class SQLVar
	{
		public const string Active = "Active";
		public const string Default = "Default";
		public const string Id = "Id";
		public const string Name = "Name";
		public const string TableActive = "TableActive";
		public const string WithInActive = "WithInActive";
		/// <summary>
		/// Column's Latitude and Longitude equal Telemetry's Latitude and Longitude in value. A
		/// lookup keyed on these strings can't tell a column entry from a telemetry entry.
		/// </summary>
		public static class Column
		{
			public const string Active = "Active";
			public const string Default = "Default";
			public const string Id = "Id";
			public const string Latitude = "Latitude";
			public const string Longitude = "Longitude";
			public const string Name = "Name";
		}
		/// <summary>
		/// Only two members, both equal in text to the matching Column members. Code that has to
		/// keep the two sources apart must keep them in separate collections, not under separate
		/// keys of one.
		/// </summary>
		public static class Telemetry
		{
			public const string Latitude = "Latitude";
			public const string Longitude = "Longitude";
		}
		public static class Error
		{
			public static class Text
			{
				/// <summary>
				/// The only member of the Error.Text path. Comparing a message against
				/// SQLVar.Error.Text.RecordNotFound, rather than a retyped literal, keeps every
				/// such test tied to this one value.
				/// </summary>
				public const string RecordNotFound = "RecordNotFound";
			}
		}
	}

	/// <summary>
	/// Eleven members: three DELETE, two each of INSERT, LOAD, SELECT and UPDATE. In ordinal order
	/// the CACHECATEGORY entries come before the CACHE_ATTRIBUTE ones, because 'C' sorts before
	/// '_'. DELETE_CACHECATEGORY is a prefix of DELETE_CACHECATEGORY_SUBCATEGORYS, so only an
	/// equality test separates those two.
	/// </summary>
	internal static class Command
	{
		public const string DELETE_CACHECATEGORY = "DELETE_CACHECATEGORY";
		public const string DELETE_CACHECATEGORY_SUBCATEGORYS = "DELETE_CACHECATEGORY_SUBCATEGORYS";
		public const string DELETE_CACHE_ATTRIBUTE = "DELETE_CACHE_ATTRIBUTE";
		public const string INSERT_CACHECATEGORY = "INSERT_CACHECATEGORY";
		public const string INSERT_CACHE_ATTRIBUTE = "INSERT_CACHE_ATTRIBUTE";
		public const string LOAD_CACHECATEGORY = "LOAD_CACHECATEGORY";
		public const string LOAD_CACHE_ATTRIBUTE = "LOAD_CACHE_ATTRIBUTE";
		public const string SELECT_CACHECATEGORY_ALL = "SELECT_CACHECATEGORY_ALL";
		public const string SELECT_CACHE_ATTRIBUTES_ALL = "SELECT_CACHE_ATTRIBUTES_ALL";
		public const string UPDATE_CACHECATEGORY = "UPDATE_CACHECATEGORY";
		public const string UPDATE_CACHE_ATTRIBUTE = "UPDATE_CACHE_ATTRIBUTE";
	}

	/// <summary>
	/// PUZZLE_START and PUZZLE_END are not equal to Strings.PuzzleStart and Strings.PuzzleEnd, even
	/// when case is ignored, because of the underscore. Text marked with one pair is not found by
	/// searching for the other.
	/// </summary>
	internal static class Constants
	{
		public const string PUZZLE_END = "PUZZLE_END";
		public const string PUZZLE_START = "PUZZLE_START";
	}

	/// <summary>
	/// Guid here and Queries.ColumnGuid, Queries.ParamGuid and SQL.GuidParam are four different
	/// texts. Each use site has to take the member whose value it expects, as none can stand in for
	/// another.
	/// </summary>
	internal static class FieldNames
	{
		public const string GroundspeakId = "GroundspeakId";
		public const string Guid = "Guid";
	}

	internal static class Language
	{
		/// <summary>
		/// Returns the reference it was given, with no lookup. GetString(Strings.Add) gives "Add"
		/// and GetString(null) gives null. It behaves exactly like Resources.Get, so either call
		/// gives the same result for the same argument.
		/// </summary>
		public static string GetString(string name) { return name; }
	}

	/// <summary>
	/// The lookup lists for the type and status choices: one row (Id, Description) for each member
	/// of the enum, whose name stands for its hidden description.
	/// </summary>
	internal static class Lookups
	{
		/// <summary>
		/// Builds a new DataSet on every call, with no caching. Each caller gets its own copy and
		/// can change or bind it without affecting anyone else's.
		/// </summary>
		public static DataSet GetCacheTypeDS()
		{
			// The single table is named after the enum type, so it can be read back as
			// Tables["CacheType"] or as Tables[0].
			return GetEnumDS(typeof(CacheType));
		}

		/// <summary>
		/// Rows come from the CacheStatus enum, so this list offers exactly CacheStatus's members
		/// in the same Id and Description form as the cache type list.
		/// </summary>
		public static DataSet GetCacheLogStatusDS()
		{
			return GetEnumDS(typeof(CacheStatus));
		}

		/// <summary>
		/// Turns any enum into a one-table DataSet with an int Id and a string Description per
		/// member. The two public methods above differ only in the type they pass in.
		/// </summary>
		private static DataSet GetEnumDS(Type type)
		{
			// type.Name is the simple name without the namespace. For a nested enum it is still
			// only the inner name, so two enums with the same simple name would give tables of the
			// same name.
			DataTable table = new DataTable(type.Name);
			// Code that reads the rows or binds a list control to them has to use these exact
			// column names, Id and Description, as no other columns exist.
			table.Columns.Add("Id", typeof(int));
			table.Columns.Add("Description", typeof(string));
			// Enum.GetValues returns values sorted by their unsigned magnitude, not in declaration
			// order, and includes an aliased value once per member. For an enum declared B = 2, A
			// = 1 the rows are (1, "A") then (2, "B"). The (int) cast unboxes the value, so it
			// needs an int-based enum; any other underlying type throws InvalidCastException.
			foreach (object value in Enum.GetValues(type))
				table.Rows.Add((int)value, value.ToString());
			// A DataSet created with no name is called NewDataSet. A DataTable can belong to only
			// one DataSet, which holds here because the table was created a few lines above and
			// added nowhere else.
			DataSet dataSet = new DataSet();
			dataSet.Tables.Add(table);
			// The caller owns the returned set. Nothing here keeps a reference to it, so disposing
			// or changing it later has no effect on the next call.
			return dataSet;
		}
	}
}
