/*
 * Saves and loads a SimObjectWrapper as a main XObj row plus data attributes and child objects,
 * linked through XRel rows keyed by parent id, relation type (rtA) and Seq. CreateOrUpdateAsync
 * writes the main object and its attributes. Then, per relation type, UpdateChildObjectsAsync
 * drops the old links, deletes children left with no link, and writes the new children with Seq 1,
 * 2, 3. GetAsync rebuilds the wrapper in reverse, reading each list back in Seq order through
 * GetChildObjectsAsync. Tree nodes go through XObjFunctions helpers instead of these two methods.
 */
using XRel = Telbevex.TrafficRouter.BaseSQLite.SQLiteModels.XRel;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SQLite;
using Telbevex.TrafficRouter.BaseSQLite.SQLiteModels;
using Telbevex.Base.Objects;
using Telbevex.Base.External;
using Telbevex.Base;
using Telbevex.Base.Objects.Sim;
using Telbevex.Base.CompositeObjects;
using System.Collections.ObjectModel;
using XObj = Telbevex.Base.External.XObj;

namespace Telbevex.TrafficRouter.BaseSQLite.SQLiteFunctionLibrary
{
    public static class SimObjectWrapperFunctions
    {
        //-------------------------------------------------
        //CreateOrUpdateAsync
        //-------------------------------------------------
        public static async Task CreateOrUpdateAsync(SQLiteAsyncConnection db, TrafficRouterCallInfo callinfo, SimObjectWrapper base_sw)
        {
            //-----------------
            //Main XObj(for SimObjects this is the xobj with the major data
            //----------------            
            await XObjFunctions.CreateOrUpdateAsync(db, base_sw.Obj);
            
            // base_sw and base_sw.Obj are dereferenced without checks, so both must be non-null;
            // the Obj id is the key that every attribute and link below hangs from.
            await DataAttFunctions.CreateOrUpdateOrDeleteAsync(db, base_sw.Obj.SystemAtts, base_sw.Obj.id,DataAtt.Category.SysAtts);
            await DataAttFunctions.CreateOrUpdateOrDeleteAsync(db, base_sw.Obj.SummaryAtts, base_sw.Obj.id, DataAtt.Category.MainSummaryAtts);

            //-----------------
            //ConnectionPoints, RefFiles, and TreeNodes (Relationships_Item.  if child is a SimObject it will get called again with this function.
            //----------------
            if (base_sw.Relationships != null)
            {
                // Contained children are only rewritten when Relationships is set; a null
                // Relationships leaves existing contained-child links as they are, unlike the
                // lists below.
                await UpdateChildObjectsAsync(db, base_sw.Obj.id, XRel.RelTypes.ContainedChildren, base_sw.Relationships.ContainedChildren);
                if (base_sw.Relationships.TreeNodes != null)
                {
                    // Tree node positions start at 0 and count up in collection order.
                    int _indexInCollection = 0;
                    foreach (Relationships_Item ri in base_sw.Relationships.TreeNodes)
                    {
                        await XObjFunctions.CreateOrUpdate_RelationItemsAsync(db, ri,XRel.RelTypes.TreeNodes, base_sw.Obj.id, 0, _indexInCollection++);
                    }
                }
            }


            //-----------------
            //ConnectionPoints, RefFiles, and TreeNodes (Relationships_Item.  if child is a SimObject it will get called again with this function.
            //----------------
            await UpdateChildObjectsAsync(db, base_sw.Obj.id, XRel.RelTypes.ConnPnts, base_sw.ConnPnts);

            //----------------
            //RefFiles
            //----------------
            await UpdateChildObjectsAsync(db, base_sw.Obj.id, XRel.RelTypes.RefFiles, base_sw.RefFiles);

            //----------------
            //Block Connections (this remains null/empty for CommonResource)
            //----------------            
            await UpdateChildObjectsAsync(db, base_sw.Obj.id, XRel.RelTypes.BlockConns, base_sw.Block);

            //----------------
            //Wiring Connections (this will be null/empty for anything but CommonResource)
            //----------------
            await UpdateChildObjectsAsync(db, base_sw.Obj.id, XRel.RelTypes.WiringConns, base_sw.Wiring);

        }

