/*
 * Writes and reads an activity instance together with everything attached to it: the wrapper
 * flags, the activity object, its template and project attributes, its ruleset link, its
 * assignment list, its user-driven events and an optional external object. CreateOrUpdateAsync
 * upserts the wrapper row by activity id and then hands each part to its own function library.
 * GetAsync walks the same parts to rebuild an ActivityFullyLoaded. Assignments and the
 * external-object relation are deleted before being written, so the stored set mirrors the object
 * passed in. DeleteAllActivitiesAsync removes every activity-instance object with its data.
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
using Telbevex.TrafficRouter.BaseSQLite.SQLiteModels;
using Telbevex.TrafficRouter.BaseSQLite.S2B;

namespace Telbevex.TrafficRouter.BaseSQLite.SQLiteFunctionLibrary
{
	public static class ActivityWrapperFunctions
	{
		public static async Task CreateOrUpdateAsync(SQLiteAsyncConnection db, TrafficRouterCallInfo callinfo, ActivityFullyLoaded base_aw)
		{
			// Without an activity there is no id to key the wrapper row, so nothing is written.
			if (base_aw == null || base_aw.Activity == null)
			{
				return;
			}

			// The wrapper row shares its id with the activity object, which is how GetAsync finds
			// the flags again.
			SQLiteModels.ActivityWrapper aw = await db.Table<SQLiteModels.ActivityWrapper>().Where(v => v.id == base_aw.Activity.id).FirstOrDefaultAsync();
			if (aw == null)
			{
				aw = new SQLiteModels.ActivityWrapper();
				aw.id = base_aw.Activity.id;
				aw.isActivityDataEntryEnabled = base_aw.isActivityDataEntryEnabled;
				aw.isDataSignoffsEnabled = base_aw.isDataSignoffsEnabled;

				await db.InsertAsync(aw);
			}
			else
			{
				aw.isActivityDataEntryEnabled = base_aw.isActivityDataEntryEnabled;
				aw.isDataSignoffsEnabled = base_aw.isDataSignoffsEnabled;

				await db.UpdateAsync(aw);
			}

			await ObjFunctions.CreateOrUpdateAsync(db, base_aw.Activity);
			
			// SystemAtts are stored under the Template category and InstanceAtts under Project.
			// GetAsync reads them back by the same categories, so the two pairings must stay in
			// step.
			await DataAttFunctions.CreateOrUpdateOrDeleteAsync(db, base_aw.Activity.SystemAtts, base_aw.Activity.id, DataAtt.Category.Template);
			await DataAttFunctions.CreateOrUpdateOrDeleteAsync(db, base_aw.Activity.InstanceAtts, base_aw.Activity.id, DataAtt.Category.Project);
			
			// The ruleset object and its relation are written only as a pair. If either is null,
			// neither is touched and any previously stored relation is left as is.
			if (base_aw.ActivityRuleset != null && base_aw.rs_ai != null)
			{
				await ObjFunctions.CreateOrUpdateAsync(db, base_aw.ActivityRuleset);
				await RelFunctions.CreateOrUpdateAsync(db, base_aw.rs_ai, false);
			}
				
			// Delete any assignments that were put into SQLite directly, but not through ActivityWrapper
			await ActivityAssignmentFunctions.DeleteAsync(db, base_aw.Activity.id);
			// The deletion above runs even when the new list is empty, so an activity with no
			// assignments ends up with no linking rows.
			if (base_aw.Activity.Assignments != null && base_aw.Activity.Assignments.Count > 0)
			{
				await ActivityAssignmentFunctions.CreateOrUpdateAsync(db, base_aw.Activity.Assignments, base_aw.Activity);
			}

			if (base_aw.Activity.UserDrivenEvents != null && base_aw.Activity.UserDrivenEvents.Count > 0)
			{
				await UserDrivenEventFunctions.CreateOrUpdateAsync(db, callinfo, base_aw.Activity.UserDrivenEvents, base_aw.Activity);
			}

			// Now for the external object (if any)
			await RelFunctions.DeleteAsync(db, RelTypes.ActivityInstance_ExternalObj, base_aw.Activity.id);
			if (base_aw.SimWrapper != null && base_aw.SimWrapper.Obj != null)
			{
				await RelFunctions.CreateOrUpdateAsync(db, base_aw.ExternalMatch, false);
				await SimObjectWrapperFunctions.CreateOrUpdateAsync(db, callinfo, base_aw.SimWrapper);
			}
		}
		
		public static async Task<ActivityFullyLoaded> GetAsync(SQLiteAsyncConnection db, TrafficRouterCallInfo callinfo, int id)
		{
			ActivityFullyLoaded base_aw = new ActivityFullyLoaded();

			SQLiteModels.ActivityWrapper aw = await db.Table<SQLiteModels.ActivityWrapper>().Where(v => v.id == id).FirstOrDefaultAsync();
			// A missing wrapper row leaves both flags at their ActivityFullyLoaded defaults; only
			// a missing activity object makes the method return null.
			if (aw != null)
			{
				base_aw.isActivityDataEntryEnabled = aw.isActivityDataEntryEnabled;
				base_aw.isDataSignoffsEnabled = aw.isDataSignoffsEnabled;
			}

			base_aw.Activity = (ActivityInstance)await ObjFunctions.GetAsync(db, id);
			if (base_aw.Activity == null)
			{
				return null;
			}

			base_aw.Activity.Assignments = await ActivityAssignmentFunctions.GetListForActivityAsync(db, base_aw.Activity.id);
			base_aw.Activity.SystemAtts = await DataAttFunctions.GetAsync(db, base_aw.Activity.id, DataAtt.Category.Template);
			base_aw.Activity.InstanceAtts = await DataAttFunctions.GetAsync(db, base_aw.Activity.id, DataAtt.Category.Project);
			base_aw.Activity.UserDrivenEvents = await UserDrivenEventFunctions.GetListForActivityAsync(db, callinfo, base_aw.Activity.id, false);

			// The ruleset is found through the relation whose child side is this activity, then
			// loaded from the relation's parent id.
			base_aw.rs_ai = await RelFunctions.GetVia_idC(db, RelTypes.ActivityRuleset_ActivityInstance, id);
			if (base_aw.rs_ai != null)
			{
				base_aw.ActivityRuleset = (ActivityRuleset)await ObjFunctions.GetAsync(db, base_aw.rs_ai.idP);
			}

			// Now for the external object (if any)
			base_aw.ExternalMatch = await RelFunctions.GetAsync(db, RelTypes.ActivityInstance_ExternalObj, id);
			if (base_aw.ExternalMatch != null)
			{
				base_aw.SimWrapper = await SimObjectWrapperFunctions.GetAsync(db, callinfo, ((Rel_ActivityInstance_ExternalObj)base_aw.ExternalMatch).idE);
			}

			return base_aw;
		}

		public static async Task DeleteAllActivitiesAsync(SQLiteAsyncConnection db)
		{
			// Column A holds the object type, so this selects every activity-instance object
			// whether or not it has a wrapper row.
			List<SQLiteModels.Obj> dbs = await db.Table<SQLiteModels.Obj>().Where(v => v.A == (int)Telbevex.Base.Objects.ObjTypes.ActivityInstance).ToListAsync();
			foreach (SQLiteModels.Obj row in dbs)
			{
				if (row.id > 0)
				{
					await ObjFunctions.DeleteObjAndItsData(db, row.id);
				}
			}
		}

		public static async Task DeleteAsync(SQLiteAsyncConnection db, ActivityFullyLoaded base_aw)
		{
		}
	}
}
