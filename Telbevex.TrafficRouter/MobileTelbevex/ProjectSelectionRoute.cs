/*
 * Fetches the current user's project-selection entries, each made of five objects and five
 * relations, and keeps a local copy in SQLite. The API step converts the response into
 * ClientAssetProjectTeamUser items and merges the server call info into this route's callinfo. The
 * SQL read rebuilds the same items from Tier5 rows selected by the user id. The update step
 * rewrites Tier5 from the fresh list and deletes objects and relations that only the old list
 * referenced. Root is filled only from the API, so offline results carry null there.
 */
using Telbevex.Base;
using Telbevex.Base.CompositeObjects;
using Telbevex.Base.Objects;
using Telbevex.Base.Rel;
using Telbevex.TrafficRouter.Base.A2B_Core;
using Telbevex.TrafficRouter.BaseCore;
using Telbevex.TrafficRouter.BaseSQLite.SQLiteFunctionLibrary;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;

namespace Telbevex.TrafficRouter.MobileTelbevex
{
    /// <summary>
    /// ASSUMES USER HAS BEEN DETERMINED
    /// </summary>
    public class ProjectSelectionRoute : BaseTrafficRoute<Tuple<Root, List<ClientAssetProjectTeamUser>>>
    { 
        public ProjectSelectionRoute(PipelineMobileTelbevex pipeline) : base(pipeline, true)
        {
        }

