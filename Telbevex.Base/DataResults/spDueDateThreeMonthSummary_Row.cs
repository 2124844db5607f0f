/*
 * Holds completed, flagged, overdue and planned counts for three periods named before, current and
 * next; the before period has no planned count and the next period has no overdue count.
 */
namespace Telbevex.Base.DataResults {
    public class spDueDateThreeMonthSummary_Row {

        public int Before_Completed { get; set; }
        public int Before_Flagged { get; set; }
        public int Before_Overdue { get; set; }

        public int Current_Completed { get; set; }
        public int Current_Flagged { get; set; }
        public int Current_Overdue { get; set; }
        public int Current_Planned { get; set; }

        public int Next_Completed { get; set; }
        public int Next_Flagged { get; set; }
        public int Next_Planned { get; set; }


        /// <summary>
        /// Copies the ten arguments in the order listed; they are all positional ints, so swapping
        /// two in a call still compiles and mislabels the counts.
        /// </summary>
        public spDueDateThreeMonthSummary_Row(int before_Completed, int before_Flagged, int before_Overdue, int current_Completed, int current_Flagged, int current_Overdue, int current_Planned, int next_Completed, int next_Flagged, int next_Planned) {
            Before_Completed = before_Completed;
            Before_Flagged = before_Flagged;
            Before_Overdue = before_Overdue;
            Current_Completed = current_Completed;
            Current_Flagged = current_Flagged;
            Current_Overdue = current_Overdue;
            Current_Planned = current_Planned;
            Next_Completed = next_Completed;
            Next_Flagged = next_Flagged;
            Next_Planned = next_Planned;
        }
    }
}