        //-------------------------------------------------
        //UpdateChildObjectsAsync
        //-------------------------------------------------
        static async Task UpdateChildObjectsAsync(SQLiteAsyncConnection db, int parent_id,XRel.RelTypes rtA, IEnumerable<Object> new_objs)
        {
            // The query is kept in q so the same filter serves both the read and the delete.
            SQLite.AsyncTableQuery<XRel> q = db.Table<XRel>().Where(v => v.idP == parent_id && v.rtA == (int)rtA).OrderBy(t => t.Seq);
            List<XRel> oldDbList = await q.ToListAsync();
            List<int> ids = new List<int>();
            if (oldDbList != null)
            {
                foreach (XRel old in oldDbList)
                {
                    if (!ids.Contains(old.idC)) { ids.Add(old.idC); }   //checks for duplicates
                }
                // All old links of this type under the parent are removed before any new ones are
                // written, so the new list fully replaces the old one.
                await q.DeleteAsync();
            }

            foreach(int id in ids)
            {
                // The count covers links of any parent and type, so a child still shared elsewhere
                // is kept; only children left with no link at all lose their XObj row.
                int howManyConnToThisChild = await db.Table<Telbevex.TrafficRouter.BaseSQLite.SQLiteModels.XRel>().Where(v => v.idC == id).CountAsync();
                if (howManyConnToThisChild == 0)
                {
                    // This runs before the new links are inserted. A child that appears in both
                    // the old and new lists and has no other link is deleted here, then handed to
                    // XObjFunctions.CreateOrUpdateAsync below.
                    await db.Table<Telbevex.TrafficRouter.BaseSQLite.SQLiteModels.XObj>().Where(v => v.id == id).DeleteAsync();
                }
            }

            // A null list leaves the parent with no links of this type.
            if (new_objs == null ) { return; }
            int seq = 1;
            // Each case casts every element to the type it expects, so a list holding another type
            // throws InvalidCastException. Relation types with no case get their old links removed
            // and nothing written.
            switch (rtA)
            {
                case XRel.RelTypes.ConnPnts:
                case XRel.RelTypes.RefFiles:
                case XRel.RelTypes.ContainedChildren:
                    foreach (XObj o in new_objs)
                    {
                        await XObjFunctions.CreateOrUpdateAsync(db, o);                        
                        // Seq counts from 1 in list order, so three connection points get Seq 1, 2
                        // and 3, and GetChildObjectsAsync returns them in that order.
                        await db.InsertAsync(new XRel() { rtA = (int)rtA, idP = parent_id, idC = o.id, Seq = seq });
                        seq++;
                    }

                    break;
                case XRel.RelTypes.WiringConns:
                    foreach (XLowLevelConn o in new_objs)
                    {
                        await XObjFunctions.CreateOrUpdateAsync(db, o);
                        // Wiring links store LowLevelConnection_id as the child id rather than an
                        // XObj id.
                        await db.InsertAsync(new XRel() { rtA = (int)rtA, idP = parent_id, idC = o.LowLevelConnection_id, Seq = seq });
                        seq++;
                    }

                    break;

                case XRel.RelTypes.BlockConns:
                    foreach (XHighLevelConn o in new_objs)
                    {
                        await XObjFunctions.CreateOrUpdateAsync(db, o);                        
                        // Block links store HighLevelConnection_id as the child id.
                        await db.InsertAsync(new XRel() { rtA = (int)rtA, idP = parent_id, idC = o.HighLevelConnection_id, Seq = seq });
                        seq++;
                    }
                    break;
            }
        }

