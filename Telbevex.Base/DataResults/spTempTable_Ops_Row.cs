/*
 * Holds an attribute value with its count and total days overdue.
 */
namespace Telbevex.Base.DataResults {
    public class spTempTable_Ops_Row {
        public string Attrib_Value { get; set; }
        public int count { get; set; }
        public int totalDaysOverdue { get; set; }
    }
}
