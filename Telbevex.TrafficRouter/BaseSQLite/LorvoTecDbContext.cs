/*
 * Opens one SQLite file per context, named from a caller prefix plus LorvoTec.db3, and brings its
 * schema to CurrDbVersion. The constructor only builds the path and connection; Init must be
 * awaited before any table is used. Init first creates or migrates every model table, then reads
 * the DbCreated row: if none exists it stamps a new row at the current version, otherwise it runs
 * the ordered upgrade steps. Each step ends with a conditional UPDATE that only matches the row at
 * the version just below its target. callinfo gathers timestamped progress messages from every
 * call.
 */
#nullable enable
namespace Telbevex.TrafficRouter.BaseSQLite
{
    using Telbevex.Base;
    using Telbevex.Base.CompositeObjects;
    using Telbevex.Base.External;
    using global::SQLite;
    using System;
    using System.Collections.Generic;
    using System.IO;
    using System.Linq;
    using System.Threading.Tasks;

    /// <summary>
    /// Purpose: Manage naming of database.  SQLite.db requires fixed name.  We therefore use the Table Name to
    /// be name of the DataSource.Db name.  Otherwise, SQLite's interpreter and logic get confused trying to determine
    /// the most recent version of the table.
    /// </summary>
    public class LorvoTecDbContext
    {
        /// <summary>
        /// Version stamped into new files and targeted by UpgradeDb; raising it without adding a
        /// matching step leaves the stored Version below it, so every Init would re-enter
        /// UpgradeDb.
        /// </summary>
        public const int CurrDbVersion = 5;

        /// <summary>
        /// Appended after the caller's prefix, so each distinct prefix yields a separate database
        /// file.
        /// </summary>
        const string DatabaseFilename = "LorvoTec.db3";
        public SQLiteAsyncConnection db { get; }

        public string DbPath { get; }

        /// <summary>
        /// Timestamped log shared by the constructor, Init, table creation and the upgrade steps.
        /// </summary>
        public TrafficRouterCallInfo callinfo { get; private set; }

        /// <summary>
        /// No table exists until Init runs. For example, directory "/data" and prefix
        /// "TR_db0_v0001_" give "/data/TR_db0_v0001_LorvoTec.db3"; storeDateTimeAsTicks makes
        /// DateTime columns persist as tick counts.
        /// </summary>
        public LorvoTecDbContext(string localAppDataDirectory, string prefix)
        {
            callinfo = new TrafficRouterCallInfo(GetType().Name);
            DbPath = Path.Join(localAppDataDirectory, prefix + DatabaseFilename);

            callinfo.AddTimestamp("Opening connection to SQLite file " + DbPath);
            db = new SQLiteAsyncConnection(DbPath, storeDateTimeAsTicks: true);
        }

        public async Task Init()
        {
            // Tables are created first so the DbCreated query below always has a table to read.
            await Init_EnsureCreated();

            //  On the first activation add a row to the DbCreated table, where we track the DB version.
            var DbCreated = await db.Table<SQLiteModels.DbCreated>().FirstOrDefaultAsync();

            if (DbCreated == null)
            {
                await db.InsertAsync(new SQLiteModels.DbCreated() { Version = CurrDbVersion });
                DbCreated = await db.Table<SQLiteModels.DbCreated>().FirstOrDefaultAsync();
                this.callinfo.AddTimestamp($"No DbCreated record existed, presumably brand new database. DbCreated row added at version {CurrDbVersion}");
            }
            else
            {
                this.callinfo.AddTimestamp($"{DbPath} DbCreated version is {DbCreated.Version}");

                //  Do we need to update any of the underlying database schemas?
                if (DbCreated.Version < CurrDbVersion)
                {
                    // Only reached when the stored version is behind; a file already at
                    // CurrDbVersion skips all upgrade work.
                    await UpgradeDb(DbCreated);
                }
            }
        }

        /// <summary>
        /// Every model listed here gets a table on Init; a new model class that is left out has no
        /// table until something creates it.
        /// </summary>
        private List<Type> GetTableTypes()
        {
            return new List<Type>()
            {
                typeof(SQLiteModels.ActivityAssignmentAndPlan),
                typeof(SQLiteModels.ActivityStateForAppScope),
                typeof(SQLiteModels.ActivityWrapper),
                typeof(SQLiteModels.ChangeSetForMobile),
                typeof(SQLiteModels.ChangeSetTransaction),
                typeof(SQLiteModels.ChangeSet_DataChange),
                typeof(SQLiteModels.ChangeSet_FileAddition),
                typeof(SQLiteModels.ChangeSet_SignOff),
                typeof(SQLiteModels.Dat),
                typeof(SQLiteModels.DbCreated),
                typeof(SQLiteModels.ExternalBlobFile),
                typeof(SQLiteModels.GenericData),
                typeof(SQLiteModels.MostRecentUser),
                typeof(SQLiteModels.Obj),
                typeof(SQLiteModels.PivotTopNode),
                typeof(SQLiteModels.PivotNode_ForSqlite),
                typeof(SQLiteModels.PreviousValue),
                typeof(SQLiteModels.Rel),
                typeof(SQLiteModels.TeamTelbevexTeamAE),
                typeof(SQLiteModels.Tier5),
                typeof(SQLiteModels.TravelModeMostRecentSync),
                typeof(SQLiteModels.UserDrivenEvent),
                typeof(SQLiteModels.XObj),
                typeof(SQLiteModels.XHighConn),
                typeof(SQLiteModels.XLowConn),
                typeof(SQLiteModels.XRel),
                typeof(SQLiteModels.XRelationshipsItem),
            };
        }