        /// <summary>
        /// Gets the project selection for the current user from the API,
        /// merges the returned call info into the local call info and converts the results.
        /// </summary>
        public override async Task<Tuple<Root, List<ClientAssetProjectTeamUser>>> GetFromApiAsync()
        {              
            // A null response is logged on callinfo and yields null, which makes the base Go skip
            // the SQL update and return null.
            Telbevex_Base_CompositeObjects_Tuples_Tuple3_TrafficRouterCallInfo_Root_ListCAPTU results = await pipeline.api.ProjectSelection_GETAsync(this.pipeline.currentUser.id, true);
            if (results == null)
            {
                this.callinfo.SetException(new Exception("API did not return any results."));
                return null;
            }

            TrafficRouterCallInfo tc = A2B_TrafficRouterCallInfo.Go(results.Item1);
            Root r = A2B_Obj.Go(results.Item2);
            // Merges the server-side call info into this route's callinfo, so its timestamps and
            // exception state travel back with the result.
            this.callinfo.AppendAndUpdate(tc);

            List<ClientAssetProjectTeamUser> cllstA1 = new List<ClientAssetProjectTeamUser>();
            // With no entries the result is an empty list, not null, so UpdateSqlAsync still
            // clears Tier5 and treats every existing object as stale.
            if (results.Item3 != null)
            {
                foreach (var a1 in results?.Item3)
                {
                    var b1 = new ClientAssetProjectTeamUser();

                    b1.o1 = A2B_Obj.Go(a1.O1);
                    b1.o2 = A2B_Obj.Go(a1.O2);
                    b1.o3 = A2B_Obj.Go(a1.O3);
                    b1.o4 = A2B_Obj.Go(a1.O4);
                    // o5 is set to the signed-in user rather than taken from the response; the
                    // offline read selects Tier5 rows whose o5id matches that user's id.
                    b1.o5 = this.pipeline.currentUser;

                    b1.rel0 = A2B_Rel.Go(a1.Rel0);
                    b1.rel1 = A2B_Rel.Go(a1.Rel1);
                    b1.rel2 = A2B_Rel.Go(a1.Rel2);
                    b1.rel3 = A2B_Rel.Go(a1.Rel3);
                    b1.rel4 = (Telbevex.Base.Rel.Rel)A2B_Rel.Go(a1.Team_user);

                    cllstA1.Add(b1);
                }            
            }

            return new Tuple<Root, List<ClientAssetProjectTeamUser>>(r, cllstA1);
        }
        public override async Task<Tuple<Root, List<ClientAssetProjectTeamUser>>> GetFromSqlAsync()
        {           
            // Runs before db1 is read. UpdateSqlAsync uses db1 without this call, which works
            // inside Go because this read always comes first whenever LocalDbEnabled is true.
            await this.pipeline.SQLite_Init1_WithUser(this.pipeline.currentUser);
            var db = this.pipeline.db1.db;
            int user_id = this.pipeline.currentUser.id;
            List<ClientAssetProjectTeamUser> resultsB = new List<ClientAssetProjectTeamUser>();

            // T5, for the specified user , retrieve all the interconnecting Objs and Rel based on what was stored by UpdateSqlAsync
            List<BaseSQLite.SQLiteModels.Tier5> rlstT5 = await db.Table<BaseSQLite.SQLiteModels.Tier5>().Where(v => v.o5id == user_id).ToListAsync();
            // When the user has no rows, offline callers get a tuple with a null Root and an empty
            // list rather than null.
            if (rlstT5 != null && rlstT5.Count > 0)
            {
                foreach (BaseSQLite.SQLiteModels.Tier5 m5 in rlstT5)
                {
                    var b1 = new ClientAssetProjectTeamUser();

                    // objs
                    if (m5.o1id > 0)
                        { b1.o1 = await ObjFunctions.GetAsync(db, m5.o1id); }
                    if (m5.o2id > 0)
                        { b1.o2 = await ObjFunctions.GetAsync(db, m5.o2id); }
                    if (m5.o3id > 0)
                        { b1.o3 = await ObjFunctions.GetAsync(db, m5.o3id); }
                    if (m5.o4id > 0)
                        { b1.o4 = await ObjFunctions.GetAsync(db, m5.o4id); }
                    if (m5.o5id > 0)
                        { b1.o5 = await ObjFunctions.GetAsync(db, m5.o5id); }

                    // rels
                    if (m5.rel0id > 0)
                        { b1.rel0 = await RelFunctions.GetRelAsync(db, m5.rel0id); }
                    if (m5.rel1id > 0)
                        { b1.rel1 = await RelFunctions.GetRelAsync(db, m5.rel1id); }
                    if (m5.rel2id > 0)
                        { b1.rel2 = await RelFunctions.GetRelAsync(db, m5.rel2id); }
                    if (m5.rel3id > 0)
                        { b1.rel3 = await RelFunctions.GetRelAsync(db, m5.rel3id); }
                    if (m5.rel4id > 0)
                        { b1.rel4 = await RelFunctions.GetRelAsync(db, m5.rel4id); }

                    resultsB.Add(b1);
                }
            }

            // each obj returned above has a DATA_VALUES which we need
            foreach (ClientAssetProjectTeamUser m4 in resultsB)
            {
                await ObjFunctions.GetDataValuesForObj(db, m4.o1);
                await ObjFunctions.GetDataValuesForObj(db, m4.o2);
                await ObjFunctions.GetDataValuesForObj(db, m4.o3);
                await ObjFunctions.GetDataValuesForObj(db, m4.o4);
                await ObjFunctions.GetDataValuesForObj(db, m4.o5);                
            }

            // results
            return new Tuple<Root, List<ClientAssetProjectTeamUser>>(null, resultsB);            
        }
        public override async Task UpdateSqlAsync(Tuple<Root, List<ClientAssetProjectTeamUser>> existing, Tuple<Root, List<ClientAssetProjectTeamUser>> fresh)
        {           
            var db = this.pipeline.db1.db;
            //delete everything in Tier5
            await db.DropTableAsync<BaseSQLite.SQLiteModels.Tier5>();
            await db.CreateTableAsync<BaseSQLite.SQLiteModels.Tier5>();
            // These lists hold the ids saved in this call. They stop shared objects from being
            // written twice and protect them from the cleanup below. For example, if three entries
            // share project id 12, it is saved once and survives the cleanup.
            List<int> processed_obj_ids = new List<int>();
            List<int> processed_rel_ids = new List<int>();

            //save the new fresh stuff
            if (fresh != null && fresh.Item2 != null)
            {
                foreach (ClientAssetProjectTeamUser t5b in fresh.Item2)
                {
                    // only objects not removed, and to our user
                    if (t5b.team_user.rtB == Rel_Parent_User.enStatus.otB_NotRemoved)
                    {
                        // denormalize o5.id, as we will use it for easy query later
                        if (t5b.o5 == null)
                        {
                            // Guarantees that every inserted row carries the user in o5, because
                            // the offline read finds rows by o5id.
                            t5b.o5 = this.pipeline.currentUser;
                        }

                        if (t5b.o1 != null && processed_obj_ids.Contains(t5b.o1.id) == false)
                        {
                            await ObjFunctions.CreateOrUpdateAsync(db, t5b.o1);
                            processed_obj_ids.Add(t5b.o1.id);
                        }
                        if (t5b.o2 != null && processed_obj_ids.Contains(t5b.o2.id) == false)
                        {
                            await ObjFunctions.CreateOrUpdateAsync(db, t5b.o2);
                            processed_obj_ids.Add(t5b.o2.id);
                        }
                        if (t5b.o3 != null && processed_obj_ids.Contains(t5b.o3.id) == false)
                        {
                            await ObjFunctions.CreateOrUpdateAsync(db, t5b.o3);
                            processed_obj_ids.Add(t5b.o3.id);
                        }
                        if (t5b.o4 != null && processed_obj_ids.Contains(t5b.o4.id) == false)
                        {
                            await ObjFunctions.CreateOrUpdateAsync(db, t5b.o4);
                            processed_obj_ids.Add(t5b.o4.id);
                        }
                        if (t5b.o5 != null && processed_obj_ids.Contains(t5b.o5.id) == false)
                        {
                            await ObjFunctions.CreateOrUpdateAsync(db, t5b.o5);
                            processed_obj_ids.Add(t5b.o5.id);
                        }
                                            
                        if (t5b.rel0 != null && processed_rel_ids.Contains(t5b.rel0.id) == false)
                        {
                            // Relations are written after the same entry's objects, and only once
                            // per id, matching the handling of objects above.
                            await RelFunctions.CreateOrUpdateAsync(db, t5b.rel0, false);
                            processed_rel_ids.Add(t5b.rel0.id);
                        }
                        if (t5b.rel1 != null && processed_rel_ids.Contains(t5b.rel1.id) == false)
                        {
                            await RelFunctions.CreateOrUpdateAsync(db, t5b.rel1, false);
                            processed_rel_ids.Add(t5b.rel1.id);
                        }
                        if (t5b.rel2 != null && processed_rel_ids.Contains(t5b.rel2.id) == false)
                        {
                            await RelFunctions.CreateOrUpdateAsync(db, t5b.rel2, false);
                            processed_rel_ids.Add(t5b.rel2.id);
                        }
                        if (t5b.rel3 != null && processed_rel_ids.Contains(t5b.rel3.id) == false)
                        {
                            await RelFunctions.CreateOrUpdateAsync(db, t5b.rel3, false);
                            processed_rel_ids.Add(t5b.rel3.id);
                        }
                        if (t5b.rel4 != null && processed_rel_ids.Contains(t5b.rel4.id) == false)
                        {
                            await RelFunctions.CreateOrUpdateAsync(db, t5b.rel4, false);
                            processed_rel_ids.Add(t5b.rel4.id);
                        }

                        // Inserts the row that GetFromSqlAsync later turns back into an entry
                        // through its o1id to rel4id columns.
                        await BaseSQLite.SQLiteFunctionLibrary.SQLiteFunctions.InsertTier5(db, t5b);
                    }
                }
            }

            //housekeeping - remove the old stuff not currently used, but exluding the new stuff just saved above
            if (existing != null && existing.Item2 != null)
            {
                foreach (ClientAssetProjectTeamUser t5b in existing.Item2)
                {
                    // The processed lists are not updated here, so a deletion can run more than
                    // once for an id that several old entries share.
                    if (t5b.o1?.id > 0 && processed_obj_ids.Contains(t5b.o1.id) == false)
                    {
                        await ObjFunctions.DeleteObjAndItsData(db, t5b.o1.id);
                    }
                    if (t5b.o2?.id > 0 && processed_obj_ids.Contains(t5b.o2.id) == false)
                    {
                        await ObjFunctions.DeleteObjAndItsData(db, t5b.o2.id);
                    }
                    if (t5b.o3?.id > 0 && processed_obj_ids.Contains(t5b.o3.id) == false)
                    {
                        await ObjFunctions.DeleteObjAndItsData(db, t5b.o3.id);
                    }
                    if (t5b.o4?.id > 0 && processed_obj_ids.Contains(t5b.o4.id) == false)
                    {
                        await ObjFunctions.DeleteObjAndItsData(db, t5b.o4.id);
                    }
                    if (t5b.o5?.id > 0 && processed_obj_ids.Contains(t5b.o5.id) == false)
                    {
                        await ObjFunctions.DeleteObjAndItsData(db, t5b.o5.id);
                    }

                    if (t5b.rel0?.id > 0 && processed_rel_ids.Contains(t5b.rel0.id) == false)
                    {
                        await RelFunctions.DeleteAsync(db, t5b.rel0.id);
                    }
                    if (t5b.rel1?.id > 0 && processed_rel_ids.Contains(t5b.rel1.id) == false)
                    {
                        await RelFunctions.DeleteAsync(db, t5b.rel1.id);
                    }
                    if (t5b.rel2?.id > 0 && processed_rel_ids.Contains(t5b.rel2.id) == false)
                    {
                        await RelFunctions.DeleteAsync(db, t5b.rel2.id);
                    }
                    if (t5b.rel3?.id > 0 && processed_rel_ids.Contains(t5b.rel3.id) == false)
                    {
                        await RelFunctions.DeleteAsync(db, t5b.rel3.id);
                    }
                    if (t5b.rel4?.id > 0 && processed_rel_ids.Contains(t5b.rel4.id) == false)
                    {
                        await RelFunctions.DeleteAsync(db, t5b.rel4.id);
                    }
                }
            }
        }
    }
}
