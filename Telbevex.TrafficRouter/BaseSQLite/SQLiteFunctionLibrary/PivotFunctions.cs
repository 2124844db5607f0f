using Telbevex.Base.CompositeObjects.Tuples;
using Telbevex.Base.Objects;
using Telbevex.TrafficRouter.BaseSQLite.SQLiteModels;
using Telbevex.TrafficRouter.BaseSQLite.S2B;
using System.Linq;

namespace Telbevex.TrafficRouter.BaseSQLite.SQLiteFunctionLibrary;
using Base = Telbevex.Base;

public static class TeamOptionsFunctions
{
    /// <summary>
    /// Parent_Type that marks GenericData rows holding team pivot trees.
    /// </summary>
    private const int TeamPivotTrees_ParentType = 617;

    /// <summary>
    /// Recipients and pivot trees are read without filtering by team; ReplaceAsync clears all such
    /// rows, so they hold the last set written. Only the Team AE is looked up by teamTelbevex_id.
    /// </summary>
    public static async System.Threading.Tasks.Task<Base.Business.TeamOptions> GetAsync(SQLite.SQLiteAsyncConnection db, int teamTelbevex_id)
    {
        Base.Business.TeamOptions resultsB = new()
        {
            EmailSubs = new(),
            PivotTrees = new(),
        };

        // load any recipients for this team
        {
            var M_recips = await db.Table<SQLiteModels.Rel>().Where(v => v.rtA == (int)Base.Rel.RelTypes.Team_Email_Parents_RecipientUsers).OrderBy(z => z.Seq).ToListAsync();
            if (M_recips != null && M_recips.Count > 0)
            {
                foreach (var m_recip in M_recips)
                {
                    var b_recip_rel = (Base.Rel.Rel_Email_Parent_User)S2B_Rel.Go(m_recip);
                    // The recipient user is found by the relation's idC and then filled with its
                    // data values.
                    var b_recip_item = (Base.Objects.User)await ObjFunctions.GetAsync(db, m_recip.idC);
                    await ObjFunctions.GetDataValuesForObj(db, b_recip_item);
                    resultsB.EmailSubs.Add(new(b_recip_item, b_recip_rel));
                }
            }
        }

        // load any pivot trees associated with this team
        {
            var M_pivtree = await db.Table<SQLiteModels.GenericData>().Where(v => v.Parent_Type == TeamPivotTrees_ParentType).OrderBy(z => z.Seq).ToListAsync();
            if (M_pivtree != null && M_pivtree.Count > 0)
            {
                foreach (var m in M_pivtree)
                {
                    resultsB.PivotTrees.Add(new(m.Parent_id, m.Value));
                }
            }
        }

        // (12-14-24) miscellaneous team options brought forward from older version. Team_AE is the main one.
        {
            // ReplaceAsync deletes before inserting, so there is at most one row per team.
            var M = await db.Table<SQLiteModels.TeamTelbevexTeamAE>().Where(v => v.TeamTelbevex_id == teamTelbevex_id).FirstOrDefaultAsync();
            var resultsM = M;
            if (resultsM != null && resultsM.TeamAE_id > 0)
            {
                var M2 = await db.Table<SQLiteModels.Obj>().Where(v => v.id == resultsM.TeamAE_id).FirstOrDefaultAsync();
                if (M2 != null)
                    resultsB.teamAE = (Base.Objects.Team)S2B_Obj.Go(M2);
            }
        }
        return resultsB;
    }

    /// <summary>
    /// Each section deletes its rows before inserting. A null fresh clears all three sections.
    /// </summary>
    public static async System.Threading.Tasks.Task ReplaceAsync(SQLite.SQLiteAsyncConnection db, Base.Business.TeamOptions fresh, int teamTelbevex_id)
    {
        // load any recipients for this team
        {
            // delete the old ones
            await db.Table<SQLiteModels.Rel>().Where(v => v.rtA == (int)Base.Rel.RelTypes.Team_Email_Parents_RecipientUsers).DeleteAsync();

            // add the new ones
            if (fresh != null && fresh.EmailSubs != null)
            {
                foreach (var tuple2 in fresh.EmailSubs)
                {
                    // A plain insert is enough because all relations of this type were deleted
                    // above.
                    var mReff = S2B_Rel.GoReverse(tuple2.Item2);
                    await db.InsertAsync(mReff);
                    // the recipient and its e-mail, for travel mode
                    await ObjFunctions.CreateOrUpdateAsync(db, tuple2.Item1);
                    // The user's SystemAtts are stored under System; GetDataValuesForObj reads
                    // every category, so they come back. A null user passes a null list, which
                    // writes nothing.
                    await DataAttFunctions.CreateOrUpdateOrDeleteAsync(db, tuple2.Item1?.SystemAtts, tuple2.Item1?.id ?? 0, DataAtt.Category.System);
                }
            }
        }

        // load any pivot trees associated with this team
        {
            // delete the old ones
            await db.Table<SQLiteModels.GenericData>().Where(v => v.Parent_Type == TeamPivotTrees_ParentType).DeleteAsync();

            // add the new ones
            if (fresh != null && fresh.PivotTrees != null)
            {
                // Seq starts at 1 and keeps list order for GetAsync's OrderBy.
                int seq = 1;
                foreach (Tuple2_IntString tuple in fresh.PivotTrees)
                {
                    var mGDat = new GenericData()
                    {
                        Parent_id = tuple.Item1,
                        Parent_Type = TeamPivotTrees_ParentType,
                        Seq = seq++,
                        Value = tuple.Item2,
                    };
                    await db.InsertAsync(mGDat);
                }
            }
        }

        // (12-14-24) miscellaneous team options brought forward from older version. Team_AE is the main one
        {
            // delete the existing one (there will be at most one, and maybe zero)
            await db.Table<SQLiteModels.TeamTelbevexTeamAE>().Where(v => v.TeamTelbevex_id == teamTelbevex_id).DeleteAsync();

            // add a new one if passed in.
            if (fresh != null && fresh.teamAE != null && fresh.teamAE.id > 0)
            {
                // The team object is also upserted so GetAsync can load it by TeamAE_id.
                await db.InsertAsync(new TeamTelbevexTeamAE(){ TeamTelbevex_id = teamTelbevex_id, TeamAE_id = fresh.teamAE.id });
                await ObjFunctions.CreateOrUpdateAsync(db, fresh.teamAE);
            }
        }
    }
}
