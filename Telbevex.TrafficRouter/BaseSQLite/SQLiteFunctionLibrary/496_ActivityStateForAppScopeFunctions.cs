/*
 * Caches, per user role, the item count and labels of each activity state. GetAsync starts from
 * the role's built-in state list and overlays counts and texts from the stored rows. UpdateAsync
 * replaces the stored rows with a new list tagged with the role.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SQLite;

using Telbevex.Base;

namespace Telbevex.TrafficRouter.BaseSQLite.SQLiteFunctionLibrary
{
	public static class ActivityStateForAppScopeFunctions
	{
		public static async Task<List<ActivityStateForAppScope>> GetAsync(SQLiteAsyncConnection db, TelbevexConstants.TelbevexRoles userRole)
		{
			List<SQLiteModels.ActivityStateForAppScope> dbs = await db.Table<SQLiteModels.ActivityStateForAppScope>().Where(v => v.role == (int)userRole).ToListAsync();

			// even if no dbs were returned we still need to update our local list of states with the actual number of items in each
			List<ActivityStateForAppScope> resultsB = ActivityStateForAppScope.GetStatesForRole_AE(userRole, null, null);
			ActivityStateForAppScope b;
			List<ActivityStateForAppScope> results = new List<ActivityStateForAppScope>();

			if (dbs != null && dbs.Count > 0)
			{
				foreach (SQLiteModels.ActivityStateForAppScope row in dbs)
				{
					// Rows are matched to the built-in states by index. A row whose index has no
					// built-in state is dropped, and built-in states without a row are left out of
					// the result. For example, built-in indexes 0 to 3 and stored rows for 1 and 3
					// give a two-item result, ordered as the rows came back.
					b = resultsB.FirstOrDefault(a => a.index == row.index);
					if (b != null)
					{
						b.itemCount = row.itemCount;
						b.short_name = row.short_name;
						b.long_description = row.long_description;
						results.Add(b);
					}
				}
			}

			return results;
		}
		
		public static async Task UpdateAsync(SQLiteAsyncConnection db, List<ActivityStateForAppScope> existing_results, List<ActivityStateForAppScope> new_results, TelbevexConstants.TelbevexRoles userRole)
		{
			// Just delete them all and re-add the new
			await db.DeleteAllAsync<SQLiteModels.ActivityStateForAppScope>();

			if (new_results != null)
			{
				foreach(ActivityStateForAppScope b in new_results)
				{
					SQLiteModels.ActivityStateForAppScope row = new SQLiteModels.ActivityStateForAppScope()
					{
						index = b.index,
						itemCount = b.itemCount,
						long_description = b.long_description,
						short_name = b.short_name,
						role = (int)userRole,
					};
					await db.InsertAsync(row);
				}
			}
		}
	}
}
