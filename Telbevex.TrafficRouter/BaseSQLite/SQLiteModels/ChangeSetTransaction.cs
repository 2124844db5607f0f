/*
 * Auto-keyed transaction row that persists its upload status as the integer UploadStatus_int and
 * its time as long DateTimeTicks.
 */
namespace Telbevex.TrafficRouter.BaseSQLite.SQLiteModels
{

    using Telbevex.Base.Objects;
    using SQLite;

    public class ChangeSetTransaction
    {
        /// <summary>
        /// Ignored by sqlite-net; it reads and writes through UploadStatus_int. Setting
        /// UploadComplete stores 2, and reading 2 yields a value equal to Success.
        /// </summary>
        [Ignore]
        public ChangeSetForMobile.UploadStatuses UploadStatus { get { return (ChangeSetForMobile.UploadStatuses)UploadStatus_int; } set { UploadStatus_int = (int)value; } }
        public int UploadStatus_int { get; set; }

        [AutoIncrement, PrimaryKey]
        public int idKey { get; set; }

        public int Activity_id { get; set; }
        public string Activity_Description { get; set; }
        public long DateTimeTicks { get; set; }
        public string Message { get; set; }
        public int TransactionId { get; set; }        
    }
}