        /// <summary>
        /// CreateTableAsync creates a missing table or adds new columns to an existing one. Only
        /// non-Migrated results are logged, so a new file lists each table it created and an
        /// existing file stays quiet.
        /// </summary>
        private async Task Init_EnsureCreated()
        {
            List<Type> types = GetTableTypes();
            callinfo.AddTimestamp($"Ensuring creation of {types.Count()} tables.");

            foreach(var t in types)
            {
                var result = await db.CreateTableAsync(t);
                if (result != CreateTableResult.Migrated)
                {
                    callinfo.AddTimestamp(t.Name + " - RESULT = " + result.ToString());
                }
            }
        }

        /// <summary>
        /// The connection is closed before the file is deleted. db is not recreated afterwards, so
        /// this context cannot be used again.
        /// </summary>
        public async Task DeleteDb()
        {
            if (this.db != null)
            {
                await this.db.CloseAsync();
            }
            File.Delete(DbPath);
        }

        /// <summary>
        /// dbVersion is never changed in memory, so later checks still pass. A stored version of 2
        /// runs the last three steps, and their UPDATEs move the row 2→3→4→5 in turn.
        /// </summary>
        private async Task UpgradeDb(SQLiteModels.DbCreated dbVersion)
        {
            if (dbVersion.Version < 2)
            {
                await UpgradeDb1To2(dbVersion);
            }

            // Note:  Pivot table contents are NOT VERSIONED
            if (dbVersion.Version < 3)
            {
                await UpgradeDb2To3(dbVersion);
            }

            // Note:  This is markedly same as prior update (re-dropping of pivot tables)
            if (dbVersion.Version < 4)
            {
                await UpgradeDb3To4(dbVersion);
            }

            if (dbVersion.Version < 5)
            {
                await UpgradeDb4To5(dbVersion);
            }
        }

        /// <summary>
        /// Changes only the version number; no schema is touched.
        /// </summary>
        private async Task UpgradeDb1To2(SQLiteModels.DbCreated dbVersion)
        {
            callinfo.AddTimestamp($"Upgrading database to 2");

            await db.ExecuteAsync("UPDATE DbCreated SET Version = 2 WHERE Version = 1");
        }


        private async Task UpgradeDb2To3(SQLiteModels.DbCreated dbVersion)
        {
            callinfo.AddTimestamp($"Upgrading database to 3");

            // Dropping and recreating discards every stored PivotNode_ForSqlite row rather than
            // migrating it.
            await db.DropTableAsync<SQLiteModels.PivotNode_ForSqlite>();
            await db.CreateTableAsync<SQLiteModels.PivotNode_ForSqlite>(CreateFlags.None);

            await db.ExecuteAsync("UPDATE DbCreated SET Version = 3 WHERE Version = 2");
        }


        private async Task UpgradeDb3To4(SQLiteModels.DbCreated dbVersion)
        {
            callinfo.AddTimestamp($"Upgrading database to 4");

            // Both pivot tables are rebuilt empty, so their rows are lost.
            await db.DropTableAsync<SQLiteModels.PivotTopNode>();
            await db.CreateTableAsync<SQLiteModels.PivotTopNode>(CreateFlags.None);
            await db.DropTableAsync<SQLiteModels.PivotNode_ForSqlite>();
            await db.CreateTableAsync<SQLiteModels.PivotNode_ForSqlite>(CreateFlags.None);

            await db.ExecuteAsync("UPDATE DbCreated SET Version = 4 WHERE Version = 3");
        }


        private async Task UpgradeDb4To5(SQLiteModels.DbCreated dbVersion)
        {
            callinfo.AddTimestamp($"Upgrading database to 5");

            // XRelationshipsItem and XObj are recreated empty, discarding their stored rows.
            await db.DropTableAsync<SQLiteModels.XRelationshipsItem>();
            await db.CreateTableAsync<SQLiteModels.XRelationshipsItem>(CreateFlags.None);
            await db.DropTableAsync<SQLiteModels.XObj>();
            await db.CreateTableAsync<SQLiteModels.XObj>(CreateFlags.None);

            await db.ExecuteAsync("UPDATE DbCreated SET Version = 5 WHERE Version = 4");
        }
    }
}
