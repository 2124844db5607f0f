/*
 * Keeps the stored ad hoc activity templates in line with a new list. GetAsync returns one
 * template, or every template when the id is 0 or less, each with its project attributes.
 * UpdateAsync writes every new template and deletes those that appear only in the existing list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SQLite;

using Telbevex.Base;
using Telbevex.Base.Objects;
using Telbevex.Base.Rel;
using Telbevex.TrafficRouter.BaseSQLite;

namespace Telbevex.TrafficRouter.BaseSQLite.SQLiteFunctionLibrary
{
	public static class AdhocsFunctions
	{
		public static async Task<List<ActivityTemplate>> GetAsync(SQLiteAsyncConnection db, int id = 0)
		{
			List<ActivityTemplate> resultsB = new List<ActivityTemplate>();

			List<SQLiteModels.Obj> dbs;
			// Any id of 0 or below falls through to loading all templates.
			if (id > 0)
			{
				dbs = await db.Table<SQLiteModels.Obj>().Where(v => v.id == id && v.A == (int)ObjTypes.ActivityTemplate).ToListAsync();
			}
			else
			{
				dbs = await db.Table<SQLiteModels.Obj>().Where(v => v.A == (int)ObjTypes.ActivityTemplate).ToListAsync();
			}

			ActivityTemplate b;
			if (dbs != null && dbs.Count > 0)
			{
				foreach (SQLiteModels.Obj row in dbs)
				{
					b = (ActivityTemplate)await ObjFunctions.GetAsync(db, row.id);
					b.TemplateAtts = await DataAttFunctions.GetAsync(db, row.id, DataAtt.Category.Project);
					resultsB.Add(b);
				}
			}

			return resultsB;
		}
		
		public static async Task UpdateAsync(SQLiteAsyncConnection db, List<ActivityTemplate> existing_adhocs, List<ActivityTemplate> new_adhocs)
		{
			List<int> processed_obj_ids = new List<int>();

			if (new_adhocs != null)
			{
				foreach (ActivityTemplate atb in new_adhocs)
				{
					if (atb != null)
					{
						// A template id that appears twice in the new list is written once, from
						// its first occurrence.
						if (!processed_obj_ids.Contains(atb.id))
						{
							await ObjFunctions.CreateOrUpdateAsync(db, atb);
							processed_obj_ids.Add(atb.id);
							await DataAttFunctions.CreateOrUpdateOrDeleteAsync(db, atb.TemplateAtts, atb.id, DataAtt.Category.Project);
						}
					}
				}
			}

			if (existing_adhocs != null)
			{
				foreach (ActivityTemplate b in existing_adhocs)
				{
					if (b?.id > 0)
					{
						// Example: with existing templates 5 and 7 and new templates 7 and 9,
						// templates 7 and 9 are written, and only 5 is deleted with its data.
						if (!processed_obj_ids.Contains(b.id))
						{
							await ObjFunctions.DeleteObjAndItsData(db, b.id);
						}
					}
				}
			}
		}

	}
}
