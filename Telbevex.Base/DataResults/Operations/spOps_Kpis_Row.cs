namespace Telbevex.Base.DataResults.Operations
{
    /// <summary>
    /// One row of the Ops KPI tile — a single roll-up over Telbevex_Activities of scope team x project x layer.
    /// Each count is exclusive where it can be a hard sum (ActiveCount, OverdueCount, AtRiskCount, OnTrackCount, NoDueDateCount).
    /// FlaggedCount / AcceptedCount are independent of scope — Accepted activities are still included.
    /// AvgDaysOverdue / MaxDaysOverdue are positive only — null when no overdue activities exist.
    /// </summary>
    public class spOps_Kpis_Row
    {
        public int TotalActivities { get; set; }
        public int ActiveCount { get; set; }
        /// <summary>
        /// Flagged and Accepted are independent of the exclusive counts and may overlap them, so
        /// don't add them into that sum.
        /// </summary>
        public int FlaggedCount { get; set; }
        public int AcceptedCount { get; set; }
        public int OverdueCount { get; set; }
        public int AtRiskCount { get; set; }
        public int OnTrackCount { get; set; }
        public int NoDueDateCount { get; set; }
        /// <summary>
        /// Null, not zero, when nothing is overdue; check HasValue before display.
        /// </summary>
        public int? MaxDaysOverdue { get; set; }
        public double? AvgDaysOverdue { get; set; }
    }
}
