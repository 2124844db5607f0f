/*
 * Stores a mobile change set and its child rows in SQLite through an async sqlite-net connection.
 * The child rows are data changes, file additions, sign-offs and one GenericData email-settings
 * row, each linked to the parent by a ChangeSet_id or Parent_id equal to the parent's idKey. The
 * loaders rebuild the parent's in-memory collections from those rows, and FullLoad runs all four.
 * The update methods replace a change set's children by deleting them and then writing the new
 * list. DeleteChangeSet removes the children before the parent row.
 */
using SQLite;
using System;
using System.Collections.Generic;
using SQLiteModels = Telbevex.TrafficRouter.BaseSQLite.SQLiteModels;
using A = Telbevex.Base.Objects.ActivityInstance;
using System.Threading.Tasks;

namespace Telbevex.TrafficRouter.BaseSQLite.SQLiteFunctionLibrary
{
    public static class ChangeSetFunctions
    {
        #region insert, delete

        /// <summary>
        /// Inserts the change set row and returns SQLite's last_insert_rowid() as read right after
        /// the insert. Callers use that number as the change set id: idKey on the parent and
        /// ChangeSet_id on child rows. A null change set writes nothing and returns 0, and the
        /// update methods skip their delete step for an id that is not above 0.
        /// </summary>
        public static async Task<int> InsertChangeSet(SQLiteAsyncConnection db, SQLiteModels.ChangeSetForMobile new_change)
        {
            if (new_change == null) { return 0; }

            await db.InsertAsync(new_change);
            int i = await db.ExecuteScalarAsync<int>("select last_insert_rowid()");
            return i;
        }

        #region unique inserts

        /// <summary>
        /// Upserts one data-change row. UpdateAsync matches on the model's primary key and returns
        /// the number of rows changed, so 0 means no row exists yet and the row is inserted
        /// instead. Null input is ignored, and the file-addition and sign-off versions below use
        /// the same steps.
        /// </summary>
        private static async Task InsertOrReplace_ChangeSetDataChange(SQLiteAsyncConnection db, SQLiteModels.ChangeSet_DataChange new_change)
        {
            if (new_change == null ) { return; }
            if (await db.UpdateAsync(new_change) == 0)
            {
                await db.InsertAsync(new_change);
            }
        }
        private static async Task InsertOrReplace_ChangeSet_FileAddition(SQLiteAsyncConnection db, SQLiteModels.ChangeSet_FileAddition new_change)
        {
            if (new_change == null) { return; }
            if (await db.UpdateAsync(new_change) == 0)
            {
                await db.InsertAsync(new_change);
            }
        }
        private static async Task InsertOrReplace_ChangeSetSignoff(SQLiteAsyncConnection db, SQLiteModels.ChangeSet_SignOff new_signoff)
        {
            if (new_signoff == null) { return; }
            if (await db.UpdateAsync(new_signoff) == 0)
            {
                await db.InsertAsync(new_signoff);                
            }
        }

        #endregion

        #endregion

        #region simple queries

        public static async Task<int> GetTableCount(SQLiteAsyncConnection db)
        {
            var q = db.Table<SQLiteModels.ChangeSetForMobile>();
            int iCount = await q.CountAsync();
            return iCount;
        }

        public static async Task<List<SQLiteModels.ChangeSetForMobile>> GetEverythingInTable(SQLiteAsyncConnection db)
        {
            return await db.Table<SQLiteModels.ChangeSetForMobile>().ToListAsync();
        }

        public static async Task<SQLiteModels.ChangeSetForMobile> GetExistingChangeSetForActivity(SQLiteAsyncConnection db, int activity_id)
        {
            // Returns the first change set whose Activity_id matches, or null when there is none;
            // if several rows share an activity, only one is returned.
            return await db.Table<SQLiteModels.ChangeSetForMobile>().Where(v => v.Activity_id == activity_id).FirstOrDefaultAsync();
        }

        #endregion

        #region load

