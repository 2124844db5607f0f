/*
 * Maps Dat rows, each holding one stored attribute value, to Base DataAtt/DataRec and back. The
 * single-row Go builds a complete DataAtt with its DataRec. The list Go fills the existing system
 * attributes of an Obj in place, matching rows to slots by attribute id. GoReverse flattens a
 * DataAtt and writes its value as a string.
 */
using Telbevex.Base.Objects;
using Telbevex.TrafficRouter.BaseSQLite.SQLiteModels;
using System.Collections.Generic;

namespace Telbevex.TrafficRouter.BaseSQLite.S2B;
using Base = Telbevex.Base;

public static class S2B_Dat
{
    public static DataAtt Go(Dat datM)
    {
        return new()
        {
            id = datM.idA,
            B = datM.B,
            C = (DataAtt.DataTypes)datM.dt,
            D = datM.D,
            E = (DataAtt.Category)datM.E,
            DataRec = new DataRec(datM.idA, datM.idD, datM.idO, (Base.Objects.DataAtt.DataTypes)datM.dt, datM.v),
        };
    }
    public static void Go(List<Dat> resultsM, Base.Objects.Obj o)
    {
        foreach (var m in resultsM)
        {
            // Rows whose E is anything other than 1 are ignored, and a row whose idA matches no
            // system attribute is dropped.
            if (m.E == 1)
            {
                // primary value, 
                foreach (var som in o.SystemAtts)
                {
                    if (som.id == m.idA)
                    {
                        som.DataRec = new DataRec(m.idA, m.idD, m.idO, (Base.Objects.DataAtt.DataTypes)m.dt, m.v);
                        // Only the first slot with a matching id receives the value.
                        break;
                    }
                }
            }
        }
    }
    public static Dat GoReverse(DataAtt b)
    {
        if (b == null)
            return null;

        var a = new Dat()
        {
            B = b.B,
            dt = (int)b.C,
            D = b.D,
            E = (int)b.E,
            idA = b.id,
        };

        // Without a DataRec, idD, idO and v stay at their defaults.
        if (b.DataRec != null)
        {
            a.idD = b.DataRec.idD;
            a.idO = b.DataRec.idO;
            a.v = b.DataRec.vString();
        }

        return a;
    }
}