        //--------------------------------------------------------
        // Really only the CommonResource with have these so far, thinking
        //should be at same level as just a simulationObject.
        //And that users created. 
        //--------------------------------------------------------
        public static async Task<SimObjectWrapper> GetAsync(SQLiteAsyncConnection db, TrafficRouterCallInfo callinfo, int id)
        {
            SimObjectWrapper uiModel = new SimObjectWrapper()
            {
                Obj = await XObjFunctions.GetAsync(db,id),
            };
            // A missing main object gives null; otherwise every list on the result is set, and is
            // empty when nothing is linked.
            if (uiModel.Obj == null) { return null; }   //this should be the LEAST they get back.  

            uiModel.Obj.SystemAtts = await DataAttFunctions.GetAsync(db,id, DataAtt.Category.SysAtts);
            uiModel.Obj.SummaryAtts = await DataAttFunctions.GetAsync(db,id, DataAtt.Category.MainSummaryAtts);

            
            // Each child list is read through GetChildObjectsAsync and cast element by element to
            // the list's type.
            IEnumerable<Object> cont_children = await GetChildObjectsAsync(db, id, XRel.RelTypes.ConnPnts);
            uiModel.ConnPnts = new List<XObj>();
            if (cont_children != null)
            {
                foreach (XObj o in cont_children)
                {
                    uiModel.ConnPnts.Add(o);
                }
            }

            IEnumerable<Object> objs = await GetChildObjectsAsync(db, id, XRel.RelTypes.RefFiles);
            uiModel.RefFiles = new List<XObj>();
            if (objs != null)
            {
                foreach (XObj o in objs)
                {
                    uiModel.RefFiles.Add(o);
                }
            }


            IEnumerable<Object> objs2 = await GetChildObjectsAsync(db, id, XRel.RelTypes.BlockConns);
            uiModel.Block = new List<XHighLevelConn>();
            if (objs2 != null)
            {
                foreach (XHighLevelConn o in objs2)
                {
                    uiModel.Block.Add(o);
                }
            }


            IEnumerable<Object> objs3 = await GetChildObjectsAsync(db, id, XRel.RelTypes.WiringConns);
            uiModel.Wiring = new List<XLowLevelConn>();
            if (objs3 != null)
            {
                foreach (XLowLevelConn o in objs3)
                {
                    uiModel.Wiring.Add(o);
                }
            }


            // Relationships is always rebuilt from scratch, with contained children from XRel
            // links and tree nodes from XObjFunctions.GetRelationItemsForXObj.
            uiModel.Relationships = new Relationships(id);
            IEnumerable<Object> objs4 = await GetChildObjectsAsync(db, id, XRel.RelTypes.ContainedChildren);
            uiModel.Relationships.ContainedChildren = new List<XObj>();
            if (objs4 != null)
            {
                foreach (XObj o in objs4)
                {
                    uiModel.Relationships.ContainedChildren.Add(o);
                }
            }

            List<Relationships_Item> rilist = await XObjFunctions.GetRelationItemsForXObj(db, XRel.RelTypes.TreeNodes, id);
            uiModel.Relationships.TreeNodes = new ObservableCollection<Relationships_Item>();
            if (rilist != null)
            {
                foreach (Relationships_Item ri in rilist)
                {
                    uiModel.Relationships.TreeNodes.Add(ri);
                }
            }

            return uiModel;
        }
        

        //--------------------------------------------------------
        //return a list of XObjs or XHighLevelConns or XLowLevelConns from a relationship
        //
        //  Using XObjs on ConnPnts allows better search.
        //  ConnPt for common resources don't have to have be 'nicely named' or in a 'tree structure'.
        //------------------------------------------------------
        static async Task<IEnumerable<Object>> GetChildObjectsAsync(SQLiteAsyncConnection db, int parent_id, XRel.RelTypes rtA)
        {
            // Links come back in Seq order, matching the order UpdateChildObjectsAsync wrote them.
            List<XRel> rels = await db.Table<XRel>().Where(v => v.idP == parent_id && v.rtA == (int)rtA).OrderBy(t => t.Seq).ToListAsync();
            List<Object> results = new List<Object>();
            foreach (XRel rel in rels)
            {

                // Children that no longer load are skipped, so the result can be shorter than the
                // link list; relation types with no case yield an empty list.
                switch (rtA)
                {
                    case XRel.RelTypes.ConnPnts:
                    case XRel.RelTypes.RefFiles:
                    case XRel.RelTypes.ContainedChildren:
                        XObj xObj = await XObjFunctions.GetAsync(db, rel.idC);
                        if (xObj != null) { results.Add(xObj); }
                        break;
                    case XRel.RelTypes.WiringConns:
                        XLowLevelConn ll = await XObjFunctions.GetLowConnAsync(db, rel.idC);
                        if (ll != null)
                        {
                            results.Add(ll);
                        }
                        break;

                    case XRel.RelTypes.BlockConns:
                        XHighLevelConn hl = await XObjFunctions.GetHighConnAsync(db, rel.idC);
                        if (hl != null) { results.Add(hl); }
                        break;
                }
            }

            return results;
        }


    }
}
