/*
 * Flattens a Tier5 composite into its SQLite row, which stores only the ids of its five objects
 * and five relations. The objects themselves are not saved here. No reverse mapping is defined in
 * this class.
 */
using Telbevex.Base.CompositeObjects;

namespace Telbevex.TrafficRouter.BaseSQLite.S2B
{
    public static class S2B_Tier5
    {
        //----------------------------------------------------------------------------------
        public static SQLiteModels.Tier5 GoReverse(Tier5 tier5)
        {
            if (tier5 == null) { return null; }

            SQLiteModels.Tier5 sqlTier5 = new SQLiteModels.Tier5();

            // Each empty slot is skipped, so its id column keeps whatever a new row holds.
            if (tier5.o1 != null) { sqlTier5.o1id = tier5.o1.id; }
            if (tier5.o2 != null) { sqlTier5.o2id = tier5.o2.id; }
            if (tier5.o3 != null) { sqlTier5.o3id = tier5.o3.id; }
            if (tier5.o4 != null) { sqlTier5.o4id = tier5.o4.id; }
            if (tier5.o5 != null) { sqlTier5.o5id = tier5.o5.id; }

            if (tier5.rel0 != null) { sqlTier5.rel0id = tier5.rel0.id; }
            if (tier5.rel1 != null) { sqlTier5.rel1id = tier5.rel1.id; }
            if (tier5.rel2 != null) { sqlTier5.rel2id = tier5.rel2.id; }
            if (tier5.rel3 != null) { sqlTier5.rel3id = tier5.rel3.id; }
            if (tier5.rel4 != null) { sqlTier5.rel4id = tier5.rel4.id; }

            return sqlTier5;
        }
    }
}
