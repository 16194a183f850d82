/*
 * Defines plain data classes that XmlSerializer turns into XML elements and reads back, all in the
 * one XML namespace set by the XmlType attribute on each class. Request shapes such as the five
 * Find*Specification classes, MapSpecification and GetInfoOptions nest FindFilter, FindOptions,
 * MapOptions and their parts, and result shapes nest RouteItinerary, Segment and Direction. Every
 * class is private fields behind get/set properties with no checks, so whatever a caller assigns
 * is what gets written. Where a constructor assigns a field, a DefaultValue attribute holds the
 * same value, so an untouched member is left out of the XML and the constructor restores it on
 * reading.
 */
namespace Ixrinex.GeoScout.MapPoint {
    /// <summary>
    /// Holds five double weights, one per road category, all starting at 0.5. Each DefaultValue
    /// matches the constructor, so a new instance serializes as an empty element. Setting Highways
    /// to 0.8 and leaving the rest writes only a Highways child with 0.8. The setters accept any
    /// double, so callers must keep any range the receiver expects. DebuggerStepThrough, here and
    /// on every class, makes the debugger step over these property bodies. DesignerCategory("code")
    /// makes the designer open the class as code.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://s.mappoint.net/mappoint-30/")]
    public class PreferredRoadTypes {
        
        /// <summary>
        /// Private backing store for Highways. XmlSerializer ignores private fields and sees only
        /// the public property, and the other four weights work the same way.
        /// </summary>
        private double highwaysField;
        
        private double majorRoadsField;
        
        private double minorRoadsField;
        
        private double tollRoadsField;
        
        private double ferriesField;
        
        /// <summary>
        /// Gives every weight the same 0.5 its DefaultValue names. If the two differed, a message
        /// missing an element would read back the constructor value, while writing would compare
        /// against the attribute value, and a round trip would change the data.
        /// </summary>
        public PreferredRoadTypes() {
            this.highwaysField = 0.5D;
            this.majorRoadsField = 0.5D;
            this.minorRoadsField = 0.5D;
            this.tollRoadsField = 0.5D;
            this.ferriesField = 0.5D;
        }
        