        public static async Task LoadDataChanges(SQLiteAsyncConnection db, SQLiteModels.ChangeSetForMobile cs)
        {
            // Child rows are found by ChangeSet_id equal to the parent's idKey, so cs must already
            // be stored and carry its id.
            var q = await db.Table<SQLiteModels.ChangeSet_DataChange>().Where(v => v.ChangeSet_id == cs.idKey).ToListAsync();

            // The list is replaced rather than appended to, so loading twice does not duplicate
            // entries; when no rows match, cs ends with an empty list rather than null.
            cs.DataChanges = new List<Tuple<int, string>>();
            if (q != null )
            {
                foreach (var item in q)
                {
                    // Only the attribute id and the value go into the tuple; the row's own key and
                    // its ChangeSet_id are dropped.
                    cs.DataChanges.Add(new Tuple<int, string>(item.DataAtt_id, item.v));
                }
            }
        }
        public static async Task LoadFileAdditions(SQLiteAsyncConnection db, SQLiteModels.ChangeSetForMobile cs)
        {
            var q = await db.Table<SQLiteModels.ChangeSet_FileAddition>().Where(v => v.ChangeSet_id == cs.idKey).ToListAsync();

            cs.FileAdditions = new List<SQLiteModels.ChangeSet_FileAddition>();
            if (q != null)
            {
                foreach (var item in q)
                {
                    // Unlike the data-change and sign-off loaders, this one keeps whole rows.
                    cs.FileAdditions.Add(item);
                }
            }
        }
        public static async Task LoadSignoffs(SQLiteAsyncConnection db, SQLiteModels.ChangeSetForMobile cs)
        {
            var q = await db.Table<SQLiteModels.ChangeSet_SignOff>().Where(v => v.ChangeSet_id == cs.idKey).ToListAsync();

            cs.DataSignoffs = new List<Tuple<int, bool>>();
            if (q != null)
            {
                foreach (var item in q)
                {
                    cs.DataSignoffs.Add(new Tuple<int, bool>(item.DataAtt_id, item.SignOffValue));
                }
            }
        }
        public static async Task LoadEmailNotifications(SQLiteAsyncConnection db, SQLiteModels.ChangeSetForMobile cs)
        {
            // Parent_Type 1 marks a GenericData row as a change set's email settings;
            // DeleteChangeSetEmailSettings uses the same value, so the two must change together.
            const int emailSettingType = 1;
            // At most one settings row is read; when none exists, IncludedEmailSubscriptions is
            // set to null.
            cs.IncludedEmailSubscriptions = await db.Table<SQLiteModels.GenericData>().Where(v =>
                                                                        v.Parent_id == cs.idKey && v.Parent_Type == emailSettingType).FirstOrDefaultAsync();

        }

        /// <summary>
        /// Fills the four child collections one after another on the same object, and each step
        /// overwrites only its own property.
        /// </summary>
        public static async Task FullLoad(SQLiteAsyncConnection db, SQLiteModels.ChangeSetForMobile cs)
        {
            await LoadDataChanges(db, cs);
            await LoadFileAdditions(db, cs);
            await LoadSignoffs(db, cs);
            await LoadEmailNotifications(db, cs);
        }

        #endregion

        #region update

        public static async Task UpdateChangeSet(SQLiteAsyncConnection db, SQLiteModels.ChangeSetForMobile cs)
        {
            // An idKey of 0 means the change set was never inserted, so there is no row to update.
            if (cs == null ||  cs.idKey == 0) { return; }

            await db.UpdateAsync(cs);
        }

