/*
 * Adds up to three local SQLite databases to a pipeline, each a LorvoTecDbContext with its own
 * file: db0 is shared, db1 is per user and db2 is per user, project and team. The Init methods
 * build the file prefixes and must run in order, because SQLite_Init2_WithCAPTUContext reads the
 * currentUser set by SQLite_Init1_WithUser. The most-recent-user helpers read and write the
 * MostRecentUser table in db0 through S2B_Obj conversions, so SQLite_Init0 must have completed
 * first. SQLite_DeleteDbs deletes whichever of the files have open contexts.
 */
namespace Telbevex.TrafficRouter.BaseSQLite
{
    using Telbevex.Base;
    using Telbevex.Base.CompositeObjects;
    using Telbevex.Base.External;
    using Telbevex.Base.Objects;
    using static Telbevex.MSALInterop.Auth;
    using Telbevex.TrafficRouter.Base;
    using System;
    using System.Collections.Generic;
    using System.Threading.Tasks;

    public abstract class PipelineSQLite : PipelineAPI
    {
        // Version # should be modified only with the addition/removal of a database level object
        // .... adding attributes, event logs, users is NOT PROBLEM unless a change in the column structure
        public const string db0_version = "db0_v0001";  // db0_v0001  Same DB for all users
        /// <summary>
        /// Each version string is part of a file name built below, so changing one points the
        /// pipeline at a new, empty file instead of migrating the old one.
        /// </summary>
        public const string db1_version = "db1_v0001";  // db1_v0001_{user_id}   One DB per user
        public const string db2_version = "db2_v0001";  // db2_v0001_{user_id}_{project_id}_{team_id}    One DB per user + project + team

        /// <summary>
        /// Null until the matching SQLite_Init method runs; the most-recent-user helpers
        /// dereference db0 without checking.
        /// </summary>
        public LorvoTecDbContext? db0;
        public LorvoTecDbContext? db1;
        public LorvoTecDbContext? db2;

        /// <summary>
        /// Makes SQLite_DropAllTablesBecauseNewVersionAsync return immediately after its first call
        /// on this instance.
        /// </summary>
        bool NewVersionProcessed = false;

        string LocalAppDataDirectory;
        string pipeDbVersion;
        public string pipePrefix;

        /// <summary>
        /// LocalDbEnabled starts false. The inherited debugConstants is copied into static Module1,
        /// so the last pipeline constructed decides what Module1 holds.
        /// </summary>
        public PipelineSQLite(AuthMethods authMethod, ConnMethods connMethod, Telbevex.Base.Objects.DbConnInfo.Category dataSourceCategory,
            MSALInterop.Auth.AppContext appContext, string localAppDataDirectory, string pipePrefix)
            : base(authMethod, connMethod, dataSourceCategory, appContext)
        {
            this.LocalDbEnabled = false;
            this.LocalAppDataDirectory = localAppDataDirectory;
            this.pipePrefix = pipePrefix;

            Module1.debugConstants = debugConstants;
        }

        public bool LocalDbEnabled { get; set; }

        /// <summary>
        /// Set only by SQLite_Init2_WithCAPTUContext; SQLite_DeleteDbs requires it before deleting
        /// db2.
        /// </summary>
        public Telbevex.Base.CompositeObjects.ClientAssetProjectTeamUser telbevexCaptu { get; private set; }

        protected void EnableDebugConstants()
        {
        }

        public async Task SQLite_LoadRoot()
        {
        }

        /// <summary>
        /// With pipePrefix "TR" the prefix is "TR_db0_v0001_" and the file is
        /// "TR_db0_v0001_LorvoTec.db3".
        /// </summary>
        public async Task SQLite_Init0()
        {
            db0 = new LorvoTecDbContext(LocalAppDataDirectory, prefix: pipePrefix + "_" + db0_version + "_");
            await db0.Init();
        }


        /// <summary>
        /// Stores the user as currentUser, which db2 naming and
        /// SQLite_SaveAsMostRecentUserForOfflineAsync both read. For example, user id 42 gives
        /// "TR_db1_v0001_42_LorvoTec.db3".
        /// </summary>
        public async Task SQLite_Init1_WithUser(Telbevex.Base.Objects.User user)
        {
            this.currentUser = user;
            db1 = new LorvoTecDbContext(LocalAppDataDirectory, prefix: $"{pipePrefix}_{db1_version}_{this.currentUser.id}_");
            await db1.Init();
        }


