/*
 * XRelationshipsItem flattens an object's A–E columns into xo_ fields, stored beside its parent
 * links, depth, relation type and location text. XHighConn and XLowConn reuse the external
 * connection classes and add a pk property that reads and writes their connection ids. That pk
 * gives sqlite-net a primary key.
 */
namespace Telbevex.TrafficRouter.BaseSQLite.SQLiteModels
{
    using Telbevex.Base.External;
    using SQLite;
    using System.Collections.Generic;

    public class XRelationshipsItem
    {
        [PrimaryKey, AutoIncrement]
        public int pk { get; set; }
        public int parent_obj_id { get; set; }
        public int parent_item_pk_id { get; set; }
        public int seq { get; set; }
        public bool HasChildren { get; set; }
        public int Depth { get; set; }      
        public int RelType { get; set; }

        public string Location { get; set; }
        public string Type { get; set; }

        // Values within Obj (but done as flattening instead of Base object)
        public int xo_id { get; set; }

        public int xo_A { get; set; }
        public int xo_B { get; set; }
        public int xo_C { get; set; }
        [MaxLength(255)]
        public string xo_D { get; set; }
        public int xo_E { get; set; }

        /// <summary>
        /// Ignored by sqlite-net, so the in-memory tree is not saved; only the parent id columns
        /// persist the links between items.
        /// </summary>
        [Ignore]
        public List<XRelationshipsItem> Children { get; set; }
    }

    public class XHighConn : XHighLevelConn 
    {
        [PrimaryKey]
        public int pk
        {
            get { return HighLevelConnection_id;  }
            set { HighLevelConnection_id = value; }
        }
    }

    public class XLowConn : XLowLevelConn
    {
        [PrimaryKey]
        public int pk
        {
            get { return LowLevelConnection_id; }
            set { LowLevelConnection_id = value; }
        }
    }
}