        public static async Task UpdateChangeSetWithDataChanges(SQLiteAsyncConnection db, int changeSet_id, List<SQLiteModels.ChangeSet_DataChange> changes)
        {
            // A null or empty list returns before the delete, so the existing rows stay in place;
            // clearing them needs DeleteChangeSetData.
            if (changes == null || changes.Count == 0) { return; }

            // processed_cs_ids makes the delete run once, before the first row is written, and
            // since changeSet_id never changes in the loop it holds at most one id. Example: three
            // changes for id 12 produce one delete of all rows for 12, then three upserts.
            List<int> processed_cs_ids = new List<int>();

            foreach (var chg in changes)
            {
                // For a changeSet_id of 0 or below nothing is deleted, and the rows are still
                // written with that id.
                if (changeSet_id > 0 && !processed_cs_ids.Contains(changeSet_id))
                {
                    await DeleteChangeSetData(db, changeSet_id);
                    processed_cs_ids.Add(changeSet_id);
                }

                // Every row is pointed at the given change set, replacing any ChangeSet_id it
                // already held.
                chg.ChangeSet_id = changeSet_id;
                await InsertOrReplace_ChangeSetDataChange(db, chg);
            }            
        }
        /// <summary>
        /// Follows the same replace-all steps as UpdateChangeSetWithDataChanges, applied to
        /// file-addition rows.
        /// </summary>
        public static async Task UpdateChangeSetWithFileAdditions(SQLiteAsyncConnection db, int changeSet_id, List<SQLiteModels.ChangeSet_FileAddition> changes)
        {
            if (changes == null || changes.Count == 0) { return; }

            List<int> processed_cs_ids = new List<int>();

            foreach (var chg in changes)
            {
                if (changeSet_id > 0 && !processed_cs_ids.Contains(changeSet_id))
                {
                    await DeleteChangeSetFiles(db, changeSet_id);
                    processed_cs_ids.Add(changeSet_id);
                }

                chg.ChangeSet_id = changeSet_id;
                await InsertOrReplace_ChangeSet_FileAddition(db, chg);
            }
        }
        /// <summary>
        /// Follows the same replace-all steps, applied to sign-off rows.
        /// </summary>
        public static async Task UpdateChangeSetWithSignoffs(SQLiteAsyncConnection db, int changeSet_id, List<SQLiteModels.ChangeSet_SignOff> signoffs)
        {
            if (signoffs == null || signoffs.Count == 0) { return; }

            List<int> processed_cs_ids = new List<int>();

            foreach (var signoff in signoffs)
            {
                if (changeSet_id > 0 && !processed_cs_ids.Contains(changeSet_id))
                {
                    await DeleteChangeSetSignoff(db, changeSet_id);
                    processed_cs_ids.Add(changeSet_id);
                }

                signoff.ChangeSet_id = changeSet_id;
                await InsertOrReplace_ChangeSetSignoff(db, signoff);
            }
        }
        public static async Task UpdateChangeSetWithEmailSettings(SQLiteAsyncConnection db, int changeSet_id, SQLiteModels.GenericData emailSetting)
        {
            // The old settings row is deleted before the null check, so passing null clears the
            // change set's email settings.
            await DeleteChangeSetEmailSettings(db, changeSet_id);

            if (emailSetting == null) { return; }

            // The row is inserted as given, without setting Parent_id or Parent_Type here; the
            // caller must set them to the change set id and 1, or LoadEmailNotifications will not
            // find the row.
            await db.InsertAsync(emailSetting);
        }

        #endregion

        #region delete

        /// <summary>
        /// Child rows are removed by idKey before the parent row, so no children remain that point
        /// at a deleted change set.
        /// </summary>
        public static async Task DeleteChangeSet(SQLiteAsyncConnection db, SQLiteModels.ChangeSetForMobile cs)
        {
            await DeleteChangeSetData(db, cs.idKey);
            await DeleteChangeSetFiles(db, cs.idKey);
            await DeleteChangeSetSignoff(db, cs.idKey);
            await DeleteChangeSetEmailSettings(db, cs.idKey);
            await db.DeleteAsync(cs);
        }
        public static async Task DeleteChangeSetData (SQLiteAsyncConnection db, int changeset_id)
        {
            string sqlDataValue = "delete from ChangeSet_DataChange where ChangeSet_id = ?";
            // A parameterised delete of every data-change row for the id; if no rows match,
            // nothing is deleted and no error is raised.
            await db.ExecuteAsync(sqlDataValue, changeset_id);
        }
        public static async Task DeleteChangeSetFiles(SQLiteAsyncConnection db, int changeset_id)
        {
            string sqlfileadd = "delete from ChangeSet_FileAddition where ChangeSet_id = ?";
            await db.ExecuteAsync(sqlfileadd, changeset_id);
        }
        public static async Task DeleteChangeSetSignoff(SQLiteAsyncConnection db, int changeset_id)
        {
            string sqlsignoff = "delete from ChangeSet_SignOff where ChangeSet_id = ?";
            await db.ExecuteAsync(sqlsignoff, changeset_id);
        }
        public static async Task DeleteChangeSetEmailSettings(SQLiteAsyncConnection db, int changeset_id)
        {
            const int emailSettingType = 1;
            string sqlEmailSetting = "delete from GenericData where Parent_Type = ? and Parent_id = ?";
            // The placeholders are filled in order, so the type value comes first for Parent_Type
            // and the id second for Parent_id.
            await db.ExecuteAsync(sqlEmailSetting, emailSettingType, changeset_id);
        }

        #endregion
    }
}
