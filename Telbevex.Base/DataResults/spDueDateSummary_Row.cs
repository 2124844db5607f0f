/*
 * Holds one due-date summary row: a total count and an overdue count for a date given as ticks.
 */
using System;

namespace Telbevex.Base.DataResults {
    public class spDueDateSummary_Row {
        public DateTime Date { get; private set; }
        public long DateTicks { get; set; }
        public int Count { get; set; }
        public int OverdueCount { get; set; }
        public int WeekOfTheYear { get; set; }

        public spDueDateSummary_Row(int count, int overdueCount, long dateTicks) {
            Count = count;
            OverdueCount = overdueCount;
            DateTicks = dateTicks;            
            // Zero or negative ticks leave Date at its default DateTime.MinValue while DateTicks
            // keeps the raw value; WeekOfTheYear is never set here and stays 0 until assigned.
            if (dateTicks > 0) {
                Date = new DateTime(dateTicks);
            }
        }
    }
}
