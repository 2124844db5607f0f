namespace Telbevex.TrafficRouter.BaseSQLite.SQLiteModels
{
    using SQLite;

    /// <summary>
    /// Copies Obj's columns without inheriting them; the version 5 upgrade drops and recreates this
    /// table, discarding its rows.
    /// </summary>
    public class XObj
    {
        // Values within Obj
        // Define ID as the Primary Key to optimize storage performance
        [PrimaryKey]
        public int id { get; set; }
        public int A { get; set; }
        public int B { get; set; }
        public int C { get; set; }
        [MaxLength(255)]
        public string D { get; set; }
        public int E { get; set; }

        // Values outside of Obj
        public string LayerString { get; set; }
        public string LocationString { get; set; }
        public string TypeString { get; set; }
    }
}
