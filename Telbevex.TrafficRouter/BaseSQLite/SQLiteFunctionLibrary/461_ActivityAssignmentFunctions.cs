/*
 * Stores and reloads the ordered list of assignment entries attached to an activity instance. Each
 * entry bundles an optional parent object, an optional team assignment relation and an optional
 * project plan. Those records are written to their own tables first, and then a linking row
 * records their ids against the activity id with a sequence number. DeleteAsync clears an
 * activity's linking rows so a caller can rewrite the list from scratch. GetListForActivityAsync
 * rebuilds the entries in sequence order by loading each referenced record.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SQLite;

using Telbevex.Base;
using Telbevex.Base.CompositeObjects;
using Telbevex.Base.Objects;
using Telbevex.Base.Rel;
using Telbevex.TrafficRouter.BaseSQLite;
using Telbevex.TrafficRouter.BaseSQLite.S2B;


namespace Telbevex.TrafficRouter.BaseSQLite.SQLiteFunctionLibrary
{
	public static class ActivityAssignmentFunctions
	{
		public static async Task CreateOrUpdateAsync(
			SQLiteAsyncConnection db,
			List<ActivityAssignmentAndPlan> bs,
			ActivityInstance base_parent_ai
		)
		{
			if (bs != null)
			{
				// Sequence numbers start at 1 and follow list position, so a list of three entries
				// gets Seq 1, 2 and 3 and is read back in that order by GetListForActivityAsync.
				int seq = 1;
				foreach (ActivityAssignmentAndPlan b in bs)
				{
					await CreateOrUpdateAsync(db, b, base_parent_ai, seq);
					++seq;
				}
			}
		}

		internal static async Task CreateOrUpdateAsync(
			SQLiteAsyncConnection db,
			ActivityAssignmentAndPlan b,
			ActivityInstance base_parent_ai,
			int seq
		)
		{
			if (b == null)
			{
				return;
			}

			// Create or update parent, assignment and plan records.
			if (b.Parent != null)
			{
				await ObjFunctions.CreateOrUpdateAsync(db, b.Parent);
			}

			if (b.Assignment != null)
			{
				await RelFunctions.CreateOrUpdateAsync(db, b.Assignment, false);
			}

			if (b.Plan != null)
			{
				await ObjFunctions.CreateOrUpdateAsync(db, b.Plan);
			}

			// Now the linking record
			SQLiteModels.ActivityAssignmentAndPlan s = new SQLiteModels.ActivityAssignmentAndPlan()
			{
				Activity_id = base_parent_ai.id,
				Seq = seq,
				ParentAE_id = b.Parent?.id ?? 0,
				AssignmentRel_id = b.Assignment?.id ?? 0,
				ProjectPlan_id = b.Plan?.id ?? 0,
			};

			// The update is tried first; when it changes no row, the row does not exist yet and is
			// inserted. A missing part is stored as id 0, which GetListForActivityAsync treats as
			// absent because it only loads ids greater than 0.
			if (await db.UpdateAsync(s) == 0)
			{
				await db.InsertAsync(s);
			}
		}

		internal static async Task DeleteAsync(SQLiteAsyncConnection db, int activity_id)
		{
			// Only the linking rows are removed; the parent, assignment and plan records they
			// point to stay in their own tables.
			List<SQLiteModels.ActivityAssignmentAndPlan> dbs = await db.Table<SQLiteModels.ActivityAssignmentAndPlan>().Where(v => v.Activity_id == activity_id).ToListAsync();
			foreach (SQLiteModels.ActivityAssignmentAndPlan row in dbs)
			{
				await db.DeleteAsync(row);
			}
		}

		internal static async Task<List<ActivityAssignmentAndPlan>> GetListForActivityAsync(SQLiteAsyncConnection db, int activity_id)
		{
			List<SQLiteModels.ActivityAssignmentAndPlan> dbs = await db.Table<SQLiteModels.ActivityAssignmentAndPlan>().Where(v => v.Activity_id == activity_id).OrderBy(v => v.Seq).ToListAsync();
			// An activity with no linking rows yields null, not an empty list.
			if (dbs == null || dbs.Count == 0)
			{
				return null;
			}

			List<ActivityAssignmentAndPlan> resultsB = new List<ActivityAssignmentAndPlan>();

			ActivityAssignmentAndPlan b;
			foreach (SQLiteModels.ActivityAssignmentAndPlan row in dbs)
			{
				b = new ActivityAssignmentAndPlan();

				if (row.ParentAE_id > 0)
				{
					b.Parent = await ObjFunctions.GetAsync(db, row.ParentAE_id);
					await ObjFunctions.GetDataValuesForObj(db, b.Parent);
				}

				if (row.AssignmentRel_id > 0)
				{
					// The stored relation is cast to the team assignment type, so this id must
					// refer to a relation of that kind.
					b.Assignment = (Rel_Team_ActivityInstance)await RelFunctions.GetRelAsync(db, row.AssignmentRel_id);
				}

				if (row.ProjectPlan_id > 0)
				{
					b.Plan = (ProjectPlan)await ObjFunctions.GetAsync(db, row.ProjectPlan_id);
					await ObjFunctions.GetDataValuesForObj(db, b.Plan);
				}

				resultsB.Add(b);
			}

			return resultsB;
		}
	}
}
