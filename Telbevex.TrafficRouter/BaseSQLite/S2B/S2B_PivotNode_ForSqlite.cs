/*
 * Flattens a mobile pivot node into a SQLite row, keeping only whether it had children.
 */
using Telbevex.Base.MobileUser;
using Telbevex.TrafficRouter.BaseSQLite.SQLiteModels;

namespace Telbevex.TrafficRouter.BaseSQLite.S2B;

public class S2B_PivotNode_ForSqlite
{
    public static PivotNode_ForSqlite GoReverse(PivotNode_ForMobile b)
    {
        return new PivotNode_ForSqlite()
        {
            a = (int)b.Obj.A,
            d = b.Obj.D,
            obj_id = b.Obj.id,
            rawValue = b.RawAttribValue,
            pt_id = b.pt_id,
            hadChildren = b.Children?.Count > 0,
        };
    }
}
