/*
 * A row pairing a list of activity-state integers with an attribute value string.
 */
namespace Telbevex.Base.DataResults
{
    public class spPivot_GetStateCounts_Row
    {
        public List<int> Activity_State { get; set; }
        public string Attrib_Value { get; set; }
    }
}
