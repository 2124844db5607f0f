/*
 * Finds activities linked to a sim object. GetActivityIds_FromSimObj reads Rel rows of type
 * ActivityInstance_ExternalObj whose rtB is the sim object id and collects their parent ids.
 * GetActivities_BySimObj_ActivityTypeName then loads each such activity fully and keeps those
 * whose ruleset D equals the given name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SQLite;
using Telbevex.Base.Objects;
using Telbevex.Base;
using Telbevex.Base.CompositeObjects;
using Telbevex.Base.Rel;
using Rel_SqlLite = Telbevex.TrafficRouter.BaseSQLite.SQLiteModels.Rel;

namespace Telbevex.TrafficRouter.BaseSQLite.SQLiteFunctionLibrary
{
    public static class SearchFunctions
    {
        //-------------------------------------------------
        //GetActivities_BySimObj_ActivityTypeName
        //-------------------------------------------------
        public static async Task<List<ActivityFullyLoaded>> GetActivities_BySimObj_ActivityTypeName(SQLiteAsyncConnection db, TrafficRouterCallInfo callinfo, int simObj_id, String activityTypeName)
        {
            List<int> act_ids = await GetActivityIds_FromSimObj(db, simObj_id);
            // No linked ids gives null, while ids with no name match give an empty list.
            if (act_ids == null || act_ids.Count == 0) { return null; }
            List<ActivityFullyLoaded> results = new List<ActivityFullyLoaded>();
            foreach (int act_id in act_ids)
            {
                ActivityFullyLoaded afl = await ActivityWrapperFunctions.GetAsync(db, callinfo, act_id);
                // The match uses string equality, so it is case-sensitive; activities that fail to
                // load or lack a ruleset are skipped.
                if (afl != null && afl.ActivityRuleset != null && afl.ActivityRuleset.D == activityTypeName) { results.Add(afl); }
            }
            return results;
        }

        //-------------------------------------------------
        //GetActivityIds_FromSimObj
        //-------------------------------------------------
        public static async Task<List<int>> GetActivityIds_FromSimObj(SQLiteAsyncConnection db, int simObj_id)
        {
            List<Telbevex.TrafficRouter.BaseSQLite.SQLiteModels.Rel> rels = await db.Table<Rel_SqlLite>().Where(v => v.rtA == (int)RelTypes.ActivityInstance_ExternalObj && v.rtB == simObj_id).ToListAsync();
            if (rels == null) { return null; }
            List<int> act_ids = new List<int>();
            foreach (Rel_SqlLite rel in rels)
            {
                // Keeps positive, distinct ids in first-seen order. Example: idP values 7, 0, 7, 3
                // give [7, 3].
                if (rel.idP > 0 && !act_ids.Contains(rel.idP)) { act_ids.Add(rel.idP); }
            }
            return act_ids;
        }
    }
}
