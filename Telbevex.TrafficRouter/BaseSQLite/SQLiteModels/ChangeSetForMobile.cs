/*
 * Change-set row with an auto-numbered idKey and scalar columns. The list and GenericData
 * properties are marked Ignore, so sqlite-net stores none of them and they are not filled when
 * rows are read.
 */
namespace Telbevex.TrafficRouter.BaseSQLite.SQLiteModels
{
    using Telbevex.Base.Objects;
    using SQLite;
    using System.Collections.Generic;

    public class ChangeSetForMobile
    {
        /// <summary>
        /// Several names share a value: Default is NotStarted (0); Uploading, UploadInProgress and
        /// VoyageInProgress equal InProgress (1); UploadComplete is Success (2);
        /// UploadFailedRetryLater is Error (3).
        /// </summary>
        public enum UploadStatuses { NotStarted, InProgress, Success, Error, Default = NotStarted, Uploading = InProgress, UploadInProgress = InProgress, VoyageInProgress = InProgress, UploadComplete = Success, UploadFailedRetryLater = Error }

        [AutoIncrement, PrimaryKey]
        public int idKey { get; set; }

        public int Activity_id { get; set; }
        public string Activity_Description { get; set; }

        public int Raising_Ruleset_id { get; set; }
        public string Raising_Desc { get; set; }
        public int Raising_Template_id { get; set; }

        public int Raising_SimObj_Manual_Id { get; set; }
        public int NewState { get; set; }

        public string UserComments { get; set; }

        [Ignore]
        public List<ChangeSet_FileAddition> BlobDataChanges { get; set; }

        [Ignore]
        public List<System.Tuple<int, string>> DataChanges { get; set; }

        [Ignore]
        public List<System.Tuple<int, bool>> DataSignoffs { get; set; }

        [Ignore]
        public List<ChangeSet_FileAddition> FileAdditions { get; set; }

        [Ignore]
        public GenericData IncludedEmailSubscriptions { get; set; }
    }
}