        /// <summary>
        /// Needs currentUser from SQLite_Init1_WithUser. User 42, project 7 and team 3 give
        /// "TR_db2_v0001_42_7_3_LorvoTec.db3".
        /// </summary>
        public async Task SQLite_Init2_WithCAPTUContext(Telbevex.Base.CompositeObjects.ClientAssetProjectTeamUser captu)
        {
            this.telbevexCaptu = captu;
            db2 = new LorvoTecDbContext(LocalAppDataDirectory, prefix: $"{pipePrefix}_{db2_version}_{this.currentUser.id}_{captu.project.id}_{captu.team.id}_");
            await db2.Init();
        }

        /// <summary>
        /// Each flag is independent and null contexts are skipped. The fields are not cleared, so
        /// they still reference closed connections afterwards.
        /// </summary>
        public async Task SQLite_DeleteDbs(bool include0, bool include1, bool include2)
        {
            if (include0 && db0 != null)
            {
                await db0.DeleteDb();
            }

            if (include1 && db1 != null)
            {
                await db1.DeleteDb();
            }

            if (include2 && telbevexCaptu != null && db2 != null)
            {
                await db2.DeleteDb();
            }
        }

        public async Task SQLite_DropAllTablesBecauseNewVersionAsync(List<ClientAssetProjectTeamUser> captus)
        {
            if (NewVersionProcessed == true)
                return;

            NewVersionProcessed = true;
        }

        /// <summary>
        /// Returns the first MostRecentUser row converted through S2B_Obj.Go, or null when the
        /// table is empty; exceptions propagate to the caller.
        /// </summary>
        protected async Task<User?> SQLite_GetMostRecentUserAsync()
        {
            var db = db0.db;
            try
            {
                foreach (var r in await db.Table<Telbevex.TrafficRouter.BaseSQLite.SQLiteModels.MostRecentUser>().ToListAsync())
                {
                    Telbevex.TrafficRouter.BaseSQLite.SQLiteModels.MostRecentUser ROW_MostRecentUser = r as Telbevex.TrafficRouter.BaseSQLite.SQLiteModels.MostRecentUser;
                    return (User)(Telbevex.TrafficRouter.BaseSQLite.S2B.S2B_Obj.Go(ROW_MostRecentUser));
                }
            }
#pragma warning disable CS0168 // Variable is declared but never used
            catch (SQLite.SQLiteException sql)
            {
                throw sql;
            }
            catch (Exception ex)
            {
                throw ex;
            }
#pragma warning restore CS0168 // Variable is declared but never used
            return null;
        }

        /// <summary>
        /// Converts currentUser into a new row, makes sure a DbCreated row exists, removes every
        /// earlier MostRecentUser row and inserts the new one. After a successful call this method
        /// has left exactly one such row.
        /// </summary>
        protected async Task SQLite_SaveAsMostRecentUserForOfflineAsync()
        {
            var db = db0.db;
            var ROW_MostRecentUser = new Telbevex.TrafficRouter.BaseSQLite.SQLiteModels.MostRecentUser();
            Telbevex.TrafficRouter.BaseSQLite.S2B.S2B_Obj.GoReverse(this.currentUser, ROW_MostRecentUser);
            try
            {
                // Create the DbCreated as soon as a group properties is created
                if (await db.Table<Telbevex.TrafficRouter.BaseSQLite.SQLiteModels.DbCreated>().FirstOrDefaultAsync() == null)
                {
                    // A DbCreated row created here keeps the default Version of 0.
                    await db.InsertAsync(new Telbevex.TrafficRouter.BaseSQLite.SQLiteModels.DbCreated());
                    await db.Table<Telbevex.TrafficRouter.BaseSQLite.SQLiteModels.DbCreated>().FirstOrDefaultAsync();
                }

                // Check for past users, and erase them
                try
                {
                    foreach (Telbevex.TrafficRouter.BaseSQLite.SQLiteModels.MostRecentUser lastUser in await db.Table<Telbevex.TrafficRouter.BaseSQLite.SQLiteModels.MostRecentUser>().ToListAsync())
                    {
                        await db.DeleteAsync(lastUser);
                    }
                }
#pragma warning disable CS0168 // Variable is declared but never used
                catch (SQLite.SQLiteException sql)
                {
                    await db.CreateTableAsync<Telbevex.TrafficRouter.BaseSQLite.SQLiteModels.MostRecentUser>();

                }
#pragma warning restore CS0168 // Variable is declared but never used

                await db.InsertAsync(ROW_MostRecentUser);  // New row
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

    }
}
