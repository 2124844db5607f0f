/*
 * Maps external objects between the SQLite XObj row and XObj. Go builds a new object from B to E,
 * the id and the layer, location and type strings. GoReverse also stores the A type as an int, and
 * it can fill a row supplied by the caller or a new one.
 */
using Telbevex.Base.External;

namespace Telbevex.TrafficRouter.BaseSQLite.S2B
{
    public static class S2B_XObj
    {
        public static XObj Go(SQLiteModels.XObj sqliteXObj)
        {
            if (sqliteXObj == null) { return null; }

            return new XObj
            {
                B = sqliteXObj.B,
                C = sqliteXObj.C,
                D = sqliteXObj.D,
                E = sqliteXObj.E,
                id = sqliteXObj.id,
                LayerString = sqliteXObj.LayerString,
                LocationString = sqliteXObj.LocationString,
                TypeString = sqliteXObj.TypeString
            };
        }

        /// <summary>
        /// The supplied row is overwritten in place and returned. A null XObj returns null and
        /// leaves the row as it was.
        /// </summary>
        public static SQLiteModels.XObj GoReverse(XObj XObj, SQLiteModels.XObj sqliteXObj)
        {
            if (XObj == null) { return null; }

            sqliteXObj.A = (int)XObj.A;
            sqliteXObj.B = XObj.B;
            sqliteXObj.C = XObj.C;
            sqliteXObj.D = XObj.D;
            sqliteXObj.E = XObj.E;
            sqliteXObj.id = XObj.id;
            sqliteXObj.LocationString = XObj.LocationString;
            sqliteXObj.TypeString = XObj.TypeString;
            sqliteXObj.LayerString = XObj.LayerString;

            return sqliteXObj;
        }

        /// <summary>
        /// Maps into a new row, for inserts.
        /// </summary>
        public static SQLiteModels.XObj GoReverse(XObj XObj)
        {
            return GoReverse(XObj, new SQLiteModels.XObj());
        }
    }
}
