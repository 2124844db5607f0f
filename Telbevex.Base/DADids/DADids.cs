/*
 * Defines integer codes as enums: fixed object ids, object type and subtype codes, attribute data
 * types, portal ids and attribute ids. Some names share one value, so a number cast back to these
 * enums can't always tell which name was meant.
 */
namespace Telbevex.Base.DADids
{
    public enum ids
    {
        Root = 10010,
        DesignManager_id = 9500,
    }

    public enum Types
    {
        Activity = 91,
        Attribute = 27,
        Component = 9,
        Connection = 21,
        ConnectionPoint = 17,
        Connector = 10,
        Dashboard = 92,
        DatabaseRoot = 23,
        Document = 75,
        File = 38,
        Filter = 69,
        /// <summary>
        /// Folder and Query both differ from Filter, but Filter shares 69 with Query below.
        /// </summary>
        Folder = 14,
        FolderReport = 81,
        FolderReportSection = 82,
        Grouping = 67,
        Layer = 98,
        ReviewEvent = 88,
        PageSize = 83,
        Portal = 85,
        Team = 78,
        /// <summary>
        /// Query and Filter both hold 69, so ToString on a cast 69 gives only one of the two names,
        /// and a switch can't carry case labels for both.
        /// </summary>
        Query = 69,


        RackLayout = 93,
        TopDownLayout = 94,

        Relation = 20,
        RelationInverse = 32,
        Route = 80,
        User = 16,
        UserGroup = 89,
        View = 59,
        Layout = 79,

        Feedback = 95
    }

    public enum SubTypes
    {
        /// <summary>
        /// The v12_ and v13_ design layer subtypes are separate codes, 1609 and 1833, so code
        /// handling both must test each.
        /// </summary>
        v12_DesignLayer = 1609,

        v13_DesignLayer = 1833,

        File_ComponentDocument = 1217,

        Folder_Attribute = 1766,
        Folder_Component = 1053,
        Folder_Connector = 1330,
        Folder_ConnectorFanout = 1434,
        Folder_ConnectorNode = 1466,
        Folder_Group = 1317,
        Folder_SavedLayout = 1819,
        v13_Folder_Organise = 1844,

        v13_Folder_Filtered = 1848,
        v13_GroupFolder_Filtered = 1444,
        Rel_Layers = 1415,

        View_Component = 1295,
        View_Connector = 1342,
        View_Documents = 1399,
        View_Group = 1278,
        v13_View_Organise = 1843,
        v13_View_SavedFilters = 1826,
        v13_View_SavedLayouts = 1823,
    }

    /// <summary>
    /// Values are not contiguous: 6, 8, 9 and 12 to 50 have no member, so a cast from such a number
    /// gives an unnamed value that Enum.IsDefined rejects, and default(Att_DataTypes) is None.
    /// </summary>
    public enum Att_DataTypes
    {
        None = 0,
        String = 1,
        Date = 2,
        Numeric = 3,
        Boolean = 4,
        Hyperlink = 5,
        FixedValueList = 7,
        Spatial = 10,
        InstanceEquation=51,
        FolderEquation=61
    }

    public enum v12_Portal_ids
    {
        Design = 10001,
        Construction = 9920,
        Publish = 9900,
        Operations = 9940,
        Review = 9960,
        Commissioning = 9965,
        Procurement = 9975,
    }

    /// <summary>
    /// DesignManager holds the same 9500 as ids.DesignManager_id, so the two compare equal once
    /// cast to int.
    /// </summary>
    public enum v13_ids
    {
        DesignManager = 9500,
    }

    /// <summary>
    /// Attribute ids for a stored file's fields, plus one coordinates attribute, kept as named
    /// numbers to look attribute values up by id.
    /// </summary>
    public enum Att_ids
    {
        File_BinaryID = 2298,
        File_Compressed = 2433,
        File_Extension = 2294,
        File_Length = 2297,
        File_FileName = 2295,

        MapCoords_Coordinates = 2809,
    }
}
