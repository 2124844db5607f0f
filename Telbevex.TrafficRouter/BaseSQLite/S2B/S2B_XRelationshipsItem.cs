/*
 * Converts relationship tree items between SQLite rows and Relationships_Item. ConvertS2B rebuilds
 * a whole subtree by calling itself for each child. ConvertB2S writes one item as one row, and the
 * caller supplies its parent, position and relation type. A tree is therefore stored one node per
 * call.
 */
using System.Collections.ObjectModel;
using Telbevex.Base.External;
using Telbevex.Base.Objects;
using Telbevex.Base.Objects.Sim;

namespace Telbevex.TrafficRouter.BaseSQLite.S2B
{
    public static class S2B_XRelationshipsItem
    {
        //---------------------------------------------------------------------------------------------
        public static Relationships_Item ConvertS2B(SQLiteModels.XRelationshipsItem sqliteXchgRel)
        {
            if (sqliteXchgRel == null) { return null; }

            // The XObj is rebuilt from the row's flattened xo_ columns, with only the id and B to
            // E filled.
            Relationships_Item tgt = new Relationships_Item(new XObj { id = sqliteXchgRel.xo_id, B = sqliteXchgRel.xo_B, C = sqliteXchgRel.xo_C, D = sqliteXchgRel.xo_D, E = sqliteXchgRel.xo_E }, sqliteXchgRel.Type, sqliteXchgRel.Location);
            tgt.HasChildren = sqliteXchgRel.HasChildren;
            tgt.Depth = sqliteXchgRel.Depth;

            // ChildNodes is replaced only when the row has children; otherwise it stays as the
            // constructor left it.
            if (sqliteXchgRel.Children != null && sqliteXchgRel.Children.Count > 0)
            {
                tgt.ChildNodes = new ObservableCollection<Relationships_Item>();
                foreach (SQLiteModels.XRelationshipsItem child in sqliteXchgRel.Children)
                {
                    // The recursion ends at rows with no children. A null child returns null,
                    // which is added as a null entry.
                    tgt.ChildNodes.Add(ConvertS2B(child));
                }
            }

            return tgt;
        }

        /// <summary>
        /// Children are not written here, so the caller must call this for each node. It passes
        /// parent_obj_id, parent_item_pk_id and seq so the tree can be rebuilt later. relType is
        /// stored as its int value.
        /// </summary>
        public static SQLiteModels.XRelationshipsItem ConvertB2S(Relationships_Item relationships_Item, SQLiteModels.XRel.RelTypes relType, int parent_obj_id, int parent_item_pk_id, int seq)
        {
            if (relationships_Item == null) { return null; }

            SQLiteModels.XRelationshipsItem tgt = new SQLiteModels.XRelationshipsItem();
            tgt.parent_obj_id = parent_obj_id;
            tgt.parent_item_pk_id = parent_item_pk_id;
            tgt.seq = seq;

            tgt.HasChildren = relationships_Item.HasChildren;
            tgt.Depth = relationships_Item.Depth;
            tgt.RelType = (int)relType;
            tgt.Location = relationships_Item.Location;
            tgt.Type = relationships_Item.Type;

            // Without an xobj the xo_ columns keep the new row's defaults.
            if (relationships_Item.xobj != null)
            {
                tgt.xo_id = relationships_Item.xobj.id;
                tgt.xo_B = relationships_Item.xobj.B;
                tgt.xo_C = relationships_Item.xobj.C;
                tgt.xo_D = relationships_Item.xobj.D;
                tgt.xo_E = relationships_Item.xobj.E;
            }

            return tgt;
        }

    }
}
