/*
 * Maps between the SQLite Obj row and Base Obj. The stored type code A picks the Base subclass,
 * and B through E and id are copied across.
 */
using Telbevex.Base.Objects;

namespace Telbevex.TrafficRouter.BaseSQLite.S2B;
using Base = Telbevex.Base;

public static class S2B_Obj
{
    public static Obj Go(SQLiteModels.Obj a)
    {
        if (a == null)
            return null;

        Obj res = Obj.ObjFromType((Base.Objects.ObjTypes)a.A);
        if (res == null)
            return null;

        res.B = a.B;
        res.C = a.C;
        res.D = a.D;
        res.E = a.E;
        res.id = a.id;

        return res;
    }
    /// <summary>
    /// Writes into the supplied row and returns it, so a caller can refill an existing row; a null
    /// b returns null and leaves a untouched.
    /// </summary>
    public static SQLiteModels.Obj GoReverse(Obj b, SQLiteModels.Obj a)
    {
        if (b == null)
            return null;

        a.A = (int)b.A;
        a.B = b.B;
        a.C = b.C;
        a.D = b.D;
        a.E = b.E;
        a.id = b.id;

        return a;
    }
    public static SQLiteModels.Obj GoReverse(Obj b)
    {
        // Gives the overload above a fresh row to fill.
        return GoReverse(b, new SQLiteModels.Obj());
    }
}
