/*
 * Converts pivot nodes between the SQLite row PivotTopNode and the mobile model
 * PivotNode_ForMobile. Go rebuilds the Obj from the stored type code, id and description, and
 * parses the stored state counts. GoReverse flattens the node back into a row.
 */
using System.Linq;
using Telbevex.Base.MobileUser;
using Telbevex.Base.Objects;
using Telbevex.TrafficRouter.BaseSQLite.SQLiteModels;
using Obj = Telbevex.Base.Objects.Obj;

namespace Telbevex.TrafficRouter.BaseSQLite.BaseMobileUser
{
    public class S2B_PivotNode_ForMobile
    {
        public static PivotNode_ForMobile Go(PivotTopNode sqlitePivotTopNode)
        {
            // A missing row yields a missing node rather than an exception.
            if(sqlitePivotTopNode == null) {  return null; }

            Obj obj = Obj.ObjFromType((ObjTypes)sqlitePivotTopNode.a);
            obj.id = sqlitePivotTopNode.obj_id;
            obj.D = sqlitePivotTopNode.d;
            // When d is null the raw attribute value stands in as the description, and Description
            // below copies this same fallback.
            if (obj.D == null) { obj.D = sqlitePivotTopNode.rawValue; }

            // StateCount is stored as comma-separated integers, so "3,0,7" becomes [3, 0, 7]; an
            // empty string or a non-numeric part makes int.Parse throw.
            PivotNode_ForMobile tgt = new PivotNode_ForMobile {
                Obj = obj,
                Description = obj.D,
                RawAttribValue = sqlitePivotTopNode.rawValue,
                StateCount =  sqlitePivotTopNode.stateCount.Split(',').Select(int.Parse).ToList(),
                pt_id = sqlitePivotTopNode.pt_id
            };

            return tgt;
        }

        /// <summary>
        /// b must not be null. d takes Description, so a row whose d was null comes back holding
        /// rawValue. hadChildren is false both when Children is null and when it is empty.
        /// </summary>
        public static PivotTopNode GoReverse(PivotNode_ForMobile b)
        {
            return new PivotTopNode
            {
                stateCount = string.Join(",", b.StateCount),
                a = (int)b.Obj.A,
                d = b.Description,
                obj_id = b.Obj.id,
                rawValue = b.RawAttribValue,
                pt_id = b.pt_id,
                hadChildren = b.Children?.Count > 0
            };
        }
    }
}