        /// <summary>
        /// XmlSerializer omits Highways when it equals 0.5 exactly. An explicit 0.5 and an
        /// untouched instance therefore produce the same XML.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute(0.5D)]
        public double Highways {
            get {
                return this.highwaysField;
            }
            set {
                this.highwaysField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(0.5D)]
        public double MajorRoads {
            get {
                return this.majorRoadsField;
            }
            set {
                this.majorRoadsField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(0.5D)]
        public double MinorRoads {
            get {
                return this.minorRoadsField;
            }
            set {
                this.minorRoadsField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(0.5D)]
        public double TollRoads {
            get {
                return this.tollRoadsField;
            }
            set {
                this.tollRoadsField = value;
            }
        }
        
        /// <summary>
        /// Ferries follows the same rule as the other weights: it is written only when it differs
        /// from 0.5.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute(0.5D)]
        public double Ferries {
            get {
                return this.ferriesField;
            }
            set {
                this.ferriesField = value;
            }
        }
    }

    /// <summary>
    /// Top of a route result. It holds the whole trip's totals plus an ordered Segment array, and
    /// each Segment carries its own totals and Direction steps in the same shape. No code here
    /// checks that segment values add up to these totals; each level is stored independently.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://s.mappoint.net/mappoint-30/")]
    public class RouteItinerary {
        
        /// <summary>
        /// Stays null when the element is absent from the XML. Code reading a deserialized
        /// itinerary checks for null before iterating.
        /// </summary>
        private Segment[] segmentsField;
        
        /// <summary>
        /// TripTime and DrivingTime are separate long values with no relation kept between them.
        /// Both stay 0 when missing from the XML.
        /// </summary>
        private long tripTimeField;
        
        private long drivingTimeField;
        
        /// <summary>
        /// Has no DefaultValue, so it is written even when 0.
        /// </summary>
        private double distanceField;
        
        /// <summary>
        /// The same MapViewRepresentations type is used by RouteItinerary, Segment, Direction and
        /// MapImage, so the same view-handling code applies at each level.
        /// </summary>
        private MapViewRepresentations viewField;
        
        /// <summary>
        /// The getter returns the stored array itself, not a copy. Changing an element through it
        /// changes this itinerary.
        /// </summary>
        public Segment[] Segments {
            get {
                return this.segmentsField;
            }
            set {
                this.segmentsField = value;
            }
        }
        
        public long TripTime {
            get {
                return this.tripTimeField;
            }
            set {
                this.tripTimeField = value;
            }
        }
        
        public long DrivingTime {
            get {
                return this.drivingTimeField;
            }
            set {
                this.drivingTimeField = value;
            }
        }
        
        public double Distance {
            get {
                return this.distanceField;
            }
            set {
                this.distanceField = value;
            }
        }
        
        public MapViewRepresentations View {
            get {
                return this.viewField;
            }
            set {
                this.viewField = value;
            }
        }
    }
    
    /// <summary>
    /// Pairs one Waypoint with an array of Direction. It also carries TripTime, DrivingTime,
    /// Distance and View, the same totals shape RouteItinerary uses. All reference members start
    /// null and all numbers start at 0.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://s.mappoint.net/mappoint-30/")]
    public class Segment {
        
        private Waypoint waypointField;
        
        /// <summary>
        /// XmlSerializer writes and reads array items in index order. The order of steps in the XML
        /// is therefore the order of this array.
        /// </summary>
        private Direction[] directionsField;
        
        private long tripTimeField;
        
        private long drivingTimeField;
        
        private double distanceField;
        
        private MapViewRepresentations viewField;
        
        public Waypoint Waypoint {
            get {
                return this.waypointField;
            }
            set {
                this.waypointField = value;
            }
        }
        
        public Direction[] Directions {
            get {
                return this.directionsField;
            }
            set {
                this.directionsField = value;
            }
        }
        
        /// <summary>
        /// Has no DefaultValue, so 0 is written when the value was never set.
        /// </summary>
        public long TripTime {
            get {
                return this.tripTimeField;
            }
            set {
                this.tripTimeField = value;
            }
        }
        
        public long DrivingTime {
            get {
                return this.drivingTimeField;
            }
            set {
                this.drivingTimeField = value;
            }
        }
        
        public double Distance {
            get {
                return this.distanceField;
            }
            set {
                this.distanceField = value;
            }
        }
        
        public MapViewRepresentations View {
            get {
                return this.viewField;
            }
            set {
                this.viewField = value;
            }
        }
    }
    
    /// <summary>
    /// One entry of Segment.Directions: a LatLong position, two enum classifications, two float
    /// bearings, a long duration, a double distance, three text fields and an int ID. Reference
    /// members start null and value members start at 0. None has a DefaultValue, so every value
    /// member is written even when it is 0.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://s.mappoint.net/mappoint-30/")]
    public class Direction {
        
        /// <summary>
        /// Starts null. XmlSerializer leaves out a null reference, so a Direction without a
        /// position writes no LatLong element.
        /// </summary>
        private LatLong latLongField;
        
        private DirectionType directionTypeField;
        
        private DirectionAction actionField;
        
        /// <summary>
        /// Both bearings are float while distances here are double. Neither bearing is converted or
        /// normalized by this class.
        /// </summary>
        private float bearingOutOfTurnField;
        
        private float bearingIntoTurnField;
        
        private long durationField;
        
        private double distanceField;
        
        /// <summary>
        /// Towards, Instruction and FormattedInstruction are independent strings that are not
        /// derived from one another. Any that is null is left out of the output.
        /// </summary>
        private string towardsField;
        
        private string instructionField;

        private string formattedInstructionField;
        
        /// <summary>
        /// Defaults to 0 and is always written. The XML alone cannot tell an unset ID from an ID of
        /// 0.
        /// </summary>
        private int idField;

        private MapViewRepresentations viewField;
        
        public LatLong LatLong {
            get {
                return this.latLongField;
            }
            set {
                this.latLongField = value;
            }
        }
        
        public DirectionType DirectionType {
            get {
                return this.directionTypeField;
            }
            set {
                this.directionTypeField = value;
            }
        }
        
        public DirectionAction Action {
            get {
                return this.actionField;
            }
            set {
                this.actionField = value;
            }
        }
        
        public float BearingOutOfTurn {
            get {
                return this.bearingOutOfTurnField;
            }
            set {
                this.bearingOutOfTurnField = value;
            }
        }
        
        public float BearingIntoTurn {
            get {
                return this.bearingIntoTurnField;
            }
            set {
                this.bearingIntoTurnField = value;
            }
        }
        
        public long Duration {
            get {
                return this.durationField;
            }
            set {
                this.durationField = value;
            }
        }
        
        public double Distance {
            get {
                return this.distanceField;
            }
            set {
                this.distanceField = value;
            }
        }
        
        public string Towards {
            get {
                return this.towardsField;
            }
            set {
                this.towardsField = value;
            }
        }
        
        public string Instruction {
            get {
                return this.instructionField;
            }
            set {
                this.instructionField = value;
            }
        }

        public string FormattedInstruction {
            get {
                return this.formattedInstructionField;
            }
            set {
                this.formattedInstructionField = value;
            }
        }
        
        public int ID {
            get {
                return this.idField;
            }
            set {
                this.idField = value;
            }
        }
        
        public MapViewRepresentations View {
            get {
                return this.viewField;
            }
            set {
                this.viewField = value;
            }
        }
    }
    
    /// <summary>
    /// Four int edges with no rule between them: the setters accept Left greater than Right or Top
    /// greater than Bottom. The class computes no width or height. A caller computing Right minus
    /// Left gets 100 for Left 10 and Right 110, and a negative number if the edges were stored
    /// swapped.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://s.mappoint.net/mappoint-30/")]
    public class PixelRectangle {
        
        /// <summary>
        /// All four edges default to 0 and are always serialized, so an unset rectangle is written
        /// as four zeros.
        /// </summary>
        private int bottomField;
        
        private int leftField;
        
        private int rightField;
        
        private int topField;
        
        public int Bottom {
            get {
                return this.bottomField;
            }
            set {
                this.bottomField = value;
            }
        }
        
        public int Left {
            get {
                return this.leftField;
            }
            set {
                this.leftField = value;
            }
        }
        
        public int Right {
            get {
                return this.rightField;
            }
            set {
                this.rightField = value;
            }
        }
        
        public int Top {
            get {
                return this.topField;
            }
            set {
                this.topField = value;
            }
        }
    }
    
    /// <summary>
    /// Result shape for a map: an array of HotArea, a MimeData, the view shown and a Url string.
    /// MimeData and Url are both references that stay null when their elements are absent, so a
    /// reader checks each before use.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://s.mappoint.net/mappoint-30/")]
    public class MapImage {
        
        /// <summary>
        /// Null when absent. An empty array is written as an empty HotAreas element instead, so the
        /// two cases read back differently.
        /// </summary>
        private HotArea[] hotAreasField;
        
        private MimeData mimeDataField;
        
        private MapViewRepresentations viewField;
        
        /// <summary>
        /// A plain string with no format check here.
        /// </summary>
        private string urlField;
        
        public HotArea[] HotAreas {
            get {
                return this.hotAreasField;
            }
            set {
                this.hotAreasField = value;
            }
        }
        
        public MimeData MimeData {
            get {
                return this.mimeDataField;
            }
            set {
                this.mimeDataField = value;
            }
        }
        
        public MapViewRepresentations View {
            get {
                return this.viewField;
            }
            set {
                this.viewField = value;
            }
        }
        
        public string Url {
            get {
                return this.urlField;
            }
            set {
                this.urlField = value;
            }
        }
    }

    /// <summary>
    /// Integer X and Y pair used by Pushpin.Pixel. Both default to 0 and, having no DefaultValue,
    /// are always serialized.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://s.mappoint.net/mappoint-30/")]
    public class PixelCoord {
        
        private int xField;
        
        private int yField;
        
        public int X {
            get {
                return this.xField;
            }
            set {
                this.xField = value;
            }
        }
        
        public int Y {
            get {
                return this.yField;
            }
            set {
                this.yField = value;
            }
        }
    }
    
    /// <summary>
    /// One entry of MapSpecification.Pushpins: icon source and icon name strings, a label, a
    /// LatLong, a string PinID, an optional PixelCoord and two bool flags. Both flags start false
    /// and carry no DefaultValue, so they are always written, as false when unset.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://s.mappoint.net/mappoint-30/")]
    public class Pushpin {
        
        /// <summary>
        /// IconDataSource and IconName are separate strings, and this class does not check that
        /// either names something that exists.
        /// </summary>
        private string iconDataSourceField;
        
        private string iconNameField;
        
        private string labelField;
        
        /// <summary>
        /// LatLong and Pixel are both references that start null. Nothing here requires exactly one
        /// of them or checks that they agree.
        /// </summary>
        private LatLong latLongField;
        
        /// <summary>
        /// PinID is a string, so pins compare by text. Duplicate PinIDs within one Pushpins array
        /// are not rejected here.
        /// </summary>
        private string pinIDField;
        
        private PixelCoord pixelField;
        
        private bool returnsHotAreaField;

        private bool labelNearbyRoadsField;
        
        public string IconDataSource {
            get {
                return this.iconDataSourceField;
            }
            set {
                this.iconDataSourceField = value;
            }
        }
        
        public string IconName {
            get {
                return this.iconNameField;
            }
            set {
                this.iconNameField = value;
            }
        }
        
        public string Label {
            get {
                return this.labelField;
            }
            set {
                this.labelField = value;
            }
        }
        
        public LatLong LatLong {
            get {
                return this.latLongField;
            }
            set {
                this.latLongField = value;
            }
        }
        
        public string PinID {
            get {
                return this.pinIDField;
            }
            set {
                this.pinIDField = value;
            }
        }
        
        public PixelCoord Pixel {
            get {
                return this.pixelField;
            }
            set {
                this.pixelField = value;
            }
        }
        
        public bool ReturnsHotArea {
            get {
                return this.returnsHotAreaField;
            }
            set {
                this.returnsHotAreaField = value;
            }
        }
        
        public bool LabelNearbyRoads {
            get {
                return this.labelNearbyRoadsField;
            }
            set {
                this.labelNearbyRoadsField = value;
            }
        }
    }
    
    /// <summary>
    /// Rendering settings held by MapSpecification.Options. The constructor fills the five members
    /// that carry DefaultValue attributes. The other seven keep their zero defaults and are always
    /// serialized. For example, a new MapOptions with Zoom set to 2 writes Zoom plus the three
    /// highlight colors, Format, both pans and Style. It does not write FontSize, IsOverviewMap,
    /// ReturnType or PreventIconCollisions.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://s.mappoint.net/mappoint-30/")]
    public class MapOptions {
        
        /// <summary>
        /// The three highlight members share the RouteHighlightColor enum but have no DefaultValue.
        /// Each is written with its enum's 0 value even if never set.
        /// </summary>
        private RouteHighlightColor routeHighlightColorField;
        
        private RouteHighlightColor constructionDelayHighlightColorField;
        
        private RouteHighlightColor constructionClosureHighlightColorField;
        
        private MapFontSize fontSizeField;
        
        /// <summary>
        /// Format has no constructor value or DefaultValue, so an unset Format is sent as its
        /// enum's 0 value rather than left out.
        /// </summary>
        private ImageFormat formatField;

        private bool isOverviewMapField;

        private MapReturnType returnTypeField;

        /// <summary>
        /// PanHorizontal and PanVertical are doubles with no DefaultValue, so 0 is written
        /// explicitly. The setters put no bound on either.
        /// </summary>
        private double panHorizontalField;

        private double panVerticalField;
        
        /// <summary>
        /// Style, like Format, is written with its enum's 0 value when unset.
        /// </summary>
        private MapStyle styleField;
        
        private double zoomField;

        private bool preventIconCollisionsField;
        
        /// <summary>
        /// Must stay in step with the DefaultValue attributes below: FontSize Smaller,
        /// IsOverviewMap false, ReturnType ReturnImage, Zoom 1 and PreventIconCollisions false. If
        /// one changed only here, an untouched object would start writing that element. A received
        /// message lacking it would still read back the new constructor value.
        /// </summary>
        public MapOptions() {
            this.fontSizeField = MapFontSize.Smaller;
            this.isOverviewMapField = false;
            this.returnTypeField = MapReturnType.ReturnImage;
            this.zoomField = 1D;
            this.preventIconCollisionsField = false;
        }
        
        public RouteHighlightColor RouteHighlightColor {
            get {
                return this.routeHighlightColorField;
            }
            set {
                this.routeHighlightColorField = value;
            }
        }
        
        public RouteHighlightColor ConstructionDelayHighlightColor {
            get {
                return this.constructionDelayHighlightColorField;
            }
            set {
                this.constructionDelayHighlightColorField = value;
            }
        }
        
        public RouteHighlightColor ConstructionClosureHighlightColor {
            get {
                return this.constructionClosureHighlightColorField;
            }
            set {
                this.constructionClosureHighlightColorField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(MapFontSize.Smaller)]
        public MapFontSize FontSize {
            get {
                return this.fontSizeField;
            }
            set {
                this.fontSizeField = value;
            }
        }
        
        public ImageFormat Format {
            get {
                return this.formatField;
            }
            set {
                this.formatField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool IsOverviewMap {
            get {
                return this.isOverviewMapField;
            }
            set {
                this.isOverviewMapField = value;
            }
        }
        
        /// <summary>
        /// ReturnType is left out of the XML while it is ReturnImage. Any other enum value is
        /// written.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute(MapReturnType.ReturnImage)]
        public MapReturnType ReturnType {
            get {
                return this.returnTypeField;
            }
            set {
                this.returnTypeField = value;
            }
        }
        
        public double PanHorizontal {
            get {
                return this.panHorizontalField;
            }
            set {
                this.panHorizontalField = value;
            }
        }
        
        public double PanVertical {
            get {
                return this.panVerticalField;
            }
            set {
                this.panVerticalField = value;
            }
        }
        
        public MapStyle Style {
            get {
                return this.styleField;
            }
            set {
                this.styleField = value;
            }
        }
        
        /// <summary>
        /// Omitted from the XML when exactly 1. Any other value, including 0 or a negative, is
        /// written as is, because the setter does not check it.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute(1D)]
        public double Zoom {
            get {
                return this.zoomField;
            }
            set {
                this.zoomField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(false)]
        public bool PreventIconCollisions {
            get {
                return this.preventIconCollisionsField;
            }
            set {
                this.preventIconCollisionsField = value;
            }
        }
    }
    
    /// <summary>
    /// Four byte members A, R, G and B, each limited by its type to 0 through 255. Assigning an int
    /// needs an explicit cast. In an unchecked context the cast keeps only the low 8 bits, so 300
    /// becomes 44.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://s.mappoint.net/mappoint-30/")]
    public class ElementColor {
        
        /// <summary>
        /// All four bytes start at 0 and are always serialized, so an unset color writes four
        /// zeros.
        /// </summary>
        private byte aField;
        
        private byte rField;
        
        private byte gField;
        
        private byte bField;
        
        public byte A {
            get {
                return this.aField;
            }
            set {
                this.aField = value;
            }
        }
        
        public byte R {
            get {
                return this.rField;
            }
            set {
                this.rField = value;
            }
        }
        
        public byte G {
            get {
                return this.gField;
            }
            set {
                this.gField = value;
            }
        }
        
        public byte B {
            get {
                return this.bField;
            }
            set {
                this.bField = value;
            }
        }
    }
    
    /// <summary>
    /// Entry of MapSpecification.Polygons that names an entity by DataSourceName and int EntityID,
    /// with optional border and fill ElementColor and a label. BorderColor and FillColor are
    /// separate references and either may be null. One ElementColor assigned to both is a single
    /// object, so changing it changes both.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://s.mappoint.net/mappoint-30/")]
    public class Polygon {
        
        private string dataSourceNameField;
        
        /// <summary>
        /// An int with no DefaultValue, so 0 is serialized when unset.
        /// </summary>
        private int entityIDField;
        
        private ElementColor borderColorField;
        
        /// <summary>
        /// Starts null and is left out of the XML until assigned.
        /// </summary>
        private ElementColor fillColorField;
        
        private string labelField;
        
        public string DataSourceName {
            get {
                return this.dataSourceNameField;
            }
            set {
                this.dataSourceNameField = value;
            }
        }
        
        public int EntityID {
            get {
                return this.entityIDField;
            }
            set {
                this.entityIDField = value;
            }
        }
        
        public ElementColor BorderColor {
            get {
                return this.borderColorField;
            }
            set {
                this.borderColorField = value;
            }
        }
        
        public ElementColor FillColor {
            get {
                return this.fillColorField;
            }
            set {
                this.fillColorField = value;
            }
        }
        
        public string Label {
            get {
                return this.labelField;
            }
            set {
                this.labelField = value;
            }
        }
    }

    /// <summary>
    /// Collects DataSourceName, Options, the Polygons, Pushpins and Route overlays, entity IDs to
    /// highlight, entity type names to hide, and an array of MapView. Every member is a reference
    /// type and starts null, so a new MapSpecification serializes with no children. Unset arrays
    /// are absent rather than written empty.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://s.mappoint.net/mappoint-30/")]
    public class MapSpecification {
        
        private Polygon[] polygonsField;
        
        private string dataSourceNameField;
        
        /// <summary>
        /// An int array, the same element type as Polygon.EntityID and
        /// FindByIDSpecification.EntityIDs. Duplicates are not removed here.
        /// </summary>
        private int[] highlightedEntityIDsField;
        
        /// <summary>
        /// Plain strings with no validation in this class.
        /// </summary>
        private string[] hideEntityTypesField;
        
        /// <summary>
        /// Starts null, so MapOptions' constructor defaults apply only once a caller assigns a new
        /// MapOptions. While Options is null the element is left out entirely.
        /// </summary>
        private MapOptions optionsField;
        
        private Pushpin[] pushpinsField;
        
        private Route routeField;
        
        /// <summary>
        /// Kept in array order. Null leaves the element out, while an empty array writes an empty
        /// Views element.
        /// </summary>
        private MapView[] viewsField;
        
        public Polygon[] Polygons {
            get {
                return this.polygonsField;
            }
            set {
                this.polygonsField = value;
            }
        }
        
        public string DataSourceName {
            get {
                return this.dataSourceNameField;
            }
            set {
                this.dataSourceNameField = value;
            }
        }
        
        public int[] HighlightedEntityIDs {
            get {
                return this.highlightedEntityIDsField;
            }
            set {
                this.highlightedEntityIDsField = value;
            }
        }
        
        public string[] HideEntityTypes {
            get {
                return this.hideEntityTypesField;
            }
            set {
                this.hideEntityTypesField = value;
            }
        }
        
        public MapOptions Options {
            get {
                return this.optionsField;
            }
            set {
                this.optionsField = value;
            }
        }
        
        public Pushpin[] Pushpins {
            get {
                return this.pushpinsField;
            }
            set {
                this.pushpinsField = value;
            }
        }
        
        public Route Route {
            get {
                return this.routeField;
            }
            set {
                this.routeField = value;
            }
        }
        
        public MapView[] Views {
            get {
                return this.viewsField;
            }
            set {
                this.viewsField = value;
            }
        }
    }

    /// <summary>
    /// One of the five find request shapes in this namespace. All five share DataSourceName, Filter
    /// and Options, and this one adds SpatialFilter. Filter, Options and SpatialFilter start null,
    /// so a bare instance carries only what the caller sets.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://s.mappoint.net/mappoint-30/")]
    public class FindPolygonSpecification {
        
        private string dataSourceNameField;
        
        /// <summary>
        /// Null unless assigned. FindFilter holds the selection members, so without one the request
        /// has none of them.
        /// </summary>
        private FindFilter filterField;
        
        private FindOptions optionsField;
        
        private SpatialFilter spatialFilterField;
        
        public string DataSourceName {
            get {
                return this.dataSourceNameField;
            }
            set {
                this.dataSourceNameField = value;
            }
        }
        
        public FindFilter Filter {
            get {
                return this.filterField;
            }
            set {
                this.filterField = value;
            }
        }
        
        public FindOptions Options {
            get {
                return this.optionsField;
            }
            set {
                this.optionsField = value;
            }
        }
        
        public SpatialFilter SpatialFilter {
            get {
                return this.spatialFilterField;
            }
            set {
                this.spatialFilterField = value;
            }
        }
    }
    
    /// <summary>
    /// Holds EntityTypeName, a list of PropertyNames, an optional WhereClause, an ordered
    /// SortProperty array and an optional FilterExpression. WhereClause and Expression can both be
    /// set at once; nothing here chooses between them. All five members start null.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://s.mappoint.net/mappoint-30/")]
    public class FindFilter {
        
        private string entityTypeNameField;
        
        /// <summary>
        /// Strings with no check here. Null omits the element and an empty array writes it empty.
        /// </summary>
        private string[] propertyNamesField;
        
        private WhereClause whereClauseField;
        
        /// <summary>
        /// The array's index order is the order in which sort keys are written, because
        /// XmlSerializer keeps array order.
        /// </summary>
        private SortProperty[] sortPropertiesField;
        
        private FilterExpression expressionField;
        
        public string EntityTypeName {
            get {
                return this.entityTypeNameField;
            }
            set {
                this.entityTypeNameField = value;
            }
        }
        
        public string[] PropertyNames {
            get {
                return this.propertyNamesField;
            }
            set {
                this.propertyNamesField = value;
            }
        }
        
        public WhereClause WhereClause {
            get {
                return this.whereClauseField;
            }
            set {
                this.whereClauseField = value;
            }
        }
        
        public SortProperty[] SortProperties {
            get {
                return this.sortPropertiesField;
            }
            set {
                this.sortPropertiesField = value;
            }
        }
        
        public FilterExpression Expression {
            get {
                return this.expressionField;
            }
            set {
                this.expressionField = value;
            }
        }
    }
    
    /// <summary>
    /// Pairs an array of EntityPropertyValue with one SearchOperatorFlag for the whole clause. The
    /// operator is a single value, not one per property.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://s.mappoint.net/mappoint-30/")]
    public class WhereClause {
        
        private EntityPropertyValue[] searchPropertiesField;
        
        /// <summary>
        /// Has no DefaultValue, so the enum's 0 value is written when the caller leaves it unset.
        /// </summary>
        private SearchOperatorFlag searchOperatorField;
        
        /// <summary>
        /// XmlArrayItem renames each item. The array serializes as a SearchProperties element with
        /// one Property child per item, so two items give SearchProperties with two Property
        /// children.
        /// </summary>
        [System.Xml.Serialization.XmlArrayItemAttribute("Property")]
        public EntityPropertyValue[] SearchProperties {
            get {
                return this.searchPropertiesField;
            }
            set {
                this.searchPropertiesField = value;
            }
        }
        
        public SearchOperatorFlag SearchOperator {
            get {
                return this.searchOperatorField;
            }
            set {
                this.searchOperatorField = value;
            }
        }
    }
    
    /// <summary>
    /// Names a property by string and gives a SortDirection. Entries are used through
    /// FindFilter.SortProperties, whose array order sets their sequence.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://s.mappoint.net/mappoint-30/")]
    public class SortProperty {
        
        private string propertyNameField;
        
        /// <summary>
        /// No DefaultValue, so the enum's 0 value is written when unset.
        /// </summary>
        private SortDirection directionField;
        
        public string PropertyName {
            get {
                return this.propertyNameField;
            }
            set {
                this.propertyNameField = value;
            }
        }
        
        public SortDirection Direction {
            get {
                return this.directionField;
            }
            set {
                this.directionField = value;
            }
        }
    }
    
    /// <summary>
    /// Carries a Text string and an object array of Parameters. Because the items are typed object,
    /// XmlSerializer writes each with an xsi:type naming its runtime type and restores that type on
    /// reading. A runtime type the serializer was not told about fails at serialization.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://s.mappoint.net/mappoint-30/")]
    public class FilterExpression {
        
        private string textField;
        
        /// <summary>
        /// Nothing here links Parameters to Text; both are stored exactly as set, in array order.
        /// </summary>
        private object[] parametersField;
        
        public string Text {
            get {
                return this.textField;
            }
            set {
                this.textField = value;
            }
        }
        
        public object[] Parameters {
            get {
                return this.parametersField;
            }
            set {
                this.parametersField = value;
            }
        }
    }

    /// <summary>
    /// Holds a FindRange, an int SearchContext, a FindResultMask and a double ThresholdScore. Only
    /// ThresholdScore gets a constructor value. Range starts null, so FindRange's own defaults take
    /// effect only once a FindRange is created and assigned.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://s.mappoint.net/mappoint-30/")]
    public class FindOptions {
        
        private FindRange rangeField;
        
        /// <summary>
        /// An int with no DefaultValue, so 0 is written when unset.
        /// </summary>
        private int searchContextField;
        
        private FindResultMask resultMaskField;
        
        private double thresholdScoreField;
        
        /// <summary>
        /// Sets ThresholdScore to the same 0.85 as its DefaultValue, so an untouched FindOptions
        /// writes no ThresholdScore. SearchContext and ResultMask have no DefaultValue and are
        /// written even at 0.
        /// </summary>
        public FindOptions() {
            this.thresholdScoreField = 0.85D;
        }
        
        public FindRange Range {
            get {
                return this.rangeField;
            }
            set {
                this.rangeField = value;
            }
        }
        
        public int SearchContext {
            get {
                return this.searchContextField;
            }
            set {
                this.searchContextField = value;
            }
        }
        
        public FindResultMask ResultMask {
            get {
                return this.resultMaskField;
            }
            set {
                this.resultMaskField = value;
            }
        }
        
        /// <summary>
        /// Omitted when equal to 0.85. That number is not exact in binary, but the constructor and
        /// the attribute use the same double literal, so an untouched value still compares equal.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute(0.85D)]
        public double ThresholdScore {
            get {
                return this.thresholdScoreField;
            }
            set {
                this.thresholdScoreField = value;
            }
        }
    }
    
    /// <summary>
    /// StartIndex and Count start at 0 and 25, set in both the constructor and DefaultValue
    /// attributes. A new FindRange serializes with no children. Setting StartIndex to 50 writes
    /// only StartIndex. Count still reads back as 25 because the constructor supplies it.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://s.mappoint.net/mappoint-30/")]
    public class FindRange {

        /// <summary>
        /// The setter accepts any int, negatives included.
        /// </summary>
        private int startIndexField;

        private int countField;
        
        public FindRange() {
            this.startIndexField = 0;
            this.countField = 25;
        }
        
        [System.ComponentModel.DefaultValueAttribute(0)]
        public int StartIndex {
            get {
                return this.startIndexField;
            }
            set {
                this.startIndexField = value;
            }
        }
        
        /// <summary>
        /// Omitted while 25. The setter accepts 0 or negative counts; no limit is applied here.
        /// </summary>
        [System.ComponentModel.DefaultValueAttribute(25)]
        public int Count {
            get {
                return this.countField;
            }
            set {
                this.countField = value;
            }
        }
    }
    
    /// <summary>
    /// Adds a Route and a double Distance to the shared DataSourceName, Filter and Options.
    /// Distance has no DefaultValue and is written as 0 when unset.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://s.mappoint.net/mappoint-30/")]
    public class FindNearRouteSpecification {
        
        private string dataSourceNameField;
        
        /// <summary>
        /// A double with no bound or unit conversion in this class.
        /// </summary>
        private double distanceField;
        
        private FindFilter filterField;
        
        private FindOptions optionsField;
        
        /// <summary>
        /// The same Route type as MapSpecification.Route, so one instance can sit in both requests.
        /// Being a reference, later changes to it show in both.
        /// </summary>
        private Route routeField;
        
        public string DataSourceName {
            get {
                return this.dataSourceNameField;
            }
            set {
                this.dataSourceNameField = value;
            }
        }
        
        public double Distance {
            get {
                return this.distanceField;
            }
            set {
                this.distanceField = value;
            }
        }
        
        public FindFilter Filter {
            get {
                return this.filterField;
            }
            set {
                this.filterField = value;
            }
        }
        
        public FindOptions Options {
            get {
                return this.optionsField;
            }
            set {
                this.optionsField = value;
            }
        }
        
        public Route Route {
            get {
                return this.routeField;
            }
            set {
                this.routeField = value;
            }
        }
    }
    
    /// <summary>
    /// Adds an int array of EntityIDs to the shared find members. A null array is omitted from the
    /// XML, while an empty array is written as an empty EntityIDs element, so the receiver sees the
    /// two differently.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://s.mappoint.net/mappoint-30/")]
    public class FindByIDSpecification {

        private string dataSourceNameField;

        private FindFilter filterField;
        
        private FindOptions optionsField;
        
        /// <summary>
        /// Duplicates and order are kept as given; nothing here sorts or removes them.
        /// </summary>
        private int[] entityIDsField;
        
        public string DataSourceName {
            get {
                return this.dataSourceNameField;
            }
            set {
                this.dataSourceNameField = value;
            }
        }
        
        public FindFilter Filter {
            get {
                return this.filterField;
            }
            set {
                this.filterField = value;
            }
        }
        
        public FindOptions Options {
            get {
                return this.optionsField;
            }
            set {
                this.optionsField = value;
            }
        }
        
        public int[] EntityIDs {
            get {
                return this.entityIDsField;
            }
            set {
                this.entityIDsField = value;
            }
        }
    }
    
    /// <summary>
    /// Has only the three members every find shape shares. Any selection this request carries sits
    /// in Filter.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://s.mappoint.net/mappoint-30/")]
    public class FindByPropertySpecification {

        private string dataSourceNameField;

        /// <summary>
        /// Starts null. When left null, no filter element is sent.
        /// </summary>
        private FindFilter filterField;
        
        private FindOptions optionsField;
        
        public string DataSourceName {
            get {
                return this.dataSourceNameField;
            }
            set {
                this.dataSourceNameField = value;
            }
        }
        
        public FindFilter Filter {
            get {
                return this.filterField;
            }
            set {
                this.filterField = value;
            }
        }
        
        public FindOptions Options {
            get {
                return this.optionsField;
            }
            set {
                this.optionsField = value;
            }
        }
    }
    
    /// <summary>
    /// Adds a LatLong point and a double Distance to the shared find members. LatLong starts null
    /// and Distance starts at 0, and Distance is written even at 0.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://s.mappoint.net/mappoint-30/")]
    public class FindNearbySpecification {
        
        private string dataSourceNameField;
        
        /// <summary>
        /// Starts null and is omitted until set. Nothing here checks its contents.
        /// </summary>
        private LatLong latLongField;
        
        private double distanceField;
        
        private FindFilter filterField;
        
        private FindOptions optionsField;
        
        public string DataSourceName {
            get {
                return this.dataSourceNameField;
            }
            set {
                this.dataSourceNameField = value;
            }
        }
        
        public LatLong LatLong {
            get {
                return this.latLongField;
            }
            set {
                this.latLongField = value;
            }
        }
        
        public double Distance {
            get {
                return this.distanceField;
            }
            set {
                this.distanceField = value;
            }
        }
        
        public FindFilter Filter {
            get {
                return this.filterField;
            }
            set {
                this.filterField = value;
            }
        }
        
        public FindOptions Options {
            get {
                return this.optionsField;
            }
            set {
                this.optionsField = value;
            }
        }
    }
    
    /// <summary>
    /// Two bool switches start true in both the constructor and DefaultValue, so each appears in
    /// the XML only when set to false. EntityTypesToReturn is a string array that starts null and
    /// is then left out. The code does not tie it to IncludeAllEntityTypes; both are sent as set.
    /// </summary>
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Xml.Serialization.XmlTypeAttribute(Namespace = "http://s.mappoint.net/mappoint-30/")]
    public class GetInfoOptions {

        private bool includeAddressesField;

        private bool includeAllEntityTypesField;
        
        private string[] entityTypesToReturnField;
        
        /// <summary>
        /// Both flags start true to match their DefaultValue attributes, keeping an untouched
        /// instance free of child elements.
        /// </summary>
        public GetInfoOptions() {
            this.includeAddressesField = true;
            this.includeAllEntityTypesField = true;
        }
        
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool IncludeAddresses {
            get {
                return this.includeAddressesField;
            }
            set {
                this.includeAddressesField = value;
            }
        }
        
        [System.ComponentModel.DefaultValueAttribute(true)]
        public bool IncludeAllEntityTypes {
            get {
                return this.includeAllEntityTypesField;
            }
            set {
                this.includeAllEntityTypesField = value;
            }
        }
        
        /// <summary>
        /// Null omits the element and an empty array writes it empty. The strings are not checked
        /// here.
        /// </summary>
        public string[] EntityTypesToReturn {
            get {
                return this.entityTypesToReturnField;
            }
            set {
                this.entityTypesToReturnField = value;
            }
        }
    }
}
