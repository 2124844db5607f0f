/*
 * Row type keyed by a caller-supplied index (not auto-incremented) with a count, role and two text
 * fields; ToDebugString prints every column except role.
 */
namespace Telbevex.TrafficRouter.BaseSQLite.SQLiteModels
{
    using SQLite;

    public class ActivityStateForAppScope
    {
        [PrimaryKey]
        public int index { get; set; }

        public int itemCount { get; set; }
        public int role { get; set; }
        public string short_name { get; set; }
        public string long_description { get; set; }
        public virtual string ToDebugString()
        {
            return $"index: {index}, itemCount: {itemCount}, short_name: {short_name}, long_description: {long_description}";
        }
    }
}
