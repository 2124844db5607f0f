/*
 * Stores and loads blob file records in one of two forms chosen by isExternal. An internal blob is
 * a general object row plus its template attributes, and an external blob is a row in its own
 * table converted by S2B_BlobFile. Reads and writes log a timestamp on the call info when the
 * mobile blob debug flag is set. GetListFromString loads internal blobs from a comma-separated id
 * list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SQLite;

using Telbevex.Base;
using Telbevex.Base.Objects;
using Telbevex.TrafficRouter.BaseSQLite;
using Telbevex.TrafficRouter.BaseSQLite.SQLiteModels;
using Telbevex.TrafficRouter.BaseSQLite.S2B;

namespace Telbevex.TrafficRouter.BaseSQLite.SQLiteFunctionLibrary
{
	public static class BlobFileFunctions
	{
		public static async Task CreateOrUpdateAsync(SQLiteAsyncConnection db, TrafficRouterCallInfo callinfo, BlobFile base_blob, bool isExternal)
		{
			// The two isExternal branches are exclusive, so each call writes the blob to exactly
			// one of the two stores.
			if (!isExternal)
			{
				if (Module1.debugConstants.Mobile_Blobs)
				{
					callinfo.AddTimestamp($"Writing AE blob file record {base_blob.id} {base_blob.GetOriginalName()}");
				}

				await ObjFunctions.CreateOrUpdateAsync(db, base_blob);
				await DataAttFunctions.CreateOrUpdateOrDeleteAsync(db, base_blob.SystemAtts, base_blob.id, DataAtt.Category.Template);
			}

			if (isExternal)
			{
				SQLiteModels.ExternalBlobFile ext = S2B_BlobFile.GoReverse_External(base_blob);
				// An update that changes no row means the external record does not exist yet, so
				// it is inserted; the log message records which of the two happened.
				if (await db.UpdateAsync(ext) == 0)
				{
					await db.InsertAsync(ext);
					if (Module1.debugConstants.Mobile_Blobs)
					{
						callinfo.AddTimestamp($"Inserted new External blob file record {ext.id} {ext.OriginalName}");
					}
				}
				else
				{
					if (Module1.debugConstants.Mobile_Blobs)
					{
						callinfo.AddTimestamp($"Updated existing External blob file record {ext.id} {ext.OriginalName}");
					}
				}
			}
		}

		public static async Task<BlobFile> GetAsync(SQLiteAsyncConnection db, TrafficRouterCallInfo callinfo, int id, bool isExternal)
		{
			if (!isExternal)
			{
				// The internal lookup matches on id only, not on object type, and the row is then
				// converted by S2B_Obj.Go and cast to BlobFile.
				SQLiteModels.Obj row = await db.Table<SQLiteModels.Obj>().Where(v => v.id == id).FirstOrDefaultAsync();
				if (row == null)
				{
					if (Module1.debugConstants.Mobile_Blobs)
					{
						callinfo.AddTimestamp($"GetAsync - External blob file record {id} not found in SQLite");
					}
				}
				else
				{
					if (Module1.debugConstants.Mobile_Blobs)
					{
						callinfo.AddTimestamp($"GetAsync - External blob file record {id} was found in SQLite");
					}

					BlobFile base_blob = (BlobFile)S2B_Obj.Go(row);
					base_blob.SystemAtts = await DataAttFunctions.GetAsync(db, base_blob.id, DataAtt.Category.Template);
					return base_blob;
				}
			}

			if (isExternal)
			{
				SQLiteModels.ExternalBlobFile ext = await db.Table<SQLiteModels.ExternalBlobFile>().Where(v => v.id == id).FirstOrDefaultAsync();
				if (ext == null)
				{
					if (Module1.debugConstants.Mobile_Blobs)
					{
						callinfo.AddTimestamp($"GetAsync - External blob file record {id} not found in SQLite");
					}
				}
				else
				{
					if (Module1.debugConstants.Mobile_Blobs)
					{
						callinfo.AddTimestamp($"GetAsync - External blob file record {id} was found in SQLite");
					}

					return S2B_BlobFile.Go(ext);
				}
			}

			// Reached only when the record was not found in the chosen store.
			return null;
		}

		public static async Task<List<BlobFile>> GetListFromString(SQLiteAsyncConnection db, TrafficRouterCallInfo callinfo, string ids_string)
		{
			List<BlobFile> files = new List<BlobFile>();

			if (ids_string == null || ids_string.Length == 0)
			{
				return files;
			}

			// Each comma-separated piece must parse as an integer, otherwise int.Parse throws and
			// no list is returned. For example, "12,40" loads blobs 12 and 40 in that order.
			List<int> ids = ids_string.Split(',').Select(x => int.Parse(x)).ToList();
			foreach (int id in ids)
			{
				BlobFile file = await GetAsync(db, callinfo, id, false);
				// Ids with no stored record are skipped, so the list can be shorter than the id
				// string.
				if (file != null)
				{
					files.Add(file);
				}
			}

			return files;
		}
	}
}
