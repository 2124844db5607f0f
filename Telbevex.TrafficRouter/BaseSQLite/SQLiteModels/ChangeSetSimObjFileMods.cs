using SQLite;

namespace Telbevex.TrafficRouter.BaseSQLite.SQLiteModels
{
    public class ChangeSet_FileAddition
    {
        [AutoIncrement, PrimaryKey]
        public int id { get; set; }
        public int ChangeSet_id { get; set; }

        public int BlobSize { get; set; }
        public string OriginalName { get; set; }
        public string FileExtension { get; set; }
        /// <summary>
        /// File bytes are stored in the row itself; BlobSize is a separate column and is not
        /// derived from Contents.
        /// </summary>
        public byte[] Contents { get; set; }

        // Create the reference between the filename that will be written locally and the DataAtt_id unique key in the SimObj_Manual
        public int DataAtt_id { get; set; }
    }
}
