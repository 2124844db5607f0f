/*
 * Auto-keyed text value stored with an integer typeOfPreviousValue tag.
 */
namespace Telbevex.TrafficRouter.BaseSQLite.SQLiteModels
{
    using SQLite;

    public class PreviousValue
    {
        [AutoIncrement, PrimaryKey]
        public int idKey { get; set; }

        public int typeOfPreviousValue { get; set; }
        public string Value { get; set; }
    }
}
