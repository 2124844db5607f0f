/*
 * Collects helpers for the local SQLite store: inserting a Tier5 row, keeping a single most-recent
 * user for offline use, and escaping text for SQL string literals.
 * SaveAsMostRecentUserForOfflineAsync replaces all MostRecentUser rows with the pipeline's current
 * user. GetMostRecentUserAsync reads that row back as a User.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SQLite;
using Telbevex.TrafficRouter.BaseSQLite.SQLiteModels;
using Telbevex.Base.Objects;
using Telbevex.Base;
using Telbevex.TrafficRouter.BaseSQLite.S2B;
using Tier5 = Telbevex.Base.CompositeObjects.Tier5;
using Tier5_SqlLite = Telbevex.TrafficRouter.BaseSQLite.SQLiteModels.Tier5;

namespace Telbevex.TrafficRouter.BaseSQLite.SQLiteFunctionLibrary
{
    public static class SQLiteFunctions
    {
        //
        //insert
        //
        public static async Task InsertTier5(SQLiteAsyncConnection db, Tier5 new_Tier5)
        {
            if (new_Tier5 == null) { return; }  //can't have a null one
            Tier5_SqlLite T5 = S2B_Tier5.GoReverse(new_Tier5);
            await db.InsertAsync(T5);
        }

      


        //--------------------------------------------------------
        //--------------------------------------------------------
        internal static async Task<User> GetMostRecentUserAsync(SQLiteAsyncConnection db)
        {
            try
            {
                // SaveAsMostRecentUserForOfflineAsync clears the table before each insert, so the
                // first row is the saved user; an empty table gives null.
                List<MostRecentUser> u = await db.Table<MostRecentUser>().ToListAsync();
                if (u != null && u.Count > 0)
                {
                    foreach (MostRecentUser db_u in u)
                    {
                        User output = (User)S2B_Obj.Go(db_u);
                        return (User)output;
                    }
                }
            }
            catch(SQLite.SQLiteException sqlex)
            {
                throw sqlex;
            }
            catch(Exception ex)
            {
                throw ex;
            }

            return null;
        }


        //--------------------------------------------------------
        //--------------------------------------------------------
        internal static async Task SaveAsMostRecentUserForOfflineAsync(SQLiteAsyncConnection db, PipelineSQLite pipeline)
        {
            User mostRecentUser = pipeline.currentUser;
            MostRecentUser db_mostRecentUser = new MostRecentUser();
            S2B_Obj.GoReverse(mostRecentUser, db_mostRecentUser);
            try
            {
                // Makes sure the DbCreated table holds a row, inserting a default one when it is
                // empty.
                DbCreated dbCreated = await db.Table<DbCreated>().FirstOrDefaultAsync();
                if (dbCreated == null) //so new db will have this table, but EVERYWHERE (Android too i think)anywhere with a existing db connection will need to do this first.
                {
                    await db.InsertAsync(new DbCreated());
                    dbCreated = await db.Table<DbCreated>().FirstOrDefaultAsync();
                }
                try
                {
                    
                    // Clears every earlier most-recent user, so only the user inserted below
                    // remains.
                    List<MostRecentUser> existing_mostRecentUsers = await db.Table<MostRecentUser>().ToListAsync();
                    foreach (MostRecentUser u in existing_mostRecentUsers)
                    {
                        await db.DeleteAsync(u);
                    }
                }
                catch (SQLiteException)
                {
                    await db.CreateTableAsync<MostRecentUser>();
                }

                await db.InsertAsync(db_mostRecentUser);
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }


		/// <summary>
		/// Escapes a string for use inside a SQL string literal.
		/// </summary>
		/// <param name="str">The text to escape.</param>
		/// <param name="migrateDoubleDash">Rewrite "--" as a concatenation instead of removing it.</param>
		/// <returns>Return a SQL string in general</returns>
		public static string ReturnSQLString(string str, bool migrateDoubleDash = true)
        {
            // Null and empty input both give an empty string.
            if (str == null || str.Length == 0 ) { return ""; }

            // In both modes each single quote is doubled first, so O'Brien becomes O''Brien.
            if (migrateDoubleDash)
            {
                str = str.Replace("\'", "\'\'");
                if (str.Contains("--"))
                {
                    // Each "--" closes the literal, appends two dashes built with Replicate, and
                    // reopens it. Example: a--b becomes a' + Replicate('-',2) + 'b.
                    str = str.Replace("--", "\' + Replicate(\'-\',2) + \'");
                }
                return str;
            }
            else
            {
                str = str.Replace("\'", "\'\'");
                // Here the dashes are dropped instead: a--b becomes ab.
                str = str.Replace("--", "");
                return str;
            }


        }
    }
 }
