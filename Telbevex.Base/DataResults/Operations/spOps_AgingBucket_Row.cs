namespace Telbevex.Base.DataResults.Operations
{
    /// <summary>
    /// One row of the Ops aging-bucket chart — counts of open activities in a fixed overdue bucket.
    /// Bucket boundaries (inclusive):
    ///   1 = 1-30 days overdue
    ///   2 = 31-60 days overdue
    ///   3 = 61-90 days overdue
    ///   4 = over 90 days overdue
    /// Only overdue activities are returned; OnTrack and NoDueDate are kpi-tile concepts and not part of this chart.
    /// </summary>
    public class spOps_AgingBucket_Row
    {
        /// <summary>
        /// BucketOrder 1 to 4 follows the overdue ranges above. Sort the chart by it rather than by
        /// label.
        /// </summary>
        public int BucketOrder { get; set; }
        public string BucketLabel { get; set; }
        public int ActivityCount { get; set; }
        /// <summary>
        /// A sum of days across many activities, so it is wider than int.
        /// </summary>
        public long TotalDaysOverdue { get; set; }
        public int? MaxDaysOverdue { get; set; }
    }
}
